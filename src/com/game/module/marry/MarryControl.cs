/*
 * Client-side network controller for the marriage feature, covering proposals, divorce, wedding
 * rooms, guests, prayers, fireworks, candy and party-rank rewards. The public request methods
 * build a request with a Module_61 writer and send it through AppNet.gameNet. The Fun_61_*
 * handlers registered in NetListener decode server messages and then push the data into the
 * MarryMode singleton, show errors through ErrorCodeManager, or open and close views. Every method
 * first checks its own static xLua DelegateBridge field; when that field is set, the call is
 * forwarded to it and the local body does not run. Some flows span both halves: GetRoomInfo opens
 * a waiting view that Fun_61_6 closes, and Fun_61_46 sends a follow-up request through
 * GotPartyRankReward.
 */
namespace com.game.module.marry
{
    using com.game;
    using static com.game.AppNet;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Love;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Waiting;
    using Proto;
    using System.IO;
    using XLua;

    /// <summary>
    /// Derives from BaseControl&lt;MarryControl&gt;, which requires NetListener. Other code reaches
    /// the shared instance through Singleton&lt;MarryControl&gt;.Instance, as the confirm callback
    /// in Fun_61_2 does.
    /// </summary>
    public class MarryControl : BaseControl<MarryControl>
    {
        private static ClickCallback emw;
        /// <summary>
        /// Each DelegateBridge field belongs to exactly one method of this class. When a field is
        /// non-null, that method hands its arguments to the bridge and skips its own body. When the
        /// field is null, the C# body shown here runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_NetListener;
        private static DelegateBridge __Hotfix0_Fun_61_48;
        private static DelegateBridge __Hotfix0_GetPartyRankInfo;
        private static DelegateBridge __Hotfix0_GetPartyRankReward;
        private static DelegateBridge __Hotfix0_GotPartyRankReward;
        private static DelegateBridge __Hotfix0_Fun_61_44;
        private static DelegateBridge __Hotfix0_Fun_61_45;
        private static DelegateBridge __Hotfix0_Fun_61_46;
        private static DelegateBridge __Hotfix0_Fun_61_47;
        private static DelegateBridge __Hotfix0_Fun_61_16;
        private static DelegateBridge __Hotfix0_Fun_61_1;
        private static DelegateBridge __Hotfix0_Fun_61_2;
        private static DelegateBridge __Hotfix0_Fun_61_3;
        private static DelegateBridge __Hotfix0_Fun_61_4;
        private static DelegateBridge __Hotfix0_Fun_61_5;
        private static DelegateBridge __Hotfix0_Fun_61_6;
        private static DelegateBridge __Hotfix0_Fun_61_7;
        private static DelegateBridge __Hotfix0_Fun_61_8;
        private static DelegateBridge __Hotfix0_Fun_61_9;
        private static DelegateBridge __Hotfix0_Fun_61_10;
        private static DelegateBridge __Hotfix0_Fun_61_11;
        private static DelegateBridge __Hotfix0_Fun_61_12;
        private static DelegateBridge __Hotfix0_Fun_61_13;
        private static DelegateBridge __Hotfix0_Fun_61_14;
        private static DelegateBridge __Hotfix0_Fun_61_15;
        private static DelegateBridge __Hotfix0_Fun_61_17;
        private static DelegateBridge __Hotfix0_Fun_61_18;
        private static DelegateBridge __Hotfix0_Fun_61_19;
        private static DelegateBridge __Hotfix0_Fun_61_20;
        private static DelegateBridge __Hotfix0_Fun_61_21;
        private static DelegateBridge __Hotfix0_Fun_61_29;
        private static DelegateBridge __Hotfix0_Fun_61_30;
        private static DelegateBridge __Hotfix0_Fun_61_31;
        private static DelegateBridge __Hotfix0_Fun_61_32;
        private static DelegateBridge __Hotfix0_Fun_61_33;
        private static DelegateBridge __Hotfix0_Fun_61_34;
        private static DelegateBridge __Hotfix0_Fun_61_35;
        private static DelegateBridge __Hotfix0_Fun_61_36;
        private static DelegateBridge __Hotfix0_Fun_61_37;
        private static DelegateBridge __Hotfix0_Fun_61_38;
        private static DelegateBridge __Hotfix0_Fun_61_39;
        private static DelegateBridge __Hotfix0_CallPropose;
        private static DelegateBridge __Hotfix0_CallDivorce;
        /// <summary>
        /// The byte overload of CallDivorce has its own bridge, Hotfix1, so the two overloads can
        /// be replaced independently.
        /// </summary>
        private static DelegateBridge __Hotfix1_CallDivorce;
        private static DelegateBridge __Hotfix0_AnwserRequest;
        private static DelegateBridge __Hotfix0_GetRoomInfo;
        private static DelegateBridge __Hotfix0_OrderRoom;
        private static DelegateBridge __Hotfix0_GetPrayInfo;
        private static DelegateBridge __Hotfix0_Pray;
        private static DelegateBridge __Hotfix0_ShowLogAndCurrentWeddings;
        private static DelegateBridge __Hotfix0_GetInviteLimitInfo;
        private static DelegateBridge __Hotfix0_IncInviteLimit;
        private static DelegateBridge __Hotfix0_InvitePlayer;
        private static DelegateBridge __Hotfix0_GetGuestList;
        private static DelegateBridge __Hotfix0_GetApplyList;
        private static DelegateBridge __Hotfix0_StartWeddingRitual;
        private static DelegateBridge __Hotfix0_RequestOrderThemes;
        private static DelegateBridge __Hotfix0_Fun_61_22;
        private static DelegateBridge __Hotfix0_UseFireworks;
        private static DelegateBridge __Hotfix0_SprinkleCandy;
        private static DelegateBridge __Hotfix0_CancelRoom;

