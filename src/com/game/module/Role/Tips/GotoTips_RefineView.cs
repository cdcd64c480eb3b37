/*
 * Builds a tip showing the refine bonus currently active across all equipment, plus the next
 * refine bonus and how many positions already reach it, with a button to panel 124. Init asks
 * GetAtt for both texts and puts them into the now and next labels. GetAtt finds the lowest refine
 * level among equipment positions and walks the SysPurify table to the nearest levels that carry
 * bonus targets. GetTargetAtts renders one record as text.
 */
namespace com.game.module.Role.Tips
{
    using Assets.Scripts.com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    internal class GotoTips_RefineView : BaseView<GotoTips_RefineView>
    {
        public override string url
        {
            get { return "UI/Role/GotoTips_RefineView.assetbundle"; }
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
            this.FindInChild<Button>("btn_close").onClick = go => CloseView();
            this.FindInChild<Button>("btn").onClick = OnOk;

            string nowAtt;
            string nextAtt;
            GetAtt(out nowAtt, out nextAtt);
            UITable table = this.FindInChild<UITable>("panel/Table");
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text = nowAtt;
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text = nextAtt;
            table.Reposition();
        }

        private void OnOk(GameObject go)
        {
            openOtherView(124);
        }

        private void openOtherView(int panelId)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                ViewManager.CloseAllView(false, null);
                UIGuideConst.openByUIGuideID(panelId, null);
            }
            else
            {
                CloseView();
            }
        }

        private void GetAtt(out string nowAtt, out string nextAtt)
        {
            List<PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;
            // Starting at uint.MaxValue lets any position's refine replace it, so the loop yields
            // the lowest refine over all positions.
            uint minRefine = uint.MaxValue;
            foreach (PEquipPos pos in equipPos)
            {
                if (pos.refine < minRefine)
                {
                    minRefine = pos.refine;
                }
            }

            // Walks downward from the lowest refine until it finds a record with a non-empty
            // target list or a lookup returns null. Because the decrement follows each lookup,
            // minRefine ends one below the id of the record kept. For example, min 7 with record 7
            // empty and record 6 filled leaves purify at 6 and minRefine at 5.
            SysPurify purify;
            do
            {
                purify = BaseDataMgr.instance.GetDataById<SysPurify>(minRefine);
                minRefine--;
            }
            while (purify != null && purify.target.Length == 0);
            nowAtt = GetTargetAtts(purify, -1);

            // The upward search begins just above the kept level. Continuing the example,
            // nextRefine starts at 6 and its first lookup is 7; if 7 is empty and 8 is filled, the
            // next target is 8.
            uint nextRefine = minRefine + 1;
            do
            {
                nextRefine++;
                purify = BaseDataMgr.instance.GetDataById<SysPurify>(nextRefine);
            }
            while (purify != null && purify.target.Length == 0);

            // Positions at or above the next target's level count as reached, giving the progress
            // figure in the next label.
            int reached = 0;
            foreach (PEquipPos pos in equipPos)
            {
                if (pos.refine >= nextRefine)
                {
                    reached++;
                }
            }
            nextAtt = GetTargetAtts(purify, reached);
        }

        private string GetTargetAtts(SysPurify vo, int num = -1)
        {
            // A null record, or one with no targets, shows the localized fallback text. The title
            // is built from the record's star value.
            if (vo == null || vo.target.Length == 0)
            {
                return LanguageManager.GetWord("GotoTips_RefineView_100");
            }

            string title = "[0ea4cf]" + string.Format(LanguageManager.GetWord("GotoTips_RefineView_200"), vo.star);
            if (num >= 0)
            {
                title = title + "[8b7560]" + string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", num), Singleton<RoleMode>.Instance.equipPos.Count) + "\n";
            }
            else
            {
                title = string.Format("[8b7560]{0}[-]", title) + "\n";
            }

            Dictionary<PropertyConst, uint> ranges = new Dictionary<PropertyConst, uint>();
            ranges[PropertyConst.att_p_min] = 0;
            ranges[PropertyConst.att_p_max] = 0;
            ranges[PropertyConst.att_m_min] = 0;
            ranges[PropertyConst.att_m_max] = 0;
            ranges[PropertyConst.att_min] = 0;
            ranges[PropertyConst.att_max] = 0;

            string others = string.Empty;
            // Range bounds are collected into ranges, and only one range line is printed, physical
            // before magic before generic. Each other non-zero attribute gets its own formatted
            // line.
            foreach (uint[] attr in vo.target)
            {
                PropertyConst type = (PropertyConst)attr[0];
                if (attr[1] == 0)
                {
                    continue;
                }
                if (ranges.ContainsKey(type))
                {
                    ranges[type] = attr[1];
                }
                else
                {
                    others = others + VoUtils.RoleAttrFormat(type, attr[1], false, true, true, ":", string.Empty, string.Empty) + "\n";
                }
            }

            string range = string.Empty;
            if (ranges[PropertyConst.att_p_max] != 0 || ranges[PropertyConst.att_p_min] != 0)
            {
                range = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" + ranges[PropertyConst.att_p_min] + "-" + ranges[PropertyConst.att_p_max] + "\n";
            }
            else if (ranges[PropertyConst.att_m_max] != 0 || ranges[PropertyConst.att_m_min] != 0)
            {
                range = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" + ranges[PropertyConst.att_m_min] + "-" + ranges[PropertyConst.att_m_max] + "\n";
            }
            else if (ranges[PropertyConst.att_max] != 0 || ranges[PropertyConst.att_min] != 0)
            {
                range = PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + ":" + ranges[PropertyConst.att_min] + "-" + ranges[PropertyConst.att_max] + "\n";
            }

            return title + range + others;
        }
    }
}
