/*
 * Connects a duel mode to the server. NetListener registers one handler per command id; each
 * handler decodes its message and passes the result to BraveDuelMode or to the matching, waiting
 * and countdown views. The public methods build requests with Module_111 and send them on
 * AppNet.gameNet. Handlers that carry a code show the error and return before changing any state.
 * GetRank opens WaitingView, which the rank handler closes, and the MatchingView opened on a match
 * start is closed by the stop and match-result handlers. AppNet.main and AppNet.gameNet must be
 * set before registration or sending.
 */
using Com.Game.Module.Copy;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.BraveDuel
{
    class BraveDuelControl : BaseControl<BraveDuelControl>
    {
        public GameObject StopTime;       

        /// <summary>
        /// Ids run consecutively from 28417 to 28428 and map in order to Fun_111_1 through
        /// Fun_111_12.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(28417, Fun_111_1);
            AppNet.main.addCMD(28418, Fun_111_2);
            AppNet.main.addCMD(28419, Fun_111_3);
            AppNet.main.addCMD(28420, Fun_111_4);
            AppNet.main.addCMD(28421, Fun_111_5);
            AppNet.main.addCMD(28422, Fun_111_6);
            AppNet.main.addCMD(28423, Fun_111_7);
            AppNet.main.addCMD(28424, Fun_111_8);
            AppNet.main.addCMD(28425, Fun_111_9);
            AppNet.main.addCMD(28426, Fun_111_10);
            AppNet.main.addCMD(28427, Fun_111_11);
            AppNet.main.addCMD(28428, Fun_111_12);
        }

        /// <summary>
        /// No field of the decoded message is used; the same localized tip is shown every time.
        /// </summary>
        void Fun_111_12(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelTimeoutTipsMsg_111_12();
            msg.read(data.GetMemoryStream());            
            MessageManager.Show(LanguageManager.GetWord("BraveDuelControl_100"));
        }

        void Fun_111_11(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelRobotMsg_111_11();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateRobot(msg.list);
        }

        void Fun_111_10(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelUseGoodsMsg_111_10();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown as an error and the success tip is skipped, so only code 0
            // reaches it.
            if (msg.code != 0) {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("BraveDuelControl_200"));
        }

        void Fun_111_9(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelResetMsg_111_9();
            msg.read(data.GetMemoryStream());            
        }

        void Fun_111_8(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelBattleResultMsg_111_8();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateResult(msg);
        }

        void Fun_111_7(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelStartFightMsg_111_7();
            msg.read(data.GetMemoryStream());
            // A time of 0 passes true to SetGameControl, 1 to 3 start the countdown from that
            // value, and anything above 3 passes false; for example, time 2 calls
            // StartCountdown(2) and time 5 calls SetGameControl(false).
            var time = msg.time;
            if (time == 0) {
                PkStartCountdownControl.SetGameControl(true);
            }
            else if (time <= 3) {
                PkStartCountdownControl.StartCountdown(time);
            }
            else {
                PkStartCountdownControl.SetGameControl(false);
            }
        }

        void Fun_111_6(com.net.interfaces.INetData data)
        {
            // The view is closed before the message is decoded, so it closes even if reading
            // fails.
            Singleton<MatchingView>.Instance.CloseView();
            var msg = new BraveDuelMatchResultMsg_111_6();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateMathOk(msg);
        }

        void Fun_111_5(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelStopMatchMsg_111_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0) {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Reached only on code 0, so a failed stop leaves AutoMatchNext and the open view
            // unchanged.
            Singleton<BraveDuelMode>.Instance.AutoMatchNext = false;
            Singleton<MatchingView>.Instance.CloseView();
        }        

        void Fun_111_4(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelStartMatchMsg_111_4();
            msg.read(data.GetMemoryStream());
            if(msg.code != 0) {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The cancel callback given to the view sends CancelMatch; the view itself is closed
            // later by Fun_111_5 or Fun_111_6.
            Singleton<MatchingView>.Instance.OpenView(() => {
                CancelMatch();
            });
        }        

        void Fun_111_3(com.net.interfaces.INetData data)
        {
            // Closes the WaitingView that GetRank opened before sending its request.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            var msg = new BraveDuelRankMsg_111_3();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateRank(msg);
        }

        void Fun_111_2(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelInfoMsg_111_2();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.OnInfo(msg);
        }

        void Fun_111_1(com.net.interfaces.INetData data)
        {
            var msg = new BraveDuelStateMsg_111_1();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateTime(msg.time);
        }

        public void GetBraveDuelInfo()
        {
            var p = Module_111.write_111_2();
            AppNet.gameNet.send(p);
        }

        public void CancelMatch()
        {
            var p = Module_111.write_111_5();
            AppNet.gameNet.send(p);
        }

        public void ApplyMatch(bool _isMatch)
        {
            // A false value sends the cancel request instead, so one flag drives both starting and
            // stopping a match.
            if (_isMatch) {
                var p = Module_111.write_111_4();
                AppNet.gameNet.send(p);
            }
            else {
                CancelMatch();
            }
        }

        public void GetRank()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            var p = Module_111.write_111_3();
            AppNet.gameNet.send(p);
        }

        public void CallReset()
        {
            var p = Module_111.write_111_9();
            AppNet.gameNet.send(p);
        }

        public void CallUse(byte id)
        {
            var p = Module_111.write_111_10(id);
            AppNet.gameNet.send(p);
        }

        public void FightEnd()
        {
            // When the player is alive (HP above 0), the copy is quit through CopyMode; otherwise
            // the player returns to the city through CopyFailView. Both paths then close the fight
            // and result views.
            if(MeVo.instance.CurHp > 0) {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }  
            Singleton<Com.Game.Module.PvpDuel.PVPFightView>.Instance.CloseView();
            Singleton<BraveDuelResultView>.Instance.CloseView();
        }

        public void PlayerDeath(elrinia.bases.display.character.PlayerDisplay playerDisplay)
        {
            var dType = (byte)1; //攻击方
            // Compares ids to tell whether the dead display is the local player: the local player
            // dying sends type 2, and any other death keeps type 1.
            if (playerDisplay.GetVo().Id == MeVo.instance.Id ) {
                dType = 2; //玩家死亡
            }            
            var p = Module_111.write_111_8(dType, MeVo.instance.CurHp, MeVo.instance.CurMp);
            AppNet.gameNet.send(p);

            // A reset is requested only when local HP is exactly 0, and it is sent after the death
            // report.
            if (MeVo.instance.CurHp==0) {
                CallReset();
            }
        }
    }
}
