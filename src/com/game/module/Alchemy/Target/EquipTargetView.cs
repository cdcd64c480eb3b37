/*
 * Popup that lists milestone targets for the total strengthen or polish level and the bonus
 * properties earned so far. OpenView(type) stores the target type before opening, and
 * HandleAfterOpenView calls update, which routes to setPolish or setStrength. Each setter writes
 * the total level, builds every milestone into one text block colored by whether it is reached,
 * and splits the bonus properties into two columns. The two setters differ only in the mode,
 * config table and language keys they use.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.game.module.Alchemy;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Power;
using Proto;
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using Random = UnityEngine.Random;
using com.game.module.effect;
using com.game;

namespace com.game.module.Alchemy.Target
{
    class EquipTargetView : BaseView<EquipTargetView>
    {
        private UILabel labelTotal;
        private UILabel labelAttrTotal;
        private UILabel labelAttrTotal2;
        private UILabel labelAttr;
        private UIGrid grid;
        /// <summary>
        /// Set by OpenView(TargetType) before the base open; if the base OpenView is called
        /// directly it keeps its default, Polish (0).
        /// </summary>
        private TargetType tt;

        public override string url
        {
            get
            {
                return "UI/Alchemy/EquipTargetView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            base.Init();

            labelTotal = FindInChild<UILabel>("total");
            labelAttrTotal = FindInChild<UILabel>("attrTotal");
            labelAttrTotal2 = FindInChild<UILabel>("attrTotal2");

            grid = FindInChild<UIGrid>("attr/grid");
            // labelAttr is the grid's first child; all milestones go into this single label as
            // newline-separated text.
            labelAttr = FindInChild<UILabel>("attr/grid/0");

            Button btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (o) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Refreshes on every open, so the totals reflect the mode state at that moment.
            update();
        }

        private void update()
        {
            // Any other value leaves the labels with their prefab text.
            switch (tt)
            {
                case TargetType.Polish:
                    setPolish();
                    break;
                case TargetType.Strength:
                    setStrength();
                    break;
                default:
                    break;
            }
        }

        private void setStrength()
        {
            // Every milestone whose id is at or below this total counts as reached.
            int myLevel = Singleton<StrengthenMode>.Instance.GetStrengthLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_100"), myLevel);
            string milestoneText = "";
            Dictionary<PropertyConst,int> properity = Singleton<StrengthenMode>.Instance.GetTargetProperty();
            List<SysEquipStrTargetVo> list = BaseDataMgr.instance.GetDataListByType <SysEquipStrTargetVo>();
            foreach (SysEquipStrTargetVo svo in list)
            {
                // The first color code marks reached milestones and the second marks pending ones;
                // att[0] is the property id and att[1] its value.
                milestoneText = milestoneText + ColorUtils.GetColorText(svo.id <= myLevel ? "[1aba00]" : "[5e4641]", string.Format(LanguageManager.GetWord("EquipTargetView_200"), svo.id, VoUtils.GetRoleAttr((int)svo.att[0]),
                   VoUtils.RoleAttrFormat((PropertyConst)(int)svo.att[0], svo.att[1])));
                // Every line, including the last, ends with a newline.
                milestoneText += "\n";
            }
            labelAttr.text = milestoneText;

            int temp = 0;
            string left = "";
            string right = "";
            // Properties alternate between columns in enumeration order: even positions go left
            // and odd go right, so 5 properties give 3 left and 2 right.
            foreach (var item in properity)
            {
                // The value is cast to uint before formatting.
                string s = VoUtils.RoleAttrFormat(item.Key, (uint)item.Value, false, true) + "\n";
                if (temp % 2 == 0)
                    left = left + s;
                else
                    right = right + s;
                temp++;
            }
            labelAttrTotal.text = left;
            labelAttrTotal2.text = right;
        }

        private void setPolish()
        {
            // Same layout as setStrength, but using the polish total, polish config table and
            // polish language keys.
            int myLevel = Singleton<PolishMode>.Instance.GetPolishLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_300"), myLevel);
            string milestoneText = "";
            Dictionary<PropertyConst, int> properity = Singleton<PolishMode>.Instance.GetTargetProperty();
            List<SysEquipPolishTargetVo> list = BaseDataMgr.instance.GetDataListByType<SysEquipPolishTargetVo>();
            foreach (SysEquipPolishTargetVo svo in list)
            {
                // A milestone is reached when svo.id is at or below the polish total; the color
                // codes and att indices work as in setStrength.
                milestoneText = milestoneText + ColorUtils.GetColorText(svo.id <= myLevel ? "[1aba00]" : "[5e4641]", string.Format(LanguageManager.GetWord("EquipTargetView_400"), svo.id, VoUtils.GetRoleAttr((int)svo.att[0]),
                   VoUtils.RoleAttrFormat((PropertyConst)(int)svo.att[0], svo.att[1])));
                milestoneText += "\n";
            }
            labelAttr.text = milestoneText;

            int temp = 0;
            string left = "";
            string right = "";
            foreach (var item in properity)
            {
                // Columns are split the same way as in setStrength, alternating by position.
                string s = VoUtils.RoleAttrFormat(item.Key, (uint)item.Value, false, true) + "\n";
                if (temp % 2 == 0)
                    left = left + s;
                else
                    right = right + s;
                temp++;
            }
            labelAttrTotal.text = left;
            labelAttrTotal2.text = right;
        }

        public void OpenView(TargetType type)
        {
            // tt must be set before base.OpenView, because update reads it once the view has
            // opened.
            tt = type;
            base.OpenView();
        }

        public enum TargetType
        {
            Polish = 0,
            Strength = 1
        }
    }
}
