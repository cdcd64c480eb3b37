using System.Collections.Generic;
using com.game.module.fight.arpg;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.DamageInfo
{
	/// <summary>
	/// The damage done in a copy: the player's own record is DamageVos[0], which the team copy
	/// and the contended boss add to their lists; the screen shows each record's name and damage.
	/// </summary>
	public class DamageInfoView : BaseView<DamageInfoView>
	{
		public static List<CacheDamageVo> DamageVos = new List<CacheDamageVo>() { new CacheDamageVo() };

		private UIGrid grid;
		private GameObject item;
		private Button btn_close;

		public override string url { get { return "UI/DamageInfo/DamageInfoView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		public override bool isDestroy { get { return true; } }

		/// <summary>
		/// The damage of the copy just left is forgotten.
		/// </summary>
		public static void ClearCacheDamage()
		{
			CacheDamageVo me = new CacheDamageVo();
			DamageVos.Clear();
			DamageVos.Add(me);
		}

		/// <summary>
		/// Every caller passes true (the copy's result screen asks for it); the screen is the same.
		/// </summary>
		public void OpenView(bool fromResult, object param = null)
		{
			base.OpenView();
		}

		protected override void Init()
		{
			grid = FindInChild<UIGrid>("list/grid");
			item = FindChild("list/grid/item");
			item.SetActive(false);
			btn_close = FindInChild<Button>("btn_close");
			btn_close.onClick = delegate(GameObject go) { CloseView(); };
		}

		protected override void HandleAfterOpenView()
		{
			for (int i = 0; i < DamageVos.Count; i++)
			{
				GameObject row = NGUITools.FindChild(grid.gameObject, i.ToString());
				if (row == null)
				{
					row = NGUITools.AddChild(grid.gameObject, item);
					row.name = i.ToString();
				}
				row.SetActive(true);
				NGUITools.FindInChild<UILabel>(row, "name").text = DamageVos[i].Name;
				NGUITools.FindInChild<UILabel>(row, "damage").text = ((ulong)DamageVos[i].DamageReal).ToString();
			}
			grid.Reposition();
		}
	}
}
