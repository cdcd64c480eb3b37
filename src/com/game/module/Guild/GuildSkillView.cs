/*
 * Shows the player's devotion and one row per guild skill held by GuildMode. On open it asks
 * GuildMode for the skill list and redraws at once from whatever GuildMode already holds. Rows are
 * cloned once from the hidden template and kept in rows, so later redraws reuse them and only hide
 * the surplus. GuildMode's dataUpdated event, hooked in RegisterUpdateHandler, redraws on the
 * skill-info and skill-learn codes. Each row's learn button sends that row's skill id back through
 * GuildMode.LearnSkill.
 */
namespace Com.Game.Module.Guild
{
    using System.Collections.Generic;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using UnityEngine;
    using SysSkillBaseVo = com.game.data.SysSkillBaseVo;

    /// <summary>
    /// The guild skills (opened from the main screen's bubble): the player's devotion and a row
    /// per learned guild skill (name, level, learn button) cloned from "list/grid/item". It asks
    /// for the skills (31_36) on open; a row's learn button asks to learn that skill's next level
    /// (31_37) and the replies redraw the rows.
    /// </summary>
    public class GuildSkillView : BaseView<GuildSkillView>
    {
        private UIGrid grid;
        private GameObject itemTemplate;
        private UILabel labDevotion;
        /// <summary>
        /// Rows made so far, in list order; the list never shrinks, and surplus rows are hidden
        /// instead.
        /// </summary>
        private List<GameObject> rows = new List<GameObject>();

        public override string url
        {
            get { return "UI/Guild/GuildSkillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        // The guild skill function's id (71), which the benefit row's direction opens.
        public override int panelID
        {
            get { return 71; }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("list/grid");
            itemTemplate = FindChild("list/grid/item");
            // The template stays hidden so only its clones show as rows.
            itemTemplate.SetActive(false);
            labDevotion = FindInChild<UILabel>("devotion");
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildMode>.Instance.RequestSkillInfo();
            UpdateSkills();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_INFO || code == Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_LEARN)
            {
                UpdateSkills();
            }
        }

        private void UpdateSkills()
        {
            labDevotion.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            List<uint> skills = Singleton<GuildMode>.Instance.GuildSkills;
            // A null skill list is drawn as empty, which hides every row.
            int count = skills == null ? 0 : skills.Count;
            // Runs to the larger of both counts: with 2 skills and 4 rows, rows 0 and 1 are filled
            // and rows 2 and 3 hidden; with 4 skills and 2 rows, rows 2 and 3 are cloned first.
            for (int i = 0; i < count || i < rows.Count; i++)
            {
                if (i >= rows.Count)
                {
                    rows.Add(NGUITools.AddChild(grid.gameObject, itemTemplate));
                }
                GameObject row = rows[i];
                row.SetActive(i < count);
                if (i >= count)
                {
                    continue;
                }
                uint skillId = skills[i];
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                // Zero-padded names such as 0003 and 0012 sort as strings in list order, up to
                // 9999 rows.
                row.name = i.ToString().PadLeft(4, '0');
                // A skill with no table row shows its id as the name and level 0.
                NGUITools.FindInChild<UILabel>(row, "name").text = vo == null ? skillId.ToString() : vo.name;
                NGUITools.FindInChild<UILabel>(row, "lvl").text = vo == null ? "0" : vo.lvl.ToString();
                // skillId is declared inside the loop, so each button keeps its own row's skill
                // rather than the last one.
                NGUITools.FindInChild<Button>(row, "btn_learn").onClick = delegate(GameObject go)
                {
                    Singleton<GuildMode>.Instance.LearnSkill(skillId);
                };
            }
            grid.Reposition();
        }
    }
}
