/*
 * Drives the tower-climbing flow on the client. It registers handlers for tower server messages,
 * copies each decoded reply into the shared ClimbTowerMode singleton or shows its error code, and
 * sends the box, team flag and mirror requests. After a fight, ReciveChallengeResult plays a win
 * or fail effect. A win runs GoNext, which either offers the next floor with a five second
 * auto-advance countdown or, when the next floor belongs to another stage and no box is open,
 * counts down to leaving the instance. The countdown state lives in remainSecond, nextMapId and
 * toNextView, which the timer callbacks and the alert buttons share.
 */
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Copy;
using com.game.module.effect;
using com.game.module.map;
using com.game.Public.Confirm;
using com.game.Public;
using com.game.Public.Message;
using com.game.vo;
using Proto;
using System;
using System.IO;
using com.net;
using com.net.interfaces;
using com.game.utils;
using com.game.consts;
using com.game.module.test;

namespace Com.Game.Module.ClimbTower
{
    /// <summary>
    /// 爬塔Control
    /// </summary>
    public class ClimbTowerControl : BaseControl<ClimbTowerControl>
    {

        /// <summary>
        /// Seconds left on whichever countdown GoNext started; each timer tick subtracts one, and
        /// both countdowns read and write this same field.
        /// </summary>
        private float remainSecond;
        /// <summary>
        /// Map id of the next floor. GoNext sets it, and the tip text, the continue button and the
        /// automatic scene change all read it.
        /// </summary>
        private uint nextMapId;

        /// <summary>
        /// Alert shown after a win. A button that closes it sets this back to null, so the next
        /// pending countdown tick neither reschedules itself nor changes scene.
        /// </summary>
        private ConfirmView toNextView;
        private string Countnum;
        /// <summary>
        /// Set true when GoNext offers the next floor and false when it offers only the way home.
        /// </summary>
        public bool isGetCount = false;

        /// <summary>
        /// Binds each server command id to its handler. Replies that answer a request sent from the
        /// region below close the waiting view that the request opened.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(2068u, new NetMsgCallback(Fun_8_20));//get tower info
            AppNet.main.addCMD(2069u, new NetMsgCallback(Fun_8_21));//get tower reward
            AppNet.main.addCMD(2070u, new NetMsgCallback(Fun_8_22));//get tower resetType
            AppNet.main.addCMD(2071u, new NetMsgCallback(Fun_8_23));//get spirit soul
            AppNet.main.addCMD(2075u, new NetMsgCallback(Fun_8_27));//get stagereward
            AppNet.main.addCMD(2077u, new NetMsgCallback(Fun_8_29));//get is open
            AppNet.main.addCMD(7169u, new NetMsgCallback(Fun_28_1));//get medalID
            AppNet.main.addCMD(2108u, new NetMsgCallback(Fun_8_60));
            AppNet.main.addCMD(2109u, new NetMsgCallback(Fun_8_61));
        }

        // 获取当前组队开启状态
        private void Fun_8_60(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            DungeonTowerHelpFlagMsg_8_60 msg = new DungeonTowerHelpFlagMsg_8_60();
            msg.read(data.GetMemoryStream());
            // Stores the flag from the reply as the mode's num value.
            Singleton<ClimbTowerMode>.Instance.num = msg.flag;
        }

        // 获取对战玩家数据
        private void Fun_8_61(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            DungeonTowerMirrorMsg_8_61 msg = new DungeonTowerMirrorMsg_8_61();
            msg.read(data.GetMemoryStream());
            // Passes the decoded list of opponent entries to the mode.
            Singleton<ClimbTowerMode>.Instance.UpdateRobot(msg.list);

        }

        private void Fun_28_1(INetData data)
        {
            MedalInfoMsg_28_1 msg = new MedalInfoMsg_28_1();
            msg.read(data.GetMemoryStream());

            // Only the medal id is kept; this reply has no status code and no waiting view to
            // close.
            MeVo.instance.medalID = msg.medal;
        }



