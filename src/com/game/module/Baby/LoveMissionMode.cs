/*
 * Holds the player's love tasks and the ids of progress rewards already claimed, fed by
 * LoveMissionControl from server messages. Task state 1 is treated as claimable and state 2 as
 * claimed. Each update reruns checkTips to set ShowTips, then calls DataUpdate with UPDATE_TASK or
 * UPDATE_MISSION_REWARD so views refresh. GetShowTask sets curTaskId, which TryToGetReward and
 * OnClickTask then use, so it must run before them.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.Public.Message;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game.vo;

namespace com.game.module.Baby
{
    class LoveMissionMode : BaseMode<LoveMissionMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate to tell listeners which data changed.
        /// </summary>
        public const byte UPDATE_TASK = 1;
        public const byte UPDATE_MISSION_REWARD = 2;

        /// <summary>
        /// Null until the first full task message arrives; only HaveTaskReward and checkTips test
        /// for null, and the other readers use it directly.
        /// </summary>
        public  List<PLoveTask> LoveTasks;
        /// <summary>
        /// Set only by GetShowTask; read by TryToGetReward and OnClickTask.
        /// </summary>
        uint curTaskId;

        /// <summary>
        /// Claimed progress ids, matched against the first column of the add_reward rows.
        /// </summary>
        public List<byte> propressRewardIds = new List<byte>();

        public LoveMissionMode()
        {

        }
        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }
            set
            {
                base.ShowTips = value;
            }
        }

        public void UpdateTask(LoveLoveTaskMsg_77_11 msg)
        {
            if (!msg.isUpdate)
            {
                LoveTasks = msg.list;
            }
            else
            {
                // A partial update that comes before any full list is dropped.
                if (LoveTasks != null)
                {
                    foreach (var lt in msg.list)
                    {
                        // Removing first, then adding, replaces an entry with the same id and
                        // moves it to the end; a new id is simply appended.
                        LoveTasks.RemoveAll(o => o.id == lt.id);
                        LoveTasks.Add(lt);
                    }
                }
            }
            checkTips();
            DataUpdate(UPDATE_TASK);
        }

        public uint GetShowTask()
        {
            // The order is: the first claimable task, then the first config task not yet claimed,
            // then 0. If task 1 is claimed and task 2 has state 0, the result is 2.
            PLoveTask lt = LoveTasks.Find(o => o.state == 1);
            if (lt != null)
            {
                curTaskId = lt.id;
                return curTaskId;
            }
            List<SysLoveTaskVo> vos = BaseDataMgr.instance.GetDataListByType<SysLoveTaskVo>();
            foreach (SysLoveTaskVo vo in vos)
            {
                // A config task missing from the server list counts as not claimed.
                PLoveTask plt = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == vo.id);
                if (plt == null || plt.state != 2)
                {
                    curTaskId = vo.id;
                    return curTaskId;
                }
            }
            curTaskId = 0;
            return curTaskId;
        }

        public void UpdateRewardState(List<byte> taskList)
        {
            foreach (byte id in taskList)
            {
                PLoveTask lt = LoveTasks.Find(o => o.id == id);
                if (lt != null)
                {
                    lt.state = 2;
                }
            }
            checkTips();
            DataUpdate(UPDATE_TASK);
        }

        public void GetAllReward()
        {
            // The list is created only on the first match, so null means nothing is claimable, and
            // a message is shown instead of a request.
            List<byte> taskList = null;
            foreach (PLoveTask lt in LoveTasks)
            {
                if (lt.state == 1)
                {
                    if (taskList == null)
                    { 
                        taskList = new List<byte>();
                    }
                    taskList.Add(lt.id);
                }
            }
            if (taskList == null)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveMissionMode_100"));
            }
            else
            {
                Singleton<LoveMissionControl>.Instance.RequetGetReward(taskList);
            }
        }

        public bool TryToGetReward()
        {
            // This uses the curTaskId from the last GetShowTask.
            PLoveTask lt = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == curTaskId);
            if (lt != null && lt.state == 1)
            {
                Singleton<LoveMissionControl>.Instance.RequetGetReward(new List<byte>() { lt.id });
                return true;
            }
            return false;
        }

        public void OnClickTask()
        {
            SysLoveTaskVo vo = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(curTaskId);
            if (vo != null)
            {
                // A guide value of 0 means there is no guide target, so only a message is shown.
                if (vo.guild == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("LoveMissionMode_200"));
                    return;
                }
                // These two guide ids also receive the player's loveId.
                if (vo.guild == 329 || vo.guild == 98)
                {
                    UIGuideConst.openByUIGuideID((int)vo.guild, MeVo.instance.loveId);
                }
                else
                {
                    UIGuideConst.openByUIGuideID((int)vo.guild);
                }
            }
        }

        public void UpdatePropressReward(List<byte> data)
        {
            // The server list replaces the local one as a whole.
            propressRewardIds = data;
            checkTips();
            DataUpdate(UPDATE_MISSION_REWARD);
        }

        public void AddProgressReward(byte id)
        {
            // Duplicates are not filtered; the Contains check in checkTips is unaffected by them.
            propressRewardIds.Add(id);
            checkTips();
            DataUpdate(UPDATE_MISSION_REWARD);
        }

        public uint[][] GetLoveMissionReward()
        {
            // Every progress reward is read from add_reward on config task 1.
            var vo = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(1);
            return vo.add_reward;
        }

        public bool HaveTaskReward()
        {
            // Returns false until the first task list arrives.
            if (Singleton<LoveMissionMode>.Instance.LoveTasks == null)
            {
                return false;
            }
            PLoveTask lt = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.state == 1);
            return lt != null;
        }

        public void checkTips()
        {
            // ShowTips is cleared first, so each early return leaves it false unless a claimable
            // case was found.
            ShowTips = false;
            if (Singleton<LoveMissionMode>.Instance.LoveTasks == null)
            {
                return;
            }
            uint[][] arr = GetLoveMissionReward();
            uint haveFin = 0;
            {
                // Ids from 1 up to the number of config entries are checked; a single claimable
                // task turns the tips on at once.
                for (byte i = 1; i <= BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>().Count; i++)
                {
                    PLoveTask lt = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == i);
                    if (lt != null && lt.state == 1)
                    {
                        ShowTips = true;
                        return;
                    }
                    // A task counts toward progress only when its fininshRoles holds exactly two
                    // entries.
                    if (lt != null && lt.fininshRoles.Count == 2)
                    {
                        haveFin++;
                    }
                }
                // With haveFin = 3 and thresholds 2 and 5, an unclaimed 2 turns tips on; once 2 is
                // claimed, 5 is still out of reach, so tips stay off.
                for (int i = 0; i < arr.Length; i++)
                {
                    if (!propressRewardIds.Contains((byte)arr[i][0]) && haveFin >= arr[i][0])
                    {
                        ShowTips = true;
                        return;
                    }
                }
            }
        }
    }
}
