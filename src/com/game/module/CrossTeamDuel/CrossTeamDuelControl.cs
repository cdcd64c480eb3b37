/*
 * Routes the multi-duel network commands to client code. NetListener binds seven command ids to
 * handlers, and each handler reads its message from the packet's stream and passes it on. Most
 * messages update the CrossTeamDuelMode singleton. The battle result opens the result view
 * instead, and the start-fight message drives the pre-fight countdown directly.
 */
using com.game.module.test;
using Proto;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelControl : BaseControl<CrossTeamDuelControl>
    {
        /// <summary>
        /// The handlers take effect only once this runs. Each command id is paired with the handler
        /// whose name carries the same message number.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_INFO, Fun_93_1);
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_CROSS_COIN, Fun_93_2);
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_STATE, Fun_93_3);
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_MATCH_RESULT, Fun_93_6);
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_START_FIGHT, Fun_93_7);
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_BATTLE_RESULT, Fun_93_8);
            AppNet.main.addCMD((ushort)EnumNetCmd.CUSTOMDATA_MULTI_DUEL_STAT_RESULT, Fun_93_9);
        }

        private void Fun_93_9(com.net.interfaces.INetData data)
        {
            var msg = new MultiDuelStatResultMsg_93_9();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.OnMultiDuelStatResult(msg);
        }

        private void Fun_93_8(com.net.interfaces.INetData data)
        {
            var msg = new MultiDuelBattleResultMsg_93_8();
            msg.read(data.GetMemoryStream());
            // The battle result is not stored in the mode; it goes straight to the result view,
            // which opens with the message.
            Singleton<CrossTeamDuelResultView>.Instance.OpenView(msg);
        }

        private void Fun_93_7(com.net.interfaces.INetData data)
        {
            var startFight = new MultiDuelStartFightMsg_93_7();
            startFight.read(data.GetMemoryStream());
            // There are three cases. A time of 0 gives control back, a time of 3 or less starts
            // the countdown from that value, and anything larger keeps control locked. Example:
            // time 3 starts the countdown from 3, while time 5 only locks control.
            var time = startFight.time;
            if (time == 0)
            {
                PkStartCountdownControl.SetGameControl(true);
            }
            else if (time <= 3)
            {
                PkStartCountdownControl.StartCountdown(time, null);
            }
            else
            {
                PkStartCountdownControl.SetGameControl(false);
            }
        }

        private void Fun_93_6(com.net.interfaces.INetData data)
        {
            var msg = new MultiDuelMatchResultMsg_93_6();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateMatchResult(msg);
        }

        private void Fun_93_3(com.net.interfaces.INetData data)
        {
            var duelState = new MultiDuelStateMsg_93_3();
            duelState.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateDuelState(duelState);
        }

        private void Fun_93_2(com.net.interfaces.INetData data)
        {
            var msg = new MultiDuelCrossCoinMsg_93_2();
            msg.read(data.GetMemoryStream());
            // Only the coin count is passed on, not the whole message.
            Singleton<CrossTeamDuelMode>.Instance.UpdateCTDCoin(msg.num);
        }

        private void Fun_93_1(com.net.interfaces.INetData data)
        {
            var msg = new MultiDuelInfoMsg_93_1();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateDuelInfo(msg);
        }

    }
}
