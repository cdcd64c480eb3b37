/*
 * Keeps the client's copy of the player's tasks and updates it from server task messages. TaskList
 * holds at most one TaskVo per TaskType. The handler methods rebuild or patch TaskList, DoneDic,
 * the convoy task and the follow-up queue, then report the change through DataUpdate with one of
 * the event codes declared below. Query methods filter and order TaskList for the task panel and
 * for auto-play, where AutoFindTask picks one task and hands it to TaskUtil.DoTask. Request
 * methods only build a Module_6 stream and send it; nothing local changes until a server message
 * reaches a handler. Short vp_Timer delays briefly hold nextTaskId, the level-up flag and the
 * resort event.
 */
namespace com.game.module.Task
{
    using Proto;
    using XLua;
    using com.game;
    using com.game.autoroad;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Baby;
    using com.game.module.map;
    using com.game.module.TeamDungeon;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.ActivitySystem;
    using Com.Game.Module.ClimbTower;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using System.IO;

    /// <summary>
    /// XLua's Hotfix attribute lets this class's methods be patched from Lua. Other code reaches
    /// the single instance through Singleton&lt;TaskModel&gt;.Instance, and several methods here
    /// use that instance instead of this.
    /// </summary>
    [Hotfix]
    public class TaskModel : BaseMode<TaskModel>
    {
        
        /// <summary>
        /// Maps a SysTask type to the last task id recorded as done for that type. UpdateDoneTask
        /// overwrites the entry, and IsDoneTask treats any id at or below the stored one as done.
        /// </summary>
        private Dictionary<int, uint> doneDic;
        /// <summary>
        /// Delay in seconds that ResetHangTime adds to the current real time.
        /// </summary>
        private float autoHangWaitTime = 30f;
        /// <summary>
        /// Real time at which auto-hang may start. OnReconnect sets it to 0, which is earlier than
        /// any current realtime value.
        /// </summary>
        private float autoHangStartTime;

        /// <summary>
        /// Ordering weight per TaskType, filled in the constructor. Main gets the lowest weight, 1.
        /// </summary>
        public Dictionary<TaskType, int> taskSortDic;
        public const uint AutoTaskId = 100089;
        /// <summary>
        /// Task id that FindTaskByTypeAndLevel and the AutoFindTask fallback both skip.
        /// </summary>
        public const uint SpecialTaskId = uint.MaxValue;
        /// <summary>
        /// Equals 101. GetTaskNavigatorList appends the special task only when the role level is
        /// above this, so from level 102.
        /// </summary>
        public const uint ShowSpecialTaskLv = 0x65;
        /// <summary>
        /// AutoGuideMainTask with checkLv set does nothing above this level.
        /// </summary>
        public const int showMainViewGuideTaskLv = 15;
        public const int m_AutoMainViewTaskMaxLv = 80;
        /// <summary>
        /// The codes from here down are passed to DataUpdate or DataUpdateWithParam to say which
        /// change happened. RESORT_TASK is raised 2.7 s after CurTaskType changes, and
        /// TASK_FUN_CHANGED is raised after a done task is recorded with notify on.
        /// </summary>
        public const int UpdateAllTask = 10;
        public const int UpdateAddTask = 11;
        public const int UpdateTaskProgress = 12;
        public const int UpdateGiveUp = 13;
        public const int EventMainTaskIdUpdate = 1;
        public const int EventSubTaskIdUpdate = 2;
        public const int EventMainTaskStatuUpdate = 6;
        public const int EventMainTaskAutoGuide = 7;
        public const int UpdateTaskStarInfo = 14;
        public const int updateTaskTimes = 0x10;
        public const int RESORT_TASK = 17;
        public const int TASK_FUN_CHANGED = 18;
        /// <summary>
        /// The task type auto-play tries first. Accepting and committing tasks move it.
        /// </summary>
        private TaskType curTaskType;
        /// <summary>
        /// Main task id just offered after a commit. SetNextTask clears it after 1.5 s, and
        /// CanDoTask reads it during the level-up window.
        /// </summary>
        private uint nextTaskId;
        /// <summary>
        /// Old and new levels of the latest level-up. isRoleLvlUpdate stays true for 1 s after
        /// RoleLvlUpdate.
        /// </summary>
        public RoleLvlUpdateVo roleLvlUpdateVo;
        public bool isFirstShowTaskCloseTime;
        private uint _curTaskId;
        public const int TASK_MAX_STAR = 5;
        private int goldTimes;
        private int expTimes;
        public uint taskGuildCount;
        /// <summary>
        /// Keyed by type, so storing a task whose type already has an entry replaces the earlier
        /// task.
        /// </summary>
        public Dictionary<TaskType, TaskVo> TaskList;
        /// <summary>
        /// Holds one entry per PTaskCount.type, kept that way by UpdateTaskLoopInfo.
        /// </summary>
        public List<PCustomDataType.PTaskCount> TaskLoopInfo;
        /// <summary>
        /// Set when a task with SysTask subType 21 is present. It is passed to the player's
        /// CreateConvoyMode, and null is passed when the task is absent, cleared or committed.
        /// </summary>
        public ConvoyTaskVo m_CurrConvoyTaskVo;
        /// <summary>
        /// Raw nextId from the last full refresh or main commit. Unlike NextMainTaskId, it can stay
        /// 0.
        /// </summary>
        public uint NextTaskID;
        /// <summary>
        /// Task ids waiting to be accepted by AccpetNext. While this list is non-empty,
        /// AutoFindTask does nothing.
        /// </summary>
        public List<uint> nextTaskIds;

