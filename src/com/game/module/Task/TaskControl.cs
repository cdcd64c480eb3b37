/*
 * Registers handlers for the module-6 task replies. Each decodes its message, shows the error for
 * a non-zero code where one is carried, and otherwise passes the data to TaskModel or
 * TaskDrawView. The tracking reply also schedules TaskUtil.AutoTask through one shared timer
 * handle. So at most one automatic step is pending, and a newer tracking reply or
 * CancelFun6_5_AutoTask drops the older one.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// Task messages (module 6): each reply goes to TaskModel, which tells the task list and the
    /// tracking panel. When a tracked task can be handed in, the next step starts by itself a
    /// moment later unless something else takes the player first (CancelFun6_5_AutoTask).
    /// </summary>
    public class TaskControl : BaseControl<TaskControl>
    {
        /// <summary>
        /// Seconds between a hand-in-ready tracking reply and the automatic step.
        /// </summary>
        private const float AUTO_TASK_DELAY = 0.5f;

        /// <summary>
        /// One handle shared by every scheduled step, so cancelling it stops whichever one is
        /// pending.
        /// </summary>
        private vp_Timer.Handle autoTaskHandle = new vp_Timer.Handle();

        protected override void NetListener()
        {
            // Ids are 6 * 256 plus the sub-id: 1536 + 1 = 1537, up to 1536 + 27 = 1563.
            AppNet.main.addCMD(1537u, Fun_6_1);                                       // 任务信息
            AppNet.main.addCMD(1538u, Fun_6_2);                                       // 接受任务
            AppNet.main.addCMD(1539u, Fun_6_3);                                       // 放弃任务
            AppNet.main.addCMD(1540u, Fun_6_4);                                       // 提交任务
            AppNet.main.addCMD(1541u, Fun_6_5);                                       // 任务追踪
            AppNet.main.addCMD(1542u, Fun_6_6);                                       // 可接任务
            AppNet.main.addCMD(1543u, Fun_6_7);                                       // 最后完成的主线
            AppNet.main.addCMD(1544u, Fun_6_8);                                       // 快速完成
            AppNet.main.addCMD(1545u, Fun_6_9);                                       // 任务计数
            AppNet.main.addCMD(1546u, Fun_6_10);                                      // NPC对话
            AppNet.main.addCMD(1556u, Fun_6_20);                                      // 抽奖奖励
            AppNet.main.addCMD(1557u, Fun_6_21);                                      // 领取抽奖奖励
            AppNet.main.addCMD(1558u, Fun_6_22);                                      // 进入任务副本
            AppNet.main.addCMD(1560u, Fun_6_24);                                      // 刷新星级
            AppNet.main.addCMD(1561u, Fun_6_25);                                      // 免费刷新次数
            AppNet.main.addCMD(1562u, Fun_6_26);                                      // 播放任务动作
            AppNet.main.addCMD(1563u, Fun_6_27);                                      // 完成的支线
        }

        /// <summary>
        /// Drops the pending start of the next step.
        /// </summary>
        public void CancelFun6_5_AutoTask()
        {
            autoTaskHandle.Cancel();
        }

        private void Fun_6_1(INetData receiveData)
        {
            TaskInfoMsg_6_1 msg = new TaskInfoMsg_6_1();
            msg.read(receiveData.GetMemoryStream());
            // Every coded handler returns straight after showing the error, so the model never
            // sees a failed reply.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Info, accept and commit replies all feed UpdateTaskInfo, chosen by message type.
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
        }

        private void Fun_6_2(INetData receiveData)
        {
            TaskAcceptMsg_6_2 msg = new TaskAcceptMsg_6_2();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
        }

        private void Fun_6_3(INetData receiveData)
        {
            TaskGiveUpMsg_6_3 msg = new TaskGiveUpMsg_6_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdataTaskInfo(msg);
        }

        private void Fun_6_4(INetData receiveData)
        {
            TaskCommitMsg_6_4 msg = new TaskCommitMsg_6_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The model is updated before AccpetNext so the next task is picked from the state
            // after this hand-in.
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
            Singleton<TaskModel>.Instance.AccpetNext();
        }

        private void Fun_6_5(INetData receiveData)
        {
            TaskTrackInfoMsg_6_5 msg = new TaskTrackInfoMsg_6_5();
            msg.read(receiveData.GetMemoryStream());
            // The tracking state is stored whatever its value; only state 1 starts an automatic
            // step.
            Singleton<TaskModel>.Instance.UpdateTaskTrack(msg);
            if (msg.state == 1)
            {
                // The id is copied out so the delayed call uses this reply's task.
                uint taskId = msg.taskId;
                // Cancelling first restarts the half-second wait, so two quick replies run
                // AutoTask once, for the later task.
                CancelFun6_5_AutoTask();
                vp_Timer.In(AUTO_TASK_DELAY, () => TaskUtil.AutoTask(taskId), autoTaskHandle);
            }
        }

        /// <summary>
        /// The visible-list, last-main, count, free-times and done-list replies carry no code and
        /// are applied directly.
        /// </summary>
        private void Fun_6_6(INetData receiveData)
        {
            TaskVisibleMsg_6_6 msg = new TaskVisibleMsg_6_6();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateCanTakeList(msg);
        }

        private void Fun_6_7(INetData receiveData)
        {
            TaskLastMainIdMsg_6_7 msg = new TaskLastMainIdMsg_6_7();
            msg.read(receiveData.GetMemoryStream());
            // Only the id of the last main task done is passed on.
            Singleton<TaskModel>.Instance.UpdateDoneTask(msg.taskId);
        }

        private void Fun_6_8(INetData receiveData)
        {
            TaskFinishMsg_6_8 msg = new TaskFinishMsg_6_8();
            // A quick finish goes through OnQuicklyFinishTask rather than UpdateTaskInfo, and only
            // when code is 0.
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.OnQuicklyFinishTask(msg);
        }

        private void Fun_6_9(INetData receiveData)
        {
            TaskTaskCountMsg_6_9 msg = new TaskTaskCountMsg_6_9();
            msg.read(receiveData.GetMemoryStream());
            // The loop counts arrive as a list and go to the model unchanged.
            Singleton<TaskModel>.Instance.UpdateTaskLoopInfo(msg.list);
        }

        /// <summary>
        /// The NPC talk, copy entry and play-action replies only report failures; success changes
        /// nothing here.
        /// </summary>
        private void Fun_6_10(INetData receiveData)
        {
            TaskNpcTalkMsg_6_10 msg = new TaskNpcTalkMsg_6_10();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_6_20(INetData receiveData)
        {
            TaskDrawRewardMsg_6_20 msg = new TaskDrawRewardMsg_6_20();
            msg.read(receiveData.GetMemoryStream());
            // The draw view opens with the reward type and list the server sent.
            Singleton<TaskDrawView>.Instance.OpenView(msg.type, msg.list);
        }

        private void Fun_6_21(INetData receiveData)
        {
            TaskGetDrawRewardMsg_6_21 msg = new TaskGetDrawRewardMsg_6_21();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The view closes only on success; on failure it stays open after the error.
            Singleton<TaskDrawView>.Instance.CloseView();
        }

        /// <summary>
        /// Entering a task's copy: on success the copy's map comes as a map message.
        /// </summary>
        private void Fun_6_22(INetData receiveData)
        {
            TaskEnterTaskDungeonMsg_6_22 msg = new TaskEnterTaskDungeonMsg_6_22();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_6_24(INetData receiveData)
        {
            TaskRefreshStarMsg_6_24 msg = new TaskRefreshStarMsg_6_24();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Star refreshes reach the model only when there is no error.
            Singleton<TaskModel>.Instance.UpdateTaskStar(msg);
        }

        private void Fun_6_25(INetData receiveData)
        {
            TaskFreeRefreshTimesMsg_6_25 msg = new TaskFreeRefreshTimesMsg_6_25();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskTimes(msg);
        }

        private void Fun_6_26(INetData receiveData)
        {
            TaskPlayActionMsg_6_26 msg = new TaskPlayActionMsg_6_26();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_6_27(INetData receiveData)
        {
            TaskLeafDoneMsg_6_27 msg = new TaskLeafDoneMsg_6_27();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateDoneZhixianTaskList(msg.list);
        }
    }
}
