/*
 * Binds one slot of the imprint bag to an item configuration and an owned goods record. The
 * constructor caches the slot's child widgets by name. SetDate fills those widgets and installs a
 * click handler. A click asks the server, through ImpressControl, to equip that goods on the fight
 * spirit currently selected in ImpressMode, at its current slot position, and then closes the bag
 * view.
 */
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using com.game.module;
using com.game.consts;
using com.game.module.test;
using UnityEngine.SceneManagement;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;

namespace com.game.module.FightAwake
{
    public class ImpressBagItem
    {
        private UISprite effect;//特效
        private Button itSelf;
        private UILabel lv;
        private UILabel name;
        private UILabel num;
        private UILabel property;
        private UISprite icon;
        private GameObject obj;
        private uint goodsId;
        public ImpressBagItem(GameObject go)
        {
            this.obj = go;
            this.itSelf = obj.GetComponent<Button>();
            this.lv = NGUITools.FindInChild<UILabel>(obj, "lv");
            this.name = NGUITools.FindInChild<UILabel>(obj, "name");
            this.num = NGUITools.FindInChild<UILabel>(obj, "num");
            this.property = NGUITools.FindInChild<UILabel>(obj, "property");
            this.icon = NGUITools.FindInChild<UISprite>(obj, "icon");
            this.effect= NGUITools.FindInChild<UISprite>(obj, "effect");
        }
        public void SetDate(SysItemVo vo, PGoods goods = null)
        {
            // Level and icon are shown only when both records exist. With either record null, the
            // name, count and property labels keep whatever text the reused slot object held
            // before.
            NGUITools.SetActive(lv, vo!=null&&goods!=null);
            NGUITools.SetActive(icon, vo != null && goods != null);
            if (vo != null)
            {
                if (goods != null)
                {
                    name.text = vo.name;
                    name.color = GoodsConst.GetColor((uint)vo.id);
                    num.text = goods.count.ToString();
                    lv.text= string.Format("[4958c5]{0}[-]", "Lv"+ goods.lvl);
                    icon.atlas = GetAtlasFromeIconId((uint)vo.icon);
                    icon.spriteName = vo.icon.ToString();
                    effect.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
                    // If the atlas has no sprite for the icon id, a fixed fallback sprite name is
                    // shown instead.
                    if (icon.atlas.GetSprite(vo.icon.ToString()) == null)
                    {
                        icon.spriteName = "100000";
                    }
                    var imp = BaseDataMgr.instance.GetDataById<SysImprinting>((uint)vo.id);
                    // Row 0 of grow holds the attribute key at index 0 and the bonus for each
                    // level at the other indexes. For example, a level 3 goods reads grow[0][3],
                    // so that row must be longer than the goods level.
                    property.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("Role.Attr"+ imp.grow[0][0] )) + string.Format("[1aba00]{0}[-]", " +" + imp.grow[0][goods.lvl]);
                    itSelf.onClick = (GameObject o) =>
                    {
                        // If the current spirit already carries an imprint with the same item id,
                        // a message is shown and no request is sent.
                        var list = Singleton<ImpressMode>.Instance.CurPFightSpirit.imprint.Find(e => e.goodsId == vo.id);
                        if (list != null)
                        {
                            MessageManager.Show(LanguageManager.GetWord("ImpressBagView_100"));
                            return;
                        }
                        // Sends goods.id, the owned instance, and not the item id. The view closes
                        // at once, without waiting for the reply that Fun_119_6 handles.
                        Singleton<ImpressControl>.Instance.GetImprintPuton(Singleton<ImpressMode>.Instance.CurPFightSpirit.fsId,(byte)(Singleton<ImpressMode>.Instance.currentPos), goods.id);
                        Singleton<ImpressBagView>.Instance.CloseView();
                    };
                }
            }
 
        }
        /// <summary>
        /// Both branches resolve the CommonIcon atlas, so the result is that atlas whether or not
        /// the sprite exists. SetDate checks the sprite again after assigning it.
        /// </summary>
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
