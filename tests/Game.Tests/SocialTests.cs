using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.game;
using com.game.module.Mail;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.TopList;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Friends, chat, mail and rankings (issue 17): reply frames handed to the controls' handlers
    /// as the socket hands them (cmd bytes, then the body), then the modes' state; requests the
    /// modes send, as frames on the socket.
    /// </summary>
    [Collection("Game")]
    public class SocialTests
    {
        private static SentFrames Capture()
        {
            SentFrames socket = new SentFrames();
            AppNet.gameNet = socket;
            return socket;
        }

        /// <summary>A frame as the socket gives it to a handler: module, sub, then the body.</summary>
        private static void Receive(object control, int module, int sub, Action<MemoryStream> body)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte((byte)module);
            ms.WriteByte((byte)sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            MethodInfo handler = control.GetType().GetMethod("Fun_" + module + "_" + sub, BindingFlags.Instance | BindingFlags.NonPublic);
            handler.Invoke(control, new object[] { data });
        }

        private static void WriteStranger(MemoryStream ms, ulong roleId, string name)
        {
            proto_util.writeULong(ms, roleId);
            proto_util.writeString(ms, name);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUShort(ms, 20);
            proto_util.writeBool(ms, true);
            proto_util.writeUByte(ms, 0);
            proto_util.writeULong(ms, 100);
            proto_util.writeString(ms, "");
        }

        [Fact]
        public void NewMailLightsTheMailMarksUntilTheBoxIsRead()
        {
            Capture();
            MailControl control = Singleton<MailControl>.Instance;

            Receive(control, 12, 6, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 0); });
            Assert.True(Singleton<MailMode>.Instance.ShowTips);
            Assert.True(Singleton<MailMode>.Instance.ShowMainViewSmallIconTips);

            Receive(control, 12, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 3); proto_util.writeUShort(ms, 0); });
            Assert.Equal(3, Singleton<MailMode>.Instance.totalCount);
            Assert.False(Singleton<MailMode>.Instance.ShowTips);
            Assert.False(Singleton<MailMode>.Instance.ShowMainViewSmallIconTips);
        }

        [Fact]
        public void ARefusedMailReplyLeavesTheBoxAsItWas()
        {
            Capture();
            MailControl control = Singleton<MailControl>.Instance;
            Receive(control, 12, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 4); proto_util.writeUShort(ms, 0); });

            Receive(control, 12, 1, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 0); proto_util.writeUShort(ms, 0); });

            Assert.Equal(4, Singleton<MailMode>.Instance.totalCount);
        }

        [Fact]
        public void APrivateLineFromSomeoneNotOnScreenIsUnreadUntilShown()
        {
            Capture();
            PrivateChatMode priv = Singleton<PrivateChatMode>.Instance;
            priv.PrivChatOpenViewRoleId = 0;

            Receive(Singleton<ChatControl>.Instance, 10, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 7001);
                proto_util.writeString(ms, "Lily");
                proto_util.writeString(ms, "hello");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
            });

            Assert.True(priv.checkMsgUnRead(7001));
            Assert.True(priv.isShowPrivateChat);
            Assert.Equal("hello", priv.findPrivChat(7001).contentList[0].content);

            priv.markMsgRead(priv.findPrivChat(7001));
            Assert.False(priv.checkMsgUnRead(7001));
            Assert.False(priv.isShowPrivateChat);
        }

        [Fact]
        public void LinesFromABlockedRoleAreDroppedAndUnblockingLetsThemIn()
        {
            Capture();
            ChatMode chat = Singleton<ChatMode>.Instance;
            chat.SendBlockPlayer(7002, "Troll", false);

            Receive(Singleton<ChatControl>.Instance, 10, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 7002);
                proto_util.writeString(ms, "Troll");
                proto_util.writeString(ms, "spam");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
            });
            Assert.Null(Singleton<PrivateChatMode>.Instance.findPrivChat(7002));
            Assert.NotNull(chat.FindBlockListById(7002));

            chat.SendRemoveBlockPlayer(7002, false);
            Assert.Null(chat.FindBlockListById(7002));
        }

        [Fact]
        public void AskingForARoleCardSendsItsIdAndTheCardFillsTheTeamAndGuild()
        {
            SentFrames socket = Capture();
            ChatMode chat = Singleton<ChatMode>.Instance;

            chat.isOpenFriendView = false;
            chat.requestChatRoleInfo(2002, false);
            byte[] sent = socket.frames[socket.frames.Count - 1];
            Assert.Equal(new byte[] { 10, 10 }, new[] { sent[0], sent[1] });
            Assert.Equal(2002ul, proto_util.readULong(new MemoryStream(sent, 2, 8)));

            Receive(Singleton<ChatControl>.Instance, 10, 10, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 2002);
                proto_util.writeString(ms, "Lily");
                proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 35);
                proto_util.writeUByte(ms, 1);
                proto_util.writeBool(ms, true);
                proto_util.writeULong(ms, 12345);
                proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 31);
                proto_util.writeUInt(ms, 8);
            });
            Assert.Equal(31u, chat.otherTeamId);
            Assert.Equal(8u, chat.otherGuildId);
        }

        [Fact]
        public void StrangersReplyReplacesTheStrangerList()
        {
            Capture();
            Receive(Singleton<ChatControl>.Instance, 10, 22, ms =>
            {
                proto_util.writeShort(ms, 2);
                WriteStranger(ms, 3001, "Rowan");
                WriteStranger(ms, 3002, "Ash");
            });

            Assert.Equal(2, Singleton<PrivateChatMode>.Instance.StrangerList.Count);
            Assert.Equal("Ash", Singleton<PrivateChatMode>.Instance.findStranger(3002).name);
        }

        [Fact]
        public void ALaterRankingPageAddsItsRowsToThePagesShown()
        {
            Capture();
            RankControl control = Singleton<RankControl>.Instance;
            Action<MemoryStream, ushort, ulong> row = (ms, pos, id) =>
            {
                proto_util.writeUShort(ms, pos);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, id);
                proto_util.writeString(ms, "R" + id);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 50);
                proto_util.writeUByte(ms, 0);
                proto_util.writeULong(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeShort(ms, 0);
            };
            Action<int, ulong> page = (p, id) => Receive(control, 20, 1, ms =>
            {
                proto_util.writeUShort(ms, 2);
                proto_util.writeUShort(ms, (ushort)p);
                proto_util.writeUShort(ms, 2);
                proto_util.writeUShort(ms, 0);
                proto_util.writeShort(ms, 1);
                row(ms, (ushort)p, id);
            });

            // RankMode is internal to the game; its instance is reached as the handlers reach it.
            Type modeType = typeof(RankControl).Assembly.GetType("Com.Game.Module.TopList.RankMode");
            object mode = modeType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            Func<RankInfoMsg_20_1> shown = () => (RankInfoMsg_20_1)modeType.GetMethod("GetRankInfo").Invoke(mode, new object[] { (ushort)2 });

            page(1, 11);
            page(2, 12);
            RankInfoMsg_20_1 info = shown();
            Assert.Equal(2, info.info.Count);
            Assert.Equal(12ul, info.info[1].role[0].userid);
            Assert.Equal(2, info.page);

            page(1, 13);
            info = shown();
            Assert.Single(info.info);
        }
    }
}
