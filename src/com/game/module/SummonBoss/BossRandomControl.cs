/*
 * Routes the SummonBoss network commands to their handlers: NetListener maps ids 12033 through
 * 12040 onto Fun_47_1 through Fun_47_8 in order. Each handler reads its message from the packet's
 * memory stream and passes it on, mostly to BossRandomMode, which stores the state and notifies
 * views. Bet and reward-claim replies carry a result code and are applied only when it is 0; any
 * other code is shown through ErrorCodeManager.
 */
using Com.Game.Module.SummonBoss;
using com.game.module.test;
using Proto;
using com.net.interfaces;
using static com.game.AppNet;
using com.game.Public.Message;

namespace Com.Game.Module.SummonBoss
{
    public class BossRandomControl:BaseControl<BossRandomControl>
    {
        protected override void NetListener()
        {
            main.addCMD(12033, Fun_47_1);
            main.addCMD(12034, Fun_47_2);
            main.addCMD(12035, Fun_47_3);
            main.addCMD(12036, Fun_47_4);
            main.addCMD(12037, Fun_47_5);
            main.addCMD(12038, Fun_47_6);
            main.addCMD(12039, Fun_47_7);
            main.addCMD(12040, Fun_47_8);

        }

        private void Fun_47_1(INetData data)
        {

            SummonBossInfoMsg_47_1 msg = new SummonBossInfoMsg_47_1();
            msg.read(data.GetMemoryStream());
            // Both the full info message and the update message from Fun_47_4 go to
            // UpdatePrandomBossInfo.
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(msg);
            
        }

        private void Fun_47_2(INetData data)
        {

            SummonBossBetMsg_47_2  msg = new SummonBossBetMsg_47_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<BossRandomMode>.Instance.SetBossbetData(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code); 
            }
        }
        private void Fun_47_3(INetData data)
        {
            SummonBossRoundRewardMsg_47_3 msg = new SummonBossRoundRewardMsg_47_3();
            msg.read(data.GetMemoryStream());
            // The round reward message opens its view directly without passing through the mode.
            Singleton<SummonBossRewardView>.Instance.OpenView(msg);
        }
        private void Fun_47_4(INetData data)
        {
            SummonBossUpdateMsg_47_4 msg = new SummonBossUpdateMsg_47_4();
            msg.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(msg);
        }
        private void Fun_47_5(INetData data)
        {
            SummonBossGetRewardMsg_47_5 msg= new SummonBossGetRewardMsg_47_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The state change is applied before the new-items alert opens with the claimed id
                // and type.
                Singleton<BossRandomMode>.Instance.GetRewardChangeState(msg);
                Singleton<BossRandomMode>.Instance.OpenCommonNewItemsAlertView(msg.id,msg.type);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        private void Fun_47_6(INetData data)
        {
            SummonBossMoreInfoMsg_47_6 msg = new SummonBossMoreInfoMsg_47_6();
            msg.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.SetRightInfo(msg);
        }
        private void Fun_47_7(INetData data)
        {
            SummonBossDamageInfoMsg_47_7 msg = new SummonBossDamageInfoMsg_47_7();
            msg.read(data.GetMemoryStream());
            // Event code 6 is the value BossRandomBattleView listens for to refresh its damage and
            // reward labels.
            Singleton<BossRandomMode>.Instance.DataUpdateWithParam(6,msg);
        }
        private void Fun_47_8(INetData data)
        {
          
            SummonBossBetIconMsg_47_8  msg = new SummonBossBetIconMsg_47_8 ();
            msg.read(data.GetMemoryStream());
            // Only the state field of the message is passed on.
            Singleton<BossRandomMode>.Instance.SetBossState(msg.state);
        }
       

    }
}
