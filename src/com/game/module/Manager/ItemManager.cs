using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Manager
{
	/// <summary>
	/// Item cells: the parts every cell is made of (GetItemContainer) and the icon of what a cell
	/// shows (InitItem).
	/// </summary>
	public class ItemManager : Singleton<ItemManager>
	{
		/// <summary>
		/// The id of an empty cell.
		/// </summary>
		public uint EMPTY_ICON = 0;
		/// <summary>
		/// The id of a locked cell.
		/// </summary>
		public uint LOCK_ICON = 1;

		private const string ITEM_CONTAINER_URL = "UI/Common/ItemContainer.assetbundle";
		private const string LOCK_SPRITE = "suo";

		private GameObject itemContainerPrefab;

		/// <summary>
		/// A new copy of the cell parts (icon, background, number …), which ItemContainer moves onto
		/// its own object.
		/// </summary>
		public GameObject GetItemContainer()
		{
			if (itemContainerPrefab == null)
			{
				AssetManager.Instance.LoadAsset<GameObject>(ITEM_CONTAINER_URL, delegate(GameObject prefab)
				{
					itemContainerPrefab = prefab;
				});
			}
			return Object.Instantiate(itemContainerPrefab);
		}

		public void InitItem(Component cell, uint id, ItemType type, bool showJobIcon = true, bool noPool = false)
		{
			InitItem(cell.gameObject, id, type, showJobIcon, noPool);
		}

		/// <summary>
		/// Shows the icon of the goods, equipment or companion id on the cell's "icon" sprite;
		/// EMPTY_ICON clears it and the cell's count and LOCK_ICON shows the lock.
		/// </summary>
		public void InitItem(GameObject cell, uint id, ItemType type, bool showJobIcon = true, bool noPool = false)
		{
			UISprite icon = NGUITools.FindInChild<UISprite>(cell, ItemContainer.IC_ICON);
			if (icon == null)
			{
				return;
			}
			icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			if (id == EMPTY_ICON)
			{
				icon.spriteName = string.Empty;
				UILabel numLabel = NGUITools.FindInChild<UILabel>(cell, ItemContainer.IC_NUM);
				if (numLabel != null)
				{
					numLabel.text = string.Empty;
				}
			}
			else if (id == LOCK_ICON)
			{
				icon.spriteName = LOCK_SPRITE;
			}
			else
			{
				icon.SetItemIcon(GetIconId(id, type));
			}
		}

		/// <summary>
		/// other is what the cell stands for, when the caller has it; isHideLevel hides the level
		/// tag.
		/// </summary>
		public void InitItem(GameObject cell, uint id, ItemType type, object other, bool isHideLevel = false)
		{
			InitItem(cell, id, type);
			if (isHideLevel)
			{
				NGUITools.SetActive(NGUITools.FindChild(cell, ItemContainer.IC_LV_TAG), false);
			}
		}

		/// <summary>
		/// A cell for one of the player's companions, by its unique id.
		/// </summary>
		public void InitItemByUId(GameObject cell, uint uid, ItemType type)
		{
			TrumpVo trump = Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpById(uid);
			InitItem(cell, trump == null ? EMPTY_ICON : trump.trumpId, type);
		}

		/// <summary>
		/// Every item icon is in the CommonIcon atlas.
		/// </summary>
		public UIAtlas GetAtlasFromeIconId(uint iconId)
		{
			return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
		}

		private long GetIconId(uint id, ItemType type)
		{
			if (type == ItemType.Trump)
			{
				SysTrumpVo trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(id);
				return trump == null ? id : trump.icon;
			}
			if (GoodsConst.IsEquip(id))
			{
				SysEquipVo equip = BaseDataMgr.instance.getEquipVo(id);
				return equip == null ? id : equip.icon;
			}
			SysItemVo item = BaseDataMgr.instance.getGoodsVo(id);
			return item == null ? id : item.icon;
		}
	}
}
