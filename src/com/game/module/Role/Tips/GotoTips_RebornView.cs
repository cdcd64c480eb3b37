/*
 * Builds a tip showing the attribute bonus of the current equipment reborn tier and the progress
 * toward the next tier, with a button that opens panel 126 when its open check passes.
 * showRebornTips takes the current tier as the lowest reborn level across all equipment positions,
 * then counts how many positions already reach the next tier. GetAttr turns a tier and that count
 * into label text from the SysEquipTransTarget table.
 */
namespace com.game.module.Role.Tips
{
    using Assets.Scripts.com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.Role;
    using global::game.module.Alchemy.Reborn;
    using System.Collections.Generic;
    using UnityEngine;

    internal class GotoTips_RebornView : BaseView<GotoTips_RebornView>
    {
        public override string url
        {
            get { return "UI/Role/GotoTips_RebornView.assetbundle"; }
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
            showRebornTips();
        }

        /// <summary>
        /// A num of -1 marks the current tier and gets a plain coloured title. A value of 0 or more
        /// appends progress as (num/total), where total is the number of equipment positions, e.g.
        /// (2/3) with the 2 in red. A tier with no table record yields the localized fallback text
        /// instead.
        /// </summary>
        private string GetAttr(uint lv, int num = -1)
        {
            SysEquipTransTarget target = BaseDataMgr.instance.GetDataById<SysEquipTransTarget>(lv);
            if (target == null)
            {
                return LanguageManager.GetWord("GotoTips_RebornView_100");
            }

            string title = "[0ea4cf]" + string.Format(LanguageManager.GetWord("GotoTips_RebornView_200"), lv);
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
            // Range bounds and other attributes are split the same way as in the medal and refine
            // tips, except that RoleAttrFormat's fifth argument is false here.
            foreach (uint[] attr in target.att)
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
                    others = others + VoUtils.RoleAttrFormat(type, attr[1], false, true, false, ":", string.Empty, string.Empty) + "\n";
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

        private void showRebornTips()
        {
            UITable table = this.FindInChild<UITable>("panel/Table");
            List<uint> rebornLevels = Singleton<RebornMode>.Instance.getRebornAllLIst(null);
            uint level = 0;
            // A tier counts only when every position has a reborn level, so fewer entries than
            // positions leaves the current tier at 0. Sort reorders the returned list in place,
            // and its smallest level is the tier shared by all positions.
            if (rebornLevels.Count == Singleton<RoleMode>.Instance.equipPos.Count)
            {
                rebornLevels.Sort();
                level = rebornLevels[0];
            }
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text = GetAttr(level, -1);

            // Example: levels 3, 5 and 4 on three positions give current tier 3, next tier 4 and
            // reached 2, shown as (2/3).
            level++;
            int reached = 0;
            foreach (uint rebornLevel in rebornLevels)
            {
                if (rebornLevel >= level)
                {
                    reached++;
                }
            }
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text = GetAttr(level, reached);
            table.Reposition();
        }

        private void OnOk(GameObject go)
        {
            openOtherView(126);
        }

        /// <summary>
        /// Jumps only when the panel's open-level check passes, closing every view first; otherwise
        /// it just closes this tip.
        /// </summary>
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
    }
}
