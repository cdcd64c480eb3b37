/*
 * Drives one slot in the imprint panel's slot column. SetDate has two modes. With both an item
 * record and an equipped imprint, it shows the level, icon and frame. It shows an upgrade arrow
 * when the player's essence covers the next-level cost, and a click selects that imprint and
 * refreshes ImpressView's detail side. With no item record it shows an empty slot, and a click
 * records the slot position and opens the imprint bag. ImpressMode.currentPos is the selection
 * shared between slots. SetSuo locks or unlocks the slot.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.FightAwake
{
	public class ImpressItemLeft
	{
		private Button itSelf;

		private UILabel lv;

		private UISprite icon;

		private UISprite suo;

		private UISprite effect;

		private UISprite up;

		private UISprite Select;

		public UnityEngine.GameObject obj;

		private uint goodsId;

		public ImpressItemLeft(UnityEngine.GameObject go)
		{
			this.obj = go;
			this.itSelf = this.obj.GetComponent<Button>();
			this.lv = NGUITools.FindInChild<UILabel>(this.obj, "lvl");
			this.icon = NGUITools.FindInChild<UISprite>(this.obj, "icon");
			this.suo = NGUITools.FindInChild<UISprite>(this.obj, "suo");
			this.effect = NGUITools.FindInChild<UISprite>(this.obj, "effect");
			this.Select = NGUITools.FindInChild<UISprite>(this.obj, "Select");
			this.up = NGUITools.FindInChild<UISprite>(this.obj, "up");
		}

		public void SetDate(SysItemVo vo, int pos = 1, PCustomDataType.PImprint goods = null, bool canshowUp = false)
		{
			// Level, icon and frame show only when both vo and goods are present. A non-null vo
			// with null goods hides these three and changes nothing else.
			NGUITools.SetActive(this.lv.gameObject, vo != null && goods != null);
			NGUITools.SetActive(this.icon.gameObject, vo != null && goods != null);
			NGUITools.SetActive(this.effect.gameObject, vo != null && goods != null);
			if (vo != null)
			{
				if (goods != null)
				{
					SysImprinting dataById = BaseDataMgr.instance.GetDataById<SysImprinting>(goods.goodsId);
					// exp is indexed by lvl - 1, the cost to go up from the current level. Level 3
					// with five costs reads exp[2]. At level 6 the index falls past the table,
					// which is treated as no further upgrade.
					if (goods.lvl - 1 < dataById.exp.Length)
					{
						// The cost is widened through ulong to long so it compares against the
						// long EssenceNum.
						NGUITools.SetActive(this.up.gameObject, Singleton<ImpressMode>.Instance.EssenceNum >= (long)((ulong)dataById.exp[goods.lvl - 1]));
					}
					else
					{
						NGUITools.SetActive(this.up.gameObject, false);
					}
					this.lv.color = GoodsConst.GetColor((uint)vo.id);
					this.lv.text = "Lv" + goods.lvl;
					this.icon.atlas = GetAtlasFromeIconId((uint)vo.icon);
					this.icon.spriteName = vo.icon.ToString();
					// The frame sprite name is the name for the item's color with "1" appended.
					this.effect.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
					NGUITools.SetActive(this.Select.gameObject, Singleton<ImpressMode>.Instance.currentPos == goods.pos);
					// This check runs after spriteName is set, so a missing sprite is replaced by
					// the fixed fallback name.
					if (this.icon.atlas.GetSprite(vo.icon.ToString()) == null)
					{
						this.icon.spriteName = "100000";
					}
					// Assigning onClick replaces any earlier handler, so a reused slot acts only
					// on the imprint captured here. currentPos is set before UpdateSelect so the
					// highlight moves to this slot.
					this.itSelf.onClick = new UIWidgetContainer.VoidDelegate(delegate(GameObject o)
					{
						Singleton<ImpressMode>.Instance.currentPos = goods.pos;
						Singleton<ImpressView>.Instance.CurrentPGoods = goods;
						Singleton<ImpressView>.Instance.UpdateRightItem(goods);
						Singleton<ImpressView>.Instance.UpdateSelect();
					});
				}
			}
			else
			{
				// An empty slot is highlighted when the shared position equals its own pos, which
				// defaults to 1.
				NGUITools.SetActive(this.Select.gameObject, Singleton<ImpressMode>.Instance.currentPos == pos);
				// The arrow on an empty slot needs both a non-empty bag and the caller's
				// permission.
				NGUITools.SetActive(this.up.gameObject, Singleton<ImpressMode>.Instance.BagList.Count > 0 && canshowUp);
				this.itSelf.onClick = new UIWidgetContainer.VoidDelegate(delegate(GameObject o)
				{
					// The highlight is turned on at once. Then the position is recorded, the bag
					// opens, selection is redrawn, and the detail side is cleared with null.
					NGUITools.SetActive(this.Select.gameObject, true);
					Singleton<ImpressMode>.Instance.currentPos = pos;
					Singleton<ImpressBagView>.Instance.OpenView();
					Singleton<ImpressView>.Instance.UpdateSelect();
					Singleton<ImpressView>.Instance.UpdateRightItem(null);
				});
			}
		}

		/// <summary>
		/// Locking hides the highlight, shows the lock sprite and disables the collider so the slot
		/// cannot be clicked. Unlocking turns the collider back on.
		/// </summary>
		public void SetSuo(bool state)
		{
			NGUITools.SetActive(this.Select.gameObject, false);
			NGUITools.SetActive(this.suo.gameObject, state);
			this.itSelf.GetComponent<BoxCollider>().enabled = !state;
		}

		public UIAtlas GetAtlasFromeIconId(uint iconId)
		{
			UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
			{
				return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			}
			return atlas;
		}
	}
}
