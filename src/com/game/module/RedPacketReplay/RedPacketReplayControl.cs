/*
 * Connects the client to the server's red-packet replay room protocol in both directions.
 * NetListener registers eighteen consecutive command ids, 23297 through 23314, each paired in
 * order with Fun_91_1 through Fun_91_18. Each handler reads its message from the stream. It then
 * either forwards the fields to RedPacketReplayMode and the room views, or passes a nonzero code
 * to ErrorCodeManager. The public methods build requests with Module_91 and send them on gameNet;
 * replies come back through the matching handler. GetRoomInfo opens a waiting view that Fun_91_3
 * closes. Join first makes sure the ingot balance is at least 100.
 */
using System.IO;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.vo;
using static com.game.AppNet;
using com.game.utils;
using Assets.Scripts.com.game.module.RedPacketReplay;
using Com.Game.Module.Chat;
using Proto;

namespace com.game.module.RedPacketReplay {
    class RedPacketReplayControl : BaseControl<RedPacketReplayControl>
    {
        /// <summary>
        /// The numeric values of these enums are cast to byte and sent as-is, so they must match
        /// the server's codes.
        /// </summary>
        public enum ExchangeType { Diam2Ingot = 1, Ingot2Diam = 2 }
        public enum JoinType { Normal = 1, Create = 2, Fast = 3 }
        public enum OprReady { Cancel = 0, Ready = 1 }

        /// <summary>
        /// Handlers must be registered before any request is sent, or the replies have nowhere to
        /// go.
        /// </summary>
        protected override void NetListener()
        {
            base.NetListener();

            AppNet.main.addCMD(23297, Fun_91_1);
            AppNet.main.addCMD(23298, Fun_91_2);
            AppNet.main.addCMD(23299, Fun_91_3);
            AppNet.main.addCMD(23300, Fun_91_4);
            AppNet.main.addCMD(23301, Fun_91_5);
            AppNet.main.addCMD(23302, Fun_91_6);
            AppNet.main.addCMD(23303, Fun_91_7);
            AppNet.main.addCMD(23304, Fun_91_8);
            AppNet.main.addCMD(23305, Fun_91_9);
            AppNet.main.addCMD(23306, Fun_91_10);
            AppNet.main.addCMD(23307, Fun_91_11);
            AppNet.main.addCMD(23308, Fun_91_12);
            AppNet.main.addCMD(23309, Fun_91_13);
            AppNet.main.addCMD(23310, Fun_91_14);
            AppNet.main.addCMD(23311, Fun_91_15);
            AppNet.main.addCMD(23312, Fun_91_16);
            AppNet.main.addCMD(23313, Fun_91_17);
            AppNet.main.addCMD(23314, Fun_91_18);
        }

        private void Fun_91_18(INetData receiveData)
        {
            ChainDailyRestCanExchangeMsg_91_18 msg = new ChainDailyRestCanExchangeMsg_91_18();
            msg.read(receiveData.GetMemoryStream());
            // Forwards the server's remaining exchange count to the mode.
            Singleton<RedPacketReplayMode>.Instance.UpdateIngotExchangeLeft(msg.rest);
        }

        private void Fun_91_17(INetData receiveData)
        {
            ChainSilverLackMsg_91_17 msg = new ChainSilverLackMsg_91_17();
            msg.read(receiveData.GetMemoryStream());
            // Only the arrival of this message triggers the mode's lack-of-ingot handling; no
            // field is passed on.
            Singleton<RedPacketReplayMode>.Instance.IngotLack();
        }

