/*
 * Shows one trump in a selection list, with an item icon, name, fight value, an attribute-type
 * icon and three star sprites. Init finds the children, puts an ItemContainer on "wupin" that
 * first shows the empty icon, and routes its clicks to FaboOnClick. SetTrumpInfo stores the mode
 * and trump, hides the row when the trump is null, and otherwise fills the icon and labels. The
 * mode decides both whether the name is shown and whether a click does anything.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.vo;
using com.game;
using com.game.consts;
using com.game.module;
using com.game.utils;
using com.elrinia.bases.debug;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class TrumpSelectItem
    {
        public GameObject trumpExpGameObejct;
        /// <summary>
        /// Trump from the last SetTrumpInfo call; FaboOnClick reads its pTrump id, so a click
        /// should only reach it after a non-null trump is bound.
        /// </summary>
        private TrumpVo trumpInfo;
        private ItemContainer item;

        private UILabel labName;
        private UILabel labLevel;
        private UISprite fiveIcon;
        private List<UISprite> starIcons;
        private UISlider sldExp;
        private UILabel labFight;

        /// <summary>
        /// Set on every SetTrumpInfo call and read by the click handler, so the last mode given
        /// decides click behaviour.
        /// </summary>
        private SelectFromMode fromMode;
        private UILabel labLevelUp;
        private int num;
        private bool isPress;


        private int totalExp;

        public void Init(GameObject obj)
        {
            trumpExpGameObejct = obj;
            initView();
        }

        private void initView()
        {
            fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/icon");
            starIcons = new List<UISprite>();
            // Expects children star0 to star2 under yuankuang/stars; list positions match those
            // suffixes.
            for (int i = 0; i < 3; i++)
            {
                UISprite icon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/stars/star" + i);
                starIcons.Add(icon);
            }

            labName = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "name");
            labFight = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "fight");
            labLevel = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "level");

            fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/icon");

            sldExp = NGUITools.FindInChild<UISlider>(trumpExpGameObejct, "psb_exp");
            GameObject wupin = NGUITools.FindChild(trumpExpGameObejct, "wupin");
            // AddMissingComponent reuses an ItemContainer already on "wupin", so running Init
            // again does not stack containers.
            item = NGUITools.AddMissingComponent<ItemContainer>(wupin);
            item.initContainer();
            // Starts with the empty icon as a base good until SetTrumpInfo supplies a trump.
            Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            item.onClick = FaboOnClick;
        }

        /// <summary>
        /// Only in RentSelectVieMode is the click passed on, with the trump's pTrump id, to
        /// TrumpSelectView; other modes ignore it.
        /// </summary>
        private void FaboOnClick(GameObject go)
        {
            if (fromMode == SelectFromMode.RentSelectVieMode)
            {
                Singleton<TrumpSelectView>.Instance.trumpOnClick(trumpInfo.pTrump.id);
            }
        }


        public void SetTrumpInfo(TrumpVo info, SelectFromMode mode)
        {
            // The mode is stored before the null check, so even a hidden row keeps the latest
            // mode.
            fromMode = mode;
            trumpInfo = info;
            if (trumpInfo == null)
            {
                trumpExpGameObejct.SetActive(false);
                return;
            }

            // The icon is keyed by the SysTrump id as a Trump item, replacing the empty icon set
            // in initView.
            Singleton<ItemManager>.Instance.InitItem(item, trumpInfo.SysTrump.id, ItemType.Trump);
            // RentSelectVieMode blanks the name; every other mode shows trumpInfo.Name.
            if (fromMode == SelectFromMode.RentSelectVieMode)
            {
                labName.text = string.Empty;
            }
            else
            {
                labName.text = trumpInfo.Name;
            }
            // Localized prefix followed by the fight value, concatenated as text.
            labFight.text = LanguageManager.GetWord("TrumpSelectItem_100") + trumpInfo.fight;
            fiveIcon.spriteName = UIUtils.GetAttTypeImageName(trumpInfo.SysTrump.type);
            //显示几颗绿星
            for (int i = 0; i < 3; i++)
            {
                if (i < 0)
                {
                    starIcons[i].spriteName = "star02";
                }
                else
                {
                    starIcons[i].spriteName = "star01";
                }
            }

            // Reactivates the row, since a previous null trump may have hidden it.
            trumpExpGameObejct.SetActive(true);
        }
    }
}
