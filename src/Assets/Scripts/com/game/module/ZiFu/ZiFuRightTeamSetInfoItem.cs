/*
 * Drives one slot of the team setup list. Init finds the child widgets and hooks the button, and
 * Show fills the slot from a TrumpVo or clears it. A click records in ZiFuMode which slot was
 * chosen and whether it was empty or held a trump.
 */
using com.game.Public.UICommon;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.test;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.vo;

namespace Assets.Scripts.com.game.module.ZiFu
{
    public class ZiFuRightTeamSetInfoItem : MonoBehaviour
    {
        UISprite effect_bg; //幻兽底图
        UISprite icon;
        UISprite pzk; //幻兽品质框
        UIToggle Tog;
        Button btn;

        /// <summary>
        /// Null when the slot is empty; OnSet reads it to choose between placing a new trump and
        /// swapping one.
        /// </summary>
        public TrumpVo Vo;

        /// <summary>
        /// Must run before Show or a click, because both use the widgets found here.
        /// </summary>
        public void Init()
        {
            btn = NGUITools.FindInChild<Button>(gameObject);
            Tog = NGUITools.FindInChild<UIToggle>(gameObject);
            effect_bg = NGUITools.FindInChild<UISprite>(gameObject, "effect_background");
            icon = NGUITools.FindInChild<UISprite>(gameObject, "icon");
            pzk = NGUITools.FindInChild<UISprite>(gameObject, "pzk");
            btn.onClick = OnSet;
        }

        public void Show(TrumpVo ShowVo)
        {
            if (ShowVo != null)
            {
                Vo = ShowVo;
                SysTrumpVo vo = ShowVo.SysTrump;
                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)vo.icon);
                effect_bg.atlas =
                    Singleton<AtlasManager>.Instance.GetAtlas("common");
                // The frame sprite name is the quality frame name for the title with "1" appended.
                effect_bg.spriteName = UIUtils.getItemFrameNameByColor(vo.title) + "1";
                icon.spriteName = vo.icon.ToString();
                pzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                pzk.spriteName = TrumpLogic.GetTrumpColorBorder(vo.title);
            }
            else
            {
                // Clearing the atlases hides the images but keeps the widgets.
                Vo = null;
                icon.atlas = null;
                effect_bg.atlas = null;
                pzk.atlas = null;
            }
        }

        public void OnSet(GameObject go)
        {
            if (Vo == null)
            {
                Singleton<ZiFuMode>.Instance.IsTeamSetNewSet = true;
                Singleton<ZiFuMode>.Instance.IsTeamSetChange = false;
            }
            else
            {
                Singleton<ZiFuMode>.Instance.IsTeamSetNewSet = false;
                Singleton<ZiFuMode>.Instance.IsTeamSetChange = true;
                Singleton<ZiFuMode>.Instance.NowChoiceTrumpID = Vo.pTrump.id;
            }
            Tog.value = true;
            // The index comes from the clicked object's name, so each slot object must be named
            // with an integer, or int.Parse throws.
            Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex = int.Parse(go.name);
        }
    }
}
