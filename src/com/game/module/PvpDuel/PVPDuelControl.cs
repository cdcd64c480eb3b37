using com.elrinia.bases.display.character;
using com.elrinia.bases.robot;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.PvpDuel
{
    /// <summary>
    /// Module 36 (one-on-one duel): hands each reply to PVPDuelMode; ends the fight on the way back to
    /// town; reports the end of a fight against a robot, which only this client sees. The server
    /// pushes whether the duel is open as 36_17.
    /// </summary>
    public class PVPDuelControl : BaseControl<PVPDuelControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x2401, Fun_36_1);
            AppNet.main.addCMD(0x2404, Fun_36_4);
            AppNet.main.addCMD(0x2409, Fun_36_9);
            AppNet.main.addCMD(0x240d, Fun_36_13);
            AppNet.main.addCMD(0x2411, Fun_36_17);
        }

        private void Fun_36_1(INetData data)
        {
            PvpDuelPanelInfoMsg_36_1 msg = new PvpDuelPanelInfoMsg_36_1();
            msg.read(data.GetMemoryStream());
            PVPDuelMode.Instance.UpdateMyPVPInfo(msg);
        }

        private void Fun_36_4(INetData data)
        {
            PvpDuelRankListMsg_36_4 msg = new PvpDuelRankListMsg_36_4();
            msg.read(data.GetMemoryStream());
            PVPDuelMode.Instance.UpdateRank(msg);
        }

        private void Fun_36_9(INetData data)
        {
            PvpDuelBattleResultMsg_36_9 msg = new PvpDuelBattleResultMsg_36_9();
            msg.read(data.GetMemoryStream());
            PVPDuelMode.Instance.UpdateResult(msg);
        }

        private void Fun_36_13(INetData data)
        {
            PvpDuelCrossRankMsg_36_13 msg = new PvpDuelCrossRankMsg_36_13();
            msg.read(data.GetMemoryStream());
            // The duel screen's cross-ranking button waits for this page; the ranking screen reads it
            // when it opens and takes the next pages itself.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            PVPDuelMode.Instance.UpdateRankCross(msg);
            if (!PVPDuelRankCrossView.Instance.IsOpened)
            {
                PVPDuelRankCrossView.Instance.OpenView();
            }
        }

        private void Fun_36_17(INetData data)
        {
            PvpDuelStateMsg_36_17 msg = new PvpDuelStateMsg_36_17();
            msg.read(data.GetMemoryStream());
            PVPDuelMode.Instance.UpdateOpen(msg.state == 1);
        }

        /// <summary>The sweep button: asks the server to sweep the duel.</summary>
        public void StartMatchingTos()
        {
            PVPDuelMode.Instance.Mopup(PVPDuelMode.MopUpOpr.Confirm);
        }

        /// <summary>In a robot fight the client tells the server who fell: the player (a loss) or the robot (a win).</summary>
        public void PlayerDeath(PlayerDisplay display)
        {
            if (display == null)
            {
                return;
            }
            PVPDuelMode.Instance.SendResult(display == AppMap.Instance.me ? PkResult.Lose : PkResult.Win);
        }

        /// <summary>Leave the duel map back to town, as the tournament's FightEnd does.</summary>
        public void FightEnd()
        {
            if (MeVo.instance.CurHp > 0L)
            {
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            }
            else
            {
                Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
            }
            PvPDuelResultView.Instance.CloseView();
        }
    }
}
