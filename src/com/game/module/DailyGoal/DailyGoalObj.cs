/*
 * Builds one daily goal row from its table entry: name, description, a claim button and a go
 * button, plus an optional time window. Update(goal, time) later shows or hides the row and its
 * buttons from the server state and the current time. The static getReward reads a goal's reward
 * item and count from the table without needing a row.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;

namespace com.game.module.DailyGoal
{
    /// <summary>
    /// One row of the daily goal list: built from its table row, shown by the server state
    /// (0 open, 1 claimable, 2 claimed). Times are hour*100+minute, -1 when the goal has none.
    /// </summary>
    public class DailyGoalObj
    {
        public GameObject item;
        public Button join;
        public Button btnGo;
        /// <summary>
        /// -1 marks a goal with no time window; it is replaced in the constructor when the table
        /// gives a time.
        /// </summary>
        public float startTime = -1;
        public float endTime = -1;
        private SysDailyGoalVo vo;

        public DailyGoalObj(GameObject item, SysDailyGoalVo vo)
        {
            this.item = item;
            this.vo = vo;
            item.name = vo.id.ToString();
            if (!string.IsNullOrEmpty(vo.start_time))
                startTime = int.Parse(vo.start_time.Replace(":", ""));
            if (!string.IsNullOrEmpty(vo.end_time))
                endTime = int.Parse(vo.end_time.Replace(":", ""));
            NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(item, "desc").text = vo.desc;
            join = NGUITools.FindInChild<Button>(item, "btn_join");
            // The claim sends the table id, cast to a byte, the type GetReward takes.
            join.onClick = delegate(GameObject o) { Singleton<DailyGoalMode>.Instance.GetReward((byte)vo.id); };
            btnGo = NGUITools.FindInChild<Button>(item, "btn_go");
            // Opens the UI linked to vo.direction through the guide's id lookup.
            btnGo.onClick = delegate(GameObject o) { Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(vo.direction); };
        }

        public void SetActive(bool active)
        {
            item.SetActive(active);
        }

        public void Update(PDailyGoal goal, float time)
        {
            // time must use the same hour*100+minute form. A window of 1000 to 1200 is open at
            // 1130, and both ends are inclusive. A goal with no start time is always open.
            bool open = startTime < 0 || (startTime <= time && endTime >= time);
            // Claimed goals (state 2) and goals outside their window are hidden entirely.
            SetActive(goal.state != 2 && open);
            // Exactly one button shows for states 0 and 1: claim when claimable, go when still
            // open. State 2 never shows, since the row itself is hidden.
            join.gameObject.SetActive(goal.state == 1);
            btnGo.gameObject.SetActive(goal.state == 0);
        }

        /// <summary>
        /// The goal's reward from its item_reward "[id,num]".
        /// </summary>
        public static void getReward(uint id, out uint itemId, out uint num)
        {
            // Outputs start at 0, so an unknown id or a short reward string yields item 0 and
            // count 0.
            itemId = 0;
            num = 0;
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(id);
            if (vo == null)
                return;
            int[] reward = StringUtils.GetStringToInt(vo.item_reward);
            // Only the first two numbers are used, as item id and count; any further ones are
            // ignored.
            if (reward.Length >= 2)
            {
                itemId = (uint)reward[0];
                num = (uint)reward[1];
            }
        }
    }
}
