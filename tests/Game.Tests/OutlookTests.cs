/*
 * Drives the appearance, companion, mount, closet and fight-spirit screens end to end. Each test
 * opens a screen, feeds server replies through Main's private OnNetMsg, and reads widget text,
 * toggles and sprites. It also clicks buttons and compares the request bytes the client writes.
 * The constructor swaps AppNet.gameNet for a SentFrames recorder, and Dispose puts the fixture's
 * socket back, so each test sees only its own requests. Singletons, MeVo fields and the mall keep
 * their values from one test to the next, so many tests save what they change and replay the
 * entering replies before finishing. xUnit runs the tests of one collection one at a time, which
 * this shared static state depends on.
 */
using System;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game;
using com.game.module.FightAwake;
using com.game.module.GetTrumpEffectView;
using com.game.module.GuardSprite;
using com.game.module.Relic;
using com.game.module.test;
using com.net;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Charger;
using Com.Game.Module.Closet;
using Com.Game.Module.Maid;
using Com.Game.Module.Spirit;
using Com.Game.Module.Trump;
using GameServer;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Appearance, companions and pets: each screen opened as the main screen's icon
    /// opens it, a reply frame (written as in the reply files) in through Main's command table,
    /// the mode and the widgets; a click and the request frame out; the rules the screens rest on.
    /// </summary>
    [Collection("Game")]
    public class OutlookTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the Game collection; its Socket is the connection Dispose
        /// restores.
        /// </summary>
        private readonly GameFixture fixture;
        /// <summary>
        /// A new recorder for each test, because xUnit builds a new instance of the class per test.
        /// frames holds each sent request as a byte array. The asserts compare its first two bytes
        /// with the module and command written in reply names such as 120_1.
        /// </summary>
        private readonly SentFrames socket = new SentFrames();

        /// <summary>
        /// From here on, screens opened and buttons clicked write into socket.frames and not into
        /// the fixture's connection. The swap has to happen before any request is sent.
        /// </summary>
        public OutlookTests(GameFixture fixture)
        {
            this.fixture = fixture;
            AppNet.gameNet = socket;
        }

        /// <summary>
        /// xUnit calls Dispose after each test, failed or not, so the fixture's connection is back
        /// before the next test class starts. Without this, later classes would keep sending into a
        /// recorder nobody reads.
        /// </summary>
        public void Dispose()
        {
            AppNet.gameNet = fixture.Socket;
        }

        /// <summary>A frame as the server stand-in writes it, handed to Main as the socket does.</summary>
        private static void Receive(string frame)
        {
            // The frame becomes the only line of a [connect] section, so ReplyFile.Parse turns the
            // text form into bytes. That form is module_command followed by typed fields such as
            // u8, u16, u32, str, bool and list:n. OnConnect[0] is that single parsed frame.
            byte[] bytes = ReplyFile.Parse("[connect]\n" + frame).OnConnect[0];
            // NetData is sized to exactly the frame's length and gets a copy of the bytes in its
            // buffer, the same object shape the socket hands to Main.
            NetData data = new NetData(bytes.Length);
            Array.Copy(bytes, data.GetBuffer(), bytes.Length);
            // OnNetMsg is private, so it is found by reflection (NonPublic | Instance) and invoked
            // on AppNet.main. The asserts after each Receive read models and widgets at once, with
            // no Frames call in between.
            typeof(Main).GetMethod("OnNetMsg", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AppNet.main, new object[] { data });
        }

        private static void Frames(int count)
        {
            // Each step is one engine frame of 1/30 s. Frames(2) is about 0.07 s, Frames(12) is
            // 0.4 s and Frames(70) about 2.3 s of game time.
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame(1f / 30f);
            }
        }

        // Foxy, a level 12 fox (kind 1001) at evolution 2, as the server lists it on entering the game.
        private const string Companions = "38_1 bool false list:1 u32 501 u32 1001 str \"Foxy\" u16 12 u16 1 u8 2 u64 3456 list:0 list:0 list:0";

        /// <summary>
        /// A 38_9 reply with status 0 and one entry, 501 of kind 1001, matching the companion in
        /// Companions. Once it arrives, TrumpMode is expected to report 501 as the fighting
        /// companion.
        /// </summary>
        private const string FoxyFights = "38_9 u16 0 list:1 u8 1 u32 501 u32 1001 str \"Foxy\" u16 12 u16 1 u8 2 u64 3456 list:0 u64 240"
            + " u32 240 u32 0 u32 120 u32 130 u32 0 u32 0 u32 0 u32 5 u32 5 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 100 u32 0 u32 0 u32 0 u64 240 u32 0 u64 3456";

        /// <summary>
        /// Guide id 325 must open OutLookView with the maid checkbox on and send a bare 120_1
        /// request. The train slider reads exp over the star's need: 30/120 at star 2, 10/150 at
        /// star 3 and 25/180 at star 4. Rose at grade 2, star 0 reads 0/160.
        /// </summary>
        [Fact]
        public void TheMaidIconOpensTheOutlookScreenOnTheMaidTabWhichShowsTheServersMaidAndTrainsAndBreaksHer()
        {
            // her info comes on entering, as the server pushes it
            Receive("120_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2 u8 1");
            UIGuideConst.openByUIGuideID(325);
            Frames(2);
            OutLookView outlook = Singleton<OutLookView>.Instance;
            Assert.True(outlook.IsOpened);
            Assert.True(outlook.ckb_maid.value);
            // Length 2 means module and command only, with no body, so this matches the info
            // request sent on opening and nothing longer.
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 120 && f[1] == 1);

            // Sent again once the view exists so its list and labels fill from the same grade-1
            // data the entering reply gave.
            Receive("120_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2 u8 1");
            GameObject maid = Singleton<MaidView>.Instance.gameObject;
            Assert.Equal(1, Singleton<MaidMode>.Instance.Infomaction.grade);
            // the same grade as on entering: no "got maid" popup
            Assert.False(Singleton<CommonGetTreasureView>.Instance.IsOpened);
            Assert.Equal("Lily", GameFixture.Text(maid.transform, "left/ScrollView/Grid/10000/name"));
            Assert.Equal("Lily", GameFixture.Text(maid.transform, "spiritName"));
            Assert.Equal("30/120", GameFixture.Text(maid.transform, "right/train/slider/value"));
            // her figure comes a frame later, shown
            Frames(2);
            Transform figure = maid.transform.Find("modelContianer");
            Assert.True(figure.GetChild(figure.childCount - 1).gameObject.activeInHierarchy);

            // ten stones in the bag, as the role in the city gets them
            com.game.vo.MeVo.instance.mapId = 10000;
            // A bag frame (5_1) putting ten of item 100002 in the bag. The frames are cleared
            // right after it so the train request is frames[0].
            Receive("5_1 u8 1 list:1 u32 1 u32 100002 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            socket.frames.Clear();
            Player.Click(maid.transform.Find("right/train/btn_Train").gameObject);
            // The maid train request is module 120, command 2 and a single 0 byte; it carries no
            // maid id.
            Assert.Equal(new byte[] { 120, 2, 0 }, socket.frames[0]);

            // Status 0 accepts the train. The body gives grade 1, star 3 and exp 10, so the bar
            // reads 10 against star 3's need of 150.
            Receive("120_2 u16 0 u8 1 u8 3 u32 10 u8 2 u32 20");
            Assert.Equal(3, Singleton<MaidMode>.Instance.Infomaction.star);
            Assert.Equal("10/150", GameFixture.Text(maid.transform, "right/train/slider/value"));

            // a refused train leaves the stars as they were
            Receive("120_2 u16 6 u8 1 u8 9 u32 0 u8 0 u32 0");
            // The refusal carried star 9 in its body, yet the model still holds 3, so a non-zero
            // status must keep the body from being applied.
            Assert.Equal(3, Singleton<MaidMode>.Instance.Infomaction.star);
            Assert.Equal("10/150", GameFixture.Text(maid.transform, "right/train/slider/value"));

            // a train to star 4 shows that star's exp
            Receive("120_2 u16 0 u8 1 u8 4 u32 25 u8 0 u32 0");
            Assert.Equal("25/180", GameFixture.Text(maid.transform, "right/train/slider/value"));

            // star 10 opens the break; a break to grade 2 brings Rose (10001), whose train starts at star 0
            Receive("120_2 u16 0 u8 1 u8 10 u32 0 u8 0 u32 0");
            // The break panel appears only at star 10. Its button sends 120, 3 and one 0 byte.
            Assert.True(maid.transform.Find("right/break").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(maid.transform.Find("right/break/btn_Break").gameObject);
            Assert.Equal(new byte[] { 120, 3, 0 }, socket.frames[0]);
            Receive("120_3 u16 0 u8 2 u32 0 u8 0 u32 0");
            // The info after the grade-2 break lists both 10000 and 10001. Item/num reads 10/2:
            // the ten stones in the bag against the two a train needs.
            Receive("120_1 list:2 u32 10000 u32 10001 u32 10000 u32 0 u8 2 u32 0 u8 0 u8 1");
            Assert.Equal("10/2", GameFixture.Text(maid.transform, "right/train/Item/num"));
            // Clicking Rose's row moves the shown maid to her; her star 0 at grade 2 needs 160.
            Player.Click(maid.transform.Find("left/ScrollView/Grid/10001").gameObject);
            Assert.Equal("Rose", GameFixture.Text(maid.transform, "spiritName"));
            Assert.Equal("0/160", GameFixture.Text(maid.transform, "right/train/slider/value"));

            // The break can open a CommonGetTreasureView, so it is closed along with the outlook
            // before the entering data is restored for later tests.
            Singleton<CommonGetTreasureView>.Instance.CloseView();
            outlook.CloseView();
            Frames(1);
            // her info as on entering
            Receive("120_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2 u8 1");
        }

        /// <summary>
        /// Calls MaidMode.ChangeIsOnlineListInfo directly with an ElfStarUpMsg_114_2, with no
        /// frame. A message at the maid's own grade 1 takes its star 3 and exp 10. One at grade 2
        /// sets grade 2 and leaves star 0 although the message says 10.
        /// </summary>
        [Fact]
        public void AMaidStarUpAtHerGradeTakesTheNewStarAndANewGradeStartsAtStarZero()
        {
            Receive("120_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2 u8 1");
            MaidMode mode = Singleton<MaidMode>.Instance;
            mode.ChangeIsOnlineListInfo(new ElfStarUpMsg_114_2 { grade = 1, star = 3, starExp = 10 });
            Assert.Equal(3, mode.Infomaction.star);
            Assert.Equal(10u, mode.Infomaction.starExp);
            mode.ChangeIsOnlineListInfo(new ElfStarUpMsg_114_2 { grade = 2, star = 10, starExp = 0 });
            Assert.Equal(2, mode.Infomaction.grade);
            Assert.Equal(0, mode.Infomaction.star);
            // Puts back the entering maid data the other maid test expects.
            Receive("120_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2 u8 1");
        }

        /// <summary>
        /// Guide id 293 opens the spirit checkbox and sends a bare 114_1. The grid shows Wisp
        /// (10001) as well as the owned Pixie, so it lists spirits the reply does not hold. The
        /// bars follow the same needs as the maid: 120, 150, 180 and 160 at grade 2.
        /// </summary>
        [Fact]
        public void TheSpiritTabShowsTheServersSpiritAndTrainsAndBreaksIt()
        {
            UIGuideConst.openByUIGuideID(293);
            Frames(2);
            OutLookView outlook = Singleton<OutLookView>.Instance;
            Assert.True(outlook.ckb_spirit.value);
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 114 && f[1] == 1);

            // Pixie (10000) owned and following, grade 1, star 2 with 30 exp
            Receive("114_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2");
            GameObject spirit = Singleton<SpiritView>.Instance.gameObject;
            Assert.Equal("Pixie", GameFixture.Text(spirit.transform, "left/ScrollView/Grid/10000/name"));
            Assert.Equal("Wisp", GameFixture.Text(spirit.transform, "left/ScrollView/Grid/10001/name"));
            Assert.Equal("30/120", GameFixture.Text(spirit.transform, "right/train/slider/value"));

            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 1 u32 100002 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            socket.frames.Clear();
            Player.Click(spirit.transform.Find("right/train/btn_Train").gameObject);
            // Same shape as the maid train: 114, 2 and a 0 byte.
            Assert.Equal(new byte[] { 114, 2, 0 }, socket.frames[0]);

            Receive("114_2 u16 0 u8 1 u8 3 u32 10 u8 2 u32 20");
            Assert.Equal(3, Singleton<SpiritMode>.Instance.Infomaction.star);
            Assert.Equal("10/150", GameFixture.Text(spirit.transform, "right/train/slider/value"));

            // a refused train leaves the stars as they were
            Receive("114_2 u16 6 u8 1 u8 9 u32 0 u8 0 u32 0");
            // Status 6 with star 9 in the body leaves the spirit at star 3.
            Assert.Equal(3, Singleton<SpiritMode>.Instance.Infomaction.star);

            // a train to star 4 shows that star's exp
            Receive("114_2 u16 0 u8 1 u8 4 u32 25 u8 0 u32 0");
            Assert.Equal("25/180", GameFixture.Text(spirit.transform, "right/train/slider/value"));

            // star 10 opens the break; a break to grade 2 brings Wisp (10001), whose train starts at star 0
            Receive("114_2 u16 0 u8 1 u8 10 u32 0 u8 0 u32 0");
            Assert.True(spirit.transform.Find("right/break").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(spirit.transform.Find("right/break/btn_Break").gameObject);
            Assert.Equal(new byte[] { 114, 3, 0 }, socket.frames[0]);
            Receive("114_3 u16 0 u8 2 u32 0 u8 0 u32 0");
            // After this list at grade 2 the view names Wisp with no row click, unlike the maid,
            // where Rose's row had to be clicked.
            Receive("114_1 list:2 u32 10000 u32 10001 u32 10000 u32 0 u8 2 u32 0 u8 0");
            Assert.Equal("Wisp", GameFixture.Text(spirit.transform, "spiritName"));
            Assert.Equal("0/160", GameFixture.Text(spirit.transform, "right/train/slider/value"));
            // Only the need of 2 is asserted; the count before the slash comes from the bag.
            Assert.EndsWith("/2", GameFixture.Text(spirit.transform, "right/train/Item/num"));

            Singleton<CommonGetTreasureView>.Instance.CloseView();
            outlook.CloseView();
            Frames(1);
            // its info as on entering
            Receive("114_1 list:1 u32 10000 u32 10000 u32 0 u8 1 u32 30 u8 2");
        }

        /// <summary>
        /// Two openings of guide id 314. The first, as job 2 with an empty 118_1, shows job 2's
        /// relic locked with the make-from-stones panel. The second, as job 1 with relic 1, trains
        /// and breaks it. job is saved and restored because MeVo is shared.
        /// </summary>
        [Fact]
        public void TheRelicTabShowsTheServersRelicAndTrainsAndBreaksIt()
        {
            // a role of job 2 with no relic yet: the tab shows its job's relic, to be made from stones
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 2;
            // The job is set before the empty list and before opening so the tab picks that job's
            // relic to show.
            Receive("118_1 list:0");
            UIGuideConst.openByUIGuideID(314);
            Frames(2);
            OutLookView outlook = Singleton<OutLookView>.Instance;
            Assert.True(outlook.ckb_relic.value);
            GameObject relic = RelicView.Instance.gameObject;
            Assert.Equal("Locked: Sun Shard", GameFixture.Text(relic.transform, "Modelname"));
            Assert.True(relic.transform.Find("none").gameObject.activeSelf);
            Assert.True(relic.transform.Find("right/hav").gameObject.activeSelf);
            // Closed and one frame run, so the second opening builds from the new job and relic
            // data.
            outlook.CloseView();
            Frames(1);

            // the moon shard (relic 1) at grade 1, star 2 with 30 exp, as the server pushes it on entering
            com.game.vo.MeVo.instance.job = 1;
            Receive("118_1 list:1 u32 1 u8 1 u8 2 u32 30 u32 0 u32 5001 u8 1 u8 1");
            UIGuideConst.openByUIGuideID(314);
            Frames(2);
            Assert.True(outlook.ckb_relic.value);
            Assert.Equal("Grade 1 Moon Shard", GameFixture.Text(relic.transform, "Modelname"));
            Assert.Equal("30/120", GameFixture.Text(relic.transform, "right/train/slider/value"));
            Assert.Equal("star07", relic.transform.Find("right/train/stars/2").GetComponent<UISprite>().spriteName);
            // its train and break tabs are one group: each click turns the other off
            Player.Click(relic.transform.Find("function/chb_break").gameObject);
            Player.Click(relic.transform.Find("function/chb_train").gameObject);
            Assert.False(relic.transform.Find("function/chb_break").GetComponent<UIToggle>().value);
            Player.Click(relic.transform.Find("function/chb_break").gameObject);
            Assert.False(relic.transform.Find("function/chb_train").GetComponent<UIToggle>().value);

            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 1 u32 100002 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            socket.frames.Clear();
            Player.Click(relic.transform.Find("right/train/btn_Train").gameObject);
            // The relic request carries the relic id: 0,0,0,1 is 1 in four bytes, high byte first,
            // followed by a 0 byte.
            Assert.Equal(new byte[] { 118, 3, 0, 0, 0, 1, 0 }, socket.frames[0]);

            // a refused train leaves the star as it was
            Receive("118_3 u16 6 u32 1 u8 9 u32 0 u32 0 u8 0");
            // Status 6 with star 9 in the body: the relic still holds star 2.
            Assert.Equal(2, RelicMode.Instance.GetPrelicByID(1).star);

            Receive("118_3 u16 0 u32 1 u8 3 u32 10 u32 20 u8 2");
            Assert.Equal(3, RelicMode.Instance.GetPrelicByID(1).star);
            Assert.Equal("10/150", GameFixture.Text(relic.transform, "right/train/slider/value"));

            // a train to star 4 shows that star's exp
            Receive("118_3 u16 0 u32 1 u8 4 u32 25 u32 15 u8 0");
            Assert.Equal("25/180", GameFixture.Text(relic.transform, "right/train/slider/value"));

            // star 10 opens the break; the break to grade 2, the last, shows the relic full at star 0
            Receive("118_3 u16 0 u32 1 u8 10 u32 0 u32 20 u8 0");
            Assert.True(relic.transform.Find("right/break").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(relic.transform.Find("right/break/btn_Break").gameObject);
            Assert.Equal(new byte[] { 118, 4, 0, 0, 0, 1, 0 }, socket.frames[0]);
            // A break reply to grade 2, the last grade. The star drops to 0 and the Full panel
            // shows where a train bar would otherwise be.
            Receive("118_4 u16 0 u32 1 u8 2 u32 5002 u32 0 u32 100 u8 0");
            Assert.Equal(0, RelicMode.Instance.GetPrelicByID(1).star);
            Assert.True(relic.transform.Find("right/Full").gameObject.activeSelf);

            // The outlook and any treasure popup are closed before the job is put back.
            Singleton<CommonGetTreasureView>.Instance.CloseView();
            outlook.CloseView();
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        /// <summary>
        /// Stones go in the bag before guide id 363 opens the charger checkbox and sends a bare
        /// 124_1. The test covers auto train, stopping it, the grade-1 break bar, the grade-2
        /// attributes and the break bar at grade 2.
        /// </summary>
        [Fact]
        public void TheChargerTabShowsTheServersChargerAndAutoTrainsAndBreaksIt()
        {
            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 1 u32 100002 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            UIGuideConst.openByUIGuideID(363);
            Frames(2);
            OutLookView outlook = Singleton<OutLookView>.Instance;
            Assert.True(outlook.ckb_hole.value);
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 124 && f[1] == 1);

            // the war steed (charger 1) at grade 1, star 2 with 30 exp
            Receive("124_1 list:1 u32 1 u8 1 u8 2 u32 30 u32 0 u32 80001");
            GameObject charger = Singleton<ChargerView>.Instance.gameObject;
            Assert.Equal("War Steed", GameFixture.Text(charger.transform, "Modelname"));
            Assert.Equal("30/120", GameFixture.Text(charger.transform, "right/train/slider/value"));

            socket.frames.Clear();
            Player.Click(charger.transform.Find("right/train/btn_AutoTrain").gameObject);
            // The auto-train button sends the same frame as a single train: charger 1 as 0,0,0,1,
            // then a 0 byte.
            Assert.Equal(new byte[] { 124, 3, 0, 0, 0, 1, 0 }, socket.frames[0]);

            // a refused train leaves the star as it was
            Receive("124_3 u16 6 u32 1 u8 9 u32 0 u32 0 u8 0");
            Assert.Equal(2, Singleton<ChargerMode>.Instance.GetChargerById(1).star);

            Receive("124_3 u16 0 u32 1 u8 3 u32 10 u32 20 u8 2");
            Assert.Equal(3, Singleton<ChargerMode>.Instance.GetChargerById(1).star);
            Assert.Equal("10/150", GameFixture.Text(charger.transform, "right/train/slider/value"));

            // btn_StopTrain clears isAutoTrain; later 124_3 replies still update the bar.
            Player.Click(charger.transform.Find("right/train/btn_StopTrain").gameObject);
            Assert.False(Singleton<ChargerMode>.Instance.isAutoTrain);

            // a train to star 4 shows that star's exp
            Receive("124_3 u16 0 u32 1 u8 4 u32 25 u32 15 u8 0");
            Assert.Equal("25/180", GameFixture.Text(charger.transform, "right/train/slider/value"));

            // star 10 opens the break; a break that only adds bless shows it on grade 1's bar;
            // broken to grade 2 with the reply's bless, the steed trains again from star 0
            Receive("124_3 u16 0 u32 1 u8 10 u32 0 u32 20 u8 0");
            Assert.True(charger.transform.Find("right/break").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(charger.transform.Find("right/break/btn_AutoBreak").gameObject);
            Assert.Equal(new byte[] { 124, 4, 0, 0, 0, 1, 0 }, socket.frames[0]);
            // A break reply at grade 1 with bless 40 fills only the break bar, 40 against grade
            // 1's need of 100.
            Receive("124_4 u16 0 u32 1 u8 1 u32 80001 u32 40 u32 40 u8 0");
            Assert.Equal("40/100", GameFixture.Text(charger.transform, "right/break/slider/value"));
            // Broken to grade 2 with bless 30: the train bar restarts at 0/160. atts shows grade
            // 2's HP+110 and nextatts the +10 of the next step.
            Receive("124_4 u16 0 u32 1 u8 2 u32 80002 u32 30 u32 100 u8 0");
            Assert.Equal("0/160", GameFixture.Text(charger.transform, "right/train/slider/value"));
            Assert.Equal("HP+110\n", GameFixture.Text(charger.transform, "right/atts"));
            Assert.Equal("+10\n", GameFixture.Text(charger.transform, "right/nextatts"));

            // at star 10 of grade 2 the break bar holds the bless of the break to grade 2 and the gain shown is
            // grade 3's star 0; a break that only adds bless keeps star 10
            Receive("124_3 u16 0 u32 1 u8 10 u32 0 u32 20 u8 0");
            Assert.True(charger.transform.Find("right/break").gameObject.activeSelf);
            Assert.Equal("+10\n", GameFixture.Text(charger.transform, "right/nextatts"));
            // 30/200 is the bless of 30 from the grade-2 break reply against grade 2's break need
            // of 200.
            Assert.Equal("30/200", GameFixture.Text(charger.transform, "right/break/slider/value"));
            // Bless 50 at the same grade 2 keeps star 10, and the break panel stays open.
            Receive("124_4 u16 0 u32 1 u8 2 u32 80002 u32 50 u32 50 u8 0");
            Assert.Equal(10, Singleton<ChargerMode>.Instance.GetChargerById(1).star);
            Assert.True(charger.transform.Find("right/break").gameObject.activeSelf);

            outlook.CloseView();
            Frames(1);
        }

        /// <summary>
        /// isShowCharger is the badge flag: true with a stone in the bag and the charger at star 2.
        /// An empty 124_1 must still raise UPDATE_CHARGER_INFO exactly once, empty
        /// AllChargerInfo.list and clear the flag.
        /// </summary>
        [Fact]
        public void AChargerInfoReplyWithNoChargersStillRaisesTheInfoUpdateAndClearsTheChargerBadge()
        {
            // the war steed at star 2 with a stone in the bag for its train: the badge shows
            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 1 u32 100002 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            Receive("124_1 list:1 u32 1 u8 1 u8 2 u32 30 u32 0 u32 80001");
            ChargerMode mode = Singleton<ChargerMode>.Instance;
            Assert.True(mode.isShowCharger);

            // a role owning no chargers yet
            int updates = 0;
            // Only UPDATE_CHARGER_INFO is counted, so other codes raised by the same reply do not
            // change the expected count of 1.
            DataUpateHandler count = (sender, code) => { if (code == mode.UPDATE_CHARGER_INFO) updates++; };
            mode.dataUpdated += count;
            // The finally removes the handler even if Receive throws, so the shared mode stops
            // calling a counter from a finished test.
            try
            {
                Receive("124_1 list:0");
            }
            finally
            {
                mode.dataUpdated -= count;
            }
            Assert.Equal(1, updates);
            Assert.Empty(mode.AllChargerInfo.list);
            Assert.False(mode.isShowCharger);
        }

        /// <summary>
        /// 117_4 gives level 1 and exp 30, and 117_1 gives 100 activity points. Guide id 305 opens
        /// the activity checkbox with the bar at 30/100 and the cost label at points over the cost
        /// of 80.
        /// </summary>
        [Fact]
        public void TheGamiTabShowsTheServersGamiAndTrainsItWithActivityPoints()
        {
            // level 1 with 30 exp, 100 activity points (a train takes 80), as the server pushes them on entering
            Receive("117_4 u16 1 u32 30 list:1 u32 90001");
            Receive("117_1 u32 100");
            UIGuideConst.openByUIGuideID(305);
            Frames(2);
            OutLookView outlook = Singleton<OutLookView>.Instance;
            Assert.True(outlook.ckb_activity.value);
            GameObject gami = Singleton<GamiView>.Instance.gameObject;
            Assert.Equal("Gami", GameFixture.Text(gami.transform, "GamiName"));
            Assert.Equal("30/100", GameFixture.Text(gami.transform, "slider/value"));
            Assert.Equal("100 / 80", GameFixture.Text(gami.transform, "CostLabel"));

            socket.frames.Clear();
            Player.Click(gami.transform.Find("btn_Train").gameObject);
            // The gami train request is 117, 5 and two 0 bytes.
            Assert.Equal(new byte[] { 117, 5, 0, 0 }, socket.frames[0]);

            // a refused train leaves the exp as it was
            Receive("117_5 u16 6 bool false bool false u32 0 u8 0 u32 0 u16 9 u32 0 list:0 u32 0");
            // Status 6 with level 9 in the body leaves GamiExp at 30.
            Assert.Equal(30u, Singleton<GamiMode>.Instance.GamiExp);

            // Accepted: points go to 40, shown as 40 / 80, and exp to 50 at level 1, shown as
            // 50/100.
            Receive("117_5 u16 0 bool false bool false u32 20 u8 1 u32 40 u16 1 u32 50 list:1 u32 90001 u32 0");
            Assert.Equal(50u, Singleton<GamiMode>.Instance.GamiExp);
            Assert.Equal("50/100", GameFixture.Text(gami.transform, "slider/value"));
            Assert.Equal("40 / 80", GameFixture.Text(gami.transform, "CostLabel"));

            // trains to level 3 and on to level 4 show each level's exp
            Receive("117_5 u16 0 bool false bool false u32 20 u8 1 u32 30 u16 3 u32 20 list:1 u32 90001 u32 0");
            Assert.Equal("20/200", GameFixture.Text(gami.transform, "slider/value"));
            Receive("117_5 u16 0 bool false bool false u32 200 u8 1 u32 20 u16 4 u32 20 list:1 u32 90001 u32 0");
            Assert.Equal("20/250", GameFixture.Text(gami.transform, "slider/value"));

            outlook.CloseView();
            Frames(1);
            // its level as on entering
            Receive("117_4 u16 1 u32 30 list:1 u32 90001");
        }

        [Fact]
        public void TheGamiTabListsTheServersDailyAndGrowthTasksAndClaimsADoneOneAndFromLevel100TheTaskBarShowsIt()
        {
            // from level 100 the main screen's task bar shows the first daily activity not yet claimed
            GameFixture.EnterMap(10000);
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 100;
            // the daily activities (53_1) and the gami growth tasks (117_2) as the server pushes them on entering
            Receive("117_4 u16 1 u32 30 list:1 u32 90001");
            Receive("53_1 u16 30 list:2 u32 20 u16 1 i32 10 u8 1 u32 121 u16 0 i32 0 u8 0 list:0");
            Receive("117_2 list:2 u32 1 u16 1 i32 10 u8 1 u32 2 u16 0 i32 0 u8 0");
            // the bar is laid out 0.3 s after the change
            Frames(12);
            Transform bar = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform.Find("left/panel/task/ScrollView/Grid");
            // Row 101 of the task bar shows Adventure, the name of activity 20, which 53_1 lists
            // with 1 done and not claimed.
            Assert.Equal("Adventure", GameFixture.Text(bar, "101/tips/tips"));
            // The level goes back before GamiView opens, so only the task bar saw level 100.
            com.game.vo.MeVo.instance.Level = level;
            Singleton<com.game.module.main.MainView>.Instance.CloseView();
            UIGuideConst.openByUIGuideID(305);
            Frames(5);
            Transform grid = Singleton<GamiView>.Instance.gameObject.transform.Find("ScrollView/Grid");
            Assert.Equal("Adventure", GameFixture.Text(grid, "20/name"));
            // Activity 20 shows 1/3 with its Get button shown; activity 121 shows 0/3.
            Assert.Equal("1/3", GameFixture.Text(grid, "20/time"));
            Assert.True(grid.Find("20/btn_Get").gameObject.activeSelf);
            Assert.Equal("0/3", GameFixture.Text(grid, "121/time"));

            socket.frames.Clear();
            Player.Click(grid.Find("20/btn_Get").gameObject);
            // The claim frame is 117, 7, then 1, then activity 20 as 0,0,0,20.
            Assert.Equal(new byte[] { 117, 7, 1, 0, 0, 0, 20 }, socket.frames[0]);

            // The Develop tab swaps the grid to the growth tasks from 117_2, shown in rows 305 and
            // 4.
            Player.Click(Singleton<GamiView>.Instance.gameObject.transform.Find("function/ckb_Develop").gameObject);
            Assert.Equal("Train the gami", GameFixture.Text(grid, "305/name"));
            Assert.Equal("1/3", GameFixture.Text(grid, "305/time"));
            Assert.Equal("0/3", GameFixture.Text(grid, "4/time"));

            Singleton<OutLookView>.Instance.CloseView();
            Frames(1);
        }

        /// <summary>
        /// Companions makes Foxy (id 501, kind 1001) known to TrumpMode before guide id 4 opens the
        /// companion screen. Set then sends her id, and only the accepted 38_9 makes her the
        /// fighting companion.
        /// </summary>
        [Fact]
        public void TheCompanionScreenListsTheServersCompanionsAndSendsTheShownOneToFight()
        {
            Receive(Companions);
            // GetTrumpByTrumpId looks up by kind 1001 and returns the id 501.
            Assert.Equal(501u, (uint)Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(1001).Id);

            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            GameObject view = Singleton<TrumpView>.Instance.gameObject;
            // The all tab lists unowned kinds too: 1001 shows level 12 and 1002 shows its soul
            // stone count.
            Player.Click(view.transform.Find("trumplist/panel/tab/btn_all").gameObject);
            Assert.Equal("12 lvl", GameFixture.Text(view.transform, "trumplist/panel/right/container/grid/1001/level/label"));
            // the owl is not owned: its soul stones towards summoning it
            Assert.Equal("0/30", GameFixture.Text(view.transform, "trumplist/panel/right/container/grid/1002/stone/num"));
            Assert.Equal("[1aba00]Foxy+2[-]", GameFixture.Text(view.transform, "trumplist/panel/left_1/top/name"));

            socket.frames.Clear();
            Player.Click(view.transform.Find("trumplist/panel/left_1/btn_Set").gameObject);
            // Set sends 38, 9, then 0,0,1,245, which is 501 (1*256 + 245), then 1.
            Assert.Equal(new byte[] { 38, 9, 0, 0, 1, 245, 1 }, socket.frames[0]);

            // a refusal changes nothing
            Receive("38_9 u16 1 list:0");
            // A refusal (status 1, empty list) leaves NowMainTrumpID at something other than 501.
            Assert.NotEqual(501u, Singleton<TrumpMode>.Instance.NowMainTrumpID);

            Receive(FoxyFights);
            Assert.Equal(501u, Singleton<TrumpMode>.Instance.NowMainTrumpID);
            // Once Foxy fights, the set button's label turns to Rest.
            Assert.Equal("Rest", GameFixture.Text(view.transform, "trumplist/panel/left_1/btn_Set/label"));

            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        /// <summary>The mount list with the white horse (kind 1) at a level and star, ridden with look 1.</summary>
        private static string HorseAt(int level, int star)
        {
            // Splices the level into the u16 and the star into the u8 after exp 20. Every other
            // field equals the frame the mount test sends first, so HorseAt(5, 2) rebuilds that
            // starting state.
            return "66_1 list:1 u32 801 u32 1 u8 1 u8 1 u16 " + level + " u32 20 u8 " + star + " u64 900"
                + " u32 100 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 120 u32 0 u32 0 u32 0 u64 100 u32 0 u64 900"
                + " list:4 u32 4 u32 150 u32 5 u32 120 u32 8 u32 20 u32 9 u32 15 list:0 u8 0";
        }

        /// <summary>
        /// Mounts need the role on map 10000 and level 10; the level is saved and restored at the
        /// end. The test lists mounts, feeds the shown one, rides and dismounts, and rides grades 2
        /// and 3 from stars 5 and 12.
        /// </summary>
        [Fact]
        public void TheMountTabListsTheServersMountsFeedsTheShownOneAndRidesTheGradesItsStarsOpen()
        {
            // the mount is ridden by the role's figure on a map
            GameFixture.EnterMap(10000);
            // mounts open at level 10 (guide limit row 125)
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 10;
            Receive(Companions);
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            GameObject view = Singleton<TrumpView>.Instance.gameObject;
            // The preview menu sends a 66_1 with one body byte, hence length 3.
            Player.Click(view.transform.Find("function/menu_preview").gameObject);
            Assert.Contains(socket.frames, f => f.Length == 3 && f[0] == 66 && f[1] == 1);

            // the white horse (kind 1) at level 5, star 2, ridden with look 1
            Receive("66_1 list:1 u32 801 u32 1 u8 1 u8 1 u16 5 u32 20 u8 2 u64 900"
                + " u32 100 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 0 u32 120 u32 0 u32 0 u32 0 u64 100 u32 0 u64 900"
                + " list:4 u32 4 u32 150 u32 5 u32 120 u32 8 u32 20 u32 9 u32 15 list:0 u8 0");
            GameObject single = view.transform.Find("MountView/single").gameObject;
            Assert.True(single.activeSelf);
            Assert.Equal("White Horse", GameFixture.Text(single.transform, "left/grid/0/name"));
            Assert.Equal("Black Wolf", GameFixture.Text(single.transform, "left/grid/1/name"));
            Assert.Equal("Power: 26", GameFixture.Text(single.transform, "left/grid/0/fightPoint"));

            // the horse shown
            Player.Click(single.transform.Find("left/grid/0").gameObject);
            // the feed window (the shown mount's feed button opens it) has colour tabs in one group: a tab chosen turns the one before off and lays out the slots
            Singleton<Assets.Scripts.com.game.module.Mount.MountFeedView>.Instance.OpenView(1);
            Frames(2);
            Transform feed = Singleton<Assets.Scripts.com.game.module.Mount.MountFeedView>.Instance.gameObject.transform;
            // it opens on its first tab (every colour), its slots laid out
            Assert.True(feed.Find("tab/0").GetComponent<UIToggle>().value);
            Assert.True(feed.Find("main/ScrollView/Grid/0000").gameObject.activeSelf);
            Player.Click(feed.Find("tab/2").gameObject);
            Player.Click(feed.Find("tab/0").gameObject);
            Assert.False(feed.Find("tab/2").GetComponent<UIToggle>().value);
            Assert.True(feed.Find("main/ScrollView/Grid/0000").gameObject.activeSelf);
            Singleton<Assets.Scripts.com.game.module.Mount.MountFeedView>.Instance.CloseView();

            // a refused ride keeps the mount as it was
            MountMode.Instance.OrgMountID = 0;
            Receive("66_3 u16 3 u32 1 u8 1 u32 0");
            Assert.Equal(0u, MountMode.Instance.OrgMountID);

            Receive("66_3 u16 0 u32 1 u8 1 u32 0");
            Assert.Equal(1u, MountMode.Instance.OrgMountID);
            Assert.Equal(1, MountMode.Instance.OrgMountGrade);
            // the hero sits on it: the ride button turns into the dismount button, and walking asks no ride again
            Assert.Equal(1u, com.game.vo.MeVo.instance.MountId);
            // Five frames let the preview swap the ride button for btn_off.
            Frames(5);
            Assert.True(single.transform.Find("preview_view/btn_off").gameObject.activeSelf);
            socket.frames.Clear();
            // The recorder is cleared just before, so only these 70 frames (about 2.3 s) count.
            // None of them may hold a 66_3 ride request.
            Frames(70);
            MountMode.Instance.MountReset();
            Assert.DoesNotContain(socket.frames, f => f[0] == 66 && f[1] == 3);
            // getting off (look 0) takes him off
            Receive("66_3 u16 0 u32 1 u8 0 u32 1");
            Assert.Equal(0u, com.game.vo.MeVo.instance.MountId);

            // the feed window opened a second time lays out its new slots, on opening and on a tab;
            // it lists the bag's three mount feeds, and each one chosen and fed goes out in 66_4
            Receive("5_1 u8 1 list:3 u32 31 u32 100067 u16 2 u8 31 u8 0 u32 0 u16 0 u32 0 u32 0 list:0"
                + " u32 32 u32 100068 u16 2 u8 32 u8 0 u32 0 u16 0 u32 0 u32 0 list:0 u32 33 u32 100069 u16 2 u8 33 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            Singleton<Assets.Scripts.com.game.module.Mount.MountFeedView>.Instance.OpenView(1);
            Frames(2);
            feed = Singleton<Assets.Scripts.com.game.module.Mount.MountFeedView>.Instance.gameObject.transform;
            Assert.True(feed.Find("tab/0").GetComponent<UIToggle>().value);
            Assert.True(feed.Find("main/ScrollView/Grid/0000").gameObject.activeSelf);
            var fed = new System.Collections.Generic.List<uint>();
            // Each pass selects slot i, feeds, then clicks the slot again to deselect it, so the
            // next feed carries one item only.
            for (int i = 0; i < 3; i++)
            {
                ItemContainer slot = feed.Find("main/ScrollView/Grid/000" + i).GetComponent<ItemContainer>();
                Player.Click(slot.gameObject);
                socket.frames.Clear();
                Player.Click(feed.Find("main/bottom/btn_feed").gameObject);
                // Mount 1 as 0,0,0,1, then 0,1, then the item id. 100067 is 1*65536 + 134*256 +
                // 227, so 100067 to 100069 share 0,1,134, and (byte)GoodsId gives the last byte,
                // 227 to 229. Then 0,0,0,2, matching the two held.
                Assert.Equal(new byte[] { 66, 4, 0, 0, 0, 1, 0, 1, 0, 1, 134, (byte)slot.GoodsId, 0, 0, 0, 2 }, socket.frames[0]);
                fed.Add(slot.GoodsId);
                Player.Click(slot.gameObject);
            }
            // Sorted because the grid's slot order of the three items is not fixed; only that each
            // was fed once is checked.
            fed.Sort();
            Assert.Equal(new uint[] { 100067, 100068, 100069 }, fed);
            Player.Click(feed.Find("tab/2").gameObject);
            // Tab 2 lays out slots through 0027 as well.
            Assert.True(feed.Find("main/ScrollView/Grid/0027").gameObject.activeSelf);
            Singleton<Assets.Scripts.com.game.module.Mount.MountFeedView>.Instance.CloseView();

            // the horse grown to level 21 and star 8 shows that level's exp
            Receive(HorseAt(21, 8));
            // Clicking another row and then back refreshes the shown horse from the new data.
            Player.Click(single.transform.Find("left/grid/1").gameObject);
            Player.Click(single.transform.Find("left/grid/0").gameObject);
            Assert.Equal("Lv.21", GameFixture.Text(single.transform, "lvl"));
            // Level 21's exp shows 20 against its need of 1050.
            Assert.Equal("20/1050", GameFixture.Text(single.transform, "exp/label"));
            // from star 5 the preview's second look rides (grade 2), from star 12 its third (grade 3)
            foreach (int star in new[] { 5, 12 })
            {
                Receive(HorseAt(21, star));
                Player.Click(single.transform.Find("left/grid/1").gameObject);
                Player.Click(single.transform.Find("left/grid/0").gameObject);
                byte grade = (byte)(star == 5 ? 2 : 3);
                // Next is clicked grade - 1 times: once for star 5 (grade 2) and twice for star 12
                // (grade 3).
                for (int i = 1; i < grade; i++)
                {
                    Player.Click(single.transform.Find("preview_view/btn_Next").gameObject);
                }
                Frames(5);
                socket.frames.Clear();
                Player.Click(single.transform.Find("preview_view/btn_on").gameObject);
                // The ride request is mount 1 as 0,0,0,1, then the chosen grade.
                Assert.Equal(new byte[] { 66, 3, 0, 0, 0, 1, grade }, socket.frames[0]);
            }

            Singleton<TrumpView>.Instance.CloseView();
            // the horse and the bag as at the start
            Receive(HorseAt(5, 2));
            Receive("5_1 u8 1 list:3 u32 31 u32 100067 u16 0 u8 31 u8 0 u32 0 u16 0 u32 0 u32 0 list:0"
                + " u32 32 u32 100068 u16 0 u8 32 u8 0 u32 0 u16 0 u32 0 u32 0 list:0 u32 33 u32 100069 u16 0 u8 33 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            com.game.vo.MeVo.instance.Level = level;
            Frames(1);
        }

        /// <summary>
        /// Guide id 65 opens the wing checkbox and sends a bare 51_2. Trains cost two feathers and
        /// 500 gold, so gold is set to 50000 and put back at the end.
        /// </summary>
        [Fact]
        public void TheWingTabShowsTheServersWingAndTrainsItWithFeathers()
        {
            UIGuideConst.openByUIGuideID(65);
            Frames(2);
            OutLookView outlook = Singleton<OutLookView>.Instance;
            Assert.True(outlook.ckb_wing.value);
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 51 && f[1] == 2);

            // grow level 1, the dawn wings (60001) grown, attack 40 and defences 20 of 100/60/60
            Receive("51_2 u16 1 list:1 u32 60001 u32 0 list:3 u32 40 u32 20 u32 20 list:0 list:0 list:0 list:0 list:0");
            GameObject wing = Singleton<WingView>.Instance.gameObject;
            Assert.Equal("[0ea4cf]Dawn Wings[-]", GameFixture.Text(wing.transform, "list/ScrollView/Grid/60001/name"));
            Assert.Equal("[ee0001]Unlocks at level 30[-]", GameFixture.Text(wing.transform, "list/ScrollView/Grid/60002/name"));
            Assert.Equal("40/100", GameFixture.Text(wing.transform, "advanced/train/0/slider/hh"));
            Assert.Equal("20/60", GameFixture.Text(wing.transform, "advanced/train/1/slider/hh"));

            // ten feathers in the bag and gold (a train takes 2 and 500 gold)
            uint gold = com.game.vo.MeVo.instance.gold;
            com.game.vo.MeVo.instance.gold = 50000;
            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 2 u32 100021 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            // Ten feathers held against two needed per train.
            Assert.Equal("[5e4641]10/2[-]", GameFixture.Text(wing.transform, "advanced/train/consume/needitem/itemName"));
            socket.frames.Clear();
            Player.Click(wing.transform.Find("advanced/train/btn_train").gameObject);
            // 51, 3, then 0 and 1; the auto-buy test sends 1 and 10 in those places.
            Assert.Equal(new byte[] { 51, 3, 0, 1 }, socket.frames[0]);

            // a refused train keeps no change
            Receive("51_3 u16 6 list:0");
            // Status 6 leaves list_TrainValue empty.
            Assert.Empty(Singleton<WingMode>.Instance.list_TrainValue);

            // The accepted reply lists three values; the 51_2 that follows carries the new 45, 23
            // and 18.
            Receive("51_3 u16 0 list:3 u32 0 u32 5 u32 0 u32 3 u32 1 u32 2");
            Assert.Equal(3, Singleton<WingMode>.Instance.list_TrainValue.Count);
            Receive("51_2 u16 1 list:1 u32 60001 u32 0 list:3 u32 45 u32 23 u32 18 list:0 list:0 list:0 list:0 list:0");
            Assert.Equal("45/100", GameFixture.Text(wing.transform, "advanced/train/0/slider/hh"));
            Assert.Equal("18/60", GameFixture.Text(wing.transform, "advanced/train/2/slider/hh"));

            // an auto run trains ten at a time, which takes twenty feathers: with ten and auto-buy
            // unticked it trains once; a click stops the run
            socket.frames.Clear();
            // With ten feathers and auto-buy unticked, the auto run sends the same frame as one
            // train; the btn_train click after it stops the run.
            Player.Click(wing.transform.Find("advanced/train/btn_Autotrain").gameObject);
            Assert.Equal(new byte[] { 51, 3, 0, 1 }, socket.frames[0]);
            Player.Click(wing.transform.Find("advanced/train/btn_train").gameObject);

            // the awaken tab opens the awaken panel in the advanced one's place
            Player.Click(wing.transform.Find("tab/juexing").gameObject);
            Assert.True(wing.transform.Find("awaken").gameObject.activeSelf);
            Assert.False(wing.transform.Find("advanced").gameObject.activeSelf);
            // Back to the advanced tab so the wing view opens there next time.
            Player.Click(wing.transform.Find("tab/jinjie").gameObject);

            com.game.vo.MeVo.instance.gold = gold;
            outlook.CloseView();
            Frames(1);
        }

        /// <summary>
        /// vip is set to 3 on the map's main screen and restored at the end. The head opens the
        /// role menu, whose wing button must open the outlook on the wing tab showing that level on
        /// the badge.
        /// </summary>
        [Fact]
        public void TheHeadMenusWingButtonOpensTheWingTabWithTheRolesVipBadge()
        {
            GameFixture.EnterMap(10000);
            uint vip = com.game.vo.MeVo.instance.vip;
            com.game.vo.MeVo.instance.vip = 3;
            Transform head = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform.Find("topleft");
            Player.Click(head.Find("head").gameObject);
            Player.Click(head.Find("juese/btn_wing").gameObject);
            Frames(2);
            Assert.True(Singleton<OutLookView>.Instance.ckb_wing.value);
            Transform badge = Singleton<WingView>.Instance.gameObject.transform.Find("left/btn_vip");
            Assert.True(badge.gameObject.activeSelf);
            Assert.Equal("3", GameFixture.Text(badge, "Label"));
            Assert.Equal("VIP_background1", badge.Find("background").GetComponent<UISprite>().spriteName);

            com.game.vo.MeVo.instance.vip = vip;
            Singleton<OutLookView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void TheWingsAutoTrainBuysTheMissingFeathersAtTheMallsPrice()
        {
            // the bag's frames (5_1) come to a role on a map
            GameFixture.EnterMap(10000);
            UIGuideConst.openByUIGuideID(65);
            Frames(2);
            Receive("51_2 u16 1 list:1 u32 60001 u32 0 list:3 u32 40 u32 20 u32 20 list:0 list:0 list:0 list:0 list:0");
            // ten feathers, ten trains take twenty; the mall's page 1 (pushed on entering) sells one for 10 diamonds
            Receive("5_1 u8 1 list:1 u32 2 u32 100021 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            Receive("15_2 u8 1 list:1 u8 1 str \"Items\" list:1 u32 21 str \"Feather\" str \"Wing feathers\" list:1 u32 100021 u32 1 u8 0"
                + " u8 1 u32 10 u32 12 u32 0 u32 0 u8 0 u32 0 u8 0 u8 1 u16 1 u8 0 u32 0 u32 0 u32 0");
            uint gold = com.game.vo.MeVo.instance.gold;
            com.game.vo.MeVo.instance.gold = 50000;
            Transform train = Singleton<WingView>.Instance.gameObject.transform.Find("advanced/train");
            // Ticks auto-buy before the auto run.
            Player.Click(train.Find("ckb_danxuan_gou").gameObject);
            socket.frames.Clear();
            Player.Click(train.Find("btn_Autotrain").gameObject);
            // With auto-buy on and feathers short, the click sends nothing yet and shows a confirm
            // whose tip carries the price of 10.
            Assert.Empty(socket.frames);
            Assert.Contains("10", GameFixture.Text(Player.Find("UIRoot/ConfirmView(Clone)").transform, "tanchuang1/tip"));

            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            // Confirming sends 51, 3, then 1 and 10.
            Assert.Equal(new byte[] { 51, 3, 1, 10 }, socket.frames[0]);

            // a click while the run goes on stops it and sends nothing
            socket.frames.Clear();
            Player.Click(train.Find("btn_train").gameObject);
            Assert.Empty(socket.frames);

            // Removes what the 15_2 page left in MallMode.limit under key 1, so later tests start
            // without it.
            com.game.module.Mall.MallMode.Instance.limit.Remove(1);
            com.game.vo.MeVo.instance.gold = gold;
            Singleton<OutLookView>.Instance.CloseView();
            Frames(1);
        }

        /// <summary>
        /// Job 1 with Blaze at grade 1, star 2 and ten stones in the bag before guide id 234 opens
        /// FightAwakeView. The bar needs follow 120, 150 and 180, then 160 at grade 2 and 540 at
        /// grade 3, star 4.
        /// </summary>
        [Fact]
        public void TheFightAwakeIconShowsTheServersFightSpiritWithItsSkillsAndTrainsIt()
        {
            // Blaze (spirit 1) at grade 1, star 2 with 30 exp, working, as the server pushes it on entering
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 1;
            Receive("108_1 list:1 u32 1 u8 1 u32 0 u8 2 u32 30 u8 1 list:0 list:0");
            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 1 u32 100002 u16 10 u8 1 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            UIGuideConst.openByUIGuideID(234);
            Frames(2);
            FightAwakeView view = Singleton<FightAwakeView>.Instance;
            Assert.True(view.IsOpened);
            Transform fight = view.gameObject.transform.Find("fightAwake");
            Assert.Equal("Blaze", GameFixture.Text(fight, "left/grid/1/name"));
            Assert.Equal("30/120", GameFixture.Text(fight, "right/train/slider/value"));
            // the grade 10 skills, the second not yet open
            Assert.Equal("1102", fight.Find("Grid/skillIcon1/talent").GetComponent<UISprite>().spriteName);
            Assert.Equal("Locked", GameFixture.Text(fight, "Grid/skillIcon1/Open"));

            socket.frames.Clear();
            Player.Click(fight.Find("right/train/btn_Train").gameObject);
            // 108, 5, spirit 1 as 0,0,0,1, then four 0 bytes and 1. The auto break's frame ends in
            // 10 at that place.
            Assert.Equal(new byte[] { 108, 5, 0, 0, 0, 1, 0, 0, 0, 0, 1 }, socket.frames[0]);

            // a reply for a spirit the player has not got changes nothing
            Receive("108_5 u16 0 u32 9 u8 9 u32 0 u32 0 u8 0");
            // A reply for spirit 9 leaves spirit 1 at star 2 even with status 0.
            Assert.Equal(2, Singleton<FightAwakeMode>.Instance.GetPFight(1).star);

            Receive("108_5 u16 0 u32 1 u8 3 u32 10 u32 20 u8 2");
            // After the star-3 reply, star index 3 uses the star07 sprite.
            Assert.Equal("star07", fight.Find("right/train/stars/3").GetComponent<UISprite>().spriteName);
            Assert.Equal("10/150", GameFixture.Text(fight, "right/train/slider/value"));

            // a train to star 4 shows that star's exp
            Receive("108_5 u16 0 u32 1 u8 4 u32 25 u32 20 u8 1");
            Assert.Equal("25/180", GameFixture.Text(fight, "right/train/slider/value"));

            // star 10 opens the break; a break to grade 2 starts the stars again at 0
            Receive("108_5 u16 0 u32 1 u8 10 u32 0 u32 20 u8 1");
            Assert.True(fight.Find("right/break").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(fight.Find("right/break/btn_Break").gameObject);
            // The break frame has the same shape as the train frame, with command 6.
            Assert.Equal(new byte[] { 108, 6, 0, 0, 0, 1, 0, 0, 0, 0, 1 }, socket.frames[0]);
            Receive("108_6 u16 0 u32 1 u8 2 u32 0 u32 100 u8 1");
            Assert.Equal(0, Singleton<FightAwakeMode>.Instance.GetPFight(1).star);
            Assert.Equal("0/160", GameFixture.Text(fight, "right/train/slider/value"));
            // and the server's new info at grade 2, star 0
            Receive("108_1 list:1 u32 1 u8 2 u32 0 u8 0 u32 0 u8 1 list:0 list:0");
            // The new 108_1 at grade 2 names the model 2-tier Blaze.
            Assert.Equal("2-tier Blaze", GameFixture.Text(fight, "Modelname"));
            Assert.Equal("0/160", GameFixture.Text(fight, "right/train/slider/value"));
            // a spirit at grade 3, star 4
            Receive("108_1 list:1 u32 1 u8 3 u32 0 u8 4 u32 60 u8 1 list:0 list:0");
            Assert.Equal("60/540", GameFixture.Text(fight, "right/train/slider/value"));

            // at grade 1, star 10 with 40 bless the auto break goes on after a break that gains no bless
            Receive("108_1 list:1 u32 1 u8 1 u32 40 u8 10 u32 0 u8 1 list:0 list:0");
            socket.frames.Clear();
            Player.Click(fight.Find("right/break/btn_AutoBreak").gameObject);
            Frames(1);
            // Bless 40 at star 10 comes from the 108_1 just before. The auto break's first frame
            // goes out after one frame and ends in 10.
            Assert.Equal(new byte[] { 108, 6, 0, 0, 0, 1, 0, 0, 0, 0, 10 }, socket.frames[0]);
            Receive("108_6 u16 0 u32 1 u8 1 u32 45 u32 0 u8 10");
            Assert.Equal(45u, Singleton<FightAwakeMode>.Instance.GetPFight(1).bless);
            socket.frames.Clear();
            Frames(10);
            // Ten frames after a reply, a new 108_6 is sent, so the run goes on; btn_StopBreak
            // then ends it.
            Assert.Contains(socket.frames, f => f.Length > 1 && f[0] == 108 && f[1] == 6);
            Player.Click(fight.Find("right/break/btn_StopBreak").gameObject);

            // Blaze goes back to grade 1, star 2 before the view closes.
            Receive("108_1 list:1 u32 1 u8 1 u32 0 u8 2 u32 30 u8 1 list:0 list:0");
            view.CloseView();
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        /// <summary>
        /// Essence comes from 119_1 (80). Blaze's 108_1 holds one imprint, 700001 at level 1 in
        /// slot 1, needing 50 to level up, so the label is green 80/50.
        /// </summary>
        [Fact]
        public void TheImprintTabShowsTheFightSpiritsImprintAndLevelsItUpWithEssence()
        {
            // Blaze wears the Ember imprint (HP +20, 50 essence to level 2) in slot 1; 80 essence
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 1;
            Receive("108_1 list:1 u32 1 u8 1 u32 0 u8 2 u32 30 u8 1 list:0 list:1 u8 1 u32 700001 u16 1");
            Receive("119_1 u32 80");
            UIGuideConst.openByUIGuideID(234);
            Frames(2);
            FightAwakeView view = Singleton<FightAwakeView>.Instance;
            Player.Click(view.gameObject.transform.Find("function/chb_impress").gameObject);
            Frames(2);
            Assert.True(Singleton<ImpressView>.Instance.IsOpened);
            Transform imprint = view.gameObject.transform.Find("MainImpressView/ImpressView");
            Assert.Equal("Blaze", GameFixture.Text(imprint, "left/grid/1/name"));
            Assert.Equal("Lv1", GameFixture.Text(imprint, "ItemAll/1/lvl"));
            Assert.Equal("700001", imprint.Find("ItemAll/1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("HP +20", GameFixture.Text(imprint, "showRight/bottom/Curproperty"));
            Assert.Equal("[1aba00]80/50[-]", GameFixture.Text(imprint, "showRight/bottom/needExpLabel"));

            socket.frames.Clear();
            Player.Click(imprint.Find("btn_Up").gameObject);
            // 119, 4, spirit 1 as 0,0,0,1, then slot 1.
            Assert.Equal(new byte[] { 119, 4, 0, 0, 0, 1, 1 }, socket.frames[0]);

            // a refused level-up keeps the level
            Receive("119_4 u16 1 u32 1 u8 1 u16 2");
            // Status 1 keeps Lv1.
            Assert.Equal("Lv1", GameFixture.Text(imprint, "ItemAll/1/lvl"));

            // Essence drops to 30 first. After the accepted level-up, 30 against the next need of
            // 100 turns the label red.
            Receive("119_1 u32 30");
            Receive("119_4 u16 0 u32 1 u8 1 u16 2");
            Assert.Equal("Lv2", GameFixture.Text(imprint, "ItemAll/1/lvl"));
            Assert.Equal("HP +40", GameFixture.Text(imprint, "showRight/bottom/Curproperty"));
            Assert.Equal("[ee0001]30/100[-]", GameFixture.Text(imprint, "showRight/bottom/needExpLabel"));

            // Back to the train tab before closing, so the view reopens there.
            Player.Click(view.gameObject.transform.Find("function/chb_train").gameObject);
            Singleton<ImpressView>.Instance.CloseView();
            view.CloseView();
            Receive("119_1 u32 0");
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        /// <summary>
        /// The bag holds a second 700001 while Blaze wears one. Clicking that copy must send
        /// nothing and leave the bag open, and resolve-all with nothing chosen must also send
        /// nothing.
        /// </summary>
        [Fact]
        public void TheImprintBagSendsNothingForAnImprintTheSpiritWearsAndResolvingNeedsAChoice()
        {
            // Blaze wears the Ember imprint; the imprint bag holds another Ember imprint
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 1;
            Receive("108_1 list:1 u32 1 u8 1 u32 0 u8 2 u32 30 u8 1 list:0 list:1 u8 1 u32 700001 u16 1");
            Receive("5_1 u8 13 list:1 u32 605 u32 700001 u16 1 u8 0 u8 0 u32 0 u16 1 u32 0 u32 0 list:0");
            UIGuideConst.openByUIGuideID(234);
            Frames(2);
            FightAwakeView view = Singleton<FightAwakeView>.Instance;
            Player.Click(view.gameObject.transform.Find("function/chb_impress").gameObject);
            Frames(2);
            Transform main = view.gameObject.transform.Find("MainImpressView");
            Player.Click(main.Find("ImpressView/btn_Replace").gameObject);
            ImpressBagView bag = Singleton<ImpressBagView>.Instance;
            Assert.True(bag.IsOpened);
            Assert.Equal("Ember Imprint", GameFixture.Text(bag.transform, "bagScrollView/Grid/bagItem/name"));

            socket.frames.Clear();
            Player.Click(bag.transform.Find("bagScrollView/Grid/bagItem").gameObject);
            Assert.Empty(socket.frames);
            Assert.True(bag.IsOpened);
            bag.CloseView();

            Player.Click(main.Find("function/chb_resolve").gameObject);
            Frames(1);
            Assert.True(Singleton<ImpressResolveView>.Instance.IsOpened);
            Player.Click(main.Find("ImpressResolveView/btn_AllResolve").gameObject);
            Assert.Empty(socket.frames);

            Player.Click(main.Find("function/chb_impress").gameObject);
            Player.Click(view.gameObject.transform.Find("function/chb_train").gameObject);
            Singleton<ImpressView>.Instance.CloseView();
            view.CloseView();
            // The bag's copy of the imprint goes back to 0 before the job is restored.
            Receive("5_1 u8 13 list:1 u32 605 u32 700001 u16 0 u8 0 u8 0 u32 0 u16 1 u32 0 u32 0 list:0");
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        [Fact]
        public void TheWingsClosetListsTheServersLooksAndWearsTheShownOne()
        {
            // the wardrobe the server pushes on entering: the azure wings (300001), kept for good
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 1;
            Receive("72_1 u8 0 list:1 u32 300001 u8 3 bool false u32 0 u8 1 u32 20 list:0 list:0");
            // as the wing tab's closet button opens it
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            Frames(2);
            GameObject panel = Singleton<ClosetView>.Instance.gameObject.transform.Find("1/panel").gameObject;
            Assert.Equal("Azure Wings", GameFixture.Text(panel.transform, "right/body/ScrollView/Grid/300001/name"));
            Assert.Equal("[ee0001]Not owned[-]", GameFixture.Text(panel.transform, "right/body/ScrollView/Grid/300002/status"));
            Assert.Equal("[5e4641]Azure Wings[-]", GameFixture.Text(panel.transform, "huanhua/bottom/equipname"));
            Assert.Equal("Wear", GameFixture.Text(panel.transform, "huanhua/bottom/btn/label"));

            socket.frames.Clear();
            Player.Click(panel.transform.Find("huanhua/bottom/btn").gameObject);
            // 72, 2, then 300001 as 0,4,147,225 (4*65536 + 147*256 + 225).
            Assert.Equal(new byte[] { 72, 2, 0, 4, 147, 225 }, socket.frames[0]);

            // a refusal leaves them off
            Receive("72_2 u16 5 u32 300001");
            // Status 5 leaves isEquip false.
            Assert.False(Singleton<ClosetMode>.Instance.getMyWardrobe(300001).isEquip);
            Receive("72_2 u16 0 u32 300001");
            Assert.True(Singleton<ClosetMode>.Instance.getMyWardrobe(300001).isEquip);
            Assert.Equal("Take off", GameFixture.Text(panel.transform, "huanhua/bottom/btn/label"));

            // closed and opened again, the closet shows the chosen look as before
            Singleton<ClosetView>.Instance.CloseView();
            Frames(1);
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            Frames(2);
            panel = Singleton<ClosetView>.Instance.gameObject.transform.Find("1/panel").gameObject;
            Assert.Equal("[5e4641]Azure Wings[-]", GameFixture.Text(panel.transform, "huanhua/bottom/equipname"));
            Assert.Equal("Take off", GameFixture.Text(panel.transform, "huanhua/bottom/btn/label"));

            Singleton<ClosetView>.Instance.CloseView();
            // An empty 72_1 clears the wardrobe for later tests.
            Receive("72_1 u8 0 list:0");
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        [Fact]
        public void TheClosetStrengthenTabBuysTheMissingStoneByNameAtTheMallsPriceAndShowsTheNewExp()
        {
            byte job = com.game.vo.MeVo.instance.job;
            uint gold = com.game.vo.MeVo.instance.gold;
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.gold = 50000;
            // the azure wings at strengthen level 1 with 20 exp; the mall's page 1 sells their stone (100004) for 30
            Receive("72_1 u8 0 list:1 u32 300001 u8 3 bool false u32 0 u8 1 u32 20 list:0 list:0");
            // The mall's page 1 sells stone 100004 for 30 diamonds; its entry is removed again at
            // the end.
            Receive("15_2 u8 1 list:1 u8 1 str \"Items\" list:1 u32 23 str \"Fine stone\" str \"Strengthens looks further\" list:1 u32 100004 u32 1 u8 0"
                + " u8 1 u32 30 u32 36 u32 0 u32 0 u8 0 u32 0 u8 0 u8 1 u16 3 u8 0 u32 0 u32 0 u32 0");
            // one of the two stones the level takes is in the bag of the role in the city
            com.game.vo.MeVo.instance.mapId = 10000;
            // One stone in the bag; the level takes two, so one must be bought.
            Receive("5_1 u8 1 list:1 u32 4 u32 100004 u16 1 u8 30 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            Frames(2);
            Transform panel = Singleton<ClosetView>.Instance.gameObject.transform.Find("1/panel");
            Player.Click(panel.Find("function/qianghua").gameObject);
            Assert.Equal("Azure Wings", GameFixture.Text(panel, "qianghua/part1/title"));
            Assert.Equal("20/200", GameFixture.Text(panel, "qianghua/part2/slider/label"));

            // Ticks auto-buy: the strengthen click then asks for confirmation instead of sending.
            Player.Click(panel.Find("qianghua/part2/cost/chkAutoBuy").gameObject);
            socket.frames.Clear();
            Player.Click(panel.Find("qianghua/part2/btn_qianghua").gameObject);
            Assert.Empty(socket.frames);
            Assert.Contains("30 diamonds on 1 Fine Strengthening Stone", GameFixture.Text(Player.Find("UIRoot/ConfirmView(Clone)").transform, "tanchuang1/tip"));
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            // 72, 5, 300001, then 1 and 1; the ten-button test with auto-buy off ends 1 and 0.
            Assert.Equal(new byte[] { 72, 5, 0, 4, 147, 225, 1, 1 }, socket.frames[0]);

            // Exp 60 at level 1: 60/200.
            Receive("72_5 u16 0 u32 300001 u32 0 u8 1 u32 60");
            Assert.Equal("60/200", GameFixture.Text(panel, "qianghua/part2/slider/label"));

            // level 2 shows its exp, level 3 (the last of the look's three) is full
            Receive("72_5 u16 0 u32 300001 u32 0 u8 2 u32 10");
            // Level 2's need is 300; level 3 shows Max level and the full panel.
            Assert.Equal("10/300", GameFixture.Text(panel, "qianghua/part2/slider/label"));
            Receive("72_5 u16 0 u32 300001 u32 0 u8 3 u32 0");
            Assert.Equal("Max level", GameFixture.Text(panel, "qianghua/part2/compare/2/attr"));
            Assert.True(panel.Find("qianghua/part2/full").gameObject.activeSelf);

            Player.Click(panel.Find("function/huanhua").gameObject);
            // Back to huanhua with the selection cleared before closing, so the next closet test
            // starts with no chosen look.
            Singleton<ClosetView>.Instance.SetCurSelectId(0);
            Singleton<ClosetView>.Instance.CloseView();
            Receive("72_1 u8 0 list:0");
            Receive("5_1 u8 1 list:1 u32 4 u32 100004 u16 0 u8 30 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            com.game.module.Mall.MallMode.Instance.limit.Remove(1);
            com.game.vo.MeVo.instance.job = job;
            com.game.vo.MeVo.instance.gold = gold;
            Frames(1);
        }

        /// <summary>
        /// Three stones at two an upgrade pay for one upgrade (3 / 2 = 1), so ten asked becomes a
        /// request for 1 with auto-buy off.
        /// </summary>
        [Fact]
        public void TheClosetStrengthenTabsTenButtonWithoutAutoBuyAsksOnlyTheUpgradesTheStonesInTheBagPayFor()
        {
            byte job = com.game.vo.MeVo.instance.job;
            uint gold = com.game.vo.MeVo.instance.gold;
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.gold = 50000;
            // the azure wings at strengthen level 1, which takes two stones (100004) an upgrade; three are in the bag
            Receive("72_1 u8 0 list:1 u32 300001 u8 3 bool false u32 0 u8 1 u32 20 list:0 list:0");
            com.game.vo.MeVo.instance.mapId = 10000;
            Receive("5_1 u8 1 list:1 u32 4 u32 100004 u16 3 u8 30 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            Frames(2);
            Transform panel = Singleton<ClosetView>.Instance.gameObject.transform.Find("1/panel");
            Player.Click(panel.Find("function/qianghua").gameObject);
            // Set on the toggle directly so auto-buy is off whatever state an earlier test left.
            panel.Find("qianghua/part2/cost/chkAutoBuy").GetComponent<UIToggle>().value = false;

            // ten asked, three stones pay for one upgrade
            socket.frames.Clear();
            Player.Click(panel.Find("qianghua/part2/btn_qianghua10").gameObject);
            Assert.Equal(new byte[] { 72, 5, 0, 4, 147, 225, 1, 0 }, socket.frames[0]);

            Player.Click(panel.Find("function/huanhua").gameObject);
            Singleton<ClosetView>.Instance.SetCurSelectId(0);
            Singleton<ClosetView>.Instance.CloseView();
            Receive("72_1 u8 0 list:0");
            Receive("5_1 u8 1 list:1 u32 4 u32 100004 u16 0 u8 30 u8 0 u32 0 u16 0 u32 0 u32 0 list:0");
            com.game.vo.MeVo.instance.job = job;
            com.game.vo.MeVo.instance.gold = gold;
            Frames(1);
        }

        [Fact]
        public void TheStrengthenTabsEnchantButtonOpensTheEnchantWindowOnTheLookAndEnchantsWithDiamonds()
        {
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 1;
            Receive("72_1 u8 0 list:1 u32 300001 u8 3 bool false u32 0 u8 1 u32 20 list:0 list:0");
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            Frames(2);
            Transform panel = Singleton<ClosetView>.Instance.gameObject.transform.Find("1/panel");
            Player.Click(panel.Find("function/qianghua").gameObject);
            socket.frames.Clear();
            Player.Click(panel.Find("qianghua/part1/btn_fumo").gameObject);
            Frames(2);
            Transform window = Singleton<com.game.module.Closet.ClosetEnhanceView>.Instance.gameObject.transform;
            Assert.Equal("[5e4641]Azure Wings[-]", GameFixture.Text(window, "fumo/window/left/top/equipname"));
            // Opening the enchant window sends a bare 72_8.
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 72 && f[1] == 8);

            // the first line locked, paid with diamonds
            Player.Click(window.Find("fumo/window/left/fumo/1/lock").gameObject);
            Player.Click(window.Find("fumo/window/bottom/togDiam").gameObject);
            socket.frames.Clear();
            Player.Click(window.Find("fumo/window/bottom/btn_fumo").gameObject);
            // The enchant frame carries 300001 as 0,4,147,225, then the lock and payment choices
            // made above.
            Assert.Equal(new byte[] { 72, 6, 0, 4, 147, 225, 0, 1, 1, 0, 0 }, socket.frames[0]);

            // Unlocks and unticks again so the window's choices don't carry into the next opening.
            Player.Click(window.Find("fumo/window/left/fumo/1/lock").gameObject);
            Player.Click(window.Find("fumo/window/bottom/togDiam").gameObject);

            // the infuse tab lists the server's costs (gold, bound diamonds, diamonds, feathers)
            Player.Click(window.Find("function/togInfuse").gameObject);
            // the tabs are one group: the infuse tab turns the enchant tab and its window off
            Assert.False(window.Find("function/togFumo").GetComponent<UIToggle>().value);
            Assert.False(window.Find("fumo").gameObject.activeSelf);
            // 72_8 lists four cost kinds; toggles 1 and 3 show 5000 and 20.
            Receive("72_8 list:4 u8 1 u32 0 u32 5000 u32 1 u32 5 u8 2 u32 0 u32 20 u32 2 u32 8 u8 3 u32 0 u32 20 u32 3 u32 10 u8 4 u32 100021 u32 2 u32 1 u32 5");
            Assert.Equal("5000", GameFixture.Text(window, "infuse/toggles/1/value"));
            Assert.Equal("20", GameFixture.Text(window, "infuse/toggles/3/value"));

            Player.Click(window.Find("function/togFumo").gameObject);
            Assert.False(window.Find("function/togInfuse").GetComponent<UIToggle>().value);
            Assert.False(window.Find("infuse").gameObject.activeSelf);
            Assert.Equal("Enchant", GameFixture.Text(window, "title"));
            Player.Click(window.Find("btn_close").gameObject);
            Player.Click(panel.Find("function/huanhua").gameObject);
            Singleton<ClosetView>.Instance.SetCurSelectId(0);
            Singleton<ClosetView>.Instance.CloseView();
            Receive("72_1 u8 0 list:0");
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        /// <summary>
        /// 63_1 gives equipped 1 and active sprites 1 and 2. An equip request for 2 goes out,
        /// status 5 keeps 1, and status 0 moves to 2.
        /// </summary>
        [Fact]
        public void TheGuardianSpriteTheServerListsIsEquippedByRequestAndARefusalKeepsTheOldOne()
        {
            Receive("63_1 u8 1 list:2 u8 1 u8 2");
            GuardSpriteMode mode = GuardSpriteMode.Instance;
            Assert.Equal(1, mode.guardInfo.equippedId);
            Assert.Equal(new byte[] { 1, 2 }, mode.guardInfo.activeList.ToArray());

            GuardSpriteControl.Instance.ReqEquiptGuard(2);
            // Read from the last frame, since opening nothing else here means the request is the
            // latest sent.
            Assert.Equal(new byte[] { 63, 3, 2 }, socket.frames[socket.frames.Count - 1]);

            Receive("63_3 u16 5 u8 2");
            Assert.Equal(1, mode.guardInfo.equippedId);
            Receive("63_3 u16 0 u8 2");
            Assert.Equal(2, mode.guardInfo.equippedId);
        }

        // A 38_8 body: sets of (set, leader, assistants (position, companion)).
        private static TrumpSetInfoMsg_38_8 Sets(params uint[][] sets)
        {
            // Builds the body: u16 set count, then for each set a u8 set id, u32 leader, u16 pair
            // count and that many u32 pairs. For {1,13,1,14,2,15}: set 1, leader 13, (6-2)/2 = 2
            // pairs, (1,14) and (2,15).
            MemoryStream ms = new MemoryStream();
            ms.writeUShort((ushort)sets.Length);
            foreach (uint[] s in sets)
            {
                ms.writeUByte((byte)s[0]);
                ms.writeUInt(s[1]);
                // Each array must hold an even count: the loop reads s[i + 1], which would go past
                // the end on an odd one.
                ms.writeUShort((ushort)((s.Length - 2) / 2));
                for (int i = 2; i < s.Length; i += 2)
                {
                    ms.writeUInt(s[i]);
                    ms.writeUInt(s[i + 1]);
                }
            }
            // Rewound so msg.read starts at the set count, not at the end of what was written.
            ms.Position = 0;
            TrumpSetInfoMsg_38_8 msg = new TrumpSetInfoMsg_38_8();
            msg.read(ms);
            return msg;
        }

        [Fact]
        public void AFormationReplyReplacesItsSetAndKeepsTheOthers()
        {
            // A new LingBaoGroupMode, not the singleton, so nothing needs restoring.
            LingBaoGroupMode mode = new LingBaoGroupMode();
            mode.setGroupData(Sets(new uint[] { 1, 11, 1, 12 }, new uint[] { 2, 21 }));
            // This reply names only set 1. It replaces set 1 with leader 13 and assistants 14 and
            // 15, and set 2 keeps leader 21.
            mode.setGroupData(Sets(new uint[] { 1, 13, 1, 14, 2, 15 }));

            Assert.Equal(13u, mode.GetGroupData(TRUMP_GROUP_TYPE.First).mainId);
            Assert.Equal(2, mode.GetGroupData(TRUMP_GROUP_TYPE.First).assistList.Count);
            Assert.Equal(21u, mode.GetGroupData(TRUMP_GROUP_TYPE.Second).mainId);
            // Both the leader 13 and the assistant 15 count as in battle for set 1. 11, the
            // replaced leader, no longer does, and ZiFuAttack, which no reply filled, has no group
            // data at all.
            Assert.True(mode.CheckIsInBattle(13, TRUMP_GROUP_TYPE.First));
            Assert.True(mode.CheckIsInBattle(15, TRUMP_GROUP_TYPE.First));
            Assert.False(mode.CheckIsInBattle(11, TRUMP_GROUP_TYPE.First));
            Assert.False(mode.CheckIsInBattle(13, TRUMP_GROUP_TYPE.ZiFuAttack));
            Assert.Null(mode.GetGroupData(TRUMP_GROUP_TYPE.ZiFuAttack));
        }

        [Fact]
        public void TheWardrobeSuitCountsOnceEveryPieceIsOwnedAndDropsWhenAPieceRunsOut()
        {
            // the azure wings (300001, strengthen 1: 110) and the silk robe (200001: 60) of the azure set (+50)
            byte job = com.game.vo.MeVo.instance.job;
            com.game.vo.MeVo.instance.job = 1;
            Receive("72_1 u8 0 list:2 u32 300001 u8 3 bool false u32 0 u8 1 u32 20 list:0 list:0"
                + " u32 200001 u8 2 bool false u32 0 u8 0 u32 0 list:0 list:0");
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            Frames(2);
            Transform closet = Singleton<ClosetView>.Instance.gameObject.transform;
            Player.Click(closet.Find("1/panel/huanhua/btn_property").gameObject);
            // 220 is 110 from the wings at strengthen 1, 60 from the robe and 50 from the active
            // set.
            Assert.Equal("HP：220\n", GameFixture.Text(closet, "propertyTips/window/attr"));
            Player.Click(closet.Find("propertyTips/window/btn_close").gameObject);

            // the suit page (its button, which ClosetChangeView.Init hides): the active set first, then the others
            Player.Click(closet.Find("1/panel/huanhua/btn_taozhuang").gameObject);
            Assert.Equal("[5e4641]Azure Set[-][1aba00] (active)[-]", GameFixture.Text(closet, "suitTips/window/ScrollView/Grid/1/name"));
            Assert.Equal("[f96900]HP：50[-]", GameFixture.Text(closet, "suitTips/window/ScrollView/Grid/1/effect"));
            Assert.Equal("[5e4641]Ember Set[-][7c7c7c] (not active)[-]", GameFixture.Text(closet, "suitTips/window/ScrollView/Grid/2/name"));
            Assert.True(closet.Find("suitTips/window/ScrollView/Grid/2/items/1/icon").GetComponent<UISprite>().IsGray);
            Assert.False(closet.Find("suitTips/window/ScrollView/Grid/2/items/2/icon").GetComponent<UISprite>().IsGray);
            Player.Click(closet.Find("suitTips/window/btn_close").gameObject);

            // the robe ran out a minute ago: no set, and its own value goes too
            int now = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            // Time is fixed so the robe's end time 1699999940 is exactly 60 s before now; the
            // saved timestamp is restored at the end.
            com.game.module.SystemData.ServerTime.Instance.Timestamp = 1700000000;
            Receive("72_1 u8 2 list:1 u32 200001 u8 2 bool false u32 1699999940 u8 0 u32 0 list:0 list:0");
            Assert.Empty(Singleton<ClosetMode>.Instance.GetActiveSuit());
            Player.Click(closet.Find("1/panel/huanhua/btn_property").gameObject);
            // 110 left: the robe's 60 and the set's 50 both go.
            Assert.Equal("HP：110\n", GameFixture.Text(closet, "propertyTips/window/attr"));
            Player.Click(closet.Find("propertyTips/window/btn_close").gameObject);

            Singleton<ClosetView>.Instance.CloseView();
            Receive("72_1 u8 0 list:0");
            com.game.module.SystemData.ServerTime.Instance.Timestamp = now;
            com.game.vo.MeVo.instance.job = job;
            Frames(1);
        }

        [Fact]
        public void TheWingLookTabListsEveryLookAndWearsAGrownWing()
        {
            UIGuideConst.openByUIGuideID(65);
            Frames(2);
            // the dawn wings (60001) grown and their look kept; the storm wings not
            Receive("51_2 u16 1 list:1 u32 60001 u32 0 list:3 u32 40 u32 20 u32 20 list:0 list:0 list:0 list:1 u32 60001 list:0");
            GameObject wing = Singleton<WingView>.Instance.gameObject;
            Player.Click(wing.transform.Find("tab/huanhua").gameObject);
            Frames(3);
            Transform rows = wing.transform.Find("change/scrollView/Grid");
            Assert.Equal("[0ea4cf]Dawn Wings[-]", GameFixture.Text(rows, "60001/name"));
            Assert.Equal("[0ea4cf]Grown on the wing tab[-]", GameFixture.Text(rows, "60001/source"));
            Assert.False(rows.Find("60001/item/icon").GetComponent<UISprite>().IsGray);
            // A grown look hides its go button and shows a coloured icon; 60002 shows grey with
            // the go button.
            Assert.False(rows.Find("60001/btn_go").gameObject.activeSelf);
            Assert.Equal("[0ea4cf]Sold in the shop[-]", GameFixture.Text(rows, "60002/source"));
            Assert.True(rows.Find("60002/item/icon").GetComponent<UISprite>().IsGray);
            Assert.True(rows.Find("60002/btn_go").gameObject.activeSelf);

            // a look not grown can't be worn; the grown one can
            Player.Click(rows.Find("60002/item").gameObject);
            Assert.False(wing.transform.Find("left/btn_equip").gameObject.activeSelf);
            Player.Click(rows.Find("60001/item").gameObject);
            Assert.True(wing.transform.Find("left/btn_equip").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(wing.transform.Find("left/btn_equip").gameObject);
            // 51, 5, with the last two bytes 0xEA and 0x61, which are 60001 (234*256 + 97).
            Assert.Contains(socket.frames, f => f.Length == 6 && f[0] == 51 && f[1] == 5 && f[4] == 0xEA && f[5] == 0x61);

            // Back to the advanced tab before closing, so the wing view reopens there.
            Player.Click(wing.transform.Find("tab/jinjie").gameObject);
            Singleton<OutLookView>.Instance.CloseView();
            Frames(1);
        }
    }
}
