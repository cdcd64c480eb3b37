/*
 * Shows where a good can be obtained, as a list of up to nine dungeon entries. Each entry has a
 * name, an icon and a fight button. The caller stores goodsID, and sometimes a copy subtype
 * filter, before the base open, so HandleAfterOpenView can read them. The name and fallback tips
 * come from item data, or from equipment data when there is no item entry. When no source is
 * found, the tips text is shown in place of the list.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using System;
using UnityEngine;

namespace com.game.module.Bag
{
	public class GoodsSourceView : BaseView<GoodsSourceView>
	{
		private Button btn_close;

		private UILabel lab_goodsName;

		private UILabel lab_desc;

		private ItemAsynCreater gr_list;

		private string use_tips;

		private uint goodsID;

		/// <summary>
		/// Filter passed to CopyMode. It is 0 unless OpenViewByPanleID maps a known panel, and it
		/// is reset when the view closes.
		/// </summary>
		private int showCopySubtype;

		public override ViewLayer layerType => ViewLayer.TopLayer;

		public override bool isDestroy => true;

		public override string url => "UI/Bag/GoodsSourceView.assetbundle";

		protected override void Init()
		{
			btn_close = FindInChild<Button>("btn_close");
			lab_goodsName = FindInChild<UILabel>("lab_goodsName");
			lab_desc = FindInChild<UILabel>("panel/lab_desc");
			NGUITools.SetActive(lab_desc, false);
			gr_list = FindChild("panel/gr_list").AddComponent<ItemAsynCreater>();
			gr_list.itemTemplete = FindChild("panel/gr_list/item");
			btn_close.onClick = delegate
			{
				CloseView();
			};
		}

		protected override void HandleAfterOpenView()
		{
			int color = 0;
			string goodsName = string.Empty;
			// Tries item data first. When that lookup returns null, it falls back to equipment
			// data under the same id.
			SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsID);
			if (itemVo != null)
			{
				color = itemVo.color;
				goodsName = itemVo.name;
				use_tips = itemVo.use_tips;
			}
			else
			{
				SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsID);
				color = equipVo.color;
				goodsName = equipVo.name;
				use_tips = equipVo.use_tips;
			}
			string nameFormat = GoodsConst.ConvertColorFormat(color, false);
			lab_goodsName.text = string.Format(nameFormat, goodsName);
			CreateCopyItems();
			gr_list.Reposition();
		}

		protected override void HandleBeforeCloseView()
		{
			// Clears the filter so a later plain OpenView does not reuse a subtype set by
			// OpenViewByPanleID.
			showCopySubtype = 0;
		}

		private void CreateCopyItems()
		{
			// The 9 asks for at most nine sources. The row count below is also capped at nine.
			int[] goodsCopySource = CopyMode.GetGoodsCopySource(goodsID, 9, showCopySubtype);
			if (goodsCopySource == null || goodsCopySource.Length == 0)
			{
				NGUITools.SetActive(lab_desc, true);
				lab_desc.text = use_tips;
			}
			else
			{
				int rowCount = Math.Min(9, goodsCopySource.Length);
				NGUITools.SetActive(lab_desc, false);
				for (int i = 0; i < rowCount; i++)
				{
					UIWidgetContainer uIWidgetContainer = gr_list.Add<UIWidgetContainer>();
					uIWidgetContainer.SetActive(true);
					uIWidgetContainer.name = goodsCopySource[i].ToString();
					SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)goodsCopySource[i]);
					SysDungeonTreeVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)goodsCopySource[i]);
					// A row is added, activated and named before this check. So a row with missing
					// map or dungeon data stays in the list but is left unfilled.
					if (mapVo == null || dungeonVo == null)
					{
						continue;
					}
					NGUITools.FindInChild<UILabel>(uIWidgetContainer.gameObject, "num").text = dungeonVo.name;
					// Map data was checked for null above.
					NGUITools.FindInChild<UILabel>(uIWidgetContainer.gameObject, "name").text = StringUtils.removeMiddleString(mapVo.name, ']', '·');
					UISprite uISprite = NGUITools.FindInChild<UISprite>(uIWidgetContainer.gameObject, "fbicn");
					uISprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
					// The dungeon's icon string is parsed as a monster id, and that monster's icon
					// is used as the sprite name.
					uISprite.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)goodsCopySource[i]).icon)).icon.ToString();
					Button btn = NGUITools.FindInChild<Button>(uIWidgetContainer.gameObject, "btn_fight");
					// The id is copied into a local variable inside the loop, so each button's
					// delegate keeps its own copy id. A delegate that read goodsCopySource[i]
					// would instead see the loop index's final value.
					uint copyId = (uint)goodsCopySource[i];
					btn.onClick = delegate
					{
						Singleton<CopyControl>.Instance.OpenCopyDetailsView(copyId);
					};
					UILabel tips = NGUITools.FindInChild<UILabel>(uIWidgetContainer.gameObject, "tips");
					// Dungeons that are not open yet show a red tip in place of the fight button.
					if (!Singleton<CopyControl>.Instance.IsCopyOpened((uint)goodsCopySource[i]))
					{
						tips.text = LanguageManager.GetWord("TrumpLogic_700");
						tips.color = ColorConst.RED_COLOR;
						NGUITools.SetActive(tips, true);
						btn.SetActive(false);
					}
					else
					{
						tips.text = string.Empty;
						NGUITools.SetActive(tips, false);
						btn.SetActive(true);
					}
				}
			}
		}

		public void OpenView(uint goodsID)
		{
			this.goodsID = goodsID;
			base.OpenView();
		}

		public void OpenViewByPanleID(uint goodsID, int copyPanelID)
		{
			this.goodsID = goodsID;
			// Only panels 12, 13 and 30 set a filter. Any other panel id keeps the current value.
			switch (copyPanelID)
			{
			case 12:
				showCopySubtype = 1;
				break;
			case 13:
				showCopySubtype = 2;
				break;
			case 30:
				showCopySubtype = 3;
				break;
			}
			base.OpenView();
		}
	}
}