        public TaskModel()
        {
            this.doneDic = new Dictionary<int, uint>();
            this.autoHangWaitTime = 30f;
            this.curTaskType = TaskType.Main;
            this.isFirstShowTaskCloseTime = true;
            this.TaskList = new Dictionary<TaskType, TaskVo>();
            this.TaskLoopInfo = new List<PCustomDataType.PTaskCount>();
            this.nextTaskIds = new List<uint>();
            this.taskSortDic = new Dictionary<TaskType, int>();
            this.taskSortDic.Add(TaskType.Main, 1);
            this.taskSortDic.Add(TaskType.Exp, 2);
            this.taskSortDic.Add(TaskType.TeamTask, 3);
            this.taskSortDic.Add(TaskType.Reward, 4);
            this.taskSortDic.Add(TaskType.Week, 5);
            this.taskSortDic.Add(TaskType.Guild, 6);
            this.taskSortDic.Add(TaskType.Map, 7);
            this.taskSortDic.Add(TaskType.Practice, 8);
            this.taskSortDic.Add(TaskType.SilkRoad, 9);
            // Gives types 20 through 70 the weight i - 10, so type 20 gets 10 and type 70 gets 60.
            for (int i = 20; i <= 70; i++)
            {
                this.taskSortDic.Add((TaskType) i, i - 10);
            }
            // The named types below get weights 67 to 76, and Max gets 99, which puts them after
            // the loop's range of 10 to 60.
            this.taskSortDic.Add(TaskType.LoveTask, 0x43);
            this.taskSortDic.Add(TaskType.GamiTaskActivity, 0x44);
            this.taskSortDic.Add(TaskType.GamiTaskCulture, 0x45);
            this.taskSortDic.Add(TaskType.ZhiXian, 70);
            this.taskSortDic.Add(TaskType.ZhiXian1, 0x47);
            this.taskSortDic.Add(TaskType.ZhiXian2, 0x48);
            this.taskSortDic.Add(TaskType.ZhiXian3, 0x49);
            this.taskSortDic.Add(TaskType.ZhiXian4, 0x4a);
            this.taskSortDic.Add(TaskType.ZhiXian5, 0x4b);
            this.taskSortDic.Add(TaskType.ZhiXian6, 0x4c);
            this.taskSortDic.Add(TaskType.Max, 0x63);
        }

        public Dictionary<int, uint> DoneDic
        {
            get
            {
                return this.doneDic;
            }
            private set
            {
                this.doneDic = value;
            }
        }

        /// <summary>
        /// The setter only acts on a real change. Each change schedules its own RESORT_TASK event,
        /// so several quick changes each fire one after 2.7 s.
        /// </summary>
        public TaskType CurTaskType
        {
            get
            {
                return this.curTaskType;
            }
            set
            {
                if (value != this.curTaskType)
                {
                    this.curTaskType = value;
                    vp_Timer.In(2.7f, () => this.DataUpdate(RESORT_TASK), null);
                }
            }
        }

