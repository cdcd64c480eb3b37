/*
 * Drives the game's social screens through their network handlers and views. Each test swaps the
 * game socket for a recorder, then feeds server reply frames either straight into a control's
 * Fun_<module>_<sub> handler by reflection or through GameFixture.Receive. It then checks the
 * modes' state, the text on view objects and the exact bytes of the requests the game wrote.
 * Expected requests are built with Frame: the module byte, the sub byte, then the body written
 * with proto_util, whose multi-byte integers appear most significant byte first in the literal
 * arrays (uint 41 is 0,0,0,41). All tests share singletons, so many of them save and put back the
 * player fields they change, close the views they open and empty the lists they fill before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.Love;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.game;
using com.game.consts;
using com.game.module.Baby;
using com.game.module.Community;
using com.game.module.GetTrumpEffectView;
using com.game.module.Love;
using com.game.module.Mail;
using com.game.module.main;
using com.game.module.Meditation;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.Team;
using com.game.vo;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Com.Game.Module.TopList;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Friends, chat, mail and rankings: reply frames handed to the controls' handlers
    /// as the socket hands them (cmd bytes, then the body), then the modes' state; requests the
    /// modes send, as frames on the socket.
    /// </summary>
    [Collection("Game")]
    public class SocialTests
    {
        /// <summary>
        /// Creates a new recorder and installs it as AppNet.gameNet, so every request the game
        /// sends from here on is appended to its frames list. Each test calls this first, so frames
        /// left by an earlier test never reach the list it inspects, and indexes such as frames[0]
        /// refer to this test's own sends.
        /// </summary>
        private static SentFrames Capture()
        {
            SentFrames socket = new SentFrames();
            AppNet.gameNet = socket;
            return socket;
        }

        /// <summary>A frame as the socket gives it to a handler: module, sub, then the body.</summary>
        private static void Receive(object control, int module, int sub, Action<MemoryStream> body)
        {
            // The frame is laid out as the socket delivers it: the module byte, the sub byte, then
            // whatever the body writer adds. Module and sub are cast to byte, so only values from
            // 0 to 255 survive in the bytes, while the handler name below uses the full int.
            MemoryStream ms = new MemoryStream();
            ms.WriteByte((byte)module);
            ms.WriteByte((byte)sub);
            body(ms);
            byte[] bytes = ms.ToArray();
            // NetData is sized to the exact frame length and the bytes are copied into its buffer,
            // so the handler reads the two command bytes and the body just as it would from a
            // socket read.
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            // The handler is found by name among non-public instance methods: module 12 and sub 6
            // look for Fun_12_6. If the control has no such method, GetMethod returns null and the
            // Invoke call throws, which fails the test rather than silently skipping the frame.
            MethodInfo handler = control.GetType().GetMethod("Fun_" + module + "_" + sub, BindingFlags.Instance | BindingFlags.NonPublic);
            handler.Invoke(control, new object[] { data });
        }

        /// <summary>
        /// Runs each writer in order on one stream and returns the bytes. Expected requests pass
        /// the two command bytes as the first writer; for example, the block request is {2,12}
        /// followed by the 8-byte ulong 7002, ten bytes in all.
        /// </summary>
        private static byte[] Frame(params Action<MemoryStream>[] fields)
        {
            MemoryStream ms = new MemoryStream();
            foreach (Action<MemoryStream> field in fields)
                field(ms);
            return ms.ToArray();
        }

        /// <summary>
        /// Writes one stranger record in the layout the 10_22 and 10_23 replies use here: the role
        /// id and name, then the fixed values 1, 20, true, 0, 100 and an empty string, which no
        /// assertion reads.
        /// </summary>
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

            // A 12_6 push with status 0 switches on both mail tip flags. Nothing else has touched
            // the box yet, so the flags must come from this push alone.
            Receive(control, 12, 6, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 0); });
            Assert.True(Singleton<MailMode>.Instance.ShowTips);
            Assert.True(Singleton<MailMode>.Instance.ShowMainViewSmallIconTips);

            // A 12_1 box reply with status 0, count byte 3 and an empty list sets totalCount to 3
            // and clears both tips. That is how showing the box puts out the new-mail marks that
            // the push lit.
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
            // The first reply, with status 0, sets the count to 4 as the baseline for the refused
            // reply that follows.
            Receive(control, 12, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 4); proto_util.writeUShort(ms, 0); });

            // This reply carries status 1 and count 0. totalCount is still 4 afterwards, which
            // shows that a non-zero status leaves the box untouched instead of applying the zero
            // count.
            Receive(control, 12, 1, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 0); proto_util.writeUShort(ms, 0); });

            Assert.Equal(4, Singleton<MailMode>.Instance.totalCount);
        }

        [Fact]
        public void APrivateLineFromSomeoneNotOnScreenIsUnreadUntilShown()
        {
            Capture();
            PrivateChatMode priv = Singleton<PrivateChatMode>.Instance;
            // With PrivChatOpenViewRoleId at 0, the sender 7001 is not the role whose talk is
            // marked as open, so the incoming line is stored as unread.
            priv.PrivChatOpenViewRoleId = 0;

            // Layout of a 10_2 private line: status 0, sender id 7001, sender name, the text, an
            // empty string and a zero byte. The same shape is used for the blocked sender below
            // and in the friend-screen talk test.
            Receive(Singleton<ChatControl>.Instance, 10, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 7001);
                proto_util.writeString(ms, "Lily");
                proto_util.writeString(ms, "hello");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
            });

            // The line lands in the talk kept for 7001, both unread and raising the private-chat
            // flag; contentList[0] is its first and only line.
            Assert.True(priv.checkMsgUnRead(7001));
            Assert.True(priv.isShowPrivateChat);
            Assert.Equal("hello", priv.findPrivChat(7001).contentList[0].content);

            // markMsgRead on that talk clears its unread state, and the next two checks show
            // isShowPrivateChat going back to false with it.
            priv.markMsgRead(priv.findPrivChat(7001));
            Assert.False(priv.checkMsgUnRead(7001));
            Assert.False(priv.isShowPrivateChat);
        }

        [Fact]
        public void BlockingAsksTheServerItsAnswerAddsTheRoleWhoseLinesAreDroppedAndOnlyAnAcceptedUnblockRemovesHer()
        {
            SentFrames socket = Capture();
            ChatMode chat = Singleton<ChatMode>.Instance;
            // SendBlockPlayer only writes 2_12 with the role id; the block list is untouched until
            // the server answers, as the Null check right after the frame check shows.
            chat.SendBlockPlayer(7002, "Troll", false);
            Assert.Equal(Frame(ms => { ms.WriteByte(2); ms.WriteByte(12); }, ms => proto_util.writeULong(ms, 7002)), socket.frames[socket.frames.Count - 1]);
            Assert.Null(chat.FindBlockListById(7002));
            // The 2_12 answer (status 0, id 7002, name Troll, a byte, an empty string and a 32-bit
            // time) is what adds the entry. It goes through GameFixture.Receive because the local
            // Receive needs the control object, which this step does not fetch.
            GameFixture.Receive(2, 12, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 7002);
                proto_util.writeString(ms, "Troll");
                proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 1700000000);
            });

            // A private line from the now blocked id is fed next. findPrivChat returns null for
            // 7002, so no talk is created for it, while the block entry keeps the name Troll from
            // the answer.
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
            Assert.Equal("Troll", chat.FindBlockListById(7002).name);

            // Unblocking writes 2_13 with the id. An answer with status 5 leaves the entry in
            // place, and only the later answer with status 0 removes it, so removal waits on an
            // accepted reply.
            chat.SendRemoveBlockPlayer(7002, false);
            Assert.Equal(Frame(ms => { ms.WriteByte(2); ms.WriteByte(13); }, ms => proto_util.writeULong(ms, 7002)), socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(2, 13, ms => { proto_util.writeUShort(ms, 5); proto_util.writeULong(ms, 7002); });
            Assert.NotNull(chat.FindBlockListById(7002));
            GameFixture.Receive(2, 13, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 7002); });
            Assert.Null(chat.FindBlockListById(7002));
        }

        [Fact]
        public void AskingForARoleCardSendsItsIdAndTheCardFillsTheTeamAndGuild()
        {
            SentFrames socket = Capture();
            ChatMode chat = Singleton<ChatMode>.Instance;

            chat.isOpenFriendView = false;
            chat.requestChatRoleInfo(2002, false);
            // The request is the last frame. Its bytes 0 and 1 are 10,10, and the next 8 bytes,
            // read back with readULong, give 2002, so the id follows the command directly as a
            // ulong.
            byte[] sent = socket.frames[socket.frames.Count - 1];
            Assert.Equal(new byte[] { 10, 10 }, new[] { sent[0], sent[1] });
            Assert.Equal(2002ul, proto_util.readULong(new MemoryStream(sent, 2, 8)));

            // The 10_10 card is status, id, name, a byte, level 35, a byte, true, a ulong, an
            // empty string, then two uints 31 and 8. The assertions show the mode stores the last
            // two as otherTeamId and otherGuildId.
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
                // The count is a signed short, 2, followed by that many stranger records.
                // Afterwards the stranger list holds exactly these two, and findStranger(3002)
                // returns the record named Ash.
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
            // One ranking row: a ushort position, shorts 0 and 1, the role id, a name built as R
            // plus the id (R11 for id 11), level fields, several zeros, an empty string and a
            // trailing short 0.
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
            // One 20_1 page reply for ranking type 2: the type, page p, a ushort 2, a ushort 0, a
            // short count 1 and one row with the given id. So page(1, 11) sends page 1 holding
            // role 11.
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
            // FlattenHierarchy lets GetProperty find a public static Instance that is declared on
            // a base type, and null is passed as the target because the property is static.
            object mode = modeType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            // GetRankInfo(2) returns what the mode keeps for ranking type 2. It is re-read through
            // this function after each page, because the checks compare the state after each step.
            Func<RankInfoMsg_20_1> shown = () => (RankInfoMsg_20_1)modeType.GetMethod("GetRankInfo").Invoke(mode, new object[] { (ushort)2 });

            // Page 1 with role 11, then page 2 with role 12: info then holds two pages, the second
            // one's first role is 12, and page reads 2, the latest page received.
            page(1, 11);
            page(2, 12);
            RankInfoMsg_20_1 info = shown();
            Assert.Equal(2, info.info.Count);
            Assert.Equal(12ul, info.info[1].role[0].userid);
            Assert.Equal(2, info.page);

            // A new page 1 starts the list over: afterwards info holds a single entry, so asking
            // for the first page again drops the rows gathered for later pages.
            page(1, 13);
            info = shown();
            Assert.Single(info.info);
        }

        [Fact]
        public void ADiceLineShowsInTheChatWindowAndALineTypedThereGoesOutOnTheWorldChannel()
        {
            SentFrames socket = Capture();
            // remCd set to 0 clears any send cooldown left by another test; the world-chat test
            // further down shows a second send being held back while the cooldown runs.
            Singleton<ChatMode>.Instance.remCd = 0;
            // A 10_21 line on the world channel: status, channel, sender 2003 Rowan, level and
            // other bytes, an empty string, and a final byte 6. The window later shows this as the
            // line "Rowan: 6".
            GameFixture.Receive(10, 21, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, (byte)ChatType.World);
                proto_util.writeULong(ms, 2003);
                proto_util.writeString(ms, "Rowan");
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 28);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 6);
            });
            // The send type is set to world before the window opens, so the send button below
            // writes channel byte 1 in its 10_1 request.
            Singleton<ChatView>.Instance.sendMessage.sendChatType = (byte)ChatType.World;
            Singleton<ChatView>.Instance.OpenView();
            Player.Run(1);

            GameObject view = Singleton<ChatView>.Instance.gameObject;
            List<string> lines = new List<string>();
            // Every UILabel under msgs/grid is collected in child order, and the last one is taken
            // as the newest line.
            foreach (UILabel label in view.transform.Find("msgs/grid").GetComponentsInChildren<UILabel>())
                lines.Add(label.text);
            Assert.Equal("Rowan: 6", lines[lines.Count - 1]);

            // Frames are cleared just before the send, so the send is frames[0] and no frame from
            // opening the window can match by accident.
            socket.frames.Clear();
            view.transform.Find("bottom/input").GetComponent<UIInput>().value = "hello all";
            Player.Click(view.transform.Find("bottom/btn_send").gameObject);
            // The 10_1 world send carries channel 1, a ulong 0 where a private send puts the
            // receiver's id (compare 2002 in the talk test below), the text, an empty string and a
            // zero byte.
            Assert.Equal(Frame(ms => { ms.WriteByte(10); ms.WriteByte(1); }, ms => proto_util.writeUByte(ms, 1), ms => proto_util.writeULong(ms, 0),
                ms => proto_util.writeString(ms, "hello all"), ms => proto_util.writeString(ms, ""), ms => proto_util.writeUByte(ms, 0)), socket.frames[0]);
            Singleton<ChatView>.Instance.CloseView();
        }

        [Fact]
        public void TheMailPanelShowsTheBoxCountAndTakingAllAsksForTheBoxAgain()
        {
            SentFrames socket = Capture();
            // Guide id 17 opens the mail panel, and it asks for the box at once, so the first
            // frame recorded after Capture starts with 12,1.
            UIGuideConst.openByUIGuideID(17);
            Player.Run(1);
            Assert.Equal(new byte[] { 12, 1 }, socket.frames[0][..2]);

            // A box reply with status 0, count byte 3 and an empty list; the panel's count label
            // shows 3.
            GameFixture.Receive(12, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 3); proto_util.writeShort(ms, 0); });
            GameObject view = Singleton<MailView>.Instance.gameObject;
            Assert.Equal("3", GameFixture.Text(view.transform, "count"));

            socket.frames.Clear();
            Player.Click(view.transform.Find("btn_takeAll").gameObject);
            // The sort byte is read from the mode because both the take-all request and the box
            // request it triggers carry it as their only body byte.
            byte sort = Singleton<MailMode>.Instance.sort;
            Assert.Equal(new byte[] { 12, 8, sort }, socket.frames[0]);
            // The 12_8 answer echoes the sort and lists the taken ids 11 and 12. Handling it sends
            // a fresh 12_1 for the same sort, which shows up as frames[1] right after the take-all
            // request.
            GameFixture.Receive(12, 8, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, sort);
                proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 11);
                proto_util.writeUInt(ms, 12);
            });
            Assert.Equal(new byte[] { 12, 1, sort }, socket.frames[1]);
            Singleton<MailView>.Instance.CloseView();
        }

        [Fact]
        public void ATeamMadeOnTheTeamScreenListsItsMembersAndAMembersTalkButtonAsksForHerCard()
        {
            SentFrames socket = Capture();
            Singleton<TeamView>.Instance.OpenView();
            Player.Run(1);
            GameObject list = Singleton<TeamView>.Instance.gameObject;
            socket.frames.Clear();
            // btn_flash asks for the team list with 50_15; frames were cleared just before, so it
            // is frames[0].
            Player.Click(list.transform.Find("btn_flash").gameObject);
            Assert.Equal(new byte[] { 50, 15 }, socket.frames[0][..2]);

            // 50_15 lists one team: a short count 1, team id 31, leader name Lily, level 35 and
            // three bytes. Its row shows the name Lily and the text /3.
            GameFixture.Receive(50, 15, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 31);
                proto_util.writeString(ms, "Lily");
                proto_util.writeUShort(ms, 35);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 3);
            });
            Assert.Equal("Lily", GameFixture.Text(list.transform, "teamlist/grid/0/name"));
            Assert.Equal("/3", GameFixture.Text(list.transform, "teamlist/grid/0/num/num"));

            socket.frames.Clear();
            // btn_create asks for a team with 50_1. The team's members come from the 50_2 info fed
            // before the 50_1 answer.
            Player.Click(list.transform.Find("btn_create").gameObject);
            Assert.Equal(new byte[] { 50, 1 }, socket.frames[0][..2]);
            // One 50_2 member: position byte, role id, name, a uint 10000, two bytes and a ushort
            // 30.
            Action<MemoryStream, byte, ulong, string> member = (ms, pos, id, name) =>
            {
                proto_util.writeUByte(ms, pos);
                proto_util.writeULong(ms, id);
                proto_util.writeString(ms, name);
                proto_util.writeUInt(ms, 10000);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 30);
            };
            // Team 32's info: id, a uint 10000, two ushorts, true, a byte, then a short count 2
            // with the hero at position 1 and Lily at position 2, and a final false.
            GameFixture.Receive(50, 2, ms =>
            {
                proto_util.writeUInt(ms, 32);
                proto_util.writeUInt(ms, 10000);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUShort(ms, 100);
                proto_util.writeBool(ms, true);
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 2);
                member(ms, 1, MeVo.instance.Id, "Hero");
                member(ms, 2, 2002, "Lily");
                proto_util.writeBool(ms, false);
            });
            // The status-0 answer to 50_1 comes after the info, and Player.Run(1) follows before
            // the team view is read.
            GameFixture.Receive(50, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10000); });
            Player.Run(1);

            GameObject team = Singleton<TeamInfoView>.Instance.gameObject;
            // The first member fills the template row 0 and the second a clone named 0(Clone),
            // which is why Lily's row is addressed by that path.
            Assert.Equal("Hero", GameFixture.Text(team.transform, "teamlist/grid/0/name"));
            Assert.Equal("Lily", GameFixture.Text(team.transform, "teamlist/grid/0(Clone)/name"));

            socket.frames.Clear();
            // Tapping Lily's row selects her, and btn_chat then asks for her card with 10_10 and
            // her id 2002, the same request requestChatRoleInfo writes.
            Player.Click(team.transform.Find("teamlist/grid/0(Clone)/item").gameObject);
            Player.Click(team.transform.Find("social/btn_chat").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(10); ms.WriteByte(10); }, ms => proto_util.writeULong(ms, 2002)), socket.frames[0]);

            // the invite window's nearby tab lists Ivo (50_14), and so again when opened a second time
            for (int i = 0; i < 2; i++)
            {
                // Each of the two rounds opens the invite window, picks the nearby tab and feeds
                // 50_14 with one role, Ivo 2004. Row 0 must be active and named Ivo both times, so
                // closing and reopening the window still shows the list.
                Player.Click(team.transform.Find("left/btn_Inv").gameObject);
                Transform invite = Singleton<TeamInviteView>.Instance.gameObject.transform;
                Player.Click(invite.Find("btn_near").gameObject);
                GameFixture.Receive(50, 14, ms => { proto_util.writeShort(ms, 1); proto_util.writeULong(ms, 2004); proto_util.writeString(ms, "Ivo"); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 40); });
                Assert.True(invite.Find("list/grid/0").gameObject.activeSelf);
                Assert.Equal("Ivo", GameFixture.Text(invite, "list/grid/0/name"));
                Player.Click(invite.Find("btn_close").gameObject);
            }

            // Both views are closed and the team is cleared with UpdateMyTeam(null), so team 32
            // does not carry into later tests.
            Singleton<TeamInfoView>.Instance.CloseView();
            Singleton<TeamView>.Instance.CloseView();
            Singleton<TeamMode>.Instance.UpdateMyTeam(null);
        }

        /// <summary>
        /// A team's invitation (50_4 on the invite channel 4) lights the main screen's team tip (tips show
        /// from level 20), which opens the invitations window listing it; closed and opened again, it lists
        /// it again.
        /// </summary>
        [Fact]
        public void AnInvitationLightsTheTeamTipWhoseWindowListsItAgainWhenOpenedASecondTime()
        {
            Capture();
            // The level is saved and raised to 30, above the threshold the summary gives for team
            // tips, then restored at the end.
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 30;
            GameFixture.EnterMap(10000);
            Singleton<MainView>.Instance.OpenView();
            // A 50_4 invitation to team 33 from Lily 2002. The last byte but one, 4, is the invite
            // channel the summary names.
            GameFixture.Receive(50, 4, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 33); proto_util.writeUInt(ms, 10000); proto_util.writeUInt(ms, 5000);
                proto_util.writeULong(ms, 2002); proto_util.writeString(ms, "Lily"); proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 35); proto_util.writeUByte(ms, 0); proto_util.writeString(ms, ""); proto_util.writeUByte(ms, 4); proto_util.writeUByte(ms, 0);
            });
            // Player.Run(90) comes before the tip check, giving the main view that long to show
            // the tip after the push.
            Player.Run(90);
            Transform tip = Singleton<MainView>.Instance.gameObject.transform.Find("bottom/container/tips/teamTips");
            Assert.True(tip.gameObject.activeInHierarchy);
            for (int i = 0; i < 2; i++)
            {
                // Each round opens the invitations window from the tip and checks that row 0 is
                // active and names Lily; the second round shows the list is built again after
                // closing.
                Player.Click(tip.gameObject);
                Transform view = Singleton<TeamBeInviteView>.Instance.gameObject.transform;
                Assert.True(view.Find("teamlist/grid/0").gameObject.activeSelf);
                Assert.Equal("Lily", GameFixture.Text(view, "teamlist/grid/0/name"));
                Player.Click(view.Find("btn_close").gameObject);
            }
            // The invite list is emptied so neither the tip nor the window carries this invitation
            // into later tests.
            Singleton<TeamMode>.Instance.InviteList.Clear();
            Singleton<MainView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        [Fact]
        public void ARoleCardOpensTheTalkWithHerLinesAndALineTypedThereGoesToHerAlone()
        {
            SentFrames socket = Capture();
            Singleton<ChatMode>.Instance.remCd = 0;
            // isOpenFriendView is true here, where the earlier role-card request set it false;
            // with it on, the card answer below is followed by the friend screen showing Lily's
            // talk.
            Singleton<ChatMode>.Instance.isOpenFriendView = true;
            // Her line arrives before the card, so the talk already holds "Shall we team up?" when
            // the screen shows it.
            GameFixture.Receive(10, 2, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 2002);
                proto_util.writeString(ms, "Lily");
                proto_util.writeString(ms, "Shall we team up?");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
            });
            GameFixture.Receive(10, 10, ms =>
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
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
            });
            Player.Run(1);

            GameObject view = Singleton<FriendView>.Instance.gameObject;
            Assert.Contains("Lily", GameFixture.Text(view.transform, "friend/right/name"));
            List<string> talk = new List<string>();
            foreach (UILabel label in view.transform.Find("friend/right/TXT").GetComponentsInChildren<UILabel>())
                talk.Add(label.text);
            Assert.Contains("Shall we team up?", talk);

            socket.frames.Clear();
            view.transform.Find("friend/right/bottom/inp_msg").GetComponent<UIInput>().value = "hi Lily";
            Player.Click(view.transform.Find("friend/right/bottom/btn_send").gameObject);
            // A private send carries ChatType.SiLiao as its channel and her id 2002 as the target,
            // where the world send carries 0.
            Assert.Equal(Frame(ms => { ms.WriteByte(10); ms.WriteByte(1); }, ms => proto_util.writeUByte(ms, (byte)ChatType.SiLiao), ms => proto_util.writeULong(ms, 2002),
                ms => proto_util.writeString(ms, "hi Lily"), ms => proto_util.writeString(ms, ""), ms => proto_util.writeUByte(ms, 0)), socket.frames[0]);
            Singleton<FriendView>.Instance.CloseView();
            // The view is closed and PrivChatOpenViewRoleId is reset to 0, so later tests start
            // with no talk marked as open.
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = 0;
        }

        /// <summary>
        /// One flower record from Lily 2002: id, name, two bytes, a uint 3 and a 32-bit time. The
        /// same record serves both the 52_6 push and the rows of the 52_11 log.
        /// </summary>
        private static void WriteFlowerRead(MemoryStream ms)
        {
            proto_util.writeULong(ms, 2002);
            proto_util.writeString(ms, "Lily");
            proto_util.writeUByte(ms, 2);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUInt(ms, 3);
            proto_util.writeUInt(ms, 1700000000);
        }

        [Fact]
        public void FlowersGotLightTheTipTheReadOpensTheirPopUpAndAnsweringShowsTheSendersFlowers()
        {
            SentFrames socket = Capture();
            // The first 52_6 only lights the main-screen tip; the alert view stays closed.
            GameFixture.Receive(52, 6, WriteFlowerRead);
            Assert.True(Singleton<FlowerMode>.Instance.ShowMainViewTips);
            Assert.False(Singleton<FlowerAlertView>.Instance.IsOpened);

            // OpenView(true) asks for the record with a bare 52_6. The answer to it fills the
            // pop-up with Lily's name and puts the tip out.
            Singleton<FlowerAlertView>.Instance.OpenView(true);
            Assert.Equal(new byte[] { 52, 6 }, socket.frames[0]);
            GameFixture.Receive(52, 6, WriteFlowerRead);
            Player.Run(1);
            GameObject alert = Singleton<FlowerAlertView>.Instance.gameObject;
            Assert.Equal("Lily", GameFixture.Text(alert.transform, "name"));
            Assert.False(Singleton<FlowerMode>.Instance.ShowMainViewTips);

            socket.frames.Clear();
            // btn_flower asks for the sender's flowers with 52_4 and her id 2002.
            Player.Click(alert.transform.Find("btn_flower").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(52); ms.WriteByte(4); }, ms => proto_util.writeULong(ms, 2002)), socket.frames[0]);
            // The 52_4 answer: status, id, name, a byte and 15. The flower view's left side then
            // shows Lily and the number 15.
            GameFixture.Receive(52, 4, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 2002);
                proto_util.writeString(ms, "Lily");
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 15);
            });
            Player.Run(1);
            GameObject view = Singleton<FlowerView>.Instance.gameObject;
            Assert.Equal("Lily", GameFixture.Text(view.transform, "left/name"));
            Assert.Equal("15", GameFixture.Text(view.transform, "left/num"));
            Singleton<FlowerView>.Instance.CloseView();
        }

        [Fact]
        public void TheFlowerLogAsksForItsFirstTabListsItsRowsAnotherTabAsksForItsKindSaysWhenItIsEmptyAndCloseShutsIt()
        {
            SentFrames socket = Capture();
            Singleton<FlowerLogView>.Instance.OpenView();
            Player.Run(1);
            // Opening asks for the first tab's first page: 52_11 followed by the bytes 1 and 1.
            Assert.Equal(new byte[] { 52, 11, 1, 1 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(52, 11, ms =>
            {
                // The log reply starts with the bytes 1,1,1 and a uint 9, then a short count 1 and
                // one record. The row is placed in a clone, 0(Clone).
                ms.WriteByte(1); ms.WriteByte(1); ms.WriteByte(1); proto_util.writeUInt(ms, 9);
                proto_util.writeShort(ms, 1); WriteFlowerRead(ms);
            });
            Transform view = Singleton<FlowerLogView>.Instance.gameObject.transform;
            Assert.Contains("Lily", GameFixture.Text(view, "list/grid/0(Clone)/name"));

            // Tab 3 asks for its own kind, 3, on page 1, and turns tab 1 off.
            Player.Click(view.Find("tab/3").gameObject);
            Assert.Equal(new byte[] { 52, 11, 3, 1 }, socket.frames[socket.frames.Count - 1]);
            Assert.False(view.Find("tab/1").GetComponent<UIToggle>().value);
            // its log empty, the tab shows the words for none
            GameFixture.Receive(52, 11, ms => { ms.WriteByte(3); ms.WriteByte(1); ms.WriteByte(1); proto_util.writeUInt(ms, 9); proto_util.writeShort(ms, 0); });
            // The empty reply for tab 3 (count 0) turns on the none label with its text.
            Assert.True(view.Find("none").gameObject.activeInHierarchy);
            Assert.Equal("No flower records yet", GameFixture.Text(view, "none"));
            // btn_close shuts the log, so IsOpened is false before it is opened again.
            Player.Click(view.Find("btn_close").gameObject);
            Assert.False(Singleton<FlowerLogView>.Instance.IsOpened);

            // Opened again, the new layout lists the rows as the first did.
            Singleton<FlowerLogView>.Instance.OpenView();
            Player.Run(1);
            GameFixture.Receive(52, 11, ms =>
            {
                ms.WriteByte(1); ms.WriteByte(1); ms.WriteByte(1); proto_util.writeUInt(ms, 9);
                proto_util.writeShort(ms, 1); WriteFlowerRead(ms);
            });
            view = Singleton<FlowerLogView>.Instance.gameObject.transform;
            Assert.Contains("Lily", GameFixture.Text(view, "list/grid/0(Clone)/name"));
            // none is inactive again after the empty tab had shown it, so a reopened log does not
            // carry that state over.
            Assert.False(view.Find("none").gameObject.activeSelf);
            Singleton<FlowerLogView>.Instance.CloseView();
        }

        [Fact]
        public void AFullMeditationShowsItsGainsAndTheFreeButtonClaimsThemARefusedStartChangesNothing()
        {
            SentFrames socket = Capture();
            // 83_1 carries the uints 43200, 5000 and 30. 43200 seconds is 12 hours, which the
            // slider shows as 12:00, and 30 shows on the item label.
            GameFixture.Receive(83, 1, ms => { proto_util.writeUInt(ms, 43200); proto_util.writeUInt(ms, 5000); proto_util.writeUInt(ms, 30); });
            Assert.True(Singleton<MeditationMode>.Instance.ShowTips);

            Singleton<MeditationView>.Instance.OpenView();
            Player.Run(1);
            GameObject view = Singleton<MeditationView>.Instance.gameObject;
            Assert.Equal("12:00", GameFixture.Text(view.transform, "big/slider/time"));
            Assert.Equal("30", GameFixture.Text(view.transform, "big/item"));

            socket.frames.Clear();
            // btnFree claims the gains with 83_4 and the byte 1.
            Player.Click(view.transform.Find("big/btnFree").gameObject);
            Assert.Equal(new byte[] { 83, 4, 1 }, socket.frames[0]);

            // An 83_2 with status 5, a refused start, leaves IsOnMeditation false.
            GameFixture.Receive(83, 2, ms => proto_util.writeUShort(ms, 5));
            Assert.False(Singleton<MeditationMode>.Instance.IsOnMeditation);
            Singleton<MeditationView>.Instance.CloseView();
        }

        [Fact]
        public void TheMeditationWindowOpenedWhileMeditatingAsksForTheInfoAndShowsItsAnswer()
        {
            SentFrames socket = Capture();
            GameFixture.Receive(83, 1, ms => { proto_util.writeUInt(ms, 43200); proto_util.writeUInt(ms, 5000); proto_util.writeUInt(ms, 30); });
            // 83_5 with 1 marks the player as meditating, so opening the view then sends a bare
            // 83_1 for fresh info.
            GameFixture.Receive(83, 5, ms => proto_util.writeUByte(ms, 1));

            socket.frames.Clear();
            Singleton<MeditationView>.Instance.OpenView();
            Player.Run(1);
            Assert.Equal(new byte[] { 83, 1 }, socket.frames[0]);
            // 1800 seconds is 30 minutes, shown as 00:30, so the time label reads hours:minutes;
            // 12:00 above was 43200 seconds. The 2 lands on the item label.
            GameFixture.Receive(83, 1, ms => { proto_util.writeUInt(ms, 1800); proto_util.writeUInt(ms, 400); proto_util.writeUInt(ms, 2); });
            Transform view = Singleton<MeditationView>.Instance.gameObject.transform;
            Assert.Equal("00:30", GameFixture.Text(view, "big/slider/time"));
            Assert.Equal("2", GameFixture.Text(view, "big/item"));
            Singleton<MeditationView>.Instance.CloseView();
            // 83_5 with 0 ends the meditating state so later tests do not see it.
            GameFixture.Receive(83, 5, ms => proto_util.writeUByte(ms, 0));
        }

        [Fact]
        public void AConfessionWaitsBehindTheLoveTipAndAcceptingItAnswersTheConfessor()
        {
            SentFrames socket = Capture();
            // 77_4 is a confession: byte 1, then Rowan 2003 and his name. It only lights the love
            // icon.
            GameFixture.Receive(77, 4, ms => { proto_util.writeUByte(ms, 1); proto_util.writeULong(ms, 2003); proto_util.writeString(ms, "Rowan"); });
            Assert.True(Singleton<LoveMode>.Instance.IsShowIcon);

            // ShowLoveReq puts the icon out and brings up the confirm dialog. Its confirm button
            // answers with 77_3: byte 1, the confessor 2003 and true.
            Singleton<LoveMode>.Instance.ShowLoveReq();
            Player.Run(1);
            Assert.False(Singleton<LoveMode>.Instance.IsShowIcon);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(Frame(ms => { ms.WriteByte(77); ms.WriteByte(3); }, ms => proto_util.writeUByte(ms, 1), ms => proto_util.writeULong(ms, 2003),
                ms => proto_util.writeBool(ms, true)), socket.frames[0]);
        }

        [Fact]
        public void TheFlowerRankingAsksForItsFirstPageAndListsItsRolesWithThePlayersPlace()
        {
            SentFrames socket = Capture();
            // OpenView(5, false) opens ranking type 5. The request is 20_1 with ushort 5 and
            // ushort page 1, found somewhere in the frames.
            Singleton<TopListView>.Instance.OpenView(5, false);
            Player.Run(1);
            Assert.Contains(new byte[] { 20, 1, 0, 5, 0, 1 }, socket.frames);

            // The reply for type 5 page 1 nests one row group holding one role, Lily 2002, and the
            // view shows her name, the player's place and the row's value.
            GameFixture.Receive(20, 1, ms =>
            {
                proto_util.writeUShort(ms, 5);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUShort(ms, 3);
                proto_util.writeShort(ms, 1);
                proto_util.writeUShort(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 80);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 2002);
                proto_util.writeString(ms, "Lily");
                proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 80);
                proto_util.writeUByte(ms, 3);
                proto_util.writeULong(ms, 99000);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeShort(ms, 0);
            });
            Player.Run(1);
            GameObject view = Singleton<TopListView>.Instance.gameObject;
            Assert.Equal("Lily", GameFixture.Text(view.transform, "role/left/rname"));
            Assert.Equal("3", GameFixture.Text(view.transform, "role/right/self/numvalue"));
            Assert.Equal("80", GameFixture.Text(view.transform, "role/right/container/oncenter/0000/zhanli"));

            // the tabs are one group: the level tab turns the flower tab off and asks for its ranking
            socket.frames.Clear();
            // The level tab asks for type 1 page 1 and turns tab 5 off.
            Player.Click(view.transform.Find("tabs/1").gameObject);
            Assert.False(view.transform.Find("tabs/5").GetComponent<UIToggle>().value);
            Assert.Contains(new byte[] { 20, 1, 0, 1, 0, 1 }, socket.frames);
            // Back on tab 5, Lily shows again with no new reply fed, so the view keeps the flower
            // page it already had.
            Player.Click(view.transform.Find("tabs/5").gameObject);
            Assert.False(view.transform.Find("tabs/1").GetComponent<UIToggle>().value);
            Assert.Equal("Lily", GameFixture.Text(view.transform, "role/left/rname"));

            // the pet tab lists the pets with their owners; an owner's name asks for the owner's screen
            socket.frames.Clear();
            Player.Click(view.transform.Find("tabs/21").gameObject);
            Assert.Contains(new byte[] { 20, 1, 0, 21, 0, 1 }, socket.frames);
            // The pet ranking, type 21: one group keyed 3456 with the same role record, then a
            // short count 1 of pets (501, 1001, Foxy and more fields ending with 3456) and three
            // empty short lists.
            GameFixture.Receive(20, 1, ms =>
            {
                proto_util.writeUShort(ms, 21);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUShort(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeUShort(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 3456);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 2002);
                proto_util.writeString(ms, "Lily");
                proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 80);
                proto_util.writeUByte(ms, 3);
                proto_util.writeULong(ms, 99000);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 501);
                proto_util.writeUInt(ms, 1001);
                proto_util.writeString(ms, "Foxy");
                proto_util.writeUShort(ms, 12);
                proto_util.writeUShort(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeULong(ms, 3456);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            Player.Run(1);
            Assert.Equal("3456", GameFixture.Text(view.transform, "pet/right/container/oncenter/0000/zhanli"));
            socket.frames.Clear();
            // Tapping the owner's name writes 3_3 with the ulong 2002, whose last two bytes are 7
            // and 210 (7*256+210 = 2002), and the ranking view closes.
            Player.Click(view.transform.Find("pet/right/container/oncenter/0000/name").gameObject);
            Assert.Equal(new byte[] { 3, 3, 0, 0, 0, 0, 0, 0, 7, 210 }, socket.frames[0]);
            Assert.False(Singleton<TopListView>.Instance.IsOpened);
        }
    

        [Fact]
        public void AReadyLoveBoxTipOpensTheBoxTabWithTheBoxsRewardsAndItsButtonClaimsTheItems()
        {
            SentFrames socket = Capture();
            // job is saved, set to 1 for the reward lookup, and put back at the end.
            var job = MeVo.instance.job;
            MeVo.instance.job = 1;
            // 77_27 with status 0 brings up the love tips view. Its btn_go opens the love view,
            // which asks for the box with 77_24.
            GameFixture.Receive(77, 27, ms => proto_util.writeUShort(ms, 0));
            Player.Run(1);
            Player.Click(Singleton<LoveTipsView>.Instance.gameObject.transform.Find("anchor/btn_go").gameObject);
            Player.Run(1);
            Assert.True(Singleton<LoveView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 77, 24 }, socket.frames);

            // The 77_24 body is the bytes 1, 12, 0, 0, 0. The box tab then shows 520 and item
            // sprite 100242, and isShowHHHD turns on.
            GameFixture.Receive(77, 24, ms => { ms.WriteByte(1); ms.WriteByte(12); ms.WriteByte(0); ms.WriteByte(0); ms.WriteByte(0); });
            Player.Run(1);
            Transform box = Singleton<LoveRewardBoxView>.Instance.gameObject.transform;
            Assert.Equal("520", GameFixture.Text(box, "leftInfo/left/Item/Label"));
            Assert.Equal("100242", box.Find("leftInfo/right/RightScrollView/Grid/1/icon").GetComponent<UISprite>().spriteName);
            Assert.True(Singleton<LoveRewardBoxMode>.Instance.isShowHHHD);

            socket.frames.Clear();
            // The right-hand claim button sends 77_26 with the byte 2.
            Player.Click(box.Find("leftInfo/right/btn_get_right").gameObject);
            Assert.Equal(new byte[] { 77, 26, 2 }, socket.frames[0]);
            Singleton<LoveView>.Instance.CloseView();
            MeVo.instance.job = job;
        }
    

        [Fact]
        public void TheLoveTaskTabListsTheTasksAndItsButtonTakesTheRewardsOfTheDoneOnes()
        {
            SentFrames socket = Capture();
            // The 77_11 task list: false, a short count 2, task 1 with byte 1 and a short count 2
            // of the ulongs 1001 and 2003, then task 2 with byte 0 and no ids.
            Action<MemoryStream> tasks = ms =>
            {
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 2);
                ms.WriteByte(1); ms.WriteByte(1); proto_util.writeShort(ms, 2); proto_util.writeULong(ms, 1001); proto_util.writeULong(ms, 2003);
                ms.WriteByte(2); ms.WriteByte(0); proto_util.writeShort(ms, 0);
            };
            GameFixture.Receive(77, 11, tasks);
            // The list alone makes HaveTaskReward true before any view is open.
            Assert.True(Singleton<LoveMissionMode>.Instance.HaveTaskReward());

            Singleton<LoveView>.Instance.OpenView(LoveViewType.LoveTask);
            Player.Run(1);
            Assert.Contains(new byte[] { 77, 11 }, socket.frames);
            GameFixture.Receive(77, 11, tasks);
            Transform view = Singleton<LoveMissionView>.Instance.gameObject.transform;
            // Row 1's label shows the task name in [ba926e] and its +10 in [1aba00]; the test
            // below, with no list loaded, gets [8b7560] for the same row.
            Assert.Equal("[ba926e]Team up with your love[-][1aba00](+10)[-]", GameFixture.Text(view, "list/Grid/1/label"));
            Assert.Equal("0", GameFixture.Text(view, "reward"));

            socket.frames.Clear();
            Player.Click(view.Find("btn_reward").gameObject);
            // The claim is 77_30 followed by 0,1,1, the same shape as the answer body after its
            // status: a short count 1, then task id 1.
            Assert.Equal(new byte[] { 77, 30, 0, 1, 1 }, socket.frames[0]);
            GameFixture.Receive(77, 30, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 1); ms.WriteByte(1); });
            // The reward label goes from 0 to 10, the +10 of task 1, and no reward is left to
            // take.
            Assert.Equal("10", GameFixture.Text(view, "reward"));
            Assert.False(Singleton<LoveMissionMode>.Instance.HaveTaskReward());
            Singleton<LoveView>.Instance.CloseView();
        }
    

        [Fact]
        public void TheLoveTaskTabOpenedBeforeAnyTaskListListsTheTasksUndoneAndAsksForTheList()
        {
            SentFrames socket = Capture();
            var tasks = Singleton<LoveMissionMode>.Instance.LoveTasks;
            // LoveTasks is saved and set to null, so the tab opens before any list has come. It
            // still shows the rows in [8b7560] and asks for 77_11, and the saved list is put back
            // at the end.
            Singleton<LoveMissionMode>.Instance.LoveTasks = null;
            Singleton<LoveView>.Instance.OpenView(LoveViewType.LoveTask);
            Player.Run(1);
            Assert.Contains(new byte[] { 77, 11 }, socket.frames);
            Transform view = Singleton<LoveMissionView>.Instance.gameObject.transform;
            Assert.Equal("[8b7560]Team up with your love[-][1aba00](+10)[-]", GameFixture.Text(view, "list/Grid/1/label"));
            Singleton<LoveView>.Instance.CloseView();
            Singleton<LoveMissionMode>.Instance.LoveTasks = tasks;
        }

        [Fact]
        public void TheBabyTabShowsTheBabysGrowthAndACharmFromTheBagFeedsItTillStoppedWithoutOneNothingGoesOut()
        {
            SentFrames socket = Capture();
            // 77_6 with byte 1 and exp 40: the tab shows 40/200, and the charm count reads 0/1
            // with none in the bag.
            GameFixture.Receive(77, 6, ms => { ms.WriteByte(1); proto_util.writeUInt(ms, 40); });
            Singleton<LoveView>.Instance.OpenView(LoveViewType.baby);
            Player.Run(1);
            Transform view = Singleton<BabyView>.Instance.gameObject.transform;
            Assert.Equal("40/200", GameFixture.Text(view, "right/needHide/exp/label"));
            Assert.Equal("0/1", GameFixture.Text(view, "right/needHide/itemCount"));

            socket.frames.Clear();
            // With no charm in the bag, a feed click writes nothing.
            Player.Click(view.Find("right/needHide/btn_Train_one").gameObject);
            Assert.Empty(socket.frames);

            // mapId is set to 10000 before the 5_1 bag update and restored at the end.
            uint map = MeVo.instance.mapId;
            MeVo.instance.mapId = 10000;
            // 5_1 adds one goods entry: uid 9017, item 100242, count 3, two bytes, then
            // zero-filled fields and an empty short list.
            GameFixture.Receive(5, 1, ms =>
            {
                ms.WriteByte(1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 9017); proto_util.writeUInt(ms, 100242); proto_util.writeUShort(ms, 3); ms.WriteByte(1); ms.WriteByte(0);
                proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
            });
            Player.Click(view.Find("right/needHide/btn_Train_one").gameObject);
            // Now a feed writes 77_7 with the byte 0.
            Assert.Equal(new byte[] { 77, 7, 0 }, socket.frames[0]);
            // The 77_7 answer with exp 50 moves the label to 50/200. After Player.Run(12), frames
            // holds 2, a second 77_7, so feeding repeats until stopped.
            GameFixture.Receive(77, 7, ms => { proto_util.writeUShort(ms, 0); proto_util.writeBool(ms, false); ms.WriteByte(1); proto_util.writeUInt(ms, 50); });
            Assert.Equal("50/200", GameFixture.Text(view, "right/needHide/exp/label"));
            Player.Run(12);
            Assert.Equal(2, socket.frames.Count);

            // btn_Train_Stop ends the repeat, and 5_2 then removes item 9017 from the bag.
            Player.Click(view.Find("right/needHide/btn_Train_Stop").gameObject);
            GameFixture.Receive(5, 2, ms => { ms.WriteByte(1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 9017); });
            MeVo.instance.mapId = map;
            Singleton<LoveView>.Instance.CloseView();
        }
    

        [Fact]
        public void TheBabyTabClosedWhileItFeedsTillStoppedSendsNoFurtherFeed()
        {
            SentFrames socket = Capture();
            GameFixture.Receive(77, 6, ms => { ms.WriteByte(1); proto_util.writeUInt(ms, 40); });
            uint map = MeVo.instance.mapId;
            MeVo.instance.mapId = 10000;
            GameFixture.Receive(5, 1, ms =>
            {
                ms.WriteByte(1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 9017); proto_util.writeUInt(ms, 100242); proto_util.writeUShort(ms, 3); ms.WriteByte(1); ms.WriteByte(0);
                proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
            });
            Singleton<LoveView>.Instance.OpenView(LoveViewType.baby);
            Player.Run(1);
            Transform view = Singleton<BabyView>.Instance.gameObject.transform;
            socket.frames.Clear();
            Player.Click(view.Find("right/needHide/btn_Train_one").gameObject);
            Assert.Equal(new byte[] { 77, 7, 0 }, socket.frames[0]);
            GameFixture.Receive(77, 7, ms => { proto_util.writeUShort(ms, 0); proto_util.writeBool(ms, false); ms.WriteByte(1); proto_util.writeUInt(ms, 50); });

            // closed before the next feed is due, none goes out
            Singleton<LoveView>.Instance.CloseView();
            socket.frames.Clear();
            Player.Run(12);
            // No 77_7 goes out during Player.Run(12) once the view has closed.
            Assert.DoesNotContain(new byte[] { 77, 7, 0 }, socket.frames);
            // The item is removed and the map id restored so later tests see the earlier bag and
            // map.
            GameFixture.Receive(5, 2, ms => { ms.WriteByte(1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 9017); });
            MeVo.instance.mapId = map;
        }

        [Fact]
        public void TheSeekingTabListsTheBoardsNotesAndFollowingOnePostingANoteGoOut()
        {
            SentFrames socket = Capture();
            Singleton<LoveView>.Instance.OpenView(LoveViewType.seeking);
            Player.Run(1);
            // Opening the seeking tab asks for the board with 122_1 followed by 1,0,0,0,1.
            Assert.Contains(new byte[] { 122, 1, 1, 0, 0, 0, 1 }, socket.frames);
            // The board reply: a uint 3, false, a byte 1, the uints 1 and 1, then one note from
            // Lily 2002, level 35, with her text and a byte 0.
            GameFixture.Receive(122, 1, ms =>
            {
                proto_util.writeUInt(ms, 3); proto_util.writeBool(ms, false); ms.WriteByte(1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 2002); proto_util.writeString(ms, "Lily"); ms.WriteByte(2); proto_util.writeUShort(ms, 35);
                proto_util.writeString(ms, "Looking for a quiet partner"); ms.WriteByte(0);
            });
            Player.Run(1);
            Transform view = Singleton<LoveSeekingView>.Instance.gameObject.transform;
            Assert.Equal("Lily", GameFixture.Text(view, "list/grid/0000/name"));
            Assert.Equal("Looking for a quiet partner", GameFixture.Text(view, "list/grid/0000/note"));

            socket.frames.Clear();
            // btn_follow on her row writes 122_3 with her id.
            Player.Click(view.Find("list/grid/0000/btn_follow").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(122); ms.WriteByte(3); }, ms => proto_util.writeULong(ms, 2002)), socket.frames[0]);
            Singleton<LoveView>.Instance.CloseView();
        }
    
        [Fact]
        public void TheMarryTabWaitsForTheBookedThemesAndClaimedRewardsThenClaimsAReachedTierARefusalClaimsNothing()
        {
            SentFrames socket = Capture();
            byte title = MeVo.instance.MarryTitleId;
            // Opening the Marry tab asks for both 61_22 and 77_12.
            Singleton<LoveView>.Instance.OpenView(LoveViewType.Marry);
            Player.Run(1);
            Assert.Contains(new byte[] { 61, 22 }, socket.frames);
            Assert.Contains(new byte[] { 77, 12 }, socket.frames);
            GameObject view = Singleton<MarryOrderView>.Instance.gameObject;
            // After 61_22 alone the order view stays hidden, and it only shows once the 77_12
            // answer arrives.
            GameFixture.Receive(61, 22, ms => { proto_util.writeShort(ms, 1); ms.WriteByte(1); proto_util.writeUInt(ms, 1700000000); });
            Assert.False(view.activeSelf);
            GameFixture.Receive(77, 12, ms => proto_util.writeShort(ms, 0));
            Assert.True(view.activeSelf);
            Assert.Equal("Title: Sweethearts", GameFixture.Text(view.transform, "reward/txt"));
            Assert.Equal("Book", GameFixture.Text(view.transform, "btn/label"));

            // After btn_last, the grid's first item shows sprite 100242.
            Player.Click(view.transform.Find("btn_last").gameObject);
            Assert.Equal("100242", view.transform.Find("grid/1/icon").GetComponent<UISprite>().spriteName);
            socket.frames.Clear();
            Player.Click(view.transform.Find("btn").gameObject);
            // The book button claims tier 1 with 77_13 and the byte 1.
            Assert.Equal(new byte[] { 77, 13, 1 }, socket.frames[0]);
            // An answer with the uint 1 leaves tier 1 unclaimed, and the answer with 0 marks it
            // claimed; the title text stays the same.
            GameFixture.Receive(77, 13, ms => { proto_util.writeUInt(ms, 1); ms.WriteByte(1); });
            Assert.False(Singleton<LoveMode>.Instance.IsGetReward(1));
            GameFixture.Receive(77, 13, ms => { proto_util.writeUInt(ms, 0); ms.WriteByte(1); });
            Assert.True(Singleton<LoveMode>.Instance.IsGetReward(1));
            Assert.Equal("Title: Sweethearts", GameFixture.Text(view.transform, "reward/txt"));
            Singleton<LoveView>.Instance.CloseView();
            // An empty 77_12 and the saved MarryTitleId put the state back.
            GameFixture.Receive(77, 12, ms => proto_util.writeShort(ms, 0));
            MeVo.instance.MarryTitleId = title;
        }
    
        [Fact]
        public void TheWeddingTypesShowTheirCostsTheChosenOneIsBookedInAFreeRoomThatTheAnswerMakesOursAndItsChestFliesToTheBag()
        {
            SentFrames socket = Capture();
            ulong loveId = MeVo.instance.loveId;
            var job = MeVo.instance.job;
            // loveId 2003 and job 1 are set for the order views and restored at the end.
            MeVo.instance.loveId = 2003;
            MeVo.instance.job = 1;
            GameFixture.EnterMap(10000);
            Singleton<MarryOrderTypeView>.Instance.OpenView();
            Player.Run(1);
            Transform view = Singleton<MarryOrderTypeView>.Instance.gameObject.transform;
            // The first type costs 52000 and the second 520.
            Assert.Equal("52000", GameFixture.Text(view, "grid/item1/lab_cost"));
            Assert.Equal("520", GameFixture.Text(view, "grid/item2/lab_cost"));

            // Choosing item2 and confirming sends a bare 61_6 asking for the rooms.
            Player.Click(view.Find("grid/item2/bg").gameObject);
            Player.Click(view.Find("btn_ok").gameObject);
            Assert.Equal(new byte[] { 61, 6 }, socket.frames[socket.frames.Count - 1]);
            // 61_6 lists two slots: (2, 720, 1) and (1, 600, 0). Row 1 holds the slot with 600 and
            // shows 10:00, which fits 600 counted in minutes.
            GameFixture.Receive(61, 6, ms =>
            {
                proto_util.writeShort(ms, 2);
                proto_util.writeUShort(ms, 2); proto_util.writeUShort(ms, 720); ms.WriteByte(1);
                proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 600); ms.WriteByte(0);
            });
            Transform room = Singleton<MarryOrderRoomView>.Instance.gameObject.transform;
            Assert.Contains("10:00", GameFixture.Text(room, "timeList/grid/1/time"));
            // The price label shows 520, the diamond currency name, in [4958c5].
            Assert.Equal("[4958c5]520" + StoreShopConst.getMoneyNameByMoneyType(StoreShopConst.MoneyType.Diamond) + "[-]", GameFixture.Text(room, "lab_value"));
            socket.frames.Clear();
            Player.Click(room.Find("btn_ok").gameObject);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            // Confirming sends 61_7, and the 61_8 answer marks slot 1 with the
            // MarryOrderRoomView_400 text, hides btn_ok and shows btn_cancel.
            Assert.Equal(new byte[] { 61, 7, 0, 1, 1, 2, 0, 0, 0, 0 }, socket.frames[0]);
            GameFixture.Receive(61, 8, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 3600); ms.WriteByte(1); });
            Assert.Contains(LanguageManager.GetWord("MarryOrderRoomView_400"), GameFixture.Text(room, "timeList/grid/1/time"));
            Assert.False(room.Find("btn_ok").gameObject.activeSelf);
            Assert.True(room.Find("btn_cancel").gameObject.activeSelf);
            Singleton<MarryOrderRoomView>.Instance.CloseView();

            // the wedding's chest got: closing its window flies it to the bag, which then closes itself
            GameFixture.Receive(5, 1, ms =>
            {
                // A 5_1 bag entry for item 100212 brings up the treasure window.
                ms.WriteByte(1); proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 6); proto_util.writeUInt(ms, 100212); proto_util.writeUShort(ms, 1); ms.WriteByte(1); ms.WriteByte(0);
                proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
            });
            Player.Run(2);
            // Its button opens ItemMoveView, which is closed again after Player.Run(60).
            Player.Click(Singleton<CommonGetTreasureView>.Instance.gameObject.transform.Find("btn").gameObject);
            Assert.True(Singleton<ItemMoveView>.Instance.IsOpened);
            Player.Run(60);
            Assert.False(Singleton<ItemMoveView>.Instance.IsOpened);
            // A zeroed 61_8 clears the booking, and loveId and job are restored.
            GameFixture.Receive(61, 8, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); ms.WriteByte(0); });
            MeVo.instance.loveId = loveId;
            MeVo.instance.job = job;
        }

        [Fact]
        public void ARolesZoneShowsHerCardMomentsAndBoardAForwardSendsItsLineAndPostsItALikeRaisesItsHotARefusedOneDoesNotAndAPostWrittenInTheOwnZoneHeadsItsFeed()
        {
            SentFrames socket = Capture();
            // OpenView(2002, false) opens Lily's zone and asks for her card with 76_1 and her id.
            Singleton<CommunityView>.Instance.OpenView(2002, false);
            Player.Run(1);
            Assert.Equal(Frame(ms => { ms.WriteByte(76); ms.WriteByte(1); }, ms => proto_util.writeULong(ms, 2002)), socket.frames[socket.frames.Count - 1]);
            // Her card: id, name, level 35, two bytes, a title, the uints 120 and 15, the
            // description, then zero-filled fields. 120 is the count the board tab shows.
            Action<MemoryStream> card = ms =>
            {
                proto_util.writeULong(ms, 2002); proto_util.writeString(ms, "Lily"); proto_util.writeUShort(ms, 35); ms.WriteByte(2); ms.WriteByte(2);
                proto_util.writeString(ms, "Moonlit Lotus"); proto_util.writeUInt(ms, 120); proto_util.writeUInt(ms, 15); proto_util.writeString(ms, "Tea and long walks");
                proto_util.writeUInt(ms, 3); ms.WriteByte(0); proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0); ms.WriteByte(0);
            };
            GameFixture.Receive(76, 1, card);
            Transform view = Singleton<CommunityView>.Instance.gameObject.transform;
            Assert.Equal("Lily", GameFixture.Text(view, "InfoObj/name"));
            Assert.Equal("Tea and long walks", GameFixture.Text(view, "InfoObj/desc"));
            // With the card handled, the view asks for her moments with 76_28, her id and ushort
            // page 1.
            Assert.Contains(Frame(ms => { ms.WriteByte(76); ms.WriteByte(28); }, ms => proto_util.writeULong(ms, 2002), ms => proto_util.writeUShort(ms, 1)), socket.frames);
            // Moment 501 by Lily quotes moment 500 by Rowan. The inner short count 1 before 500
            // holds the quoted post, shown under quote/base.
            GameFixture.Receive(76, 28, ms =>
            {
                proto_util.writeULong(ms, 2002); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 501); proto_util.writeULong(ms, 2002); proto_util.writeString(ms, "Lily"); proto_util.writeUShort(ms, 0); ms.WriteByte(2); ms.WriteByte(2);
                proto_util.writeUInt(ms, 0); proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 1700000000); proto_util.writeString(ms, "Picnic by the lake today");
                proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 500); proto_util.writeULong(ms, 2003); proto_util.writeString(ms, "Rowan"); proto_util.writeUShort(ms, 0); ms.WriteByte(1); ms.WriteByte(1);
                proto_util.writeUInt(ms, 0); proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 1699990000); proto_util.writeString(ms, "Dice night at the tavern"); proto_util.writeShort(ms, 0);
            });
            Assert.Equal("[5e4641]Picnic by the lake today", GameFixture.Text(view, "dongtai/dynamics/panel/0/base/desc"));
            Assert.Equal("[5e4641]Dice night at the tavern", GameFixture.Text(view, "dongtai/dynamics/panel/0/quote/base/desc"));

            // zhuan opens the forward view on the quoted post. Its send writes 76_31 with moment
            // id 501 and the typed text, and the view closes.
            Player.Click(view.Find("dongtai/dynamics/panel/0/body/zhuan").gameObject);
            Transform forward = Singleton<CommunityForwardView>.Instance.gameObject.transform;
            Assert.Equal("[5e4641]Dice night at the tavern", GameFixture.Text(forward, "quote/base/desc"));
            forward.Find("desc").GetComponent<UIInput>().value = "So true";
            socket.frames.Clear();
            Player.Click(forward.Find("btn_send").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(76); ms.WriteByte(31); }, ms => proto_util.writeUInt(ms, 501), ms => proto_util.writeString(ms, "So true")), socket.frames[0]);
            Assert.False(Singleton<CommunityForwardView>.Instance.IsOpened);
            // The 76_31 answer is the player's post 502 quoting 500, and it becomes the first row
            // of the feed.
            GameFixture.Receive(76, 31, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 502); proto_util.writeULong(ms, 1001); proto_util.writeString(ms, "Hero"); proto_util.writeUShort(ms, 0); ms.WriteByte(1); ms.WriteByte(1);
                proto_util.writeUInt(ms, 0); proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 1700000100); proto_util.writeString(ms, "So true");
                proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 500); proto_util.writeULong(ms, 2003); proto_util.writeString(ms, "Rowan"); proto_util.writeUShort(ms, 0); ms.WriteByte(1); ms.WriteByte(1);
                proto_util.writeUInt(ms, 0); proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 1699990000); proto_util.writeString(ms, "Dice night at the tavern"); proto_util.writeShort(ms, 0);
            });
            Assert.Equal("[5e4641]So true", GameFixture.Text(view, "dongtai/dynamics/panel/0/base/desc"));

            // The board tab shows 120. The like button writes 76_5 with her id; the status-5
            // answer keeps 120, and the status-0 answer with 121 raises it.
            Player.Click(view.Find("left/ckb_liuyan").gameObject);
            Assert.Equal("120", GameFixture.Text(view, "liuyan/top/xin"));
            socket.frames.Clear();
            Player.Click(view.Find("liuyan/top_def/btn_dianzan").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(76); ms.WriteByte(5); }, ms => proto_util.writeULong(ms, 2002)), socket.frames[0]);
            GameFixture.Receive(76, 5, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); });
            Assert.Equal("120", GameFixture.Text(view, "liuyan/top/xin"));
            GameFixture.Receive(76, 5, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 121); proto_util.writeUInt(ms, 3); });
            Assert.Equal("121", GameFixture.Text(view, "liuyan/top/xin"));

            // the player's own zone, opened anew, lists its feed's post, which forwards nothing; a post written there heads it
            Player.Click(view.Find("btn_MyZone").gameObject);
            view = Singleton<CommunityView>.Instance.gameObject.transform;
            GameFixture.Receive(76, 1, card);
            // The own zone's 76_21 request, with the bytes 1,0,1, is the next-to-last frame after
            // the card is fed.
            Assert.Equal(new byte[] { 76, 21, 1, 0, 1 }, socket.frames[socket.frames.Count - 2]);
            // A post with no quoted post: same fields as above, ending with a short count 0.
            Action<MemoryStream, uint, string> plainPost = (ms, id, content) =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, id); proto_util.writeULong(ms, 1001); proto_util.writeString(ms, "Hero"); proto_util.writeUShort(ms, 0); ms.WriteByte(1); ms.WriteByte(1);
                proto_util.writeUInt(ms, 0); proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 1700000300); proto_util.writeString(ms, content);
                proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            };
            GameFixture.Receive(76, 21, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 1); plainPost(ms, 504, "Market day"); });
            Assert.Equal("[5e4641]Market day", GameFixture.Text(view, "dongtai/dynamics/panel/0/base/desc"));
            Player.Click(view.Find("dongtai/top_def/btn_dongtai").gameObject);
            Transform write = Singleton<CommunityWrittingView>.Instance.gameObject.transform;
            write.Find("send/desc").GetComponent<UIInput>().value = "Fresh bread";
            socket.frames.Clear();
            // Sending the written post writes 76_22 with the text and a short 0, and the writing
            // view closes. The answer's post 505 then heads the feed.
            Player.Click(write.Find("top_send/btn_send").gameObject);
            Player.Run(1);
            Assert.Equal(Frame(ms => { ms.WriteByte(76); ms.WriteByte(22); }, ms => proto_util.writeString(ms, "Fresh bread"), ms => proto_util.writeShort(ms, 0)), socket.frames[0]);
            Assert.False(Singleton<CommunityWrittingView>.Instance.IsOpened);
            GameFixture.Receive(76, 22, ms => { proto_util.writeUShort(ms, 0); plainPost(ms, 505, "Fresh bread"); });
            Assert.Equal("[5e4641]Fresh bread", GameFixture.Text(view, "dongtai/dynamics/panel/0/base/desc"));
            Singleton<CommunityView>.Instance.CloseView();
        }
    
        [Fact]
        public void TheLoveRoadPanelShowsItsStagesRewardAndGetClaimsItThenTheNextStageShowsARefusalChangesNothing()
        {
            SentFrames socket = Capture();
            int level = MeVo.instance.Level;
            var job = MeVo.instance.job;
            MeVo.instance.Level = 30;
            MeVo.instance.job = 1;
            // 29_72 with bytes 2 and 1 lights the red point.
            GameFixture.Receive(29, 72, ms => { ms.WriteByte(2); ms.WriteByte(1); });
            Assert.True(Singleton<RingProgressMode>.Instance.isShowRedPoint);

            // Guide id 301 opens the panel on stage 2: Make a friend (1/1), reward icon 110101,
            // btn_Get active.
            UIGuideConst.openByUIGuideID(301);
            Player.Run(1);
            Transform view = Singleton<RingProgressView>.Instance.gameObject.transform;
            Assert.Equal("Make a friend [4958c5](1/1)[-]", GameFixture.Text(view, "view/Second/message"));
            Assert.Equal("110101", view.Find("view/Item1/icon").GetComponent<UISprite>().spriteName);
            Assert.True(view.Find("view/btn_Get").gameObject.activeSelf);

            // Get writes 29_71 with stage 2. A status-5 answer keeps nowID at 2, and the status-0
            // answer followed by 29_72 (3,0) shows stage 3's reward, 100242 times 5.
            Player.Click(view.Find("view/btn_Get").gameObject);
            Assert.Equal(new byte[] { 29, 71, 2 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(29, 71, ms => proto_util.writeUShort(ms, 5));
            Assert.Equal(2, Singleton<RingProgressMode>.Instance.nowID);
            GameFixture.Receive(29, 71, ms => proto_util.writeUShort(ms, 0));
            GameFixture.Receive(29, 72, ms => { ms.WriteByte(3); ms.WriteByte(0); });
            Assert.Equal("100242", view.Find("view/Item1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("5", GameFixture.Text(view, "view/Item1/num"));
            Singleton<RingProgressView>.Instance.CloseView();

            // the first stage lists the tokens it needs, and so again when opened a second time
            GameFixture.Receive(29, 72, ms => { ms.WriteByte(1); ms.WriteByte(0); });
            for (int i = 0; i < 2; i++)
            {
                UIGuideConst.openByUIGuideID(301);
                Player.Run(1);
                view = Singleton<RingProgressView>.Instance.gameObject.transform;
                Assert.Equal("110101", view.Find("view/First/NeedGoods/1/icon").GetComponent<UISprite>().spriteName);
                Singleton<RingProgressView>.Instance.CloseView();
            }
            // 29_72 with 0,0 and the saved level and job put the state back.
            GameFixture.Receive(29, 72, ms => { ms.WriteByte(0); ms.WriteByte(0); });
            MeVo.instance.Level = level;
            MeVo.instance.job = job;
        }
    
        [Fact]
        public void AQuizResultOpensTheGoddessLightWithItsExpAndTimeAndBeginPraysOnceTillAnswered()
        {
            SentFrames socket = Capture();
            // A 75_2 light info: byte 1, the uints 600 and 1200, a state byte and byte 1. 600
            // seconds shows as 10:00, minutes and seconds, and 1200 as the exp.
            Action<byte> light = state => GameFixture.Receive(75, 2, ms => { ms.WriteByte(1); proto_util.writeUInt(ms, 600); proto_util.writeUInt(ms, 1200); ms.WriteByte(state); ms.WriteByte(1); });
            light(0);
            // The 46_3 quiz result, byte 8 and 500, opens the goddess view.
            GameFixture.Receive(46, 3, ms => { ms.WriteByte(8); proto_util.writeUInt(ms, 500); });
            Player.Run(1);
            Assert.True(Singleton<GoddessLightView>.Instance.IsOpened);
            Transform view = Singleton<GoddessLightView>.Instance.gameObject.transform;
            Assert.Equal("1200", GameFixture.Text(view, "exp"));
            Assert.Equal("10:00", GameFixture.Text(view, "time"));

            socket.frames.Clear();
            // Begin writes 75_3. After a status-5 answer, a second click adds no frame, so Single
            // holds.
            Player.Click(view.Find("btn_begin").gameObject);
            Assert.Equal(new byte[] { 75, 3 }, socket.frames[0]);
            GameFixture.Receive(75, 3, ms => proto_util.writeUShort(ms, 5));
            Player.Click(view.Find("btn_begin").gameObject);
            Assert.Single(socket.frames);
            GameFixture.Receive(75, 3, ms => proto_util.writeUShort(ms, 0));
            // light(1) shows btn_end and hides btn_begin, and light(0) puts the state back.
            light(1);
            Assert.True(view.Find("btn_end").gameObject.activeSelf);
            Assert.False(view.Find("btn_begin").gameObject.activeSelf);
            light(0);
            Singleton<GoddessLightView>.Instance.CloseView();
        }

        /// <summary>The worship info 3_62: Lily's statue (type 1) and Rowan's (type 2), then the types worshipped today.</summary>
        private static void WorshipInfo(params byte[] worshipped)
        {
            // 3_62: a short count 2, each PMonument written by its own write, then a short count
            // of worshipped types and one byte per type.
            GameFixture.Receive(3, 62, ms =>
            {
                proto_util.writeShort(ms, 2);
                foreach (PMonument monument in new[] { new PMonument { type = 1, id = 2002, name = "Lily", sex = 2, level = 35, job = 2 },
                    new PMonument { type = 2, id = 2003, name = "Rowan", sex = 1, level = 28, job = 1 } })
                {
                    monument.write(ms);
                }
                proto_util.writeShort(ms, (short)worshipped.Length);
                foreach (byte type in worshipped)
                {
                    ms.WriteByte(type);
                }
            });
        }

        [Fact]
        public void TheWorshipInfoRaisesTheStatuesWithTheirTitlesInTheCityATapOpensTheWorshipOnItsSideAndAWorshippedSideIsShut()
        {
            SentFrames socket = Capture();
            GameFixture.EnterMap(10000);
            // Fed twice, MonumentList still counts 2, so a repeated info does not raise the
            // statues twice.
            WorshipInfo();
            WorshipInfo();
            Assert.Equal(2, AppMap.Instance.MonumentList.Count);
            // GetDisplay with id 2002 and kind 800 finds Lily's statue at its fixed city position.
            BaseDisplay lily = AppMap.Instance.GetDisplay("2002", 800);
            Assert.Equal(new Vector3(47.8f, 0f, 72.7f), lily.GoBase.transform.position);
            Assert.Equal(2, Singleton<MapMode>.Instance.GetWorshipType(2003));
            // each statue shows the title of its type over its head once its figure is there
            Player.Run(2);
            // After Player.Run(2), type 1's title sprite is 20301 and type 2's is 60012.
            Assert.Equal("20301", ((PlayerDisplay)lily).GoTitle.transform.Find("0/image").GetComponent<UISprite>().spriteName);
            Assert.Equal("60012", ((PlayerDisplay)AppMap.Instance.GetDisplay("2003", 800)).GoTitle.transform.Find("0/image").GetComponent<UISprite>().spriteName);

            // a tap on Lily's statue, as the hero's controller hands it on when its ray hits her
            socket.frames.Clear();
            ClickEventHandler.Call(lily);
            Player.Run(1);
            // The tap asks 3_62 again, and the answer fills the worship window for Lily and Rowan.
            Assert.Equal(new byte[] { 3, 62 }, socket.frames[0]);
            WorshipInfo();
            Transform view = Singleton<Worship>.Instance.gameObject.transform;
            Assert.Equal("Lily", GameFixture.Text(view, "model1/labname"));
            Assert.Equal("Rowan", GameFixture.Text(view, "model2/labname"));
            Assert.Equal("10000", GameFixture.Text(view, "btn_ok1/label"));
            Assert.Equal("jinbi", view.Find("btn_ok1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("50", GameFixture.Text(view, "btn_ok3/label"));
            Assert.True(view.Find("btn_ok1").GetComponent<Button>().isEnabled);

            // btn_ok1 writes 3_63 with 1,1. Info with type 1 worshipped then disables buttons 1
            // and 3.
            Player.Click(view.Find("btn_ok1").gameObject);
            Assert.Equal(new byte[] { 3, 63, 1, 1 }, socket.frames[socket.frames.Count - 1]);
            WorshipInfo(1);
            Assert.False(view.Find("btn_ok1").GetComponent<Button>().isEnabled);
            Assert.False(view.Find("btn_ok3").GetComponent<Button>().isEnabled);
            // Rowan is not worshipped yet: his side opens the buttons again
            Player.Click(view.Find("model2").gameObject);
            Assert.True(view.Find("btn_ok2").GetComponent<Button>().isEnabled);

            Singleton<Worship>.Instance.CloseView();
            // Every statue is removed and the cached worship info cleared. ToArray makes the loop
            // walk a copy while remove works on the map's list.
            foreach (MonumentDisplay statue in AppMap.Instance.MonumentList.ToArray())
            {
                AppMap.Instance.remove(statue);
            }
            Singleton<MapMode>.Instance.m_Worship = null;
            Singleton<RoleMode>.Instance.m_WorshipInfo = null;
        }

        /// <summary>
        /// A mail row: id, title and the attachment flag.
        /// </summary>
        private static void WriteMail(MemoryStream ms, uint id, string title, bool hasAttach)
        {
            proto_util.writeUInt(ms, id);
            proto_util.writeString(ms, title);
            proto_util.writeBool(ms, hasAttach);
        }

        [Fact]
        public void TheMailScreenListsTheBoxsMailsARowsTakeAndDeleteGoOutAndTheirAnswersChangeTheRows()
        {
            SentFrames socket = Capture();
            UIGuideConst.openByUIGuideID(17);
            Player.Run(1);
            GameFixture.Receive(12, 1, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, 3);
                // Three mails in a box of count 3. 43 has no attachment, so its take button is
                // hidden.
                proto_util.writeShort(ms, 3);
                WriteMail(ms, 41, "Guild prize", true);
                WriteMail(ms, 42, "Daily login", true);
                WriteMail(ms, 43, "Old news", false);
            });
            Transform view = Singleton<MailView>.Instance.gameObject.transform;
            Assert.Equal("Guild prize", GameFixture.Text(view, "list/grid/0/title"));
            Assert.Equal("Old news", GameFixture.Text(view, "list/grid/2/title"));
            Assert.False(view.Find("list/grid/2/btn_take").gameObject.activeSelf);

            socket.frames.Clear();
            // Take writes 12_4 with the uint 41. The success answer hides row 0's take button and
            // leaves 42's.
            Player.Click(view.Find("list/grid/0/btn_take").gameObject);
            Assert.Equal(new byte[] { 12, 4, 0, 0, 0, 41 }, socket.frames[0]);
            GameFixture.Receive(12, 4, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 41); });
            Assert.False(view.Find("list/grid/0/btn_take").gameObject.activeSelf);
            Assert.True(view.Find("list/grid/1/btn_take").gameObject.activeSelf);

            // Delete writes 12_3 with 42. The answer lists the deleted 42 and the new count 2, so
            // Old news moves up to row 1 and row 2 is hidden.
            Player.Click(view.Find("list/grid/1/btn_del").gameObject);
            Assert.Equal(new byte[] { 12, 3, 0, 0, 0, 42 }, socket.frames[1]);
            GameFixture.Receive(12, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 42); proto_util.writeUByte(ms, 2); });
            Assert.Equal("2", GameFixture.Text(view, "count"));
            Assert.Equal("Old news", GameFixture.Text(view, "list/grid/1/title"));
            Assert.False(view.Find("list/grid/2").gameObject.activeSelf);
            Singleton<MailView>.Instance.CloseView();
        }

        [Fact]
        public void ARefusedTakeLeavesTheMailsItemsToTake()
        {
            Capture();
            // UpdateList seeds one mail, 51, with an attachment; a 12_4 answer with status 7
            // leaves hasAttach true.
            Singleton<MailMode>.Instance.UpdateList((byte)MailType.mail, 1, new List<PMailBasicInfo> { new PMailBasicInfo { id = 51, hasAttach = true } });

            GameFixture.Receive(12, 4, ms => { proto_util.writeUShort(ms, 7); proto_util.writeUInt(ms, 51); });

            Assert.True(Singleton<MailMode>.Instance.mailList[0].hasAttach);
        }

        [Fact]
        public void TheNoticeTabListsTheNoticesAndANoticesRowShowsItsText()
        {
            SentFrames socket = Capture();
            UIGuideConst.openByUIGuideID(17);
            Player.Run(1);
            Transform view = Singleton<MailView>.Instance.gameObject.transform;
            Assert.True(view.Find("tabs/mail").GetComponent<UIToggle>().value);
            // Opening on the mail tab sends exactly one frame, 12_1 with sort 1.
            Assert.Equal(new byte[] { 12, 1, 1 }, Assert.Single(socket.frames));

            socket.frames.Clear();
            Player.Click(view.Find("tabs/notice").gameObject);
            // The notice tab sends a bare 12_9, and its reply shows the notice panel and hides the
            // list.
            Assert.Equal(new byte[] { 12, 9 }, socket.frames[0]);
            GameFixture.Receive(12, 9, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 301); proto_util.writeString(ms, "New dungeon"); });
            Assert.True(view.Find("notice").gameObject.activeSelf);
            Assert.False(view.Find("list").gameObject.activeSelf);
            Assert.Equal("New dungeon", GameFixture.Text(view, "notice/grid/0/title"));

            Player.Click(view.Find("notice/grid/0").gameObject);
            // Tapping the row writes 12_10 with the uint 301, the last two bytes being 1 and 45
            // (256+45).
            Assert.Equal(new byte[] { 12, 10, 0, 0, 1, 45 }, socket.frames[1]);
            GameFixture.Receive(12, 10, ms => { proto_util.writeUInt(ms, 301); proto_util.writeString(ms, "The crypt opens at noon."); });
            Assert.Equal("The crypt opens at noon.", GameFixture.Text(view, "notice/content"));
            Player.Click(view.Find("tabs/mail").gameObject);
            Assert.False(view.Find("notice").gameObject.activeSelf);
            Assert.True(view.Find("list").gameObject.activeSelf);
            Singleton<MailView>.Instance.CloseView();
        }

        /// <summary>
        /// Reads every label under msgs/grid in child order; callers take the last one as the
        /// newest line.
        /// </summary>
        private static List<string> ChatLines()
        {
            List<string> lines = new List<string>();
            foreach (UILabel label in Singleton<ChatView>.Instance.gameObject.transform.Find("msgs/grid").GetComponentsInChildren<UILabel>())
                lines.Add(label.text);
            return lines;
        }

        [Fact]
        public void AWorldLineSentShowsInTheChatAndTheMainScreensChatOnceSentBackTheNextWaitsOutTheCoolDownAndAnEmptyLineSendsNothing()
        {
            SentFrames socket = Capture();
            Singleton<ChatMode>.Instance.remCd = 0;
            GameFixture.EnterMap(10000);
            Singleton<ChatView>.Instance.sendMessage.sendChatType = (byte)ChatType.World;
            Singleton<ChatView>.Instance.OpenView();
            Player.Run(1);
            Transform view = Singleton<ChatView>.Instance.gameObject.transform;

            socket.frames.Clear();
            view.Find("bottom/input").GetComponent<UIInput>().value = "anyone for the arena?";
            Player.Click(view.Find("bottom/btn_send").gameObject);
            // The send's first three bytes are 10, 1 and channel 1. The line is not shown until
            // the server echoes it with 10_58.
            Assert.Equal(new byte[] { 10, 1, 1 }, socket.frames[0][..3]);
            Assert.DoesNotContain("Ash: anyone for the arena?", ChatLines());
            GameFixture.Receive(10, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 2); });
            GameFixture.Receive(10, 58, ms =>
            {
                proto_util.writeUByte(ms, (byte)ChatType.World);
                proto_util.writeULong(ms, 1001);
                proto_util.writeString(ms, "Ash");
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 12);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeString(ms, "anyone for the arena?");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
            });
            List<string> lines = ChatLines();
            Assert.Equal("Ash: anyone for the arena?", lines[lines.Count - 1]);
            Transform main = Singleton<MainView>.Instance.gameObject.transform;
            // The main screen's small chat ends with the same line.
            Assert.EndsWith("Ash: anyone for the arena?", GameFixture.Text(main, "bottom/container/ChatSmallView/msg"));

            // A second send right away adds no frame. After Player.Run(65) one click sends, and
            // the next click adds nothing, leaving 2 frames.
            view.Find("bottom/input").GetComponent<UIInput>().value = "who is in?";
            Player.Click(view.Find("bottom/btn_send").gameObject);
            Assert.Single(socket.frames);
            Player.Run(65);
            Player.Click(view.Find("bottom/btn_send").gameObject);
            Player.Click(view.Find("bottom/btn_send").gameObject);
            Assert.Equal(2, socket.frames.Count);
            Singleton<ChatView>.Instance.CloseView();
            Singleton<MainView>.Instance.CloseView();
        }

        [Fact]
        public void TheGmHelperAsksForItsGreetingShowsEachAnswerOnceAndSendsTheAdviceTyped()
        {
            SentFrames socket = Capture();
            // Opening sends a bare 10_56, and the greeting answer shows exactly once in [5e4641]
            // with no waiting spinner open.
            Singleton<GameHelpView>.Instance.OpenView();
            Assert.Equal(new byte[] { 10, 56 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(10, 56, ms => proto_util.writeString(ms, "GM Ada here"));
            Transform view = Singleton<GameHelpView>.Instance.gameObject.transform;
            Assert.Single(Array.FindAll(view.GetComponentsInChildren<UILabel>(true), l => l.text == "[5e4641]GM Ada here[-]"));
            Assert.False(Singleton<WaitingView>.Instance.IsOpened);

            view.Find("inp_msg").GetComponent<UIInput>().value = "My mount vanished";
            // the fourth type is Other (3)
            Player.Run(1);
            Player.Click(view.Find("Type/4").gameObject);
            socket.frames.Clear();
            Player.Click(view.Find("btn_send").gameObject);
            // The first three bytes are 10, 8 and type 3, and the rest equals a proto_util string
            // of the text.
            Assert.Equal(new byte[] { 10, 8, 3 }, socket.frames[0][..3]);
            Assert.Equal(Frame(ms => proto_util.writeString(ms, "My mount vanished")), socket.frames[0][3..]);
            Player.Click(view.Find("btn_close").gameObject);
            Assert.False(Singleton<GameHelpView>.Instance.IsOpened);
            Singleton<PrivateChatMode>.Instance.gmChatList.Clear();
        }

        [Fact]
        public void ARumourPushedShowsAsALineOfItsChannel()
        {
            Capture();
            // 10_7: the world channel, a uint 3, byte 1, a short count 2 and two text pieces,
            // which the chat shows joined into one line.
            GameFixture.Receive(10, 7, ms =>
            {
                proto_util.writeUByte(ms, (byte)ChatType.World);
                proto_util.writeUInt(ms, 3);
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 2);
                proto_util.writeString(ms, "A dragon sleeps ");
                proto_util.writeString(ms, "under the old bridge.");
            });
            Singleton<ChatView>.Instance.sendMessage.sendChatType = (byte)ChatType.World;
            Singleton<ChatView>.Instance.OpenView();
            Player.Run(1);

            List<string> lines = ChatLines();
            Assert.Equal("A dragon sleeps under the old bridge.", lines[lines.Count - 1]);
            Singleton<ChatView>.Instance.CloseView();
        }

        [Fact]
        public void WordsSentWhileThePlayerWasOfflineGoUnreadToTheTalkWithTheirSender()
        {
            Capture();
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = 0;
            // 10_23: the sender as a stranger record, then a short count 1 of stored lines, each
            // with a time, text, an empty string and a byte 0.
            GameFixture.Receive(10, 23, ms =>
            {
                WriteStranger(ms, 2010, "Mira");
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 1700000500);
                proto_util.writeString(ms, "Call me back");
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, 0);
            });

            PrivChatVo talk = Singleton<PrivateChatMode>.Instance.findPrivChat(2010);
            Assert.Equal("Call me back", talk.contentList[0].content);
            Assert.False(talk.contentList[0].isRead);
        }

        [Fact]
        public void ARolesRumourAndTheEquipmentItShowsAreLinesFromTheRoleInTheirChannel()
        {
            Capture();
            // A 10_57 role rumour on the guild channel with one text piece, then a 10_50 showing
            // equipment 77 (item 200101). Both land in the guild list, the equipment as its item
            // name.
            GameFixture.Receive(10, 57, ms =>
            {
                proto_util.writeULong(ms, 2011);
                proto_util.writeString(ms, "Bram");
                proto_util.writeUInt(ms, 5000);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 40);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeString(ms, "");
                proto_util.writeUByte(ms, (byte)ChatType.Guild);
                proto_util.writeUInt(ms, 9);
                proto_util.writeShort(ms, 1);
                proto_util.writeString(ms, "slew the lich!");
            });
            GameFixture.Receive(10, 50, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeUByte(ms, (byte)ChatType.Guild);
                proto_util.writeULong(ms, 2011);
                proto_util.writeString(ms, "Bram");
                proto_util.writeUInt(ms, 5000);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 40);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 77);
                proto_util.writeUInt(ms, 200101);
                proto_util.writeUInt(ms, 0);
                proto_util.writeString(ms, "");
            });

            List<ChatVo> guild = Singleton<ChatMode>.Instance.GetChatList((byte)ChatType.Guild);
            Assert.Equal("Bram", guild[guild.Count - 2].senderName);
            Assert.Equal("slew the lich!", guild[guild.Count - 2].content);
            Assert.Equal("Azure Blade", guild[guild.Count - 1].content);
        }

        [Fact]
        public void AShownEquipmentsDetailsOpenItsTipsAsAChatShow()
        {
            Capture();
            // 10_51 holds one goods record and its equipment record, written with the MemoryStream
            // writers. After Player.Run(3) the tips view shows the name in white.
            GameFixture.Receive(10, 51, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeShort(ms, 1);
                // the sword (PGoods) with its equipment record (PEquip) as the bag sends a worn one
                ms.writeUInt(77); ms.writeUInt(200101); ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(1); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(0); ms.writeUInt(0); ms.writeUInt(300);
                ms.writeUShort(0); ms.writeUShort(0); ms.writeUShort(0);
                ms.writeUShort(1); ms.writeUByte(1); ms.writeBool(true); ms.writeUInt(0);
                proto_util.writeShort(ms, 0);
            });
            Player.Run(3);

            Assert.Equal("[FFFFFF]Azure Blade[-]", GameFixture.Text(EquiptTipsView.Instance.gameObject.transform, "lab_name"));
            EquiptTipsView.Instance.CloseView();
        }

        [Fact]
        public void NoticesPushedOnTheChatModuleFillTheNoticeBox()
        {
            Capture();
            // 10_54 fills MailMode.noticeList.
            GameFixture.Receive(10, 54, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 302); proto_util.writeString(ms, "Double exp weekend"); });

            Assert.Equal("Double exp weekend", Singleton<MailMode>.Instance.noticeList[0].title);
        }

        /// <summary>
        /// A friend record: id, name, two bytes, the level lvl, the bytes 0 and 1, a uint 10, a
        /// ulong 100 and an empty string.
        /// </summary>
        private static void WriteFriend(MemoryStream ms, ulong roleId, string name, ushort lvl)
        {
            proto_util.writeULong(ms, roleId);
            proto_util.writeString(ms, name);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUShort(ms, lvl);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUInt(ms, 10);
            proto_util.writeULong(ms, 100);
            proto_util.writeString(ms, "");
        }

        /// <summary>A PRelationNear (and, with an apply time after it, a PRelationApply).</summary>
        private static void WriteNear(MemoryStream ms, ulong roleId, string name, ushort lvl)
        {
            proto_util.writeULong(ms, roleId);
            proto_util.writeString(ms, name);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUShort(ms, lvl);
            proto_util.writeUByte(ms, 0);
            proto_util.writeULong(ms, 100);
            proto_util.writeString(ms, "");
        }

        /// <summary>The friend screen opened as the main screen's chat bubble opens it, on the friends sub-tab, then on tab.</summary>
        private static Transform OpenFriendTab(string tab)
        {
            // The friend toggle and the my-friend sub-tab are clicked before tab, so every call
            // reaches tab from the same start.
            Singleton<FriendView>.Instance.OpenView();
            Player.Run(1);
            Transform view = Singleton<FriendView>.Instance.gameObject.transform;
            Player.Click(view.Find("toggles/ckb_friend").gameObject);
            Player.Click(view.Find("friend/btn_my_friend").gameObject);
            Player.Click(view.Find(tab).gameObject);
            return view;
        }

        [Fact]
        public void TheFriendTabListsTheFriendsOfTheReplyWithTheirLevelsAndAFriendsTeamAndGuildButtonsWaitForHerCard()
        {
            SentFrames socket = Capture();
            // Destroy before opening makes the screen build anew.
            Singleton<FriendView>.Instance.Destroy();
            Transform view = OpenFriendTab("friend/btn_my_friend");

            // 2_1 lists two friends, then a short count 1 of ids, 3101, which become
            // friendsListTwoWay.
            GameFixture.Receive(2, 1, ms =>
            {
                proto_util.writeShort(ms, 2);
                WriteFriend(ms, 3101, "Ash", 35);
                WriteFriend(ms, 3102, "Bryn", 24);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 3101);
            });

            Assert.Contains("Ash", GameFixture.Text(view, "friend/left/ScrollView/Grid/3101/name"));
            Assert.Contains("35", GameFixture.Text(view, "friend/left/ScrollView/Grid/3101/head/noReborn/lv"));
            Assert.Contains("Bryn", GameFixture.Text(view, "friend/left/ScrollView/Grid/3102/name"));
            Assert.Contains("24", GameFixture.Text(view, "friend/left/ScrollView/Grid/3102/head/noReborn/lv"));
            Assert.Equal(new List<ulong> { 3101 }, Singleton<FriendMode>.Instance.friendsListTwoWay);

            // her head asks for her card: till it comes the popup's team and guild buttons (off since the screen was
            // built) do nothing, then the guild one asks to join her guild
            Player.Click(view.Find("friend/left/ScrollView/Grid/3101/head").gameObject);
            Transform popup = view.Find("friend/left/TopPanel/tanchuang");
            socket.frames.Clear();
            Player.Click(popup.Find("btn_Team").gameObject);
            Player.Click(popup.Find("btn_Guild").gameObject);
            Assert.Empty(socket.frames);
            GameFixture.Receive(10, 10, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 3101); proto_util.writeString(ms, "Ash"); proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 35); proto_util.writeUByte(ms, 0); proto_util.writeBool(ms, true); proto_util.writeULong(ms, 100);
                proto_util.writeString(ms, ""); proto_util.writeUInt(ms, 31); proto_util.writeUInt(ms, 8);
            });
            Player.Click(popup.Find("btn_Guild").gameObject);
            // After the card, the guild button writes 31_11 with the uint 8, the card's last
            // field.
            Assert.Equal(new byte[] { 31, 11, 0, 0, 0, 8 }, socket.frames[0]);
            Singleton<FriendView>.Instance.CloseView();
            Singleton<FriendMode>.Instance.UpdateFriends(new List<PRelationInfo>());
        }

        [Fact]
        public void DraggingTheRecentTabWithMoreFriendsThanRecentContactsKeepsItsRowsAndThrowsNot()
        {
            Capture();
            Singleton<FriendView>.Instance.Destroy();
            // Eight friends, and the recent list below has one contact.
            GameFixture.Receive(2, 1, ms =>
            {
                proto_util.writeShort(ms, 8);
                for (ushort i = 0; i < 8; i++)
                    WriteFriend(ms, 3111u + i, "Friend" + i, 30);
                proto_util.writeShort(ms, 0);
            });
            Transform view = OpenFriendTab("friend/btn_my_Re");
            GameFixture.Receive(2, 2, ms => { proto_util.writeShort(ms, 1); WriteFriend(ms, 3121, "Lily", 30); });

            // Console.Error is swapped and then restored in finally, so no later output stays
            // captured even when a step throws.
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                view.Find("friend/left/ScrollView").GetComponent<UIScrollView>().onDragProcess(Vector3.zero);
                Player.Run(30);
            }
            finally { Console.SetError(console); }
            Assert.DoesNotContain("FriendView.Update", errors.ToString());
            Assert.True(view.Find("friend/left/ScrollView/Grid/3121").gameObject.activeSelf);
            Singleton<FriendView>.Instance.CloseView();
            Singleton<FriendMode>.Instance.UpdateFriends(new List<PRelationInfo>());
            Singleton<FriendMode>.Instance.UpdateReFriends(new List<PRelationInfo>());
        }

        [Fact]
        public void TheStrangersTabAsksForApplicantsAndStrangersListsBothAndDropsItsSpinner()
        {
            SentFrames socket = Capture();
            socket.frames.Clear();
            Transform view = OpenFriendTab("friend/btn_stranger");
            // The tab sends 2_3 then 10_22 as its last two frames and opens the waiting spinner.
            Assert.Equal(new byte[] { 2, 3 }, socket.frames[socket.frames.Count - 2]);
            Assert.Equal(new byte[] { 10, 22 }, socket.frames[socket.frames.Count - 1]);
            Assert.True(Singleton<WaitingView>.Instance.IsOpened);

            // The 2_3 applicant is a near record followed by an apply time.
            GameFixture.Receive(2, 3, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3201, "Kai", 22); proto_util.writeUInt(ms, 1700000000); });
            GameFixture.Receive(10, 22, ms => { proto_util.writeShort(ms, 1); WriteStranger(ms, 3202, "Quill"); });

            Assert.Contains("Kai", GameFixture.Text(view, "friend/left2/ScrollView/Grid/3201/name"));
            Assert.True(view.Find("friend/left/ScrollView/Grid/3202").gameObject.activeInHierarchy);
            Assert.Contains("Quill", GameFixture.Text(view, "friend/left/ScrollView/Grid/3202/name"));
            Assert.False(Singleton<WaitingView>.Instance.IsOpened);

            socket.frames.Clear();
            // Agree writes 2_7 with the id and true.
            Player.Click(view.Find("friend/left2/ScrollView/Grid/3201/btn_Agrees").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(2); ms.WriteByte(7); }, ms => proto_util.writeULong(ms, 3201), ms => proto_util.writeBool(ms, true)), socket.frames[0]);
            Singleton<FriendView>.Instance.CloseView();
            Singleton<FriendMode>.Instance.UpdateAskList(new List<PRelationApply>());
        }

        [Fact]
        public void BackOnTheFriendTabFromTheBlackListTheStrangersSubTabShowsItsApplicantsAndNearbyPanelsAndAsksForThemAgain()
        {
            SentFrames socket = Capture();
            Transform view = OpenFriendTab("friend/btn_stranger");
            GameFixture.Receive(2, 3, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3211, "Wren", 26); proto_util.writeUInt(ms, 1700000000); });
            GameFixture.Receive(10, 22, ms => proto_util.writeShort(ms, 0));
            // The black list hides the friend panel, and the friend toggle brings back the
            // stranger sub-tab and asks again.
            Player.Click(view.Find("toggles/ckb_black").gameObject);
            Assert.False(view.Find("friend").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("toggles/ckb_friend").gameObject);
            Assert.True(view.Find("friend/btn_stranger").GetComponent<UIToggle>().value);
            Assert.True(view.Find("friend/left2").gameObject.activeSelf);
            Assert.True(view.Find("friend/right2").gameObject.activeSelf);
            Assert.Equal(new byte[] { 2, 3 }, socket.frames[socket.frames.Count - 2]);
            Assert.Equal(new byte[] { 10, 22 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(2, 3, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3211, "Wren", 26); proto_util.writeUInt(ms, 1700000000); });
            GameFixture.Receive(10, 22, ms => proto_util.writeShort(ms, 0));
            Assert.True(view.Find("friend/left2/ScrollView/Grid/3211").gameObject.activeInHierarchy);
            Assert.Contains("Wren", GameFixture.Text(view, "friend/left2/ScrollView/Grid/3211/name"));
            Assert.False(Singleton<WaitingView>.Instance.IsOpened);
            Singleton<FriendView>.Instance.CloseView();
            Singleton<FriendMode>.Instance.UpdateAskList(new List<PRelationApply>());
        }

        [Fact]
        public void ASearchShowsItsResultKeptAsAStrangerOnceTappedAndANearbyRolesAddAsksForHer()
        {
            SentFrames socket = Capture();
            Transform view = OpenFriendTab("friend/btn_stranger");
            GameFixture.Receive(10, 22, ms => proto_util.writeShort(ms, 0));

            socket.frames.Clear();
            // Search writes 2_5 with the typed text, and the result row 3301 appears; tapping it
            // keeps Rowan as a stranger.
            view.Find("friend/right2/txt_found").GetComponent<UIInput>().value = "Row";
            Player.Click(view.Find("friend/right2/btn_search").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(2); ms.WriteByte(5); }, ms => proto_util.writeString(ms, "Row")), socket.frames[0]);
            GameFixture.Receive(2, 5, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3301, "Rowan", 28); });
            Transform found = view.Find("friend/left/ScrollView/Grid/3301");
            Assert.True(found.gameObject.activeInHierarchy);
            Assert.Contains("Rowan", GameFixture.Text(found, "name"));
            Player.Click(found.gameObject);
            Assert.NotNull(Singleton<PrivateChatMode>.Instance.findStranger(3301));

            socket.frames.Clear();
            // btn_Rock asks for nearby roles with 2_4, and Oren's add button writes 2_6 with 3302.
            Player.Click(view.Find("friend/right2/btn_Rock").gameObject);
            Assert.Equal(new byte[] { 2, 4 }, socket.frames[0]);
            GameFixture.Receive(2, 4, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3302, "Oren", 40); });
            Player.Click(view.Find("friend/right2/ScrollView/Grid/3302/btn_r_Add").gameObject);
            Assert.Equal(Frame(ms => { ms.WriteByte(2); ms.WriteByte(6); }, ms => proto_util.writeULong(ms, 3302)), socket.frames[1]);
            Singleton<FriendView>.Instance.CloseView();
        }

        [Fact]
        public void AfterClearAllOnTheStrangersTabTheNextNearbyRefreshShowsTheNearbyRolesAgain()
        {
            Capture();
            Transform view = OpenFriendTab("friend/btn_stranger");
            GameFixture.Receive(10, 22, ms => proto_util.writeShort(ms, 0));
            Transform grid = view.Find("friend/right2/ScrollView/Grid");
            // A row counts only when it is named 3311, is active and its label holds Tamsin.
            Func<bool> tamsinShown = () =>
            {
                foreach (Transform row in grid)
                    if (row.name == "3311" && row.gameObject.activeSelf && GameFixture.Text(row, "name").Contains("Tamsin"))
                        return true;
                return false;
            };
            Player.Click(view.Find("friend/right2/btn_Rock").gameObject);
            GameFixture.Receive(2, 4, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3311, "Tamsin", 33); });
            Assert.True(tamsinShown());

            Player.Click(view.Find("friend/left2/btn_ClearAll").gameObject);
            Assert.False(tamsinShown());
            Player.Click(view.Find("friend/right2/btn_Rock").gameObject);
            GameFixture.Receive(2, 4, ms => { proto_util.writeShort(ms, 1); WriteNear(ms, 3311, "Tamsin", 33); });
            Assert.True(tamsinShown());
            Singleton<FriendView>.Instance.CloseView();
        }

        [Fact]
        public void ARefusedRemovalKeepsTheFriendAndAnAcceptedOneDropsHer()
        {
            Capture();
            GameFixture.Receive(2, 1, ms => { proto_util.writeShort(ms, 1); WriteFriend(ms, 3401, "Ash", 35); proto_util.writeShort(ms, 0); });

            // 2_8 with status 5 keeps 3401, and status 0 removes her.
            GameFixture.Receive(2, 8, ms => { proto_util.writeUShort(ms, 5); proto_util.writeULong(ms, 3401); });
            Assert.NotNull(Singleton<FriendMode>.Instance.findFriend(3401));

            GameFixture.Receive(2, 8, ms => { proto_util.writeUShort(ms, 0); proto_util.writeULong(ms, 3401); });
            Assert.Null(Singleton<FriendMode>.Instance.findFriend(3401));
        }

        [Fact]
        public void TheBlackListsLoadMoreAsksForTheNextPageAndAddsItsRowsTillTheLast()
        {
            SentFrames socket = Capture();
            socket.frames.Clear();
            Transform view = OpenFriendTab("toggles/ckb_black");
            // Opening writes 2_9 with the ushort page 1. The z row's button asks for page 2, and a
            // page with isMax true hides z.
            Assert.Equal(new byte[] { 2, 9, 0, 1 }, socket.frames[socket.frames.Count - 1]);
            Action<MemoryStream, ushort, bool, ulong, string> page = (ms, number, isMax, roleId, name) =>
            {
                proto_util.writeUShort(ms, number);
                proto_util.writeBool(ms, isMax);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, roleId);
                proto_util.writeString(ms, name);
                proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "");
                proto_util.writeUInt(ms, 1700000000);
            };
            GameFixture.Receive(2, 9, ms => page(ms, 1, false, 3501, "Grim"));
            Assert.Equal("Grim", GameFixture.Text(view, "black/panel/grid/0000/name"));

            Player.Click(view.Find("black/panel/grid/z/btn").gameObject);
            Assert.Equal(new byte[] { 2, 9, 0, 2 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(2, 9, ms => page(ms, 2, true, 3502, "Vex"));
            Assert.Equal("Vex", GameFixture.Text(view, "black/panel/grid/0001/name"));
            Assert.False(view.Find("black/panel/grid/z").gameObject.activeSelf);
            Singleton<FriendView>.Instance.CloseView();
            Singleton<FriendMode>.Instance.BlockList.Clear();
        }

        /// <summary>
        /// A wedding held by others (61_29, going on) lights the main screen's wedding tip; the tip opens the
        /// blessing window on the couple, its send button the gifts (asking the blessings, 61_9), and a gift's
        /// button blesses with it (61_10); once blessed (61_9) the gifts are shut. The player's own wedding's tip opens
        /// the invite screen, asking its guests (61_17) and applicants (61_18): each tab clicked shows its list's panel and
        /// turns the tab before off, and an applicant's button invites her (61_15); on the wedding's map its start shows the
        /// ritual's button that the ready state hid. The wedding over (state 4) puts the tip out.
        /// </summary>
        [Fact]
        public void AWeddingHeldLightsTheTipWhoseBlessingWindowSendsTheGiftChosenAndTheCouplesInviteScreenTillItIsOver()
        {
            SentFrames socket = Capture();
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 30;
            GameFixture.EnterMap(10000);
            Singleton<MainView>.Instance.OpenView();
            // 61_29: the state, aId with Ivo, 2202 Nell, the uints 41000, 1800 and 7, two bytes
            // and false.
            Action<byte, ulong> wedding = (state, aId) => GameFixture.Receive(61, 29, ms =>
            {
                proto_util.writeUByte(ms, state);
                proto_util.writeULong(ms, aId); proto_util.writeString(ms, "Ivo"); proto_util.writeUByte(ms, 1);
                proto_util.writeULong(ms, 2202); proto_util.writeString(ms, "Nell"); proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 41000); proto_util.writeUInt(ms, 1800); proto_util.writeUInt(ms, 7);
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeBool(ms, false);
            });
            // State 3 for another couple's wedding, 2201, lights the tip.
            wedding(3, 2201);
            Player.Run(90);
            Transform tip = Singleton<MainView>.Instance.gameObject.transform.Find("bottom/container/tips/weddingTips");
            Assert.True(tip.gameObject.activeSelf);

            Player.Click(tip.gameObject);
            Transform pray = Singleton<MarryPrayView>.Instance.gameObject.transform;
            Assert.Equal("[0ea4cf]Ivo", GameFixture.Text(pray, "name1"));
            Assert.Equal("[0ea4cf]Nell", GameFixture.Text(pray, "name2"));
            socket.frames.Clear();
            Player.Click(pray.Find("btn_send").gameObject);
            // Send asks 61_9, and gift 1's button writes 61_10 with byte 2. The 61_9 answer with
            // true disables it.
            Assert.Equal(new byte[] { 61, 9 }, socket.frames[0]);
            Transform gifts = Singleton<MarryPrayChatView>.Instance.gameObject.transform;
            Player.Click(gifts.Find("pray1/btn_ok").gameObject);
            Assert.Equal(new byte[] { 61, 10, 2 }, socket.frames[1]);
            GameFixture.Receive(61, 9, ms => { proto_util.writeBool(ms, true); proto_util.writeShort(ms, 0); });
            Assert.False(gifts.Find("pray1/btn_ok").GetComponent<Button>().isEnabled);

            Singleton<MarryPrayChatView>.Instance.CloseView();
            Singleton<MarryPrayView>.Instance.CloseView();

            socket.frames.Clear();
            // State 1 with the player's own id makes it the player's wedding, so the tip opens the
            // invite screen.
            wedding(1, MeVo.instance.Id);
            Player.Run(90);
            Player.Click(tip.gameObject);
            Transform invite = Singleton<MarryInviteView>.Instance.gameObject.transform;
            Assert.Contains(socket.frames, f => f[0] == 61 && f[1] == 17);
            Assert.Contains(socket.frames, f => f[0] == 61 && f[1] == 18);
            GameFixture.Receive(61, 17, ms =>
            {
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 2002); proto_util.writeString(ms, "Lily"); proto_util.writeUByte(ms, 2);
                proto_util.writeUShort(ms, 35); proto_util.writeBool(ms, true);
            });
            GameFixture.Receive(61, 18, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 2003); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 28);
                proto_util.writeString(ms, "Rowan"); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeBool(ms, true);
            });
            Player.Run(1);
            Player.Click(invite.Find("left/ckb_bk").gameObject);
            Assert.True(invite.Find("panel0").gameObject.activeSelf);
            Assert.Equal("Lily", GameFixture.Text(invite, "panel0/scroll/grid/0000/name"));
            Player.Click(invite.Find("left/ckb_sq").gameObject);
            Assert.False(invite.Find("left/ckb_bk").GetComponent<UIToggle>().value);
            Assert.False(invite.Find("panel0").gameObject.activeSelf);
            Assert.Equal("Rowan", GameFixture.Text(invite, "panel1/scroll/grid/0000/name"));
            Player.Click(invite.Find("panel1/scroll/grid/0000/btn_ok").gameObject);
            // Inviting writes 61_15 with Rowan 2003, 0x07D3.
            Assert.Equal(new byte[] { 61, 15, 0, 0, 0, 0, 0, 0, 0x07, 0xD3 }, socket.frames[socket.frames.Count - 1]);
            // more invites cost the diamonds of price 4506, asked once confirmed
            Player.Click(invite.Find("btn_add").gameObject);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 61, 14 }, socket.frames[socket.frames.Count - 1]);
            // on the wedding's map the ready wedding hides the main button; its start (2) shows the ritual's
            MapParser.Instance.IsMarryMap = true;
            wedding(1, MeVo.instance.Id);
            Assert.False(invite.Find("btn_ok").gameObject.activeSelf);
            wedding(2, MeVo.instance.Id);
            Assert.True(invite.Find("btn_ok").gameObject.activeSelf);
            Assert.Equal(LanguageManager.GetWord("MarryInviteView_300"), GameFixture.Text(invite, "btn_ok/label"));
            MapParser.Instance.IsMarryMap = false;
            Singleton<MarryInviteView>.Instance.CloseView();
            // State 4 for 2201 puts the tip out after Player.Run(90).
            wedding(4, 2201);
            Player.Run(90);
            Assert.False(tip.gameObject.activeSelf);
            Singleton<MainView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// The friend screen binds the GM helper to its own child; once it has been opened and closed, the GM
        /// answer's tip still opens the helper's window, shown, which asks its greeting (10_56) and shows it;
        /// a friend screen opened as the first time after the tip leaves the helper that window and its draft.
        /// </summary>
        [Fact]
        public void TheGmTipShowsTheHelpersWindowAlsoAfterTheFriendScreenWasOpened()
        {
            SentFrames socket = Capture();
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 30;
            GameFixture.EnterMap(10000);
            Singleton<FriendView>.Instance.OpenView();
            Player.Run(1);
            Player.Click(Singleton<FriendView>.Instance.gameObject.transform.Find("btn_close").gameObject);
            Singleton<MainView>.Instance.OpenView();
            // A 10_8 GM answer lights Go_GMrecive after Player.Run(90).
            GameFixture.Receive(10, 8, ms => { proto_util.writeUShort(ms, 0); proto_util.writeString(ms, "Your mount is back"); });
            Player.Run(90);
            Transform tip = Singleton<MainView>.Instance.gameObject.transform.Find("bottom/container/tips/Go_GMrecive");
            Assert.True(tip.gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(tip.gameObject);
            Assert.Equal(new byte[] { 10, 56 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(10, 56, ms => proto_util.writeString(ms, "GM Bo listening"));
            Transform view = Singleton<GameHelpView>.Instance.gameObject.transform;
            Assert.True(view.gameObject.activeInHierarchy);
            Assert.Contains(view.GetComponentsInChildren<UILabel>(), l => l.text == "[5e4641]GM Bo listening[-]");
            Player.Click(view.Find("btn_close").gameObject);

            // The friend screen closed again keeps the helper's own window, which the next tip shows again.
            Singleton<FriendView>.Instance.OpenView();
            Player.Run(1);
            Player.Click(Singleton<FriendView>.Instance.gameObject.transform.Find("btn_close").gameObject);
            Singleton<GameHelpView>.Instance.OpenView();
            // Assert.Same shows the helper keeps the same window object across the friend screen's
            // reopening.
            Assert.Same(view, Singleton<GameHelpView>.Instance.gameObject.transform);
            Assert.True(view.gameObject.activeInHierarchy);

            // A draft left unsent, then the friend screen opened as the first time (a new layout, its Init
            // runs) and closed: the next tip shows the same window, its draft and a question type on.
            view.Find("inp_msg").GetComponent<UIInput>().value = "Still no mount";
            Player.Click(view.Find("btn_close").gameObject);
            // Destroy makes the next OpenView build the friend screen anew.
            Singleton<FriendView>.Instance.Destroy();
            Singleton<FriendView>.Instance.OpenView();
            Player.Run(1);
            Player.Click(Singleton<FriendView>.Instance.gameObject.transform.Find("btn_close").gameObject);
            GameFixture.Receive(10, 8, ms => { proto_util.writeUShort(ms, 0); proto_util.writeString(ms, "Look in the stable"); });
            Player.Run(90);
            Player.Click(tip.gameObject);
            Assert.Same(view, Singleton<GameHelpView>.Instance.gameObject.transform);
            Assert.True(view.gameObject.activeInHierarchy);
            Assert.Equal("Still no mount", view.Find("inp_msg").GetComponent<UIInput>().value);
            Assert.True(view.Find("Type/1").GetComponent<UIToggle>().value);
            Player.Click(view.Find("btn_close").gameObject);
            Singleton<MainView>.Instance.CloseView();
            Singleton<PrivateChatMode>.Instance.gmChatList.Clear();
            MeVo.instance.Level = level;
        }
    }
}