        /// <summary>
        /// Apart from the optional bridge call, the constructor does nothing; handler registration
        /// happens in NetListener, not here.
        /// </summary>
        public MarryControl()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Sends the player's answer to a pushed request, the kind that Fun_61_4 forwards to
        /// MarryProposeView's model. The type byte and roleId identify the request, and isAgree
        /// carries the choice. The same-numbered handler, Fun_61_3, only reports a nonzero result
        /// code.
        /// </summary>
        public void AnwserRequest(byte type, ulong roleId, bool isAgree)
        {
            DelegateBridge bridge = __Hotfix0_AnwserRequest;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1036(this, type, roleId, isAgree);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_3(type, roleId, isAgree);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Sends a cancel-room request with no payload. The same-numbered handler, Fun_61_16, only
        /// shows an error for a nonzero code; it changes no local state on success.
        /// </summary>
        public void CancelRoom()
        {
            DelegateBridge bridge = __Hotfix0_CancelRoom;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_16();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Casts the enum to its byte value, so Normal sends 1 and Free sends 2, then delegates to
        /// the byte overload. If this overload's bridge is set, the byte overload is never reached
        /// from here.
        /// </summary>
        public void CallDivorce(bool isForce, DivorceType type = DivorceType.Normal)
        {
            DelegateBridge bridge = __Hotfix0_CallDivorce;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1034(this, isForce, type);
            }
            else
            {
                this.CallDivorce(isForce, (byte) type);
            }
        }

        /// <summary>
        ///  离婚请求
        /// </summary>
        /// <param name="type"> 1：普通离婚 2：自由离婚 </param>
        public void CallDivorce(bool isForce, byte type)
        {
            // Module_61.write_61_2 takes type before isForce, the reverse of this method's
            // parameter order. The failure path in Fun_61_2 can call this again with isForce set
            // to true.
            DelegateBridge bridge = __Hotfix1_CallDivorce;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1035(this, isForce, type);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_2(type, isForce);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        ///  请求求婚
        /// </summary>
        public void CallPropose(ulong id)
        {
            // Sends the target role id unchanged. Success handling, which closes the proposal and
            // love views, happens in Fun_61_1.
            DelegateBridge bridge = __Hotfix0_CallPropose;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp362(this, id);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_1(id);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Handles the proposal reply. Any nonzero code is shown as an error and leaves the views
        /// as they are.
        /// </summary>
        public void Fun_61_1(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_1;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryProposeMsg_61_1 _msg_ = new MarryProposeMsg_61_1();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
                else
                {
                    // On success, a localized notice is shown first. Then MarryProposeView and
                    // LoveView are closed, each only if it is currently open, so a reply arriving
                    // after the user has closed them has no effect on the views.
                    MessageManager.Show(LanguageManager.GetWord("MarryProposeView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                    if (Singleton<MarryProposeView>.Instance.IsOpened)
                    {
                        Singleton<MarryProposeView>.Instance.CloseView();
                    }
                    if (Singleton<LoveView>.Instance.IsOpened)
                    {
                        Singleton<LoveView>.Instance.CloseView();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the prayer result by listing every rewarded item in the common new-items alert.
        /// </summary>
        public void Fun_61_10(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_10;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPrayMsg_61_10 _msg_ = new MarryPrayMsg_61_10();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
                else
                {
                    // Each entry contributes its id, count and bind flag as one goods line. For a
                    // list of three entries, addOneGoods runs three times before completion.
                    for (int i = 0; i < _msg_.list.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(_msg_.list[i].id, _msg_.list[i].count, _msg_.list[i].bind);
                    }
                    // addComplete(0) is called even when the list is empty, so the alert is
                    // finalised on every successful reply.
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                }
            }
        }

        public void Fun_61_11(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_11;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryShowLogAndCurrentWeddingsMsg_61_11 _msg_ = new MarryShowLogAndCurrentWeddingsMsg_61_11();
                _msg_.read(data.GetMemoryStream());
                // The whole decoded message is handed to MarryMode. No field is checked here, and
                // there is no result-code branch.
                Singleton<MarryMode>.Instance.OnMarryShowLogAndCurrentWeddingsMsg(_msg_);
            }
        }

        public void Fun_61_12(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_12;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryUpdateLoveInfoMsg_61_12 _msg_ = new MarryUpdateLoveInfoMsg_61_12();
                _msg_.read(data.GetMemoryStream());
                // Love info updates are forwarded as the full message object to
                // MarryMode.UpdateLoveInfo.
                Singleton<MarryMode>.Instance.UpdateLoveInfo(_msg_);
            }
        }

        public void Fun_61_13(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_13;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryInviteLimitInfoMsg_61_13 _msg_ = new MarryInviteLimitInfoMsg_61_13();
                _msg_.read(data.GetMemoryStream());
                // This overload of UpdateInviteLimit receives both the current invite count and
                // the limit, unlike the one in Fun_61_14.
                Singleton<MarryMode>.Instance.UpdateInviteLimit(_msg_.inviteNum, _msg_.inviteLimit);
            }
        }

        public void Fun_61_14(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_14;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryIncInviteLimitMsg_61_14 _msg_ = new MarryIncInviteLimitMsg_61_14();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
                else
                {
                    // After a successful limit increase, only the new limit is passed on; the
                    // invite count is not part of this message.
                    Singleton<MarryMode>.Instance.UpdateInviteLimit(_msg_.inviteLimit);
                }
            }
        }

        public void Fun_61_15(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_15;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                // Invite results carry no data this handler uses on success; only a nonzero code
                // produces visible feedback.
                MarryInvitePlayerMsg_61_15 _msg_ = new MarryInvitePlayerMsg_61_15();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
            }
        }

        /// <summary>
        /// Private, like the party-rank handlers further down. It is reachable only through the
        /// registration in NetListener.
        /// </summary>
        private void Fun_61_16(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_16;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryCancelOrderMsg_61_16 _msg_ = new MarryCancelOrderMsg_61_16();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
            }
        }

        public void Fun_61_17(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_17;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryGuestListMsg_61_17 _msg_ = new MarryGuestListMsg_61_17();
                _msg_.read(data.GetMemoryStream());
                // The full guest list replaces MarryMode's invite data first. The four counters
                // are then passed separately, so MarryMode can update its list before its counts.
                Singleton<MarryMode>.Instance.OnMarryInviteData(_msg_.list);
                Singleton<MarryMode>.Instance.OnInviteNum(_msg_.inviteNum, _msg_.enterNum, _msg_.loveInviteNum, _msg_.loveEnterNum);
            }
        }

