using Assets.Scripts.com.game.consts;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
	/// <summary>
	/// Bottom right of the main screen: the function icons, each named by the panel id it opens,
	/// folded away and out by the switch button.
	/// </summary>
	public class MainBottomRightView : BaseView<MainBottomRightView>
	{
		private GameObject icons;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		/// <summary>
		/// Whether the icons are folded away.
		/// </summary>
		public bool IsHideIcon
		{
			get { return !icons.activeSelf; }
		}

		protected override void Init()
		{
			icons = FindChild("icons");
			foreach (Button btn in icons.GetComponentsInChildren<Button>(true))
			{
				btn.onClick = OnPanelClick;
			}
			FindInChild<Button>("btn_switch").onClick = go => QuickHideIcons(!IsHideIcon);
		}

		private void OnPanelClick(GameObject go)
		{
			int panelId = int.Parse(go.name);
			if (!OpenLevelLimitManager.CheckOpenState(panelId, true))
			{
				return;
			}
			UIGuideConst.openByUIGuideID(panelId);
		}

		public void QuickHideIcons(bool hide)
		{
			icons.SetActive(!hide);
		}

		public void Hide()
		{
			QuickHideIcons(true);
		}
	}
}