        private void Fun_91_1(INetData receiveData)
        {
            ChainExchangeMsg_91_1 msg = new ChainExchangeMsg_91_1();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<RedPacketReplayMode>.Instance.UpdateExchangeSuccess();
                // A type of 1 (the Diam2Ingot value) picks the _200 word for the currency name;
                // any other type picks _300. Both are formatted with gotNum into the success text.
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_100"), msg.gotNum, (msg.type == 1) ? LanguageManager.GetWord("RedPacketReplayControl_200") : LanguageManager.GetWord("RedPacketReplayControl_300")));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }

        private void Fun_91_2(INetData receiveData)
        {
            ChainSilverInfoMsg_91_2 msg = new ChainSilverInfoMsg_91_2();
            msg.read(receiveData.GetMemoryStream());
            // Replaces the mode's ingot balance with the server's num.
            Singleton<RedPacketReplayMode>.Instance.UpdateIngot(msg.num);
        }

        private void Fun_91_3(INetData receiveData)
        {
            // Closes the waiting view that GetRoomInfo opened. This happens before parsing, so the
            // spinner is cleared even if the room list is empty.
            Singleton<WaitingView>.Instance.CloseView();
            ChainRoomListMsg_91_3 msg = new ChainRoomListMsg_91_3();
            msg.read(receiveData.GetMemoryStream());
            Singleton<RedPacketReplayMode>.Instance.UpdateRooms(msg.list);
        }

        private void Fun_91_4(INetData receiveData)
        {
            ChainJoinRoomMsg_91_4 msg = new ChainJoinRoomMsg_91_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the enter view closes and the room view opens in Ready mode. The
                // player list is applied afterwards, once that view exists.
                Singleton<RedPacketReplayEnterView>.Instance.CloseView();
                Singleton<Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView>.Instance.OpenView(Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView.ViewType.Ready);
                Singleton<RedPacketReplayMode>.Instance.UpdateRoomPlayers(msg.roomId, msg.list);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_91_5(INetData receiveData)
        {
            ChainInviteMsg_91_5 msg = new ChainInviteMsg_91_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The inviting player also gets a confirmation popup. The chat line below is added for
            // every receiver, including the inviter.
            if (msg.roleId == MeVo.instance.Id)
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketReplayControl_400"));
            }
            // Formats the localized template with a link tag, the room id and a coloured label.
            // The result is added as a chat message under the inviter's role data.
            string chatText = string.Format(LanguageManager.GetWord("RedPacketReplayControl_500"), "LINK_TAG_RED_PACKET_REPLAY", msg.roomId, ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("RedPacketReplayControl_600")));
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, chatText, msg.customIcon, 1, msg.loveState);
        }

