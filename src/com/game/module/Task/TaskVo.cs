using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// A task of the task list: its config row, its state and progress (Num of Sum, the NPC step
    /// reached), its star and the seconds left. The type comes from the row unless set.
    /// </summary>
    public class TaskVo
    {
        public uint TaskId;
        public TaskStatu Statu;
        public bool CanCommit;
        public uint Num;
        public uint Sum;
        public uint NpcTalkNum;
        public string npcTrace;
        public uint RemainTime;
        public uint star;
        public int times;
        /// <summary>
        /// The goods or monster the current step asks for, read from its trace.
        /// </summary>
        public int ItemId;
        public TeamDungeonTaskInfoMsg_49_23 teamTaskInfo;
        /// <summary>
        /// How many have taken this week's task (it raises the week task's reward).
        /// </summary>
        public int taskAccept;

        private bool typeSet;
        private TaskType _type;

        public TaskType type
        {
            get
            {
                if (!typeSet && SysTaskVo != null)
                {
                    return (TaskType)SysTaskVo.type;
                }
                return _type;
            }
            set
            {
                _type = value;
                typeSet = true;
            }
        }

        public SysTask SysTaskVo
        {
            get { return BaseDataMgr.instance.GetSysTaskVo(TaskId); }
        }

        /// <summary>
        /// The daily row of this task's kind, which tells whether it can be finished at once.
        /// </summary>
        public SysDailyTaskVo SysDailyTask
        {
            get { return BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)type); }
        }

        /// <summary>
        /// How many tasks of this kind were taken of how many a day, null when not counted.
        /// </summary>
        public PCustomDataType.PTaskCount taskCountInfo
        {
            get { return Singleton<TaskModel>.Instance.TaskLoopInfo.Find(i => i.type == (byte)type); }
        }

        public bool IsZhiXian
        {
            get { return Singleton<TaskModel>.Instance.IsZhiXian(type); }
        }

        /// <summary>
        /// The level the task asks for (its row's level), 0 without a row.
        /// </summary>
        public int Level
        {
            get
            {
                int level;
                return SysTaskVo != null && int.TryParse(SysTaskVo.level, out level) ? level : 0;
            }
        }

        /// <summary>
        /// The effect over the task's NPC: to take, to hand in, or in progress.
        /// </summary>
        public int TaskIcon
        {
            get
            {
                if (SysTaskVo == null)
                {
                    return 0;
                }
                return Statu == TaskStatu.StatuUnAccept ? SysTaskVo.accept_icon : CanCommit ? SysTaskVo.com_icon : SysTaskVo.uncom_icon;
            }
        }

        public bool CanTake
        {
            get { return Level <= MeVo.instance.Level; }
        }

        /// <summary>
        /// The NPC the task is taken from.
        /// </summary>
        public int TargetNpcId
        {
            get { return SysTaskVo != null ? (int)SysTaskVo.npcStart : 0; }
        }
    }
}
