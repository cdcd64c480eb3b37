/*
 * Shows one relic entry in a list. Init looks up the name label, icon, arrow and frame sprites
 * among the object's children and hides the arrow, so it must run before SetInfo or SetArrow.
 * SetInfo then fills the name and icon from table data, and SetArrow toggles the arrow.
 */
using UnityEngine;
using com.game.data;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.vo;

namespace com.game.module.Relic
{
    public class RelicItem : MonoBehaviour
    {
        private UILabel Name;
        private UISprite Icon;
        private UISprite Arrow;
        private UISprite EffectBg;
        public SysRelicVo Vo;
        public void Init()
        {
            Name = gameObject.FindInChild<UILabel>("name");
            Icon = gameObject.FindInChild<UISprite>("head/icon");
            Arrow = gameObject.FindInChild<UISprite>("Arrow");
            Arrow.SetActive(false);
            EffectBg = gameObject.FindInChild<UISprite>("head/effect_background");
        }

        public void SetInfo(SysRelicVo vo,int lvl)
        {
            Vo = vo;
            Name.text = vo.name;

            var temp = Singleton<RelicMode>.Instance.GetManCountInBreak(lvl, (int)vo.type);

            // The break row for this level and relic type holds one model id per job; the player's
            // job is 1-based, so job 1 reads relic_id[0].
            var Modelvo = BaseDataMgr.instance.GetDataById<SysRelicModel>(temp.relic_id[MeVo.instance.job - 1]);

            Icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(Modelvo.icon);
            Icon.spriteName = Modelvo.icon.ToString();

            EffectBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            EffectBg.spriteName = UIUtils.getItemFrameNameByColor(5) + "1";
        }

        public void SetArrow(bool isShow)
        {
            Arrow.SetActive(isShow);
        }
    }
}
