/*
 * Registers handlers for module 48 replies. Each handler parses its message from the packet stream
 * and passes the fields to DailyGoalMode, which stores them and notifies the views. Replies that
 * carry a code show the error and stop when the code is nonzero, so the mode and its views see
 * only successful results. The daily reward reply also closes the waiting screen first.
 */
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.DailyGoal
{
    /// <summary>
    /// Receives the growth and daily goal replies (module 48) and hands them to DailyGoalMode.
    /// </summary>
    public class DailyGoalControl : BaseControl<DailyGoalControl>
    {
        protected override void NetListener()
        {
            // Raw ids follow module * 256 + sub: 12289 is 48*256+1, up through 12294, which is
            // 48*256+6.
            AppNet.main.addCMD(12289u, Fun_48_1);
            AppNet.main.addCMD(12290u, Fun_48_2);
            AppNet.main.addCMD(12291u, Fun_48_3);
            AppNet.main.addCMD(12292u, Fun_48_4);
            AppNet.main.addCMD(12293u, Fun_48_5);
            AppNet.main.addCMD(12294u, Fun_48_6);
        }

        private void Fun_48_1(INetData data)
        {
            GrowTaskInfoMsg_48_1 msg = new GrowTaskInfoMsg_48_1();
            msg.read(data.GetMemoryStream());
            // The whole growth list is handed over, and the mode replaces its list with it.
            Singleton<DailyGoalMode>.Instance.UpdateGrowInfo(msg.taskList);
        }

        private void Fun_48_2(INetData data)
        {
            GrowTaskUpdateMsg_48_2 msg = new GrowTaskUpdateMsg_48_2();
            msg.read(data.GetMemoryStream());
            // Only changed entries arrive here; the mode merges them into its list by id.
            Singleton<DailyGoalMode>.Instance.UpdateGrowTask(msg.updateList);
        }

        private void Fun_48_3(INetData data)
        {
            GrowTaskGetRewardMsg_48_3 msg = new GrowTaskGetRewardMsg_48_3();
            msg.read(data.GetMemoryStream());
            // On failure the mode is not touched, so no GROW_REWARD update reaches the views.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<DailyGoalMode>.Instance.UpdateGrowReward(msg.id);
        }

        private void Fun_48_4(INetData data)
        {
            DailyGoalInfoMsg_48_4 msg = new DailyGoalInfoMsg_48_4();
            msg.read(data.GetMemoryStream());
            Singleton<DailyGoalMode>.Instance.UpdateInfo(msg.list);
        }

        private void Fun_48_5(INetData data)
        {
            DailyGoalGetRewardMsg_48_5 msg = new DailyGoalGetRewardMsg_48_5();
            msg.read(data.GetMemoryStream());
            // The month card views lock their claim button with the waiting screen until this
            // answer.
            Singleton<WaitingView>.Instance.CloseView();
            // The waiting screen is closed before the code check, so a failed claim also unlocks
            // the button.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<DailyGoalMode>.Instance.UpdateReward(msg.id);
        }

        /// <summary>
        /// The missed exp comes with entering the game; buying it back answers with it all 0.
        /// </summary>
        private void Fun_48_6(INetData data)
        {
            DailyGoalGetExpMsg_48_6 msg = new DailyGoalGetExpMsg_48_6();
            msg.read(data.GetMemoryStream());
            // A failed purchase leaves the stored exp values and showExpTips as they were.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<DailyGoalMode>.Instance.UpdateGetExp(msg.exp, msg.coin, msg.diam);
        }
    }
}