        //open box
        private void Fun_8_29(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new DungeonTowerOpenBoxMsg_8_29();
            msg.read(receiveData.GetMemoryStream());
            // A zero code means success and needs nothing more here; any other code is shown as an
            // error.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //get tower info
        private void Fun_8_20(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new DungeonTowerInfoMsg_8_20();
            msg.read(data.GetMemoryStream());
            // The mode takes the whole decoded message and updates its tower state from it.
            Singleton<ClimbTowerMode>.Instance.UpdateTowerStatus(msg);
        }


        //get tower reward
        private void Fun_8_21(INetData data)
        {
            var msg = new DungeonGetTowerRewardMsg_8_21();
            msg.read(data.GetMemoryStream());
            //反馈状态
            if (msg.code == 0)
            {
                // The amounts are read from the mode before they are cleared below, so these two
                // messages must come before the reset to zero.
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_100") + Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse, MessageManager.ShowType.NORMAL);
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_200") + Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse, MessageManager.ShowType.NORMAL);
                Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse = 0;
                Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse = 0;
            }
            else
            {

                ErrorCodeManager.ShowError(msg.code);
            }
        }




        //get tower reset
        private void Fun_8_22(INetData data)
        {
            var msg = new DungeonTowerResetMsg_8_22();
            msg.read(data.GetMemoryStream());
            //反馈状态
            if (msg.code == 0)
            {
                // On success the reply's map id, reset count and price overwrite the mode's
                // values. On failure they stay unchanged and only the error is shown.
                Singleton<ClimbTowerMode>.Instance.LastMapId = msg.mapid;
                Singleton<ClimbTowerMode>.Instance.ResetTimes = msg.resetTime;
                Singleton<ClimbTowerMode>.Instance.Price = msg.price;
            }
            else
            {

                ErrorCodeManager.ShowError(msg.code);
            }
        }


        //get spirit soul
        private void Fun_8_23(INetData data)
        {

            var msg = new DungeonSpiritSoulMsg_8_23();
            msg.read(data.GetMemoryStream());


            // Overwrites the current soul total with the server's value rather than adding to it.
            Singleton<ClimbTowerMode>.Instance.CurSpiritSoul = msg.spiritSoul;


        }


        //获取扫荡奖励
        private void Fun_8_27(INetData data)
        {

            var msg = new DungeonTowerMopupMsg_8_27();
            msg.read(data.GetMemoryStream());


            if (msg.code == 0)
            {
                // Totals restart at zero so they hold only this sweep's gains.
                Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add = 0;
                Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add = 0;

                SysThroughVo cur = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);
                // Walks the tower chain from LastMapId towards MaxId, adding each floor's rewards;
                // a LastMapId of zero starts the walk at the current MapId. The walk stops when a
                // floor record is missing, when a floor has no next floor, or when LastMapId is no
                // longer below MaxId, so it relies on ids growing along the chain. Example:
                // LastMapId A, MaxId C, chain A to B to C: B's rewards are added, then C's, and
                // then C is not below C, so the walk stops.
                while (Singleton<ClimbTowerMode>.Instance.LastMapId == 0 || ((cur != null) && (cur.next > 0 && Singleton<ClimbTowerMode>.Instance.MaxId > Singleton<ClimbTowerMode>.Instance.LastMapId)))
                {
                    if (Singleton<ClimbTowerMode>.Instance.LastMapId == 0)
                    {
                        Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MapId;
                    }
                    else
                    {
                        Singleton<ClimbTowerMode>.Instance.LastMapId = (uint)cur.next;
                    }

                    cur = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);
                    if (cur != null)
                    {
                        var spiritPoints = StringUtils.GetArrayStringToInt4(cur.spirit_point);
                        // spirit_point is parsed into one row per job. This takes the second
                        // column of the row picked by the job value minus one.
                        Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add += spiritPoints[MeVo.instance.job - 1][1];
                        // Soul points are taken straight from the floor record, with no per-job
                        // lookup.
                        Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add += cur.soul_point;
                    }
                }

                // After the sweep, the last cleared floor is the highest one reached.
                Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MaxId;
                Singleton<ClimbTowerMode>.Instance.ResetTimes = Singleton<ClimbTowerMode>.Instance.ResetTimes;

                // 如果开宝箱，重新请求数据显示
                if (Singleton<ClimbTowerMode>.Instance.IsBoxOpen)
                    Singleton<ClimbTowerMode>.Instance.GetTowerInfo(); 
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        //爬塔战斗结束
        public void ReciveChallengeResult(byte result, EventDelegate.Callback callback)
        {
            // The floor is marked finished before either effect plays.
            Singleton<ClimbTowerMode>.Instance.isFinishThieMap = true;
            if (result == 1)
            {
                // On result 1, the win effect's finish callback runs GoNext first and then the
                // caller's callback; any other result counts as a loss.
                EffectMgr.Instance.CreateUIEffect("30002", UnityEngine.Vector3.zero, () => { GoNext(); callback(); }, true);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009", UnityEngine.Vector3.zero, ChallengeFailResultAnimCallBack, true);
            }
        }



        private void ChallengeFailResultAnimCallBack()
        {
            // A player who is still alive leaves the instance normally; a dead player goes through
            // the revive-and-return path instead.
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            // The tower view is opened after the branch, whichever way it went.
            Singleton<ClimbTowerView>.Instance.OpenView(true);
        }


        private string UpdateCountInfo()
        {
            var map = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId);
            var spiritPoints = StringUtils.GetArrayStringToInt4(map.spirit_point);
            Countnum = " x " + (spiritPoints[MeVo.instance.job - 1][0]).ToString();

            return Countnum;
        }
        /// <summary>
        /// Timer tick for the continue countdown. Starting from 5, the ticks bring it to 4, 3, 2
        /// and 1, each time refreshing the tip and scheduling the next tick one second later. The
        /// fifth tick reaches 0, closes the alert and loads nextMapId. If a button has already
        /// cleared toNextView, the tick does nothing and the chain ends.
        /// </summary>
        private void CheckAutoToNext()
        {
            remainSecond--;
            if (remainSecond > 0)
            {
                if (toNextView != null)
                {
                    toNextView.SetToLayerViewport();
                    toNextView.labTips.text = GetNextTip();
                    vp_Timer.In(1, CheckAutoToNext);
                }
            }
            else
            {
                if (toNextView != null)
                {
                    toNextView.CloseView();
                    Singleton<MapMode>.Instance.changeScene(nextMapId, true);
                }
            }
        }

