/*
 * Shows a closable tip panel that compares the fame title the player holds with the next one. Init
 * binds the close and confirm buttons. It then fills the current row from MeVo's FameTitleId and
 * the next row from that id plus one, and repositions the table afterwards. SetTargetAtts builds
 * one label from the entry's fame requirement, the player's points from FameModel and the entry's
 * attribute rows. It also sets an icon sprite from the "TitleIcon" atlas. The confirm button
 * either closes all views and opens a guided panel, or just closes this tip.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.vo;
using UnityEngine;
using com.game.utils;


namespace com.game.module.Role.Tips
{
    class GotoTips_FameView : BaseView<GotoTips_FameView>
    {
        public GotoTips_FameView()
        {
        }

        public override string url
        {

            get { return "UI/Role/GotoTips_FameView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o => 
            {
                this.CloseView();
            };
            // Confirm goes through openOtherView with a fixed panel id.
            FindInChild<Button>("btn").onClick = OnOk;
            UITable tbl = FindInChild<UITable>("panel/Table");

            SetTargetAtts(MeVo.instance.FameTitleId, NGUITools.FindInChild<UILabel>(tbl.gameObject, "attnow"), NGUITools.FindInChild<UISprite>(tbl.gameObject, "now/sp"));
            SetTargetAtts((uint)(MeVo.instance.FameTitleId + 1), NGUITools.FindInChild<UILabel>(tbl.gameObject, "attnext"), NGUITools.FindInChild<UISprite>(tbl.gameObject, "next/sp"));
            // Relayout is done last, because the label text set above can change row heights.
            tbl.Reposition();
        }
        private void OnOk(GameObject go)
        {
            openOtherView(180);
        }

        private void openOtherView(int panelId)
        {
            // When the open check fails, this tip is closed and nothing else opens.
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

        private void SetTargetAtts(uint id, UILabel label, UISprite sprite)
        {
            SysfameVo vo = BaseDataMgr.instance.GetDataById<SysfameVo>(id);
            // A missing entry, for example past the highest title, shows a fixed word and empties
            // the sprite name.
            if (vo == null)
            {
                label.text = LanguageManager.GetWord("GotoTips_FameView_100");
                sprite.spriteName = null;
            }
            else
            {
                uint[][] atts = vo.att;
                // Every range key starts at 0, so the checks further down can index without a
                // missing-key error.
                Dictionary<PropertyConst, uint> att = new Dictionary<PropertyConst, uint>();
                att[PropertyConst.att_p_min] = 0;
                att[PropertyConst.att_p_max] = 0;
                att[PropertyConst.att_m_min] = 0;
                att[PropertyConst.att_m_max] = 0;
                att[PropertyConst.att_min] = 0;
                att[PropertyConst.att_max] = 0;

                var tipText = string.Format(LanguageManager.GetWord("GotoTips_FameView_200"), vo.fame);
                uint point = Singleton<FameModel>.Instance.MyPoint;

                // Example: 120 points against a need of 200 on the next row appends "(120/200)",
                // with 120 in colour markup.
                if(point < vo.fame)
                {
                    if (label.name != "attnow")
                    {
                        tipText += string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", point), vo.fame) + "\n";
                    }
                    else
                    {
                        // On the "attnow" row, an unmet requirement leaves only a line break in
                        // place of the requirement.
                        tipText = "\n";
                    }
                }
                else
                {
                    tipText = string.Format("[0ea4cf]{0}[-]", tipText) + "\n";
                }

                string ats = string.Empty;
                foreach (var d in atts)
                {
                    // Each row must hold at least [property id, value]; a zero value is skipped
                    // entirely.
                    PropertyConst id1 = (PropertyConst)d[0];
                    if (d[1] == 0) continue;
                    // Min and max bounds are collected here so they can be printed as a single
                    // range line.
                    if (id1 == PropertyConst.att_p_max || id1 == PropertyConst.att_p_min || id1 == PropertyConst.att_m_max || id1 == PropertyConst.att_m_min || id1 == PropertyConst.att_max || id1 == PropertyConst.att_min)
                    {
                        att[id1] = d[1];
                    }
                    else
                    {
                        ats += VoUtils.RoleAttrFormat(id1,  d[1],false) + "\n";
                    }
                }

                // Only one range line is shown: att_p takes precedence over att_m, which takes
                // precedence over att_min/att_max. Example: att_m_min 40 and att_m_max 60 with no
                // att_p bounds print "name:40-60".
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

                label.text = tipText + ats;
                // The atlas is set before the sprite name, so the name is looked up in the
                // "TitleIcon" atlas.
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                sprite.spriteName = vo.res_id.ToString();
                // Resizes the sprite to its image size after the name changes.
                sprite.MakePixelPerfect();
            }
        }

    }
}
