/*
 * Drives the client side of a PVP battle activity. It registers handlers for nine server message
 * ids, and its public Request/Tos methods build outgoing messages with Module_59 and send them on
 * the game connection. Each handler reads its reply into a Proto message, stores the result on the
 * PVPLuanDouMode singleton, and calls DataUpdate with one of that mode's update codes. Some
 * handlers work only after earlier replies have filled the mode: battle updates need a stored
 * battle record, and reward claims need stored self info. The activity state is requested as soon
 * as the listeners are registered.
 */
namespace com.game.module.PVPLd
{
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Waiting;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Experience;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using com.net;
    using com.net.interfaces;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class PVPLuanDouControl : BaseControl<PVPLuanDouControl>
    {
        /// <summary>
        /// Set after the first time the hint view is opened, so this control opens the hint view at
        /// most once.
        /// </summary>
        private bool HasOpen;

        protected override void NetListener()
        {
            AppNet.main.addCMD(15105, new NetMsgCallback(this.Func_59_1));
            AppNet.main.addCMD(15106, new NetMsgCallback(this.Func_59_2));
            AppNet.main.addCMD(15107, new NetMsgCallback(this.Func_59_3));
            AppNet.main.addCMD(15108, new NetMsgCallback(this.Func_59_4));
            AppNet.main.addCMD(15109, new NetMsgCallback(this.Func_59_5));
            AppNet.main.addCMD(15110, new NetMsgCallback(this.Func_59_6));
            AppNet.main.addCMD(15114, new NetMsgCallback(this.Func_59_10));
            AppNet.main.addCMD(15115, new NetMsgCallback(this.Func_59_11));
            AppNet.main.addCMD(15116, new NetMsgCallback(this.Func_59_12));
            // Sent only after all handlers are registered, so the state reply cannot arrive with
            // no handler to receive it.
            this.RequestActivityState();
        }

        public void RequestActivityState()
        {
            MemoryStream s = Module_59.write_59_1();
            AppNet.gameNet.send(s);
        }

        private void Func_59_1(INetData data)
        {
            // State 1 means the activity is running, and stateMsg.time holds the seconds left. For
            // example, a time of 600 puts ActOverDate ten minutes after the current server time.
            PvpLdStateMsg_59_1 stateMsg = new PvpLdStateMsg_59_1();
            stateMsg.read(data.GetMemoryStream());
            DateTime time = com.game.utils.TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            if (stateMsg.state == 1)
            {
                Singleton<PVPLuanDouMode>.Instance.ShowTips = true;
                time = time.AddSeconds(stateMsg.time);
                Singleton<PVPLuanDouMode>.Instance.ActOverDate = time;
            }
            else
            {
                // Any other state sets the end time to the current server time, which makes
                // IsActivityTime false at once. It also closes matching and raises LUANDOU_EXIT.
                Singleton<PVPLuanDouMode>.Instance.ActOverDate = time;
                Singleton<PVPLuanDouMode>.Instance.ShowTips = false;
                Singleton<MatchingView>.Instance.CloseView();
                Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3ed);
            }
            // Reads the getter, not the value just set, so the open-level check in PVPLuanDouMode
            // can still hide the tips while the state is 1.
            if (Singleton<PVPLuanDouMode>.Instance.ShowTips)
            {
                SysDailyActivityVo dataById = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(99);
                // The activity is passed to ExperienceMode until its first sign-in display has
                // happened. After that, the hint view opens directly.
                if (!Singleton<ExperienceMode>.Instance.isFirstSignInShow)
                {
                    Singleton<ExperienceMode>.Instance.SetActivityShow(dataById);
                }
                else if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && !this.HasOpen)
                {
                    Singleton<ActivityOpenHintView>.Instance.OpenTheView(dataById);
                    this.HasOpen = true;
                }
            }
        }

        public void RequestRankList()
        {
            // Asks for the page after the last one received, as a byte. After page 2 has been
            // loaded, for example, the request is for page 3.
            MemoryStream s = Module_59.write_59_2((byte) (Singleton<PVPLuanDouMode>.Instance.RankCurrPage + 1));
            AppNet.gameNet.send(s);
            // The waiting view stays open until the rank reply closes it.
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Func_59_2(INetData data)
        {
            PvpLdRankMsg_59_2 rankMsg = new PvpLdRankMsg_59_2();
            rankMsg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // Page 1 starts a fresh list. Later pages are appended in the order they arrive.
            if (rankMsg.page == 1)
            {
                Singleton<PVPLuanDouMode>.Instance.rankList.Clear();
            }
            // Pages past the reported total are dropped and raise no update, though the waiting
            // view has already been closed.
            if (rankMsg.page <= rankMsg.sum)
            {
                Singleton<PVPLuanDouMode>.Instance.rankList.AddRange(rankMsg.rank);
                Singleton<PVPLuanDouMode>.Instance.RankPageMax = rankMsg.sum;
                Singleton<PVPLuanDouMode>.Instance.RankCurrPage = rankMsg.page;
                Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3e8);
            }
        }

        public void RequestSelfInfo()
        {
            MemoryStream s = Module_59.write_59_3();
            AppNet.gameNet.send(s);
        }

        private void Func_59_3(INetData data)
        {
            PvpLdSelfInfoMsg_59_3 selfInfoMsg = new PvpLdSelfInfoMsg_59_3();
            selfInfoMsg.read(data.GetMemoryStream());
            // Replaces the stored self info. GetSelfRankInfo and the reward handler both read this
            // object.
            Singleton<PVPLuanDouMode>.Instance.selfInfo = selfInfoMsg;
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3ea);
        }

        private void Func_59_4(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            PvpLdRecordMsg_59_4 recordMsg = new PvpLdRecordMsg_59_4();
            recordMsg.read(data.GetMemoryStream());
            Singleton<PvpLdRecordView>.Instance.OpenView(recordMsg);
        }

        private void Func_59_5(INetData data)
        {
            PvpLdRealRecordMsg_59_5 realRecordMsg = new PvpLdRealRecordMsg_59_5();
            realRecordMsg.read(data.GetMemoryStream());
            // Stores the full battle record. The incremental updates in Func_59_6 are applied to
            // this object.
            Singleton<PVPLuanDouMode>.Instance.battleInfo = realRecordMsg;
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3eb);
        }

        private void Func_59_6(INetData data)
        {
            PvpLdRecordUpdateMsg_59_6 updateMsg = new PvpLdRecordUpdateMsg_59_6();
            updateMsg.read(data.GetMemoryStream());
            PvpLdRealRecordMsg_59_5 battleInfo = Singleton<PVPLuanDouMode>.Instance.battleInfo;
            // Updates that arrive before a full battle record has been stored are dropped.
            if (battleInfo != null)
            {
                foreach (PPvpLdUpdate update in updateMsg.info)
                {
                    // Each entry sets one field by type. Unknown types are ignored.
                    switch (update.type)
                    {
                        case 1:
                            battleInfo.kill = update.val;
                            break;

                        case 2:
                            battleInfo.assist = update.val;
                            break;

                        case 3:
                            battleInfo.dead = update.val;
                            break;

                        case 4:
                            battleInfo.roleNum = (byte) update.val;
                            break;

                        case 5:
                            // A title change raises its own update code, in addition to the
                            // battle-info update after the loop.
                            Singleton<PVPLuanDouMode>.Instance.MyTitle = update.val;
                            Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3ec);
                            break;

                        case 6:
                            // Shows the gain before overwriting the score. A score going from 120
                            // to 150 shows 30.
                            MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (update.val - battleInfo.score), MessageManager.ShowType.NORMAL, 0, null, null);
                            battleInfo.score = update.val;
                            break;

                        case 7:
                            // The message is shown only when the damage bonus rises. A drop or an
                            // unchanged value is stored silently.
                            if (update.val > battleInfo.hurtAdd)
                            {
                                MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_200") + (update.val - battleInfo.hurtAdd) + LanguageManager.GetWord("PVPLuanDouControl_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                            }
                            battleInfo.hurtAdd = update.val;
                            break;
                    }
                }
                // One update is raised for the whole batch, not one per entry.
                Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3eb);
            }
        }

        public void StartMatchTos()
        {
            MemoryStream s = Module_59.write_59_10();
            AppNet.gameNet.send(s);
        }

        public void RequestTodayLog()
        {
            MemoryStream s = Module_59.write_59_4();
            AppNet.gameNet.send(s);
        }

        private void Func_59_10(INetData data)
        {
            PvpLdStartMatchMsg_59_10 startMsg = new PvpLdStartMatchMsg_59_10();
            startMsg.read(data.GetMemoryStream());
            if (startMsg.code != 0)
            {
                // Code 5903 shows the remaining cooldown from startMsg.cd. All other failure codes
                // go to the shared error display.
                if (startMsg.code == 5903)
                {
                    MessageManager.Show(startMsg.cd + LanguageManager.GetWord("PVPLuanDouControl_400"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else
                {
                    ErrorCodeManager.ShowError(startMsg.code);
                }
            }
            else if (!MapParser.Instance.IsLuanDou)
            {
                // Cancelling from the matching view closes it and sends the cancel request. The
                // cancel reply only reports errors.
                Singleton<MatchingView>.Instance.OpenView(delegate {
                    Singleton<MatchingView>.Instance.CloseView();
                    this.CancelMatchTos();
                });
            }
        }

        public void CancelMatchTos()
        {
            MemoryStream s = Module_59.write_59_11();
            AppNet.gameNet.send(s);
        }

        private void Func_59_11(INetData data)
        {
            PvpLdCancelMatchMsg_59_11 cancelMsg = new PvpLdCancelMatchMsg_59_11();
            cancelMsg.read(data.GetMemoryStream());
            if (cancelMsg.code != 0)
            {
                ErrorCodeManager.ShowError(cancelMsg.code);
            }
        }

        public void GetRewardTos(List<ushort> ids)
        {
            MemoryStream s = Module_59.write_59_12(ids);
            AppNet.gameNet.send(s);
        }

        private void Func_59_12(INetData data)
        {
            PvpLdGetRewardMsg_59_12 rewardMsg = new PvpLdGetRewardMsg_59_12();
            rewardMsg.read(data.GetMemoryStream());
            if (rewardMsg.code != 0)
            {
                ErrorCodeManager.ShowError(rewardMsg.code);
            }
            else
            {
                // Each claimed id is looked up in the goal-reward table. The first two numbers
                // parsed from its reward string are passed to addOneGoods.
                foreach (ushort rewardId in rewardMsg.id)
                {
                    SysLuandouGoalRewardVo dataById = BaseDataMgr.instance.GetDataById<SysLuandouGoalRewardVo>((uint) rewardId);
                    int[] stringToInt = StringUtils.GetStringToInt(dataById.reward);
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods((uint) stringToInt[0], (uint) stringToInt[1], 0);
                }
                // Shows all the collected items together once every id has been added.
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                // Marks the ids as claimed on the stored self info, which must already have been
                // set by Func_59_3.
                Singleton<PVPLuanDouMode>.Instance.selfInfo.rewardState.AddRange(rewardMsg.id);
                Singleton<PVPLuanDouMode>.Instance.DataUpdate(0x3ea);
            }
        }
    }
}