        /// <summary>
        /// Timer tick for the go-home countdown, which counts down the same way as CheckAutoToNext.
        /// At zero it closes any open alert and leaves through ChallengEnd2.
        /// </summary>
        private void CheckAutoGoHome()
        {
            remainSecond--;
            if (remainSecond > 0)
            {
                if (toNextView != null)
                {
                    toNextView.labTips.text = GetGoHomeTip();
                    Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(19);
                    vp_Timer.In(1, CheckAutoGoHome);
                }
            }
            else
            {
                if (toNextView != null)
                {
                    toNextView.CloseView();
                }
                ChallengEnd2();
            }
        }

        /// <summary>
        /// When the next map exists and the player meets its level requirement, the tip shows the
        /// seconds left. Otherwise it shows a fixed message, which matches the case where GoNext
        /// starts no auto countdown.
        /// </summary>
        private string GetNextTip()
        {
            SysMapVo nextMap = BaseDataMgr.instance.GetMapVo(nextMapId);
            if (nextMap != null && nextMap.lvl <= MeVo.instance.Level)
            {
                return string.Format(LanguageManager.GetWord("ClimbTowerControl_300"), remainSecond);
            }
            else {
                return LanguageManager.GetWord("ClimbTowerControl_301");
            }
        }

        private string GetGoHomeTip()
        {
            return String.Format(LanguageManager.GetWord("ClimbTowerControl_700"), remainSecond);
        }

        private void GetPanel()
        {
            // Disables the Animator on an object found by a fixed scene path. Find returns null
            // when that object is absent, so the loaded map must contain it.
            UnityEngine.GameObject pan = UnityEngine.GameObject.Find("Map/Stages/12006/Plane001");
            UnityEngine.Animator anim = pan.GetComponent<UnityEngine.Animator>();
            anim.enabled = false;
        }

