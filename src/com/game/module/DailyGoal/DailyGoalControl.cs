using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.DailyGoal
{
    /// <summary>
    /// Receives the growth task replies (module 48) and hands them to DailyGoalMode.
    /// </summary>
    public class DailyGoalControl : BaseControl<DailyGoalControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(12289u, Fun_48_1);
            AppNet.main.addCMD(12290u, Fun_48_2);
            AppNet.main.addCMD(12291u, Fun_48_3);
        }

        private void Fun_48_1(INetData data)
        {
            GrowTaskInfoMsg_48_1 msg = new GrowTaskInfoMsg_48_1();
            msg.read(data.GetMemoryStream());
            Singleton<DailyGoalMode>.Instance.UpdateGrowInfo(msg.taskList);
        }

        private void Fun_48_2(INetData data)
        {
            GrowTaskUpdateMsg_48_2 msg = new GrowTaskUpdateMsg_48_2();
            msg.read(data.GetMemoryStream());
            Singleton<DailyGoalMode>.Instance.UpdateGrowTask(msg.updateList);
        }

        private void Fun_48_3(INetData data)
        {
            GrowTaskGetRewardMsg_48_3 msg = new GrowTaskGetRewardMsg_48_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<DailyGoalMode>.Instance.UpdateGrowReward(msg.id);
        }
    }
}