        private void Fun_91_6(INetData receiveData)
        {
            ChainUpdateStateMsg_91_6 msg = new ChainUpdateStateMsg_91_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // A ready or cancel state change for one role in the room, applied by role id.
                Singleton<RedPacketReplayMode>.Instance.UpdatePlayerState(msg.roleId, msg.state);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_91_7(INetData receiveData)
        {
            ChainNotifyToSendPacketMsg_91_7 msg = new ChainNotifyToSendPacketMsg_91_7();
            msg.read(receiveData.GetMemoryStream());
            // Tells the mode which round it is, along with num and silver, when the server asks
            // for a packet to be sent.
            Singleton<RedPacketReplayMode>.Instance.GivingRedPacket(msg.round, msg.num, msg.silver);
        }

        private void Fun_91_8(INetData receiveData)
        {
            ChainSendRedPacketMsg_91_8 msg = new ChainSendRedPacketMsg_91_8();
            msg.read(receiveData.GetMemoryStream());
            // A successful send needs no client action here; only errors are shown.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_91_9(INetData receiveData)
        {
            ChainWaitPacketMsg_91_9 msg = new ChainWaitPacketMsg_91_9();
            msg.read(receiveData.GetMemoryStream());
            // Updates the mode with who is being waited on in the current round.
            Singleton<RedPacketReplayMode>.Instance.UpdateWaitingInfo(msg.round, msg.roleId, msg.name, msg.silver);
        }

        private void Fun_91_10(INetData receiveData)
        {
            ChainPacketInfoMsg_91_10 msg = new ChainPacketInfoMsg_91_10();
            msg.read(receiveData.GetMemoryStream());
            // Details of the packet being offered: the sender's id, name, job and message words.
            Singleton<RedPacketReplayMode>.Instance.UpdateRedPacketInfo(msg.roleId, msg.name, msg.job, msg.words);
        }

        private void Fun_91_11(INetData receiveData)
        {
            ChainGrabPacketMsg_91_11 msg = new ChainGrabPacketMsg_91_11();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Shows the grabbed silver amount, then lets the mode record the successful grab.
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_700"), msg.silver));
                Singleton<RedPacketReplayMode>.Instance.RobSuccess();
            }
        }

        private void Fun_91_12(INetData receiveData)
        {
            ChainQuitMsg_91_12 msg = new ChainQuitMsg_91_12();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Quit results are broadcast to the room. When someone else leaves, their name is
                // shown. When the local player leaves, the mode is reset through QuitSuccess and
                // the room view closes.
                if (msg.rid != MeVo.instance.Id)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_800"), msg.name));
                }
                else
                {
                    Singleton<RedPacketReplayMode>.Instance.QuitSuccess();
                    Singleton<Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView>.Instance.CloseView();
                }
            }
        }

        private void Fun_91_13(INetData receiveData)
        {
            ChainRoundResultMsg_91_13 msg = new ChainRoundResultMsg_91_13();
            msg.read(receiveData.GetMemoryStream());
            // The whole message object goes to the mode, which reads the round result fields
            // itself.
            Singleton<RedPacketReplayMode>.Instance.UpdateRoundResult(msg);
        }

        private void Fun_91_14(INetData receiveData)
        {
            ChainStaticMsg_91_14 msg = new ChainStaticMsg_91_14();
            msg.read(receiveData.GetMemoryStream());
            // The end-of-game summary is passed whole to the mode.
            Singleton<RedPacketReplayMode>.Instance.UpdateEndInfo(msg);
        }

        private void Fun_91_15(INetData receiveData)
        {
            ChainKickMsg_91_15 msg = new ChainKickMsg_91_15();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only the kicked player reacts: the room view closes and the enter view reopens.
                // Other members ignore a successful kick.
                if (msg.rid == MeVo.instance.Id)
                {
                    MessageManager.Show(LanguageManager.GetWord("RedPacketReplayControl_900"));
                    Singleton<Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView>.Instance.CloseView();
                    Singleton<RedPacketReplayEnterView>.Instance.OpenView();
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_91_16(INetData receiveData)
        {
            ChainStartMsg_91_16 msg = new ChainStartMsg_91_16();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                // A successful start causes no action here; only an error code is surfaced.
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void Exchange(ExchangeType type, uint num)
        {
            // num is unsigned, so this returns only for zero.
            if (num <= 0) return;
            // The enum becomes its byte value: Diam2Ingot sends 1 and Ingot2Diam sends 2.
            MemoryStream stream = Module_91.write_91_1((byte)type, num);
            gameNet.send(stream);
        }

        public void GetRoomInfo()
        {
            // The waiting view stays up until the room list reply arrives in Fun_91_3.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_91.write_91_3();
            gameNet.send(stream);
        }

        public void Exit()
        {
            MemoryStream stream = Module_91.write_91_12();
            gameNet.send(stream);
        }

        public void Join(JoinType type, ushort roomId)
        {
            // Joining needs at least 100 ingots. For example, with 60 ingots the popup shows 100
            // as the requirement and the exchange view opens. The join is then sent from the
            // exchange callback, using the same type and roomId.
            if (Singleton<RedPacketReplayMode>.Instance.Ingot < 100)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_1000"), (byte)100));
                Singleton<RedPacketReplayExchangeView>.Instance.Open(true);
                // Each call replaces the callback, so only the most recent join request is sent
                // after an exchange.
                Singleton<RedPacketReplayExchangeView>.Instance.ExchangeCallBack = (go) =>
                {
                    Singleton<RedPacketReplayExchangeView>.Instance.CloseView();
                    join(type, roomId);
                };
            }
            else
            {
                join(type, roomId);
            }
        }
        /// <summary>
        /// Sends the join request with no balance check. Both paths of Join end here.
        /// </summary>
        private void join(JoinType type, ushort roomId)
        {
            MemoryStream stream = Module_91.write_91_4((byte)type, roomId);
            gameNet.send(stream);
        }

        public void Invite(ushort roomId)
        {
            MemoryStream stream = Module_91.write_91_5(roomId);
            gameNet.send(stream);
        }

        public void Ready(OprReady oType)
        {
            MemoryStream stream = Module_91.write_91_6((byte)oType);
            gameNet.send(stream);
        }

        public void Giving()
        {
            // The packet is sent with an empty string as its text.
            MemoryStream stream = Module_91.write_91_8(string.Empty);
            gameNet.send(stream);
        }

        public void Robbing()
        {
            MemoryStream stream = Module_91.write_91_11();
            gameNet.send(stream);
        }

        /// <summary>
        /// The server's kick reply arrives in Fun_91_15 and is acted on only by the kicked player.
        /// </summary>
        public void Kick(ulong roleId)
        {
            MemoryStream stream = Module_91.write_91_15(roleId);
            gameNet.send(stream);
        }

        /// <summary>
        /// The server answers in Fun_91_16; only an error code is handled there.
        /// </summary>
        public void Begin()
        {
            MemoryStream stream = Module_91.write_91_16();
            gameNet.send(stream);
        }
    }
}