        /// <summary>
        /// Called after a won floor. It records the current floor as LastMapId and then follows its
        /// next link. If the current floor has no record or no next floor, the instance simply
        /// ends. Otherwise GoNext either offers the next floor or, when that floor is in another
        /// stage and no box is open, offers only the way home.
        /// </summary>
        public void GoNext()
        {
            // Stops any continue tick still pending, so two continue countdowns never run at once.
            vp_Timer.CancelAll("CheckAutoToNext");
            uint currMapId = Singleton<ClimbTowerMode>.Instance.MapId;
            SysThroughVo curr = BaseDataMgr.instance.GetTower(currMapId);
            if (curr != null)
            {
                //记录关卡
                Singleton<ClimbTowerMode>.Instance.LastMapId = currMapId;

                currMapId = (uint)curr.next;
                if (currMapId > 0)
                {
                    SysThroughVo next = BaseDataMgr.instance.GetTower(currMapId);
                    // Both countdowns start from five seconds.
                    remainSecond = 5;
                    // Continuing is allowed when a box is open or when the next floor is in the
                    // stage being played.
                    if (Singleton<ClimbTowerMode>.Instance.IsBoxOpen || next.stage == Singleton<ClimbTowerMode>.Instance.CurStage)
                    {
                        nextMapId = (uint)next.map_id;
                        isGetCount = true;

                        GetPanel();

                        Singleton<ClimbTowerMode>.Instance.isFinishThieMap = true;

                        toNextView = ConfirmMgr.Instance.ShowSelectOneAlert3(GetNextTip(), "SELECT_ONE",
                            () =>
                            {
                                // Continue button. The level check is repeated here because the
                                // alert can be shown without a countdown; a player below the next
                                // map's level gets an error and leaves the instance instead.
                                vp_Timer.CancelAll("CheckAutoToNext");
                                SysMapVo nnext = BaseDataMgr.instance.GetMapVo(nextMapId);
                                if (nnext.lvl <= MeVo.instance.Level)
                                {
                                    Singleton<ClimbTowerMode>.Instance.DataUpdate(ClimbTowerMode.UPDATE_OPEN_NEXT_SENCE);
                                    Singleton<MapMode>.Instance.changeScene(nextMapId, true);
                                }
                                else
                                {
                                    MessageManager.ShowError(LanguageManager.GetWord("ClimbTowerControl_600"));
                                    //先退出副本
                                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                                }
                                toNextView = null;
                            },

                            LanguageManager.GetWord("ClimbTowerControl_400"),

                            () =>
                            {
                                // Quit button: it clears the finished flag, stops the countdown
                                // and leaves the instance.
                                Singleton<ClimbTowerMode>.Instance.isFinishThieMap = false;
                                vp_Timer.CancelAll("CheckAutoToNext");
                                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                                toNextView = null;
                            },

                            LanguageManager.GetWord("ClimbTowerControl_500"));

                        //auto go next
                        SysMapVo nnext2 = BaseDataMgr.instance.GetMapVo(nextMapId);
                        // The auto countdown starts only when the player meets the next map's
                        // level; otherwise the alert waits for a button.
                        if (nnext2 != null && nnext2.lvl <= MeVo.instance.Level)
                        {
                            vp_Timer.In(1, CheckAutoToNext);
                        }
                    }
                    else
                    {
                        GetPanel();

                        toNextView = ConfirmMgr.Instance.ShowOkAlert(
                            GetGoHomeTip(),
                            "OK",
                            () =>
                            {
                                // The OK button leaves at once through ChallengeEnd, which also
                                // reopens the tower view, instead of waiting for the countdown.
                                Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(19);
                                vp_Timer.CancelAll("CheckAutoGoHome");
                                ChallengeEnd();
                            },
                            LanguageManager.GetWord("ClimbTowerControl_800"));
                        // Unlike the continue countdown, the go-home countdown starts regardless
                        // of level.
                        vp_Timer.In(1, CheckAutoGoHome);
                        isGetCount = false;
                    }
                }
                else
                {
                    ChallengeEnd();
                }
            }
            else
            {
                ChallengeEnd();
            }
        }
        /// <summary>
        /// Leaves the instance and closes every view, without reopening the tower view as
        /// ChallengeEnd does.
        /// </summary>
        public void ChallengEnd2()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            ViewManager.CloseAllView();
        }

        /// <summary>
        /// Leaves the instance with all-zero quit arguments, closes every view, then reopens the
        /// tower view.
        /// </summary>
        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            ViewManager.CloseAllView();
            Singleton<ClimbTowerView>.Instance.OpenView(true);
        }


        /// <summary>
        /// Closes the tower's reward, info, main and base views; the info view calls this once a
        /// floor is entered.
        /// </summary>
        public void CloseClimbTowerView()
        {
            Singleton<ClimbTowerRewardView>.Instance.CloseView();
            Singleton<ClimbTowerInfoView>.Instance.CloseView();
            Singleton<ClimbTowerMainView>.Instance.CloseView();
            Singleton<ClimbTowerView>.Instance.CloseView();
        }









        #region 协议

        public void OpenBox()
        {
            // Each request opens the waiting view first, and the matching reply handler above
            // closes it.
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream msg = Module_8.write_8_29();
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 获取组队开启状态
        /// </summary>
        public void GetFlag()
        {
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream msg = Module_8.write_8_60();
            AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 获取镜像信息
        /// </summary>
        public void GetRobortInfo(UInt64 id)
        {
            Singleton<WaitingView>.Instance.OpenView();
            // Sends the given 64-bit id in the mirror request; the reply arrives in Fun_8_61.
            System.IO.MemoryStream msg = Module_8.write_8_61(id);
            AppNet.gameNet.send(msg);
        }

        #endregion
    }
}
