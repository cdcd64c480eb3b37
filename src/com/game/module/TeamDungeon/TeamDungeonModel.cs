/*
 * Holds the client-side state of the team dungeon task: the current task info and its progress
 * tracks, the accepted count and cap, the match flag, the reward list, and the hook times and
 * panel data. TeamDungeonControl feeds server messages into the Update methods, and each one
 * stores its data and raises a DataUpdate code from the constants below so listening views
 * refresh. Progress updates merge tracks by id. When the final cycle is fully done, they clear the
 * task, raise COMPLETE_TASK and prompt the player to leave the copy. Query methods answer whether
 * the feature is open, whether a task can be accepted and whether the count cap is reached.
 */
namespace com.game.module.TeamDungeon
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.module.Task;
    using com.game.module.Team;
    using Com.Game.Module.Copy;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using XLua;

    [Hotfix]
    public class TeamDungeonModel : BaseMode<TeamDungeonModel>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part of the state changed.
        /// </summary>
        public const int UPDATE_TASK_INFO = 1;
        public const int COMPLETE_TASK = 2;
        public const int OVER_CYCLE_TASK = 3;
        public const int UPDATE_MATCH_STATE = 4;
        public const int UPDATE_TASK_REWARD = 5;
        public TeamDungeonTaskInfoMsg_49_23 taskInfo;
        public bool doNextTask;
        public bool isMatch;
        public uint n;
        public uint sum;
        /// <summary>
        /// Thresholds on n that SendAcceptTask uses to pick a confirmation alert; 0x19 is 25.
        /// </summary>
        public const uint ACCEPT_TIME = 10;
        public const uint ACCEPT_TIME2 = 0x19;
        public List<PGoodsSimple> rewardList;
        /// <summary>
        /// Filled lazily by GetTeamHookCopy and then reused for the lifetime of the model.
        /// </summary>
        private List<SysMapVo> m_TeamHookView;
        public bool isShowHookRedTips;
        public const int UPDATE_TEAM_HOOK_TIME = 30;
        public const int COPY_UPDATE = UPDATE_TEAM_HOOK_TIME;

        /// <summary>
        /// The update codes as the team copy screen names them.
        /// </summary>
        public enum Code
        {
            COPY_MAP_COMPLETED = UPDATE_TEAM_HOOK_TIME
        }
        public const int UPDATE_TEAM_HOOK_PANEL = 0x20;
        public TeamDungeonHookTimesMsg_49_30 m_HookTime;
        public TeamDungeonHookPanelMsg_49_32 m_HookPanelInfo;

        /// <summary>
        /// True only when both GameConfig.IsOpenByTime and OpenLevelLimitManager.CheckOpenState
        /// pass for id 281.
        /// </summary>
        public bool IsOpenTeamDungeonTask
        {
            get
            {
                if (!GameConfig.IsOpenByTime(281u))
                {
                    return false;
                }
                return OpenLevelLimitManager.CheckOpenState(281, false);
            }
        }

        /// <summary>
        /// Replaces the whole task info with the server message and switches the task model to the
        /// team task type before notifying listeners.
        /// </summary>
        public void UpdateTaskInfo(TeamDungeonTaskInfoMsg_49_23 taskInfo)
        {
            this.taskInfo = taskInfo;
            Singleton<TaskModel>.Instance.CurTaskType = TaskType.TeamTask;
            DataUpdate(UPDATE_TASK_INFO);
        }

        public void UpdateTaskReward(List<PGoodsSimple> list)
        {
            rewardList = list;
            DataUpdate(UPDATE_TASK_REWARD);
        }

        public void UpdateTaskCount(uint n, uint sum)
        {
            this.n = n;
            this.sum = sum;
            DataUpdate(UPDATE_TASK_INFO);
        }

        /// <summary>
        /// True when the accepted count equals the cap, for example n = 25 and sum = 25.
        /// </summary>
        public bool IsMaxTime()
        {
            return n == sum;
        }

        public void UpdateMatchState(byte state)
        {
            // Only a state of 1 counts as matching; every other byte clears the flag.
            isMatch = state == 1;
            DataUpdate(UPDATE_MATCH_STATE);
        }

        /// <summary>
        /// The task stays listed only while fewer than 10 have been accepted.
        /// </summary>
        public bool CanShowInTask()
        {
            return n < ACCEPT_TIME;
        }

        /// <summary>
        /// Shows nothing for an empty list. A single name uses its own pair of word keys. Several
        /// names are joined with '、' with no trailing separator, so [A, B, C] becomes A、B、C.
        /// </summary>
        public void UpdateTeamCopyList(TeamDungeonNoQualifiedMemberMsg_49_29 msg)
        {
            if (msg.nameList.Count > 0)
            {
                string names = string.Empty;
                if (msg.nameList.Count == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamDungeonModel_100") + msg.nameList[0] + LanguageManager.GetWord("TeamDungeonModel_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else
                {
                    for (int i = 0; i < msg.nameList.Count; i++)
                    {
                        if (i < msg.nameList.Count - 1)
                        {
                            names = names + msg.nameList[i] + "、";
                        }
                        else
                        {
                            names += msg.nameList[i];
                        }
                    }
                    MessageManager.Show(LanguageManager.GetWord("TeamDungeonModel_300") + names + LanguageManager.GetWord("TeamDungeonModel_400"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
            }
        }

        /// <summary>
        /// With no stored info yet, any cycle counts as a change, so the first task info message is
        /// treated like a new cycle.
        /// </summary>
        public bool IsChangeCycle(uint cycle)
        {
            if (taskInfo == null)
            {
                return true;
            }
            return taskInfo.cycle != cycle;
        }

        public bool IsCanAcceptTeamDungeonTask(uint teamMapId)
        {
            if (!OpenLevelLimitManager.CheckOpenState(281, false))
            {
                return false;
            }
            if (!Singleton<TeamDungeonModel>.Instance.IsOpenTeamDungeonTask)
            {
                return false;
            }
            SysDailyActivityVo activityVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(281u);
            // The map must equal the first map listed in activity record 281.
            if (teamMapId != activityVo.map[0])
            {
                return false;
            }
            // Acceptable when no task info is held, or when taskId is 0, as ClearTaskInfo leaves
            // it after completion.
            return taskInfo == null || taskInfo.taskId == 0u;
        }

        public void UpdateTaskTrackInfo(TeamDungeonUpdateTaskTrackMsg_49_25 updateInfo)
        {
            // Progress is ignored until a task info message has been stored.
            if (taskInfo == null)
            {
                return;
            }
            Singleton<TaskModel>.Instance.CurTaskType = TaskType.TeamTask;
            List<PTeamTaskTrack> updateList = updateInfo.updateList;
            for (int i = 0; i < updateList.Count; i++)
            {
                PTeamTaskTrack track = updateList[i];
                // Tracks are matched by id. A known id is replaced at the same index so list order
                // is kept, and an unknown id is appended.
                int index = taskInfo.list.FindIndex(o => o.id == track.id);
                if (index != -1)
                {
                    taskInfo.list.RemoveAt(index);
                    taskInfo.list.Insert(index, track);
                }
                else
                {
                    taskInfo.list.Add(track);
                }
            }
            // On completion, listeners get COMPLETE_TASK first and then the leave prompt opens.
            // UPDATE_TASK_INFO is still raised afterwards with the cleared info.
            if (IsFinished())
            {
                ClearTaskInfo();
                DataUpdate(COMPLETE_TASK);
                ProcessFinish();
            }
            DataUpdate(UPDATE_TASK_INFO);
        }

        /// <summary>
        /// The leader's confirm always sets doNextTask before requesting to leave. A non-leader's
        /// confirm sets it only in a mirror team, but every confirm requests the quit.
        /// </summary>
        private void ProcessFinish()
        {
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("TeamDungeonModel_500"), "OK", new ClickCallback(() =>
                {
                    Singleton<TeamDungeonModel>.Instance.doNextTask = true;
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
                }), string.Empty);
            }
            else
            {
                ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("TeamDungeonModel_600"), "OK", new ClickCallback(() =>
                {
                    if (Singleton<TeamMode>.Instance.IsMirrorTeam())
                    {
                        Singleton<TeamDungeonModel>.Instance.doNextTask = true;
                    }
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
                }), string.Empty);
            }
        }

        /// <summary>
        /// Keeps the cycle and tracks, resetting only the task id and NPC info; the zero task id is
        /// what IsCanAcceptTeamDungeonTask checks.
        /// </summary>
        private void ClearTaskInfo()
        {
            if (taskInfo != null)
            {
                taskInfo.taskId = 0u;
                taskInfo.npcInfo = null;
            }
        }

        /// <summary>
        /// Requires taskInfo to be set, which UpdateTaskTrackInfo guarantees by returning early.
        /// True only on the last cycle with every track's n at least its sum; an empty track list
        /// on the last cycle counts as finished.
        /// </summary>
        public bool IsFinished()
        {
            if (taskInfo.cycle == taskInfo.sumCycle)
            {
                foreach (PTeamTaskTrack track in taskInfo.list)
                {
                    if (track.n < track.sum)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The map table is scanned only on the first call; later calls return the same cached list
        /// instance.
        /// </summary>
        public List<SysMapVo> GetTeamHookCopy()
        {
            if (m_TeamHookView == null)
            {
                m_TeamHookView = new List<SysMapVo>();
                List<SysMapVo> mapList = BaseDataMgr.instance.GetDataListByType<SysMapVo>();
                foreach (SysMapVo mapVo in mapList)
                {
                    if (mapVo.type == 5 && mapVo.subtype == 13)
                    {
                        m_TeamHookView.Add(mapVo);
                    }
                }
            }
            return m_TeamHookView;
        }

        public void UpdateTeamDungeonHookTimes(TeamDungeonHookTimesMsg_49_30 msg)
        {
            m_HookTime = msg;
            if (OpenLevelLimitManager.CheckOpenState(332, false))
            {
                // The red tip shows while times differs from sum. When feature 332 is not open,
                // the previous flag value is left unchanged.
                isShowHookRedTips = m_HookTime.times != m_HookTime.sum;
            }
            DataUpdate(UPDATE_TEAM_HOOK_TIME);
        }

        public void UpdateTeamDungeonHookInfo(TeamDungeonHookPanelMsg_49_32 msg)
        {
            m_HookPanelInfo = msg;
            DataUpdate(UPDATE_TEAM_HOOK_PANEL);
        }
    }
}
