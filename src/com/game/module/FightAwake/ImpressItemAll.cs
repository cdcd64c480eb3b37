/*
 * Fills one imprint list row from an item record: the item's name tinted by its color, its slot
 * icon, and the first growth attribute with its bonus. The constructor caches the child widgets by
 * name once. SetDate then reads the SysImprinting row with the same id to build the attribute
 * text.
 */
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.FightAwake
{
	public class ImpressItemAll
	{
		private UILabel lv;

		private UILabel name;

		private UILabel property;

		private UISprite icon;

		private ItemContainer item;

		private UnityEngine.GameObject obj;

		private uint goodsId;

		public ImpressItemAll(UnityEngine.GameObject go)
		{
			obj = go;
			// The child gets its ItemContainer only once, so a wrapper built again on a reused row
			// adds none.
			NGUITools.FindChild(obj, "item").AddMissingComponent<ItemContainer>().initContainer();
			item = NGUITools.FindChild(obj, "item").GetComponent<ItemContainer>();
			lv = NGUITools.FindInChild<UILabel>(obj, "lv");
			name = NGUITools.FindInChild<UILabel>(obj, "name");
			property = NGUITools.FindInChild<UILabel>(obj, "property");
			icon = NGUITools.FindInChild<UISprite>(obj, "icon");
		}

		public void SetDate(SysItemVo vo)
		{
			name.text = vo.name;
			name.color = GoodsConst.GetColor((uint)vo.id);
			item.setGoods((uint)vo.id, 0u, true);
			item.updateGoodsSprite(true);
			item.spriteIcon.atlas = GetAtlasFromeIconId((uint)vo.icon);
			// If the atlas has no sprite named after the icon id, the slot shows the fixed
			// fallback sprite "100000".
			if (item.spriteIcon.atlas.GetSprite(vo.icon.ToString()) == null)
			{
				item.spriteIcon.spriteName = "100000";
			}
			SysImprinting dataById = BaseDataMgr.instance.GetDataById<SysImprinting>((uint)vo.id);
			// Uses only the first growth pair: grow[0][0] is appended to "Role.Attr" to find the
			// attribute's word, and grow[0][1] is the bonus. For example, {3, 50} gives the word
			// for "Role.Attr3" in brown followed by " +50" in green, using NGUI color tags.
			property.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("Role.Attr" + dataById.grow[0][0])) + string.Format("[1aba00]{0}[-]", " +" + dataById.grow[0][1]);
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