        public void Fun_61_18(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_18;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryApplyListMsg_61_18 _msg_ = new MarryApplyListMsg_61_18();
                _msg_.read(data.GetMemoryStream());
                // Delivers the complete apply list. Fun_61_19 delivers only newly added entries
                // through UpdateApplyList.
                Singleton<MarryMode>.Instance.OnApplyList(_msg_.list);
            }
        }

        public void Fun_61_19(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_19;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryNewApplyMsg_61_19 _msg_ = new MarryNewApplyMsg_61_19();
                _msg_.read(data.GetMemoryStream());
                // Incremental push: newList holds just the new applicants, and MarryMode is
                // expected to merge them into the list built from Fun_61_18.
                Singleton<MarryMode>.Instance.UpdateApplyList(_msg_.newList);
            }
        }

        public void Fun_61_2(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_2;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                // Handles the divorce reply. A zero code does nothing here, and one specific
                // nonzero code gets a paid retry prompt instead of the generic error.
                MarryDivorceMsg_61_2 _msg_ = new MarryDivorceMsg_61_2();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    // For this code, the handler asks the player to confirm a forced divorce
                    // instead of showing the error text.
                    if (_msg_.code == 0x17b8)
                    {
                        // The price row is looked up by a fixed id, and only the first entry of
                        // its gold array is shown.
                        SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x11cc);
                        uint[] goldPrice = dataById.gold;
                        // The amount and a localized unit word are wrapped in colour-tag markup
                        // and inserted into the MarryControl_100 text. For example, with gold[0] =
                        // 50 and unit word W, the inserted value is "[1aba00]50[8b7560]W[-][-]".
                        string msg = string.Format(LanguageManager.GetWord("MarryControl_100"), string.Format("[1aba00]{0}[-]", goldPrice[0] + string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("MarryControl_500"))));
                        // On OK, the request is resent with isForce true and always with
                        // DivorceType.Normal, whatever type the first request used. Cancel sends
                        // nothing.
                        ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", delegate {
                            Singleton<MarryControl>.Instance.CallDivorce(true, DivorceType.Normal);
                        }, 0);
                    }
                    else
                    {
                        ErrorCodeManager.ShowError(_msg_.code);
                    }
                }
            }
        }

        public void Fun_61_20(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_20;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryUpdateGuestMsg_61_20 _msg_ = new MarryUpdateGuestMsg_61_20();
                _msg_.read(data.GetMemoryStream());
                // Applies only the changed guest entries through UpdateInviteData, not the full
                // list as in Fun_61_17, then refreshes the same four counters.
                Singleton<MarryMode>.Instance.UpdateInviteData(_msg_.updateList);
                Singleton<MarryMode>.Instance.OnInviteNum(_msg_.inviteNum, _msg_.enterNum, _msg_.loveInviteNum, _msg_.loveEnterNum);
            }
        }

        public void Fun_61_21(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_21;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryOnlineStatusMsg_61_21 _msg_ = new MarryOnlineStatusMsg_61_21();
                _msg_.read(data.GetMemoryStream());
                // The partner fields on MeVo are all written before DataUpdate fires, so listeners
                // reacting to the update read the new values. loveState is cast straight from the
                // wire value to LoveState.
                MeVo.instance.loveState = (LoveState) _msg_.loveState;
                MeVo.instance.loveId = _msg_.loveId;
                MeVo.instance.loveName = _msg_.loveName;
                // Only status 1 counts as online; any other value marks the partner as offline.
                MeVo.instance.loveOnline = _msg_.status == 1;
                Singleton<MarryMode>.Instance.DataUpdate(0x15);
            }
        }

        public void Fun_61_22(INetData receiveData)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_22;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, receiveData);
            }
            else
            {
                MarryHasOrderListMsg_61_22 _msg_ = new MarryHasOrderListMsg_61_22();
                _msg_.read(receiveData.GetMemoryStream());
                // The list of party orders is passed straight to MarryMode.UpdateThemes;
                // RequestOrderThemes sends the matching request.
                Singleton<MarryMode>.Instance.UpdateThemes(_msg_.partyList);
            }
        }

        public void Fun_61_29(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_29;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryWeddingStateMsg_61_29 _msg_ = new MarryWeddingStateMsg_61_29();
                _msg_.read(data.GetMemoryStream());
                // MarryWeddingState runs before CurrentOrderType and CurrentOrderID are updated.
                // Any use it makes of those two properties therefore sees the values from the
                // previous message.
                Singleton<MarryMode>.Instance.MarryWeddingState(_msg_);
                Singleton<MarryMode>.Instance.CurrentOrderType = _msg_.type;
                Singleton<MarryMode>.Instance.CurrentOrderID = _msg_.theme;
            }
        }

        public void Fun_61_3(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_3;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryAnwserRequestMsg_61_3 _msg_ = new MarryAnwserRequestMsg_61_3();
                _msg_.read(data.GetMemoryStream());
                // Only a failing answer is surfaced here. Results of an answer reach the client
                // through Fun_61_5.
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
            }
        }

        public void Fun_61_30(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_30;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPushRitualReadyMsg_61_30 _msg_ = new MarryPushRitualReadyMsg_61_30();
                _msg_.read(data.GetMemoryStream());
                // RitualReady takes no arguments from the message. The arrival of the push alone
                // triggers it.
                Singleton<MarryMode>.Instance.RitualReady();
            }
        }

        public void Fun_61_31(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_31;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryStartWeddingRitualMsg_61_31 _msg_ = new MarryStartWeddingRitualMsg_61_31();
                _msg_.read(data.GetMemoryStream());
                // Only errors are handled; a successful start is reflected through other pushes,
                // such as Fun_61_30 and Fun_61_29.
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
            }
        }

        public void Fun_61_32(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_32;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryUseFireworksMsg_61_32 _msg_ = new MarryUseFireworksMsg_61_32();
                _msg_.read(data.GetMemoryStream());
                // A successful fireworks use shows nothing here. The visible effect is driven by
                // Fun_61_33, which calls MarryMode.UseFireworks.
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
            }
        }

        public void Fun_61_33(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_33;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryFireworksEffectMsg_61_33 _msg_ = new MarryFireworksEffectMsg_61_33();
                _msg_.read(data.GetMemoryStream());
                // The fireworks effect is triggered on arrival; no field of the message is passed
                // to MarryMode.
                Singleton<MarryMode>.Instance.UseFireworks();
            }
        }

        public void Fun_61_34(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_34;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryWeddingStartNotifyMsg_61_34 _msg_ = new MarryWeddingStartNotifyMsg_61_34();
                _msg_.read(data.GetMemoryStream());
                // MarryStart is called without arguments whenever the start notice arrives.
                Singleton<MarryMode>.Instance.MarryStart();
            }
        }

        public void Fun_61_35(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_35;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryCandyPriceInfoMsg_61_35 _msg_ = new MarryCandyPriceInfoMsg_61_35();
                _msg_.read(data.GetMemoryStream());
                // Candy pricing is stored by passing the whole message to MarryMode.
                Singleton<MarryMode>.Instance.UpdateMarryCandyPriceInfo(_msg_);
            }
        }

        public void Fun_61_36(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_36;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarrySprinkleCandyMsg_61_36 _msg_ = new MarrySprinkleCandyMsg_61_36();
                _msg_.read(data.GetMemoryStream());
                // UpdateSprinkleTime runs after the error check whether or not the code was zero,
                // so the sprinkle timer refreshes even on a failed attempt.
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
                Singleton<MarryMode>.Instance.UpdateSprinkleTime();
            }
        }

        public void Fun_61_37(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_37;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryFireworksInfoMsg_61_37 _msg_ = new MarryFireworksInfoMsg_61_37();
                _msg_.read(data.GetMemoryStream());
                // The fireworks info message is handed over whole to
                // MarryMode.UpdateFireworksInfo.
                Singleton<MarryMode>.Instance.UpdateFireworksInfo(_msg_);
            }
        }

        public void Fun_61_38(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_38;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryInviteTipsMsg_61_38 _msg_ = new MarryInviteTipsMsg_61_38();
                _msg_.read(data.GetMemoryStream());
                // Both names are wrapped in the same colour tag and fill the two placeholders of
                // MarryControl_300. For example, names A and B become "[0ea4cf]A[-]" and
                // "[0ea4cf]B[-]".
                string msgcontent = string.Format(LanguageManager.GetWord("MarryControl_300"), string.Format("[0ea4cf]{0}[-]", _msg_.aName), string.Format("[0ea4cf]{0}[-]", _msg_.bName));
                MessageManager.Show(msgcontent, MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }

        public void Fun_61_39(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_39;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryAddGoldMsg_61_39 _msg_ = new MarryAddGoldMsg_61_39();
                _msg_.read(data.GetMemoryStream());
                // The gold notice is suppressed while MarryMode reports IsOnMarryStroy.
                if (!Singleton<MarryMode>.Instance.IsOnMarryStroy)
                {
                    // The amount and unit word are joined before tagging. For example, gold 100
                    // with unit word W gives "[FED600]100W[-]" inside MarryControl_400.
                    string msgcontent = string.Format(LanguageManager.GetWord("MarryControl_400"), string.Format("[FED600]{0}[-]", _msg_.gold + LanguageManager.GetWord("MarryControl_500")));
                    MessageManager.Show(msgcontent, MessageManager.ShowType.NORMAL, 0, null, null);
                }
            }
        }

        public void Fun_61_4(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_4;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPushRequestMsg_61_4 _msg_ = new MarryPushRequestMsg_61_4();
                _msg_.read(data.GetMemoryStream());
                // Forwards the incoming request's type, sender name and role id to MarryMode. The
                // player's reply goes back out through AnwserRequest.
                Singleton<MarryMode>.Instance.OnPushRequest(_msg_.type, _msg_.name, _msg_.roleId);
            }
        }

        private void Fun_61_44(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_44;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPartyRankActiveIdsMsg_61_44 _msg_ = new MarryPartyRankActiveIdsMsg_61_44();
                _msg_.read(data.GetMemoryStream());
                // Only the first active id is kept; any further ids in the list are ignored.
                if (_msg_.list.Count > 0)
                {
                    Singleton<MarryMode>.Instance.LoveActivityID = _msg_.list[0];
                }
                // An empty list resets LoveActivityID to 0 and closes LoveActivityView if it is
                // open. Because the two checks are exclusive, exactly one of them applies to each
                // message.
                if (_msg_.list.Count == 0)
                {
                    Singleton<MarryMode>.Instance.LoveActivityID = 0;
                    if (Singleton<LoveActivityView>.Instance.IsOpened)
                    {
                        Singleton<LoveActivityView>.Instance.CloseView();
                    }
                }
            }
        }

        private void Fun_61_45(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_45;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPartyRankInfoMsg_61_45 _msg_ = new MarryPartyRankInfoMsg_61_45();
                _msg_.read(data.GetMemoryStream());
                // The rank list reference from the message replaces MarryMode's list, then the
                // UPDATE_RANK_LOVE notification tells listeners to redraw.
                Singleton<MarryMode>.Instance.marryRankList = _msg_.list;
                Singleton<MarryMode>.Instance.DataUpdate(Singleton<MarryMode>.Instance.UPDATE_RANK_LOVE);
            }
        }

        private void Fun_61_46(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_46;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryGetPartyRankRewardMsg_61_46 _msg_ = new MarryGetPartyRankRewardMsg_61_46();
                _msg_.read(data.GetMemoryStream());
                // The claimed reward id is stored before GetRewardCallBack runs, so the callback
                // can read it.
                Singleton<MarryMode>.Instance.LoveActivityRewardID = _msg_.id;
                Singleton<MarryMode>.Instance.GetRewardCallBack();
                // The handler immediately requests the list of claimed reward ids again. Fun_61_47
                // stores that list and fires UPDATE_REWARD_LOVE.
                this.GotPartyRankReward();
            }
        }

        private void Fun_61_47(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_47;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryGotPartyRankRewardIdsMsg_61_47 _msg_ = new MarryGotPartyRankRewardIdsMsg_61_47();
                _msg_.read(data.GetMemoryStream());
                // Replaces MarryMode's claimed-id list with the one from the message before
                // notifying listeners.
                Singleton<MarryMode>.Instance.ids = _msg_.ids;
                Singleton<MarryMode>.Instance.DataUpdate(Singleton<MarryMode>.Instance.UPDATE_REWARD_LOVE);
            }
        }

        private void Fun_61_48(INetData receiveData)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_48;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, receiveData);
            }
            else
            {
                MarryPartyGoldInfoMsg_61_48 _msg_ = new MarryPartyGoldInfoMsg_61_48();
                _msg_.read(receiveData.GetMemoryStream());
                // Party gold info is forwarded whole to MarryMode.UpdateGoldInfo.
                Singleton<MarryMode>.Instance.UpdateGoldInfo(_msg_);
            }
        }

        public void Fun_61_5(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_5;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPushAnwserMsg_61_5 _msg_ = new MarryPushAnwserMsg_61_5();
                _msg_.read(data.GetMemoryStream());
                // Passes the answer type, the other role, the agree flag and the isActor flag to
                // MarryMode. The flag presumably tells the two sides of the request apart, but
                // only MarryMode interprets it.
                Singleton<MarryMode>.Instance.MarryPushAnwser(_msg_.type, _msg_.role, _msg_.isAgree, _msg_.isActor);
            }
        }

        public void Fun_61_6(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_6;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryRoomInfoMsg_61_6 _msg_ = new MarryRoomInfoMsg_61_6();
                _msg_.read(data.GetMemoryStream());
                // Closes the waiting view opened by GetRoomInfo before the room list is applied.
                // The close is unconditional, so it also runs for room pushes not preceded by
                // GetRoomInfo.
                Singleton<WaitingView>.Instance.CloseView();
                Singleton<MarryMode>.Instance.UpdateMarryRoomList(_msg_.list);
            }
        }

        public void Fun_61_7(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_7;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryOrderRoomMsg_61_7 _msg_ = new MarryOrderRoomMsg_61_7();
                _msg_.read(data.GetMemoryStream());
                if (_msg_.code != 0)
                {
                    ErrorCodeManager.ShowError(_msg_.code);
                }
            }
        }

        public void Fun_61_8(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_8;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryMyBookRoomMsg_61_8 _msg_ = new MarryMyBookRoomMsg_61_8();
                _msg_.read(data.GetMemoryStream());
                // Updates the player's own booking with the room id, the countdown and the isOrder
                // flag from the message.
                Singleton<MarryMode>.Instance.UpdateMyRoom(_msg_.roomId, _msg_.countdown, _msg_.isOrder);
            }
        }

        public void Fun_61_9(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_61_9;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                MarryPrayInfoMsg_61_9 _msg_ = new MarryPrayInfoMsg_61_9();
                _msg_.read(data.GetMemoryStream());
                // Prayer state and its list are passed together to MarryMode.UpdatePrayInfo.
                Singleton<MarryMode>.Instance.UpdatePrayInfo(_msg_.isPray, _msg_.list);
            }
        }

        /// <summary>
        /// Payload-free request for the full apply list, which arrives in Fun_61_18.
        /// </summary>
        public void GetApplyList()
        {
            DelegateBridge bridge = __Hotfix0_GetApplyList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_18();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Payload-free request for the guest list, which Fun_61_17 applies as a full replacement.
        /// </summary>
        public void GetGuestList()
        {
            DelegateBridge bridge = __Hotfix0_GetGuestList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_17();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Asks for the current invite count and limit, which Fun_61_13 passes to MarryMode.
        /// </summary>
        public void GetInviteLimitInfo()
        {
            DelegateBridge bridge = __Hotfix0_GetInviteLimitInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_13();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Requests the party rank list, which Fun_61_45 stores in MarryMode.marryRankList.
        /// </summary>
        public void GetPartyRankInfo()
        {
            DelegateBridge bridge = __Hotfix0_GetPartyRankInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_45();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Sends the id of the rank reward to claim. On reply, Fun_61_46 stores the id and triggers
        /// a refresh of the claimed ids.
        /// </summary>
        public void GetPartyRankReward(uint id)
        {
            DelegateBridge bridge = __Hotfix0_GetPartyRankReward;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp106(this, id);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_46(id);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Requests prayer info, which Fun_61_9 hands to MarryMode.
        /// </summary>
        public void GetPrayInfo()
        {
            DelegateBridge bridge = __Hotfix0_GetPrayInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_9();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Clears MarryMode's room data and shows the waiting view before sending. Until Fun_61_6
        /// replies, the old room list is gone and the waiting view stays open.
        /// </summary>
        public void GetRoomInfo()
        {
            DelegateBridge bridge = __Hotfix0_GetRoomInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MarryMode>.Instance.ClearRoom();
                Singleton<WaitingView>.Instance.OpenView();
                MemoryStream stream = Module_61.write_61_6();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Requests the claimed reward ids. Besides being callable directly, it is invoked from
        /// Fun_61_46 after every claim reply.
        /// </summary>
        public void GotPartyRankReward()
        {
            DelegateBridge bridge = __Hotfix0_GotPartyRankReward;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_47();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Asks the server to raise the invite limit. Fun_61_14 applies the new limit or shows the
        /// error.
        /// </summary>
        public void IncInviteLimit()
        {
            DelegateBridge bridge = __Hotfix0_IncInviteLimit;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_14();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Sends the id of the player to invite; Fun_61_15 reports only failures.
        /// </summary>
        public void InvitePlayer(ulong id)
        {
            DelegateBridge bridge = __Hotfix0_InvitePlayer;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp362(this, id);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_15(id);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Binds each marriage command code to its handler on AppNet.main. A handler is reached
        /// only through these registrations, and without them the private handlers would never run.
        /// </summary>
        protected override void NetListener()
        {
            DelegateBridge bridge = __Hotfix0_NetListener;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // Codes from 0x3d01 through 0x3d16 run in step with the handlers Fun_61_1 through
                // Fun_61_22.
                AppNet.main.addCMD(0x3d01, new NetMsgCallback(this.Fun_61_1));
                AppNet.main.addCMD(0x3d02, new NetMsgCallback(this.Fun_61_2));
                AppNet.main.addCMD(0x3d03, new NetMsgCallback(this.Fun_61_3));
                AppNet.main.addCMD(0x3d04, new NetMsgCallback(this.Fun_61_4));
                AppNet.main.addCMD(0x3d05, new NetMsgCallback(this.Fun_61_5));
                AppNet.main.addCMD(0x3d06, new NetMsgCallback(this.Fun_61_6));
                AppNet.main.addCMD(0x3d07, new NetMsgCallback(this.Fun_61_7));
                AppNet.main.addCMD(0x3d08, new NetMsgCallback(this.Fun_61_8));
                AppNet.main.addCMD(0x3d09, new NetMsgCallback(this.Fun_61_9));
                AppNet.main.addCMD(0x3d0a, new NetMsgCallback(this.Fun_61_10));
                AppNet.main.addCMD(0x3d0b, new NetMsgCallback(this.Fun_61_11));
                AppNet.main.addCMD(0x3d0c, new NetMsgCallback(this.Fun_61_12));
                AppNet.main.addCMD(0x3d0d, new NetMsgCallback(this.Fun_61_13));
                AppNet.main.addCMD(0x3d0e, new NetMsgCallback(this.Fun_61_14));
                AppNet.main.addCMD(0x3d0f, new NetMsgCallback(this.Fun_61_15));
                AppNet.main.addCMD(0x3d10, new NetMsgCallback(this.Fun_61_16));
                AppNet.main.addCMD(0x3d11, new NetMsgCallback(this.Fun_61_17));
                AppNet.main.addCMD(0x3d12, new NetMsgCallback(this.Fun_61_18));
                AppNet.main.addCMD(0x3d13, new NetMsgCallback(this.Fun_61_19));
                AppNet.main.addCMD(0x3d14, new NetMsgCallback(this.Fun_61_20));
                AppNet.main.addCMD(0x3d15, new NetMsgCallback(this.Fun_61_21));
                AppNet.main.addCMD(0x3d16, new NetMsgCallback(this.Fun_61_22));
                // Registration jumps from 0x3d16 to 0x3d1d; codes in between have no handler in
                // this class.
                AppNet.main.addCMD(0x3d1d, new NetMsgCallback(this.Fun_61_29));
                AppNet.main.addCMD(0x3d1e, new NetMsgCallback(this.Fun_61_30));
                AppNet.main.addCMD(0x3d1f, new NetMsgCallback(this.Fun_61_31));
                AppNet.main.addCMD(0x3d20, new NetMsgCallback(this.Fun_61_32));
                AppNet.main.addCMD(0x3d21, new NetMsgCallback(this.Fun_61_33));
                AppNet.main.addCMD(0x3d22, new NetMsgCallback(this.Fun_61_34));
                AppNet.main.addCMD(0x3d23, new NetMsgCallback(this.Fun_61_35));
                AppNet.main.addCMD(0x3d24, new NetMsgCallback(this.Fun_61_36));
                AppNet.main.addCMD(0x3d25, new NetMsgCallback(this.Fun_61_37));
                AppNet.main.addCMD(0x3d26, new NetMsgCallback(this.Fun_61_38));
                AppNet.main.addCMD(0x3d27, new NetMsgCallback(this.Fun_61_39));
                // A second jump, after 0x3d27, leads to the party-rank handlers Fun_61_44 to
                // Fun_61_48.
                AppNet.main.addCMD(0x3d2c, new NetMsgCallback(this.Fun_61_44));
                AppNet.main.addCMD(0x3d2d, new NetMsgCallback(this.Fun_61_45));
                AppNet.main.addCMD(0x3d2e, new NetMsgCallback(this.Fun_61_46));
                AppNet.main.addCMD(0x3d2f, new NetMsgCallback(this.Fun_61_47));
                AppNet.main.addCMD(0x3d30, new NetMsgCallback(this.Fun_61_48));
            }
        }

        /// <summary>
        /// Sends the room id, theme, type and goods id in one request. Fun_61_7 reports only a
        /// nonzero code, and the booking itself is reflected through Fun_61_8.
        /// </summary>
        public void OrderRoom(ushort roomId, byte theme, byte type, uint goodsId)
        {
            DelegateBridge bridge = __Hotfix0_OrderRoom;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1037(this, roomId, theme, type, goodsId);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_7(roomId, theme, type, goodsId);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Sends the prayer type. Rewards come back in Fun_61_10 and are shown in the new-items
        /// alert.
        /// </summary>
        public void Pray(byte type)
        {
            DelegateBridge bridge = __Hotfix0_Pray;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp128(this, type);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_10(type);
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Requests the list of ordered parties, which Fun_61_22 passes to MarryMode.UpdateThemes.
        /// </summary>
        public void RequestOrderThemes()
        {
            DelegateBridge bridge = __Hotfix0_RequestOrderThemes;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_22();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Requests the wedding log and current weddings, which Fun_61_11 forwards to MarryMode.
        /// </summary>
        public void ShowLogAndCurrentWeddings()
        {
            DelegateBridge bridge = __Hotfix0_ShowLogAndCurrentWeddings;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_11();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Sends a sprinkle request with no payload. Fun_61_36 refreshes the sprinkle time after
        /// the reply, even when the reply carries an error.
        /// </summary>
        public void SprinkleCandy()
        {
            DelegateBridge bridge = __Hotfix0_SprinkleCandy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_36();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Requests the ritual start. Fun_61_31 only surfaces errors from this request.
        /// </summary>
        public void StartWeddingRitual()
        {
            DelegateBridge bridge = __Hotfix0_StartWeddingRitual;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_31();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// Sends a fireworks request. Failures show in Fun_61_32, while the effect plays when
        /// Fun_61_33 arrives.
        /// </summary>
        public void UseFireworks()
        {
            DelegateBridge bridge = __Hotfix0_UseFireworks;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                MemoryStream stream = Module_61.write_61_32();
                AppNet.gameNet.send(stream);
            }
        }

        /// <summary>
        /// The values match the byte codes used by the byte overload of CallDivorce, 1 for Normal
        /// and 2 for Free, because the enum overload casts directly to byte.
        /// </summary>
        public enum DivorceType
        {
            Normal = 1,
            Free = 2
        }
    }
}
