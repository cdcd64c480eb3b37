/*
 * Binds one list row to a growth goal. The constructor wires the claim button to DailyGoalMode's
 * GetGrowReward, and Update stores the goal, fills the labels from its table row and shows the
 * button for a completed goal. getReward works from an id alone and touches no row state.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// One row of the growth goal list: its table row's name and description, progress and the
    /// claim button of a completed goal.
    /// </summary>
    public class GrowGoalObj
    {
        public GameObject item;
        public Button join;
        public PGrowTask growGoal;

        public GrowGoalObj(GameObject item)
        {
            this.item = item;
            join = NGUITools.FindInChild<Button>(item, "btn_join");
            // growGoal is read at click time, so the button claims whichever goal the last Update
            // call set.
            join.onClick = delegate(GameObject o) { Singleton<DailyGoalMode>.Instance.GetGrowReward(growGoal.id); };
        }

        public void SetActive(bool active)
        {
            item.SetActive(active);
        }

        public void Update(PGrowTask task)
        {
            growGoal = task;
            SysGrowTaskVo vo = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>(task.id);
            if (vo != null)
            {
                NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
                NGUITools.FindInChild<UILabel>(item, "desc").text = vo.dec;
            }
            // Only COMPLETE (1) shows the button; UNDONE and REWARDED hide it, so a goal already
            // taken offers no second claim.
            join.gameObject.SetActive(task.state == (byte)EGoalState.COMPLETE);
        }

        /// <summary>
        /// The goal's reward from its table row's reward "[id,num]".
        /// </summary>
        public void getReward(uint id, out uint itemId, out uint num)
        {
            // Both outputs start at 0, so a missing table row or fewer than two numbers yields
            // itemId 0 and num 0; numbers past the first two are ignored.
            itemId = 0;
            num = 0;
            SysGrowTaskVo vo = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>(id);
            if (vo == null)
                return;
            int[] reward = StringUtils.GetStringToInt(vo.reward);
            if (reward.Length >= 2)
            {
                itemId = (uint)reward[0];
                num = (uint)reward[1];
            }
        }
    }
}
