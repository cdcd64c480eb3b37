/*
 * Builds TaskVo objects either from a server in-progress task record or from a bare task id and
 * state byte. The record overload calls the id/state overload first and then fills in progress
 * fields. The unaccepted and special-task helpers reuse or bypass that setup.
 */
using System;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.Task
{
    public class TaskVoFactory
    {

        public static TaskVo CreateTaskVo(PCustomDataType.PTaskDoing data)
        {
            TaskVo vo = CreateTaskVo(data.taskId, data.state);
            // Progress, NPC trace, remaining time and star are filled only when track has at least
            // one entry, and only the first entry supplies Num and Sum.
            if (data.track.Count > 0)
            {
                vo.Num = data.track[0].n;
                vo.Sum = data.track[0].sum;
                vo.NpcTalkNum = Singleton<TaskModel>.Instance.GetCurrentPlanId(data.track);

                vo.npcTrace = Singleton<TaskModel>.Instance.GetNpcTrace(data.npcInfo);
                vo.RemainTime = data.remainTime;
                vo.star = data.star;
            }
            return vo;
        }

        public static TaskVo CreateTaskVo(UInt32 TaskId, byte state)
        {
            TaskVo vo = new TaskVo();
            vo.TaskId = TaskId;
            vo.Statu = TaskStatu.StatuAccepted;
            vo.CanCommit = state == 1;
            // A committable task whose type is 1 stays Accepted; any other type with state 1
            // becomes Finished.
            if (vo.SysTaskVo.type != 1 && vo.CanCommit == true)
                vo.Statu = TaskStatu.StatuFinished;
            return vo;
        }

        public static TaskVo CreateTaskVoUnAccepted(UInt32 TaskId)
        {
            TaskVo vo = CreateTaskVo(TaskId, 0);
            vo.Statu = TaskStatu.StatuUnAccept;
            return vo;
        }
        public static TaskVo CreateSpecialTask()
        {
            return new TaskVo() { TaskId = uint.MaxValue, Statu = TaskStatu.StatuAccepted, CanCommit = false };
        }
    }
}