        /// <summary>
        /// Builds accepted placeholder tasks from the first two slots of GamiMode's show list. Slot
        /// 0 becomes GamiTaskActivity and slot 1 becomes GamiTaskCulture. Returns null, not an
        /// empty list, when both slots are null.
        /// </summary>
        public List<TaskVo> GetGamiTask()
        {
            List<TaskVo> list = null;
            PCustomDataType.PLiveness[] showTasks = Singleton<GamiMode>.Instance.GetShowGamiTask();
            for (int i = 0; i < 2; i++)
            {
                if (showTasks[i] != null)
                {
                    if (list == null)
                    {
                        list = new List<TaskVo>();
                    }
                    TaskVo vo = new TaskVo();
                    vo.TaskId = showTasks[i].id;
                    vo.type = (i == 0) ? TaskType.GamiTaskActivity : TaskType.GamiTaskCulture;
                    vo.Statu = TaskStatu.StatuAccepted;
                    list.Add(vo);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null when LoveMissionMode reports id 0. Otherwise returns an accepted LoveTask
        /// placeholder with that id.
        /// </summary>
        public TaskVo GetLoveTask()
        {
            TaskVo vo = null;
            uint taskId = Singleton<LoveMissionMode>.Instance.GetShowTask();
            if (taskId != 0)
            {
                vo = new TaskVo();
                vo.TaskId = taskId;
                vo.type = TaskType.LoveTask;
                vo.Statu = TaskStatu.StatuAccepted;
            }
            return vo;
        }

        /// <summary>
        /// With realtime 100 and the default 30 s wait, the start time becomes 130.
        /// </summary>
        public void ResetHangTime()
        {
            this.autoHangStartTime = Time.realtimeSinceStartup + this.autoHangWaitTime;
        }

        public void OnReconnect()
        {
            this.autoHangStartTime = 0f;
        }

        public float AutoHangStartTime
        {
            get
            {
                return this.autoHangStartTime;
            }
        }

        /// <summary>
        /// Passes notify false, so no TASK_FUN_CHANGED event is raised for these tasks, not even
        /// once at the end.
        /// </summary>
        public void UpdateDoneZhixianTaskList(List<uint> list)
        {
            foreach (uint taskId in list)
            {
                this.UpdateDoneTask(taskId, false);
            }
        }

        /// <summary>
        /// Ids missing from the SysTask table are ignored. The Remove then Add pair overwrites
        /// whatever id was stored for that SysTask type.
        /// </summary>
        public void UpdateDoneTask(uint taskId, bool notify = true)
        {
            SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(taskId);
            if (sysTask != null)
            {
                if (this.DoneDic.ContainsKey(sysTask.type))
                {
                    this.DoneDic.Remove(sysTask.type);
                }
                this.DoneDic.Add(sysTask.type, taskId);
                if (notify)
                {
                    this.NotifyTaskChanged();
                }
            }
        }

        private void NotifyTaskChanged()
        {
            this.DataUpdate(TASK_FUN_CHANGED);
        }

        /// <summary>
        /// Ids missing from the SysTask table count as done. If the type has a recorded id, the
        /// task is done when the recorded id is at least the task id: with 1050 stored, 1040 is
        /// done and 1060 is not. A type-1 task with no record is done when there is no Main task or
        /// the current main id is larger. Every other case returns false.
        /// </summary>
        public bool IsDoneTask(uint taskId)
        {
            SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(taskId);
            if (sysTask != null)
            {
                int type = sysTask.type;
                if (this.DoneDic.ContainsKey(type))
                {
                    uint doneId = this.DoneDic[type];
                    return doneId >= taskId;
                }
                if (type == 1)
                {
                    TaskVo mainVo = Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Main);
                    return mainVo == null || mainVo.TaskId > taskId;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites any earlier id. An earlier timer still clears the field 1.5 s after it was
        /// set, so a quick second call can be cut short.
        /// </summary>
        public void SetNextTask(uint nextId)
        {
            this.nextTaskId = nextId;
            vp_Timer.In(1.5f, () => { this.nextTaskId = 0; }, null);
        }

        /// <summary>
        /// Reuses the existing object when there is one. The timer turns the flag off after 1 s but
        /// keeps the levels.
        /// </summary>
        public void RoleLvlUpdate(int old, int newLvl)
        {
            if (this.roleLvlUpdateVo == null)
            {
                this.roleLvlUpdateVo = new RoleLvlUpdateVo(true, old, newLvl);
            }
            else
            {
                this.roleLvlUpdateVo.isRoleLvlUpdate = true;
                this.roleLvlUpdateVo.oldLvl = old;
                this.roleLvlUpdateVo.newLvl = newLvl;
            }
            vp_Timer.In(1f, () =>
            {
                if (this.roleLvlUpdateVo != null)
                {
                    this.roleLvlUpdateVo.isRoleLvlUpdate = false;
                }
            }, null);
        }

        /// <summary>
        /// Only restricts during the 1 s level-up window. The just-offered next task passes if the
        /// new level reaches its level. Any other task whose level was crossed by this level-up is
        /// refused. For example, with old level 29, new level 30 and a task of level 30, the task
        /// is refused unless its id equals nextTaskId. Outside the window every task passes.
        /// </summary>
        public bool CanDoTask(TaskVo vo)
        {
            if (this.roleLvlUpdateVo != null && this.roleLvlUpdateVo.isRoleLvlUpdate)
            {
                int level = vo.Level;
                if (this.nextTaskId == vo.TaskId && this.roleLvlUpdateVo.newLvl >= level)
                {
                    return true;
                }
                if (this.roleLvlUpdateVo.oldLvl < level && this.roleLvlUpdateVo.newLvl >= level)
                {
                    return false;
                }
            }
            return true;
        }

        public uint CurTaskId
        {
            get
            {
                return this._curTaskId;
            }
            set
            {
                this._curTaskId = value;
            }
        }

        public int ExpTimes
        {
            get
            {
                return this.expTimes;
            }
            set
            {
                this.expTimes = value;
            }
        }

        public int GoldTimes
        {
            get
            {
                return this.goldTimes;
            }
            set
            {
                this.goldTimes = value;
            }
        }

        /// <summary>
        /// Splits the main task's trace info on '.'. "fb" yields the third part, "fbt" and "fbjq"
        /// yield the second part, and "n", other prefixes or no main task yield 0. For example,
        /// "fbt.2001" gives 2001.
        /// </summary>
        public uint TaskCopyMapId
        {
            get
            {
                if (this.CurrentMainTaskVo != null)
                {
                    string traceInfo = TaskUtil.GetTraceInfo(this.CurrentMainTaskVo);
                    string[] traceParts = traceInfo.Split(new char[] { '.' });
                    switch (traceParts[0])
                    {
                        case "n":
                            return 0;

                        case "fb":
                            return uint.Parse(traceParts[2]);

                        case "fbt":
                        case "fbjq":
                            return uint.Parse(traceParts[1]);
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Replaced by 110000 when the full refresh carries 0. That id is then used to create the
        /// unaccepted main task.
        /// </summary>
        public uint NextMainTaskId { get; private set; }

        /// <summary>
        /// The star event is raised even when the task id is not in TaskList.
        /// </summary>
        public void UpdateTaskStar(TaskRefreshStarMsg_6_24 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (vo != null)
            {
                vo.star = msg.star;
            }
            this.DataUpdate(UpdateTaskStarInfo);
        }

        /// <summary>
        /// Each task takes its times from the first entry whose key equals its type value. Tasks
        /// with no matching key keep their old count. The second pass copies the Exp and Reward
        /// counts into expTimes and goldTimes.
        /// </summary>
        public void UpdateTaskTimes(TaskFreeRefreshTimesMsg_6_25 msg)
        {
            foreach (TaskVo vo in this.TaskList.Values)
            {
                for (int i = 0; i < msg.times.Count; i++)
                {
                    if ((uint) vo.type == msg.times[i].key)
                    {
                        vo.times = (int) msg.times[i].val;
                        break;
                    }
                }
            }
            foreach (TaskVo vo in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                if (vo.type == TaskType.Exp)
                {
                    this.expTimes = vo.times;
                }
                else if (vo.type == TaskType.Reward)
                {
                    this.goldTimes = vo.times;
                }
            }
            this.DataUpdate(updateTaskTimes);
        }

        /// <summary>
        /// Full refresh that rebuilds TaskList from scratch. The convoy task is cleared first, so
        /// it survives only when a doing task of subType 21 is present.
        /// </summary>
        public void UpdateTaskInfo(TaskInfoMsg_6_1 msg)
        {
            this.NextMainTaskId = msg.nextId;
            this.NextTaskID = msg.nextId;
            if (this.NextMainTaskId == 0)
            {
                this.NextMainTaskId = 110000;
            }
            this.TaskList.Clear();
            this.m_CurrConvoyTaskVo = null;
            List<PCustomDataType.PTaskDoing> taskDoing = msg.taskDoing;
            foreach (PCustomDataType.PTaskDoing doing in taskDoing)
            {
                TaskVo vo = TaskVoFactory.CreateTaskVo(doing);
                // Indexer assignment, so a later doing task of the same type replaces an earlier
                // one.
                this.TaskList[vo.type] = vo;
                SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(doing.taskId);
                // A doing task of subType 116 passes its id to ClimbTowerMode as the starting
                // sub-task.
                if (sysTask != null && sysTask.subType == 116)
                {
                    Singleton<ClimbTowerMode>.Instance.UpdateStartSubTaskID(sysTask.taskId);
                }
                if (sysTask != null && sysTask.subType == 21)
                {
                    this.m_CurrConvoyTaskVo = new ConvoyTaskVo();
                    this.m_CurrConvoyTaskVo.TaskID = (uint) sysTask.taskId;
                    this.m_CurrConvoyTaskVo.Type = 703;
                    this.m_CurrConvoyTaskVo.Name = this.m_CurrConvoyTaskVo.SysTaskConveyVo.name;
                }
            }
            // Called even when the convoy task is null, so the player's convoy state matches the
            // refreshed list.
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
            }
            // If no doing task is of type Main, an unaccepted Main task is built from
            // NextMainTaskId, but only when that id's SysTask type is 1.
            if (this.CurrentMainTaskVo == null)
            {
                SysTask nextSysTask = BaseDataMgr.instance.GetSysTaskVo(this.NextMainTaskId);
                if (nextSysTask != null && nextSysTask.type == 1)
                {
                    TaskVo mainVo = TaskVoFactory.CreateTaskVoUnAccepted(this.NextMainTaskId);
                    this.TaskList.Add(mainVo.type, mainVo);
                }
            }
            // Visible ids are stored as unaccepted tasks with Add. Add throws if their type
            // already has an entry.
            if (msg.visible.Count > 0)
            {
                foreach (uint visibleId in msg.visible)
                {
                    TaskVo visibleVo = TaskVoFactory.CreateTaskVoUnAccepted(visibleId);
                    this.TaskList.Add(visibleVo.type, visibleVo);
                }
            }
            // Raises the all-task event, then the main-status event, in that order.
            this.DataUpdate(UpdateAllTask);
            this.DataUpdate(EventMainTaskStatuUpdate);
        }

        /// <summary>
        /// Handles an accept. A known task becomes accepted, but CurTaskType switches to its type
        /// only if CanDoTask allows it during a level-up. An unknown id gets a new TaskVo built
        /// from the id and state. A state of 1 means the task can be committed.
        /// </summary>
        public void UpdateTaskInfo(TaskAcceptMsg_6_2 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (vo != null)
            {
                if (this.CanDoTask(vo))
                {
                    this.CurTaskType = vo.type;
                }
                vo.Statu = TaskStatu.StatuAccepted;
                vo.CanCommit = msg.state == 1;
            }
            else
            {
                vo = TaskVoFactory.CreateTaskVo(msg.taskId, msg.state);
                this.TaskList[vo.type] = vo;
            }
            // These fields come from the message whichever branch ran. npcTrace is null when the
            // message has no NPC info.
            vo.star = msg.star;
            vo.npcTrace = Singleton<TaskModel>.Instance.GetNpcTrace(msg.npcInfo);
            vo.RemainTime = msg.remainTime;
            SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(vo.TaskId);
            if (sysTask != null && sysTask.subType == 21)
            {
                this.m_CurrConvoyTaskVo = new ConvoyTaskVo();
                this.m_CurrConvoyTaskVo.TaskID = (uint) sysTask.taskId;
                this.m_CurrConvoyTaskVo.Type = 703;
                this.m_CurrConvoyTaskVo.Name = this.m_CurrConvoyTaskVo.SysTaskConveyVo.name;
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
                }
            }
            // UpdateAddTask is raised for every accept. EventMainTaskStatuUpdate is added only for
            // Main tasks.
            this.DataUpdate(UpdateAddTask);
            if (vo.type == TaskType.Main)
            {
                this.DataUpdate(EventMainTaskStatuUpdate);
            }
        }

        /// <summary>
        /// RemoveTask empties the slot of the given task's type. The re-accept below therefore runs
        /// only when the id was not in TaskList but another task of the same SysTask type still is.
        /// It then uses that task's target NPC.
        /// </summary>
        public void UpdataTaskInfo(TaskGiveUpMsg_6_3 msg)
        {
            this.RemoveTask(msg.taskId);
            SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType((TaskType) sysTask.type);
            if (vo != null)
            {
                this.AccetpTask(vo.TaskId, (uint) vo.TargetNpcId);
            }
            this.DataUpdate(UpdateGiveUp);
        }

        /// <summary>
        /// Covers the seven ZhiXian types and no others.
        /// </summary>
        public bool IsZhiXian(TaskType type)
        {
            return type == TaskType.ZhiXian || type == TaskType.ZhiXian1 || type == TaskType.ZhiXian2 || type == TaskType.ZhiXian3 || type == TaskType.ZhiXian4 || type == TaskType.ZhiXian5 || type == TaskType.ZhiXian6;
        }

        /// <summary>
        /// Handles a commit. Ids not in TaskList are ignored with no event. Committing a ZhiXian
        /// task points auto-play back to Main; any other type keeps its own type. The task is
        /// removed before its follow-up is placed or queued.
        /// </summary>
        public void UpdateTaskInfo(TaskCommitMsg_6_4 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (vo == null)
            {
                return;
            }
            TaskType type = vo.type;
            if (this.IsZhiXian(type))
            {
                this.CurTaskType = TaskType.Main;
            }
            else
            {
                this.CurTaskType = type;
            }
            this.RemoveTask(msg.taskId);
            SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
            // For subType 116, the next id from the message is passed to ClimbTowerMode.
            if (sysTask != null && sysTask.subType == 116)
            {
                Singleton<ClimbTowerMode>.Instance.UpdateSubTaskID((int) msg.nextId);
            }
            // Committing the tracked convoy task clears it and tells the player's convoy mode with
            // null.
            if (this.m_CurrConvoyTaskVo != null && msg.taskId == this.m_CurrConvoyTaskVo.TaskID)
            {
                this.m_CurrConvoyTaskVo = null;
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
                }
            }
            if (type == TaskType.Main)
            {
                // NextTaskID keeps the raw value, so it stays 0 while the placeholder below uses
                // 110000. The message field itself is overwritten.
                this.NextTaskID = msg.nextId;
                if (msg.nextId == 0)
                {
                    msg.nextId = 110000;
                }
                TaskVo nextVo = TaskVoFactory.CreateTaskVoUnAccepted(msg.nextId);
                // Remembering the next id lets CanDoTask accept it during a level-up that happens
                // within the next 1.5 s.
                this.SetNextTask(msg.nextId);
                nextVo.Statu = TaskStatu.StatuUnAccept;
                this.TaskList[TaskType.Main] = nextVo;
            }
            else if (TaskUtil.IsSpecailZhiXian(type))
            {
                this.NextTaskID = msg.nextId;
                // For special ZhiXian types, the slot is removed only when it holds a task other
                // than the next id.
                if (this.TaskList.ContainsKey(type) && this.TaskList[type].TaskId != this.NextTaskID)
                {
                    this.TaskList.Remove(type);
                }
            }
            else
            {
                // Set on the task object that has already been removed from TaskList.
                vo.RemainTime = 0;
                SysTask doneSysTask = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
                if (msg.visible.Count > 0)
                {
                    foreach (uint visibleId in msg.visible)
                    {
                        SysTask visibleSysTask = BaseDataMgr.instance.GetDataById<SysTask>(visibleId);
                        // Only the first visible id whose SysTask type matches the committed
                        // task's type is queued, for AccpetNext to accept later.
                        if (visibleSysTask.type == doneSysTask.type)
                        {
                            this.nextTaskIds.Add(visibleId);
                            break;
                        }
                    }
                }
            }
            // Main and ZhiXian commits are recorded in DoneDic with notify on, which adds a
            // TASK_FUN_CHANGED event before UpdateAllTask.
            if (type == TaskType.Main || TaskUtil.IsSpecailZhiXian(type) || this.IsZhiXian(type))
            {
                this.UpdateDoneTask(msg.taskId, true);
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Sends one accept request per queued id with NPC 0, then clears the queue. TaskList
        /// changes only when the server answers.
        /// </summary>
        public void AccpetNext()
        {
            for (int i = 0; i < this.nextTaskIds.Count; i++)
            {
                Singleton<TaskModel>.Instance.AccetpTask(this.nextTaskIds[i], 0);
            }
            this.nextTaskIds.Clear();
        }

        /// <summary>
        /// Num and Sum come from the first track entry. NpcTalkNum counts the leading entries
        /// already complete.
        /// </summary>
        internal void UpdateTaskTrack(TaskTrackInfoMsg_6_5 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (vo == null)
            {
                return;
            }
            vo.CanCommit = msg.state == 1;
            if (msg.track.Count > 0)
            {
                vo.Num = msg.track[0].n;
                vo.Sum = msg.track[0].sum;
                vo.NpcTalkNum = this.GetCurrentPlanId(msg.track);
            }
            // Only tasks that are neither Main nor special ZhiXian become Finished. A committable
            // Main or special ZhiXian task stays Accepted with CanCommit set.
            if (vo.CanCommit && vo.type != TaskType.Main && !TaskUtil.IsSpecailZhiXian(vo.type))
            {
                vo.Statu = TaskStatu.StatuFinished;
            }
            else
            {
                vo.Statu = TaskStatu.StatuAccepted;
            }
            // A committable or finished task has no talk step or remaining time left to show, so
            // both are reset to 0.
            if (vo.CanCommit || vo.Statu == TaskStatu.StatuFinished)
            {
                vo.NpcTalkNum = 0;
                vo.RemainTime = 0;
            }
            this.DataUpdateWithParam(UpdateTaskProgress, vo);
            // A committable Main task triggers the main-task guide, which itself only fires at
            // level 15 or below.
            if (vo.type == TaskType.Main && vo.CanCommit)
            {
                this.AutoGuideMainTask(true);
            }
        }

        /// <summary>
        /// An unknown visible id gets an unaccepted task stored in its type's slot, replacing
        /// whatever was there. A known id is reset to unaccepted.
        /// </summary>
        internal void UpdateCanTakeList(TaskVisibleMsg_6_6 msg)
        {
            foreach (uint visibleId in msg.visible)
            {
                TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(visibleId);
                if (vo == null)
                {
                    vo = TaskVoFactory.CreateTaskVoUnAccepted(visibleId);
                    if (this.TaskList.ContainsKey(vo.type))
                    {
                        this.TaskList[vo.type] = vo;
                    }
                    else
                    {
                        this.TaskList.Add(vo.type, vo);
                    }
                }
                else
                {
                    vo.Statu = TaskStatu.StatuUnAccept;
                }
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// If the task of that type is still unaccepted, its id is queued for AccpetNext. Otherwise
        /// the type's slot is removed. The all-task event fires even when the type has no task.
        /// </summary>
        public void OnQuicklyFinishTask(TaskFinishMsg_6_8 msg)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType((TaskType) msg.taskType);
            if (vo != null)
            {
                if (vo.Statu == TaskStatu.StatuUnAccept)
                {
                    this.nextTaskIds.Add(vo.TaskId);
                }
                else
                {
                    this.RemoveTaskByType((TaskType) msg.taskType);
                }
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Upserts by type. A replaced entry moves to the end of the list.
        /// </summary>
        public void UpdateTaskLoopInfo(List<PCustomDataType.PTaskCount> _list)
        {
            foreach (PCustomDataType.PTaskCount item in _list)
            {
                PCustomDataType.PTaskCount existing = this.TaskLoopInfo.Find(j => j.type == item.type);
                if (existing != null)
                {
                    this.TaskLoopInfo.Remove(existing);
                }
                this.TaskLoopInfo.Add(item);
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Removes the whole slot for the found task's type. An unknown id changes nothing.
        /// </summary>
        public void RemoveTask(uint taskId)
        {
            TaskVo vo = this.GetTaskVoById(taskId);
            if (vo != null)
            {
                this.TaskList.Remove(vo.type);
            }
        }

        public void RemoveTaskByType(TaskType type)
        {
            if (this.TaskList.ContainsKey(type))
            {
                this.TaskList.Remove(type);
            }
        }

        public TaskVo CurrentMainTaskVo
        {
            get
            {
                return this.GetTaskVoByType(TaskType.Main);
            }
        }

        public TaskVo GetTaskVoByType(TaskType type)
        {
            if (this.TaskList.ContainsKey(type))
            {
                return this.TaskList[type];
            }
            return null;
        }

        /// <summary>
        /// Linear scan over the slots that returns the first task with the id, or null.
        /// </summary>
        public TaskVo GetTaskVoById(uint id)
        {
            foreach (TaskVo vo in this.TaskList.Values)
            {
                if (vo.TaskId == id)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Main is always 0, which sorts it first in the lists below. Other types look up
        /// open-level id 10000 plus the type value, so type 5 uses 10005.
        /// </summary>
        public int GetTaskTypeOpenLv(TaskType type)
        {
            if (type == TaskType.Main)
            {
                return 0;
            }
            return OpenLevelLimitManager.GetOpenLevel(10000 + (int) type);
        }

        /// <summary>
        /// Stops at once while following a team, while follow-up tasks are queued, or during a
        /// scene change.
        /// </summary>
        public void AutoFindTask()
        {
            if (MeVo.instance.TeamFollowState)
            {
                return;
            }
            if (this.nextTaskIds.Count > 0 || Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            List<TaskVo> list = this.GetTaskNavigatorList();
            TaskUtil.SortTaskList(list);
            if (list.Count > 0)
            {
                TaskVo target = null;
                // CurTaskType is tried first, except for ZhiXian1, and only if TaskUtil allows
                // auto-play for it.
                if (this.CurTaskType != TaskType.ZhiXian1)
                {
                    target = this.FindTaskByTypeAndLevel(this.CurTaskType, MeVo.instance.Level, list);
                    if (!this.CanAutoTaskRZXY(target))
                    {
                        target = null;
                    }
                }
                // A team task is handled here and the method returns. Away from a common map, it
                // does nothing.
                if (target != null && target.type == TaskType.TeamTask)
                {
                    if (MapParser.Instance.IsCommonMap())
                    {
                        if (target.Statu == TaskStatu.StatuUnAccept)
                        {
                            TaskUtil.StopGuaJi(0f);
                            SysGuideLimitVo guideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(281);
                            AutoRoad.intance.MoveToNpc(guideLimitVo.start_npc, false);
                        }
                        else
                        {
                            TaskUtil.MoveToTeamDungeonNpc(false);
                        }
                    }
                    return;
                }
                // When the Main preference found nothing, an Exp task is tried next. The
                // CanAutoTaskAI check is not applied to it.
                if (target == null && this.CurTaskType == TaskType.Main)
                {
                    target = this.FindTaskByTypeAndLevel(TaskType.Exp, MeVo.instance.Level, list);
                }
                // A UI-guide Main task stops auto-play entirely. A UI-guide task of another type
                // is dropped, and the fallback search runs instead.
                if (target != null && TaskUtil.IsUIGuideTask(target))
                {
                    if (target.type == TaskType.Main)
                    {
                        return;
                    }
                    target = null;
                }
                if (target == null)
                {
                    // Fallback: takes the first sorted task that is not a UI guide, Gami or
                    // ZhiXian task, or the special id, that passes CanAutoTaskAI, and whose level
                    // the role has reached.
                    for (int i = 0; i < list.Count; i++)
                    {
                        TaskVo vo = list[i];
                        TaskType type = vo.type;
                        if (TaskUtil.IsUIGuideTask(vo) || type == TaskType.GamiTaskCulture || type == TaskType.GamiTaskActivity || Singleton<TaskModel>.Instance.IsZhiXian(type) || vo.TaskId == SpecialTaskId || !this.CanAutoTaskRZXY(vo))
                        {
                            continue;
                        }
                        // Uses the first number parsed from the level field, or 1 when the field
                        // is "[]".
                        int level = (vo.SysTaskVo.level != "[]") ? StringUtils.GetStringToInt(vo.SysTaskVo.level)[0] : 1;
                        if (level > MeVo.instance.Level)
                        {
                            continue;
                        }
                        target = vo;
                        break;
                    }
                }
                // The chosen task is started only on a common map.
                if (target != null && MapParser.Instance.IsCommonMap())
                {
                    TaskUtil.DoTask(target, true, false);
                }
            }
        }

        /// <summary>
        /// A null task is never auto-played.
        /// </summary>
        private bool CanAutoTaskRZXY(TaskVo taskVo)
        {
            if (taskVo == null)
            {
                return false;
            }
            return TaskUtil.CanAutoTaskAI(taskVo.type, taskVo.TaskId);
        }

        /// <summary>
        /// Returns the first task in list order with this type whose level is at most roleLv.
        /// Callers sort the list first.
        /// </summary>
        public TaskVo FindTaskByTypeAndLevel(TaskType type, int roleLv, List<TaskVo> list)
        {
            if (type == TaskType.TeamTask)
            {
                TaskVo teamVo = null;
                TeamDungeonTaskInfoMsg_49_23 taskInfo = Singleton<TeamDungeonModel>.Instance.taskInfo;
                // An active team-dungeon task with a nonzero id yields an accepted placeholder
                // that carries its cycle progress. Otherwise an unaccepted placeholder is made
                // only when the team task may show and open state 281 passes. With neither, the
                // list scan below runs.
                if (taskInfo != null && taskInfo.taskId != 0)
                {
                    teamVo = new TaskVo();
                    teamVo.teamTaskInfo = taskInfo;
                    teamVo.Num = taskInfo.cycle;
                    teamVo.Sum = taskInfo.sumCycle;
                    teamVo.type = TaskType.TeamTask;
                    teamVo.Statu = TaskStatu.StatuAccepted;
                }
                else if (Singleton<TeamDungeonModel>.Instance.CanShowInTask() && OpenLevelLimitManager.CheckOpenState(281, false))
                {
                    teamVo = new TaskVo();
                    teamVo.type = TaskType.TeamTask;
                    teamVo.Statu = TaskStatu.StatuUnAccept;
                }
                if (teamVo != null)
                {
                    return teamVo;
                }
            }
            else if (type == TaskType.ConvoyTask)
            {
                // Always returns a new accepted convoy placeholder, whatever the list holds.
                return new TaskVo { type = TaskType.ConvoyTask, Statu = TaskStatu.StatuAccepted };
            }
            // This loop matches the type parameter. The team and convoy types are first handled by
            // the branches above.
            foreach (TaskVo vo in list)
            {
                if (vo.TaskId == SpecialTaskId)
                {
                    continue;
                }
                if (type == vo.type)
                {
                    int level = (vo.SysTaskVo.level != "[]") ? StringUtils.GetStringToInt(vo.SysTaskVo.level)[0] : 1;
                    if (level <= roleLv)
                    {
                        return vo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Passing false skips the level check, so the guide event fires at any level.
        /// </summary>
        public void AutoGuideMainTask(bool checkLv = true)
        {
            if (checkLv && MeVo.instance.Level > showMainViewGuideTaskLv)
            {
                return;
            }
            this.DataUpdate(EventMainTaskAutoGuide);
        }

        /// <summary>
        /// True when any accepted, not yet committable task of SysTask subType 11 targets this item
        /// id.
        /// </summary>
        public bool IsCollection(int id)
        {
            foreach (TaskVo vo in this.TaskList.Values)
            {
                if (this.IsCollection(vo, id))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsCollection(TaskVo taskVo, int id)
        {
            return taskVo != null && taskVo.SysTaskVo != null && taskVo.SysTaskVo.subType == 11 && taskVo.Statu == TaskStatu.StatuAccepted && !taskVo.CanCommit && id == taskVo.ItemId;
        }

        /// <summary>
        /// Same test as IsCollection, for SysTask subType 24.
        /// </summary>
        public bool IsCollectionMonster(int id)
        {
            foreach (TaskVo vo in this.TaskList.Values)
            {
                if (this.IsCollectionMonster(vo, id))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsCollectionMonster(TaskVo taskVo, int id)
        {
            return taskVo != null && taskVo.SysTaskVo != null && taskVo.SysTaskVo.subType == 24 && taskVo.Statu == TaskStatu.StatuAccepted && !taskVo.CanCommit && id == taskVo.ItemId;
        }

        /// <summary>
        /// Doing tasks come first and are never trimmed. Can-take tasks whose guide limit is open
        /// are added until the total reaches 30. If the cap is hit inside the loop, the method
        /// returns without the special task. For example, 28 doing tasks plus three open candidates
        /// return 30 tasks after the second candidate.
        /// </summary>
        public List<TaskVo> GetTaskNavigatorList()
        {
            List<TaskVo> list = this.GetDoingTaskList();
            int maxCount = 30;
            int count = list.Count;
            if (count < maxCount)
            {
                List<TaskVo> canTakeList = this.GetCanTakeReallyTaskList();
                foreach (TaskVo vo in canTakeList)
                {
                    int guideLimitId = OpenLevelLimitManager.GetOpenGuideLimitVoID(10000 + (int) vo.type);
                    if (OpenLevelLimitManager.CheckOpenState(guideLimitId, false))
                    {
                        list.Add(vo);
                        count++;
                    }
                    if (count >= maxCount)
                    {
                        return list;
                    }
                }
            }
            // The special task is added only above level 101, when there is still room, and when
            // its own guide limit is open.
            if (MeVo.instance.Level > ShowSpecialTaskLv && count < maxCount)
            {
                TaskVo specialVo = TaskVoFactory.CreateSpecialTask();
                int specialLimitId = OpenLevelLimitManager.GetOpenGuideLimitVoID(10000 + (int) specialVo.type);
                if (OpenLevelLimitManager.CheckOpenState(specialLimitId, false))
                {
                    list.Add(specialVo);
                }
            }
            return list;
        }

        /// <summary>
        /// Main is always kept, even as an unaccepted placeholder. OrderBy is stable, so types with
        /// equal open levels keep the dictionary's enumeration order.
        /// </summary>
        public List<TaskVo> GetDoingTaskList()
        {
            return this.TaskList.Values
                .Where(i => i.type == TaskType.Main || i.Statu != TaskStatu.StatuUnAccept)
                .OrderBy(i => this.GetTaskTypeOpenLv(i.type))
                .ToList();
        }

        /// <summary>
        /// Accepted tasks of SysTask subType 13, ordered by type open level.
        /// </summary>
        public List<TaskVo> GetDoingTaskTZNPC()
        {
            return this.TaskList.Values
                .Where(i => i.SysTaskVo.subType == 13 && i.Statu == TaskStatu.StatuAccepted)
                .OrderBy(i => this.GetTaskTypeOpenLv(i.type))
                .ToList();
        }

        public List<TaskVo> GetCanTakeTaskList()
        {
            return this.TaskList.Values
                .Where(i => i.type != TaskType.Main && i.Statu == TaskStatu.StatuUnAccept)
                .OrderBy(i => this.GetTaskTypeOpenLv(i.type))
                .ToList();
        }

        /// <summary>
        /// Same as GetCanTakeTaskList but also requires CanTake.
        /// </summary>
        public List<TaskVo> GetCanTakeReallyTaskList()
        {
            return this.TaskList.Values
                .Where(i => i.type != TaskType.Main && i.Statu == TaskStatu.StatuUnAccept && i.CanTake)
                .OrderBy(i => this.GetTaskTypeOpenLv(i.type))
                .ToList();
        }

        public bool HasCanTakeTask()
        {
            return this.GetCanTakeReallyTaskList().Count > 0;
        }

        /// <summary>
        /// Counts leading track entries where n equals sum and stops at the first incomplete one.
        /// For [(3,3),(1,2),(2,2)] the result is 1.
        /// </summary>
        public uint GetCurrentPlanId(List<PCustomDataType.PTaskTrack> track)
        {
            uint planId = 0;
            foreach (PCustomDataType.PTaskTrack item in track)
            {
                if (item.n != item.sum)
                {
                    break;
                }
                planId++;
            }
            return planId;
        }

        /// <summary>
        /// Uses only the first NPC and returns null for an empty list. mapId 1001, id 5, x 20, y 30
        /// give "tznpc.1001.5.20.30".
        /// </summary>
        public string GetNpcTrace(List<PCustomDataType.PTaskNpc> npcInfo)
        {
            string trace = null;
            if (npcInfo.Count > 0)
            {
                PCustomDataType.PTaskNpc npc = npcInfo[0];
                trace = string.Concat(new object[] { "tznpc.", npc.mapId, ".", npc.id, ".", npc.x, ".", npc.y });
            }
            return trace;
        }

        /// <summary>
        /// Like every request method below, it serializes one Module_6 message and sends it on
        /// AppNet.gameNet. Local task state is left for the server's reply messages to update.
        /// </summary>
        public void GetTaskInfo()
        {
            MemoryStream stream = Module_6.write_6_1();
            AppNet.gameNet.send(stream);
        }

        public void AccetpTask(uint taskId, uint npcId)
        {
            MemoryStream stream = Module_6.write_6_2(taskId, npcId);
            AppNet.gameNet.send(stream);
        }

        public void GiveUpTask(uint taskId)
        {
            MemoryStream stream = Module_6.write_6_3(taskId);
            AppNet.gameNet.send(stream);
        }

        public void CommitTask(uint taskId, uint npcId)
        {
            MemoryStream stream = Module_6.write_6_4(taskId, npcId);
            AppNet.gameNet.send(stream);
        }

        public void SendUpdateStar(uint taskId)
        {
            MemoryStream stream = Module_6.write_6_24(taskId);
            AppNet.gameNet.send(stream);
        }

        public void RequsetFinishTaskQuickly(byte taskType, byte type)
        {
            Debug.Log("RequsetFinishTaskQuickly");
            MemoryStream stream = Module_6.write_6_8(taskType, type);
            AppNet.gameNet.send(stream);
        }

        public void RequestNPCtalk(uint taskId, uint npcId)
        {
            MemoryStream stream = Module_6.write_6_10(taskId, npcId);
            AppNet.gameNet.send(stream);
        }

        public void RequestGetDrawAward(byte type, byte n)
        {
            MemoryStream stream = Module_6.write_6_21(type, n);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the task id with 0 as the second argument.
        /// </summary>
        public void PlayAction(uint taskId)
        {
            MemoryStream stream = Module_6.write_6_26(taskId, 0);
            AppNet.gameNet.send(stream);
        }
    }
}
