using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.MapView;
using Com.Game.Module.Copy;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.LocalVar;
using UnityEngine;

namespace com.game.module.main
{
	/// <summary>
	/// Top right of the main screen: the bag and map buttons, the activity icons (each named by the panel
	/// id it opens) with a pop-up menu of more and the button of the activity list, the exit
	/// button of a copy, and the mask shown under the function menu.
	/// </summary>
	public class MainTopRightView : BaseView<MainTopRightView>
	{
		public Button btnExit;
		public Button btnBeibao;
		/// <summary>
		/// Set while a pet's icon flies across the screen; the task guide waits for it.
		/// </summary>
		public bool PetFlying;

		private GameObject icons;
		private GameObject popMenu;
		private GameObject mask;
		private GameObject exitGuide;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		protected override void Init()
		{
			btnBeibao = FindInChild<Button>("btn_beibao");
			btnBeibao.onClick = go => OpenPanel(1);
			FindInChild<Button>("btn_map").onClick = go => Singleton<MapView>.Instance.OpenView();
			btnExit = FindInChild<Button>("btn_exit");
			btnExit.onClick = OnExitClick;
			exitGuide = FindChild("btn_exit/guide");
			exitGuide.SetActive(false);

			icons = FindChild("icons");
			popMenu = FindChild("icons/popMenu");
			foreach (Button btn in icons.GetComponentsInChildren<Button>(true))
			{
				btn.onClick = OnPanelClick;
			}
			FindInChild<Button>("icons/btn_more").onClick = go => popMenu.SetActive(!popMenu.activeSelf);
			FindInChild<Button>("icons/btn_activity").onClick = go => Singleton<MainActivityListView>.Instance.openActivityView();
			popMenu.SetActive(false);

			mask = FindChild("mask");
			mask.SetActive(false);
		}

		/// <summary>
		/// The object's name is the panel id it opens.
		/// </summary>
		private void OnPanelClick(GameObject go)
		{
			OpenPanel(int.Parse(go.name));
		}

		/// <summary>
		/// Opens a screen by its panel id, once its function is open.
		/// </summary>
		private void OpenPanel(int panelId)
		{
			if (!OpenLevelLimitManager.CheckOpenState(panelId, true))
			{
				return;
			}
			HidePopMenu();
			UIGuideConst.openByUIGuideID(panelId);
		}

		private void OnExitClick(GameObject go)
		{
			exitGuide.SetActive(false);
			Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
		}

		/// <summary>
		/// The city shows the activity icons; a copy shows its exit button instead.
		/// </summary>
		public void ShowViewByMap()
		{
			bool inCity = MapParser.Instance.MapVo == null || MapControl.isCityMap;
			icons.SetActive(inCity);
			btnExit.SetActive(!inCity);
			Singleton<MainFunctionView>.Instance.gameObject.SetActive(inCity);
		}

		public void ShowExitGuide()
		{
			exitGuide.SetActive(true);
		}

		public void QuickShowIcons()
		{
			icons.SetActive(true);
		}

		public void HidePopMenu()
		{
			if (popMenu != null)
			{
				popMenu.SetActive(false);
			}
		}

		public void SetMaskVisible(bool visible)
		{
			mask.SetActive(visible);
		}

		/// <summary>
		/// Remembers that the player has sent the QQ invite.
		/// </summary>
		public void SetQQInviteLocalValue()
		{
			LocalVarManager.SetBool("QQInviteFriend", true);
		}
	}
}
