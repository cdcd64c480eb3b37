/*
 * Shows a closable tip panel that compares the achievement title the player holds with the next
 * one. Init wires the close and confirm buttons, then calls SetTargetAtts twice: once with the
 * current title id from MeVo and once with that id plus one. Each call fills a text label and a
 * title label under the panel table. The table is then repositioned so rows whose text changed are
 * laid out again. The confirm button goes through openOtherView, which either closes every view
 * and opens a guided panel, or only closes this tip when CheckOpenState refuses.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Role.Tips
{
    class GotoTips_AchievementView : BaseView<GotoTips_AchievementView>
    {
        public GotoTips_AchievementView()
        {

        }
        public override string url
        {

            get { return "UI/Role/GotoTips_AchievementView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Closing only removes this tip; no other view is touched.
            FindInChild<Button>("btn_close").onClick = o => 
            {
                this.CloseView();
            };
            FindInChild<Button>("btn").onClick = OnOk;
            UITable tbl = FindInChild<UITable>("panel/Table");

            // Both rows use the same SetTargetAtts; the label name "attnow" is the only thing that
            // lets it tell the current row from the next.
            SetTargetAtts(MeVo.instance.AchieveLvl, NGUITools.FindInChild<UILabel>(tbl.gameObject, "attnow"), NGUITools.FindInChild<UILabel>(tbl.gameObject, "now/sp"));
            SetTargetAtts((uint)(MeVo.instance.AchieveLvl + 1), NGUITools.FindInChild<UILabel>(tbl.gameObject, "attnext"), NGUITools.FindInChild<UILabel>(tbl.gameObject, "next/sp"));
            // Runs after both labels are filled, because their new text can change row heights.
            tbl.Reposition();
        }

        private void OnOk(GameObject go)
        {
            openOtherView(283);
        }
        
        private void openOtherView(int panelId)
        {
            // When the check passes, all views close before the guided panel opens, so the new
            // panel is not stacked under this tip.
            if (OpenLevelLimitManager.CheckOpenState(panelId))
            {
                ViewManager.CloseAllView();
                UIGuideConst.openByUIGuideID(panelId);
            }
            else
            {
                CloseView();
            }

        }

        private void SetTargetAtts(uint id, UILabel label, UILabel sprite)
        {
            SysAchievementTitleVo vo = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>(id);
            // An id with no table entry, such as one past the last title, shows a fixed word and
            // clears the title text.
            if (vo == null)
            {
                label.text = LanguageManager.GetWord("GotoTips_AchievementView_100");
                sprite.text = null;
            }
            else
            {
                uint[][] atts = vo.att;
                // The six range keys are seeded with 0 so the lookups below never miss a key, and
                // an absent bound reads as zero.
                Dictionary<PropertyConst, uint> att = new Dictionary<PropertyConst, uint>();
                att[PropertyConst.att_p_min] = 0;
                att[PropertyConst.att_p_max] = 0;
                att[PropertyConst.att_m_min] = 0;
                att[PropertyConst.att_m_max] = 0;
                att[PropertyConst.att_min] = 0;
                att[PropertyConst.att_max] = 0;

                var tipText = string.Format(LanguageManager.GetWord("GotoTips_AchievementView_200"), vo.achievement);
                uint point = Singleton<AchievementMode>.Instance.MyPoint;

                // Example: 30 points against a need of 50 on the next row appends "(30/50)", with
                // 30 wrapped in colour markup.
                if(point < vo.achievement)
                {
                    if (label.name != "attnow")
                    {
                        tipText += string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", point), vo.achievement) + "\n";
                    }
                    else
                    {
                        // On the current row, an unmet requirement drops the requirement text and
                        // leaves just a line break.
                        tipText = "\n";
                    }
                }
                else
                {
                    // A met requirement keeps its text, wrapped in a different colour markup.
                    tipText = string.Format("[0ea4cf]{0}[-]", tipText) + "\n";
                }

                string ats = string.Empty;
                foreach (var d in atts)
                {
                    // Each row is read as [property id, value], so every row needs at least two
                    // entries.
                    PropertyConst id1 = (PropertyConst)d[0];
                    if (d[1] == 0) continue;
                    // Range bounds are stored instead of formatted, so each min and max pair
                    // prints together on one line.
                    if (id1 == PropertyConst.att_p_max || id1 == PropertyConst.att_p_min || id1 == PropertyConst.att_m_max || id1 == PropertyConst.att_m_min || id1 == PropertyConst.att_max || id1 == PropertyConst.att_min)
                    {
                        att[id1] = d[1];
                    }
                    else
                    {                        
                        ats += VoUtils.RoleAttrFormat(id1, d[1], false) + "\n";
                    }
                }

                // Only the first pair with a nonzero bound is printed, checked in the order att_p,
                // att_m, then att_min/att_max. Example: att_p_min 100 and att_p_max 150 give
                // "name:100-150".
                if (att[PropertyConst.att_p_max] != 0 || att[PropertyConst.att_p_min] != 0)
                {
                    tipText += PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) +
                        ":" + att[PropertyConst.att_p_min] + "-" + att[PropertyConst.att_p_max] + "\n";
                }
                else if (att[PropertyConst.att_m_max] != 0 || att[PropertyConst.att_m_min] != 0)
                {
                    tipText += PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) +
                        ":" + att[PropertyConst.att_m_min] + "-" + att[PropertyConst.att_m_max] + "\n";
                }
                else if (att[PropertyConst.att_max] != 0 || att[PropertyConst.att_min] != 0)
                {
                    tipText += PlayerConst.getPropertyNameById(PropertyConst.att_max, true) +
                        ":" + att[PropertyConst.att_min] + "-" + att[PropertyConst.att_max] + "\n";
                }

                // The range line comes before the other attributes, which keep their table order.
                label.text = tipText + ats;
                // The title text is coloured by the entry's color value.
                sprite.text = ColorUtils.GetEquipColor(vo.color, vo.title_name);
            }
        }
    }
}
