/*
 * Drives one row of the imprint-resolve list, the screen that picks bag items to resolve. The
 * constructor caches the row's child widgets. SetDate then fills them from an item definition and
 * a bag entry. A click on the row ticks or unticks it and reports the goods id to
 * ImpressResolveView's shared resolveList through ButtonEventClick. The view builds a new wrapper
 * for every row on each refresh, so the tick state shown always comes from resolveList and never
 * from this object.
 */
using System;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.consts;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;


namespace com.game.module.FightAwake
{
    public class ImpressResolveItem 
    {
        Button itSelf;
        UILabel lv;
        UILabel name;
        UILabel num;
        UILabel property;
        UISprite icon;
        UISprite effect;
        GameObject obj;
        GameObject gou;
        uint goodsId;

        
        /// <summary>
        /// Child lookups go by name under the row object, so the row prefab must contain children
        /// named itemName, num, property, icon, effect and gou.
        /// </summary>
        public ImpressResolveItem(GameObject go)
        {
            obj = go;
            itSelf = obj.GetComponent<Button>();
            name = NGUITools.FindInChild<UILabel>(obj, "itemName");
            num = NGUITools.FindInChild<UILabel>(obj, "num");
            property = NGUITools.FindInChild<UILabel>(obj, "property");
            icon = NGUITools.FindInChild<UISprite>(obj, "icon");
            effect = NGUITools.FindInChild<UISprite>(obj, "effect");
            gou = NGUITools.FindChild(obj, "gou");
        }

        public void SetDate(SysItemVo vo, PCustomDataType.PGoods goods = null)
        {

            // Icon and frame show only when both the definition and the bag entry exist. If vo is
            // non-null but goods is null, the labels keep whatever text an earlier call left.
            NGUITools.SetActive(icon, vo != null && goods != null);
            NGUITools.SetActive(effect, vo != null && goods != null);

            if (vo != null)
            {//物品信息
                if (goods != null)
                {
                    // The tick mark mirrors resolveList, so a row reused after a colour-wide
                    // select or a refresh shows the right state.
                    gou.SetActive(Singleton<ImpressResolveView>.Instance.resolveList.Contains(goods.id));
                    // The level is appended straight after the name, so name "X" with lvl 3 gives
                    // "XLv3".
                    name.text = vo.name+"Lv"+goods.lvl;
                    name.color = GoodsConst.GetColor((uint)vo.id);
                    num.text = goods.count.ToString();
                    icon.atlas = GetAtlasFromeIconId((uint)vo.icon);
                    icon.spriteName = vo.icon.ToString();
                    // If the atlas has no sprite named after the icon id, sprite "100000" is shown
                    // instead.
                    if (icon.atlas.GetSprite(vo.icon.ToString()) == null)
                    {
                        icon.spriteName = "100000";
                    }
                    effect.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
                    SysImprinting imprint = BaseDataMgr.instance.GetDataById<SysImprinting>((uint)vo.id);
                    // Only the first grow entry is shown: its attribute id picks the word key
                    // "Role.Attr"+id, and its amount is shown after " +". Both are wrapped in NGUI
                    // colour tags ([rrggbb]...[-]).
                    property.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("Role.Attr" + imprint.grow[0][0])) + string.Format("[1aba00]{0}[-]", " +"+ imprint.grow[0][1]);
                
                    // The handler is replaced on every SetDate and captures this call's goods.
                    // Colour 0 keeps ButtonEventClick from touching other items, so only goods.id
                    // is added or removed, according to the new tick state.
                    itSelf.onClick = (GameObject o) =>
                    {
                        gou.SetActive(!gou.activeSelf);
                        Singleton<ImpressResolveView>.Instance.ButtonEventClick(1,0, goods.id, gou.activeSelf);
                    };
                }
            }
        }
     
        /// <summary>
        /// Both branches return the "CommonIcon" atlas from AtlasManager, so the result does not
        /// depend on iconId. Callers check the sprite afterwards and fall back to "100000".
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        { 

            UIAtlas uIAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (uIAtlas == null || uIAtlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return uIAtlas;
        }
    }
}
