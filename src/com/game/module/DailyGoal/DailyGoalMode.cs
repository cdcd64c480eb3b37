/*
 * Holds the daily goal and growth goal state on the client. The Get* methods build module 48
 * requests and send them on the game connection. DailyGoalControl feeds the replies into the
 * Update* methods, each of which stores the data and raises one DataUpdateType code. The daily
 * list is replaced whole on each info reply, while growth changes are merged by id. Both lists are
 * null until their first reply, and the readers treat null as empty.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.DailyGoal
{
    /// <summary>
    /// Holds the daily goals (PDailyGoal: id, state 0 open, 1 claimable, 2 claimed), the growth goals
    /// (PGrowTask) and the missed exp that can be bought back, and tells the views through
    /// DataUpdate with a DataUpdateType code.
    /// </summary>
    public class DailyGoalMode : BaseMode<DailyGoalMode>
    {
        /// <summary>
        /// Numbered implicitly from 1: TAST 1, REWARD 2, EXP 3, GROW_TAST 4, GROW_REWARD 5; views
        /// compare these as ints.
        /// </summary>
        public enum DataUpdateType
        {
            TAST = 1,
            REWARD,
            EXP,
            GROW_TAST,
            GROW_REWARD,
        }

        public List<PDailyGoal> dailyGoalList;
        public List<PGrowTask> growTaskList;
        /// <summary>
        /// Id of the last successfully claimed daily reward, valid once REWARD has been raised.
        /// </summary>
        public byte RewardId;
        public uint GrowRewardId;
        public uint GetExp_Exp;
        public uint GetExp_Coin;
        public uint GetExp_Diam;
        /// <summary>
        /// Set by UpdateGetExp; true only while the last exp reply carried a nonzero exp.
        /// </summary>
        public bool showExpTips;

        /// <summary>
        /// A daily goal waits to be claimed.
        /// </summary>
        public bool ShowTipsDaily
        {
            get
            {
                // Before the first info reply there is nothing to claim.
                if (dailyGoalList == null)
                    return false;
                foreach (PDailyGoal goal in dailyGoalList)
                {
                    if (goal.state == 1)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Linear search that returns the first goal with the id, or null when it is absent or the
        /// list is not loaded yet.
        /// </summary>
        public PDailyGoal GetPDailyGoal(byte id)
        {
            if (dailyGoalList == null)
                return null;
            foreach (PDailyGoal goal in dailyGoalList)
            {
                if (goal.id == id)
                    return goal;
            }
            return null;
        }

        /// <summary>
        /// The reply (48_4) arrives through DailyGoalControl and ends in UpdateInfo.
        /// </summary>
        public void GetInfoFromSever()
        {
            MemoryStream stream = Module_48.write_48_4();
            AppNet.gameNet.send(stream);
        }

        public void GetReward(byte id)
        {
            MemoryStream stream = Module_48.write_48_5(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The type byte is sent as given; the reply (48_6) ends in UpdateGetExp.
        /// </summary>
        public void GetExp(byte type)
        {
            MemoryStream stream = Module_48.write_48_6(type);
            AppNet.gameNet.send(stream);
        }

        public void GetGrowInfoFromSever()
        {
            MemoryStream stream = Module_48.write_48_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// A successful reply (48_3) ends in UpdateGrowReward with the claimed id.
        /// </summary>
        public void GetGrowReward(uint id)
        {
            MemoryStream stream = Module_48.write_48_3(id);
            AppNet.gameNet.send(stream);
        }

        public void UpdateInfo(List<PDailyGoal> list)
        {
            // The received list itself is stored, and the previous list is dropped.
            dailyGoalList = list;
            DataUpdate((int)DataUpdateType.TAST);
        }

        public void UpdateReward(byte id)
        {
            RewardId = id;
            DataUpdate((int)DataUpdateType.REWARD);
        }

        public void UpdateGetExp(uint exp, uint coin, uint diam)
        {
            GetExp_Exp = exp;
            GetExp_Coin = coin;
            GetExp_Diam = diam;
            // A buy-back reply carries all zeros, so exp 0 clears the tip, while a login reply
            // with exp 500 sets it.
            showExpTips = exp != 0;
            DataUpdate((int)DataUpdateType.EXP);
        }

        public void UpdateGrowInfo(List<PGrowTask> list)
        {
            growTaskList = list;
            DataUpdate((int)DataUpdateType.GROW_TAST);
        }

        /// <summary>
        /// Changed growth goals replace the ones with the same id; new ones are added.
        /// </summary>
        public void UpdateGrowTask(List<PGrowTask> list)
        {
            // A change reply that arrives before the full list starts an empty list, so changes
            // are not lost.
            if (growTaskList == null)
                growTaskList = new List<PGrowTask>();
            foreach (PGrowTask task in list)
            {
                // With stored ids 1 and 2 and an update holding 2 and 3, entry 2 is replaced in
                // place and 3 is appended. A repeated id within one update ends with the later
                // entry.
                int index = growTaskList.FindIndex(t => t.id == task.id);
                if (index >= 0)
                    growTaskList[index] = task;
                else
                    growTaskList.Add(task);
            }
            // Raises the same code as a full refresh, so views redraw the same way in both cases.
            DataUpdate((int)DataUpdateType.GROW_TAST);
        }

        public void UpdateGrowReward(uint id)
        {
            GrowRewardId = id;
            DataUpdate((int)DataUpdateType.GROW_REWARD);
        }
    }
}
