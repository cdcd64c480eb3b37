/*
 * Runs the game's goal, gift, draw and red packet screens end to end inside the shared game
 * fixture. Most tests open a screen, feed server replies through GameFixture.Receive under an id
 * built as module times 256 plus command, click widgets through Player, and then check both the
 * widgets and the request frames captured by a static SentFrames socket. The constructor swaps
 * that socket in as AppNet.gameNet and empties it, and Dispose puts the fixture's socket back, so
 * a test reads only the requests it caused. Reply bodies are packed by Frame from typed values, so
 * each literal's C# type sets its width on the wire. Singleton views and modes outlive a test, so
 * each test closes what it opened and resets the lists it filled. The last tests build their own
 * mode objects and feed them parsed messages, with no view involved.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.DownloadGift;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.RedPacket;
using com.game;
using Com.Game.Module.StormDay;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Activity;
using com.game.module.DailyGoal;
using Com.Game.Module.DaysGift;
using com.game.module.GiftLuckyRoulette;
using com.game.module.GiftSevenDay;
using com.game.module.Fortunecat;
using com.game.module.InvestPlan;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.ZeroGift;
using com.game.module.Experience;
using com.game.module.LoginAward;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Daily and growth goals, the storm day, red packets, the lucky roulette and the red packet
    /// rooms, the sign-in's claim, gift codes, the download, days and login
    /// gifts and the daily goals' claims: each screen opened as the player opens it, a reply frame in
    /// and its widgets, a click and the request out; the replies as the server writes them, read by
    /// their messages into the modes, and the rules the views rest on.
    /// </summary>
    [Collection("Game")]
    public class ShopGoalsTests : System.IDisposable
    {
        /// <summary>
        /// Static, so every test instance shares one capture list. The constructor clears it, so
        /// socket.frames[0] in an assert is the first request sent since the last Clear, whether
        /// that was the constructor or a Clear inside the test.
        /// </summary>
        private static readonly SentFrames socket = new SentFrames();
        /// <summary>
        /// Kept so Dispose can hand AppNet.gameNet back to the fixture's own socket once the test
        /// ends.
        /// </summary>
        private readonly GameFixture fixture;

        /// <summary>
        /// xUnit builds a new instance for every test and injects the fixture shared by the "Game"
        /// collection. Tests in one collection run one after another, so the static socket and the
        /// singletons are never touched by two tests at once.
        /// </summary>
        public ShopGoalsTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // The list is emptied before the socket is installed, so no frame left by an earlier
            // test can sit at index 0.
            socket.frames.Clear();
            AppNet.gameNet = socket;
        }

        public void Dispose()
        {
            // Restores the fixture's socket even when a test fails, because xUnit calls Dispose
            // after every test.
            AppNet.gameNet = fixture.Socket;
        }

        /// <summary>
        /// Same packing as Frame, under the name the tests use for plain reply bodies. The same
        /// rule applies: only byte, ushort, uint, ulong and string values reach the stream.
        /// </summary>
        private static MemoryStream Body(params object[] fields)
        {
            return Frame(fields);
        }

        [Fact]
        public void TheGrowthGoalsTabListsItsGoalsAndACompleteOneIsTaken()
        {
            // Guide id 24 opens the daily goal view. Player.Run(1) lets one frame pass so the view
            // is built before its transform is read.
            UIGuideConst.openByUIGuideID(24);
            Player.Run(1);
            Transform view = Singleton<DailyGoalView>.Instance.gameObject.transform;
            Player.Click(view.Find("BG/function/chb_menu_grow").gameObject);
            // The growth tab's request begins with 48,1, the same pair that makes up the reply id
            // 48*256+1 fed in below.
            Assert.Contains(new byte[] { 48, 1 }, socket.frames);
            // the tabs are one group: the growth tab turned the daily tab off
            Assert.False(view.Find("BG/function/chb_menu_daily").GetComponent<UIToggle>().value);
            // Two growth goals. The first has id 1, state byte 1 and the value 3; the second has
            // id 2, state byte 0 and the value 1. The first cloned row shows the level goal with
            // its join button on.
            GameFixture.Receive(48 * 256 + 1, Body((ushort)2, 1u, (byte)1, 3u, 2u, (byte)0, 1u));
            Transform row = view.Find("contents/grid/item(Clone)");
            Assert.Equal("Reach level 10", row.Find("name").GetComponent<UILabel>().text);
            Assert.True(row.Find("btn_join").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(row.Find("btn_join").gameObject);
            // The claim carries goal id 1 as four bytes, high byte first.
            Assert.Equal(new byte[] { 48, 3, 0, 0, 0, 1 }, socket.frames[0]);

            // A refused claim keeps the goal to take; a done one takes its button away.
            GameFixture.Receive(48 * 256 + 3, Body((ushort)4, 1u));
            Assert.True(row.Find("btn_join").gameObject.activeSelf);
            // The claim is accepted first (code 0), then the 48_2 update sets goal 1 to state 2.
            // The join button is only expected to be hidden after both replies.
            GameFixture.Receive(48 * 256 + 3, Body((ushort)0, 1u));
            GameFixture.Receive(48 * 256 + 2, Body((ushort)1, 1u, (byte)2, 3u));
            Assert.False(view.Find("contents/grid/item(Clone)/btn_join").gameObject.activeSelf);
            // The view is closed so the next opening rebuilds it and shows which tab the view
            // remembered.
            Singleton<DailyGoalView>.Instance.CloseView();

            // opened again, it shows the growth tab it was left on
            UIGuideConst.openByUIGuideID(24);
            Player.Run(1);
            view = Singleton<DailyGoalView>.Instance.gameObject.transform;
            // Both toggles are checked, so the remembered growth tab is on and the daily tab is
            // off, not both on.
            Assert.True(view.Find("BG/function/chb_menu_grow").GetComponent<UIToggle>().value);
            Assert.False(view.Find("BG/function/chb_menu_daily").GetComponent<UIToggle>().value);
            Assert.Equal("Reach level 10", GameFixture.Text(view, "contents/grid/item(Clone)/name"));
            Singleton<DailyGoalView>.Instance.CloseView();
        }

        [Fact]
        public void TheDailyGoalsAreAskedForAndAClaimableGoalIsTakenIntoTheRewardWindow()
        {
            // A null list makes the opening ask the server for the daily goals; this is the 48,4
            // request checked below.
            DailyGoalMode.Instance.dailyGoalList = null;
            // The nav id is set to the daily tab, so the opening lands there even if an earlier
            // test left the growth tab chosen.
            Singleton<DailyGoalView>.Instance.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL;
            UIGuideConst.openByUIGuideID(24);
            Player.Run(1);
            Assert.Contains(new byte[] { 48, 4 }, socket.frames);
            // Two daily goals as (id, state) byte pairs: goal 1 with state 1 and goal 3 with state
            // 0. The rows are named after the goal ids, hence grid/1 and grid/3.
            GameFixture.Receive(48 * 256 + 4, Body((ushort)2, (byte)1, (byte)1, (byte)3, (byte)0));
            Transform view = Singleton<DailyGoalView>.Instance.gameObject.transform;
            Assert.Equal("Daily dungeon", GameFixture.Text(view, "contents/grid/1/name"));
            Assert.Equal("Grocer", GameFixture.Text(view, "contents/grid/3/name"));

            socket.frames.Clear();
            Player.Click(view.Find("contents/grid/1/btn_join").gameObject);
            // The daily claim carries goal id 1 as a single byte, not the four bytes the growth
            // claim uses.
            Assert.Equal(new byte[] { 48, 5, 1 }, socket.frames[0]);
            // A refused claim keeps the goal to take; a done one hides it and shows its reward.
            GameFixture.Receive(48 * 256 + 5, Body((ushort)4, (byte)1));
            Assert.True(view.Find("contents/grid/1").gameObject.activeSelf);
            // The accepted reply hides row 1 and fills the new-items alert, which is read next.
            GameFixture.Receive(48 * 256 + 5, Body((ushort)0, (byte)1));
            Assert.False(view.Find("contents/grid/1").gameObject.activeSelf);
            Transform alert = Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.gameObject.transform;
            Assert.Equal("2", GameFixture.Text(alert, "grid/1/num"));
            // an unmet goal's go button opens the panel it leads to (the grocer's shop)
            socket.frames.Clear();
            Player.Click(view.Find("contents/grid/3/btn_go").gameObject);
            // The go button of the unmet goal 3 sends a 5,18 request with the byte 1 and opens the
            // shop view.
            Assert.Equal(new byte[] { 5, 18, 1 }, socket.frames[0]);
            Assert.True(Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.IsOpened);
            // The shop, goal view and alert are closed, and resetGoods empties the alert's goods
            // so later tests count slots from an empty window.
            Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.CloseView();
            Singleton<DailyGoalView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
        }

        [Fact]
        public void TheMissedExpIsBoughtBackWithDiamondsAndItsRowGoes()
        {
            // The 48_6 reply carries code 0 and the values 8000, 2500 and 40. The 40 reappears
            // below as the buy-back button's label.
            GameFixture.Receive(48 * 256 + 6, Body((ushort)0, 8000u, 2500u, 40u));
            // An empty list is set in place of null, so the view has no daily goals to list, only
            // the buy-back row 0.
            DailyGoalMode.Instance.dailyGoalList = new List<PDailyGoal>();
            Singleton<DailyGoalView>.Instance.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL;
            UIGuideConst.openByUIGuideID(24);
            Player.Run(1);
            Transform view = Singleton<DailyGoalView>.Instance.gameObject.transform;
            Assert.Equal("40", GameFixture.Text(view, "contents/grid/0/btn_all/label"));
            Assert.True(view.Find("contents/grid/0").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("contents/grid/0/btn_all").gameObject);
            // The buy-back button opens a ConfirmView dialog, and the request is checked only
            // after its confirm button has been clicked.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            // The buy-back request carries the single byte 2 after 48,6.
            Assert.Equal(new byte[] { 48, 6, 2 }, socket.frames[0]);
            // A reply whose three values are all zero hides row 0.
            GameFixture.Receive(48 * 256 + 6, Body((ushort)0, 0u, 0u, 0u));
            Assert.False(view.Find("contents/grid/0").gameObject.activeSelf);
            Singleton<DailyGoalView>.Instance.CloseView();
        }

        [Fact]
        public void TheNewcomerGiftsShowTheFreeGiftsGoodsAndATakenGiftTurnsToItsRebateDays()
        {
            // Three newcomer gifts. Each has an id, a state byte, a uint (86400 for all three
            // here), a goods list of (id, count, byte), then a second list of (id, count, byte).
            // Only gift 10001 has state 1.
            GameFixture.Receive(29 * 256 + 76, Body((ushort)0, (ushort)3,
                (ushort)10001, (byte)1, 86400u, (ushort)2, 100001u, 5u, (byte)1, 100002u, 2u, (byte)1, (ushort)1, 900001u, 100u, (byte)0,
                (ushort)20001, (byte)0, 86400u, (ushort)1, 100003u, 1u, (byte)1, (ushort)1, 900001u, 300u, (byte)0,
                (ushort)20002, (byte)0, 86400u, (ushort)1, 100003u, 2u, (byte)1, (ushort)1, 900001u, 600u, (byte)0));
            // A 29_77 reply is fed for every gift id. Each gives two rebate entries of 50 of item
            // 900001, which the rebate page shows once a gift is taken.
            foreach (ushort id in new ushort[] { 20001, 20002, 10001 })
            {
                GameFixture.Receive(29 * 256 + 77, Body((ushort)0, id, (ushort)2, (ushort)1, 900001u, 50u, (byte)0, (ushort)2, 900001u, 50u, (byte)0));
            }
            // Experience item 310 opens the newcomer gift view.
            Singleton<ExperienceMode>.Instance.OpenExperieItem(310);
            Player.Run(1);
            Transform view = Singleton<ZeroGiftView>.Instance.gameObject.transform;
            // 0x27,0x11 is 10001 in two bytes, so opening asks for the details of the free gift,
            // the one with state 1.
            Assert.Contains(new byte[] { 29, 77, 0x27, 0x11 }, socket.frames);
            // Gift 10001's goods are 100001 x5 and 100002 x2. The first slot shows the 100001
            // icon, and the clone slot shows the count 2 of 100002.
            Assert.Equal("100001", view.Find("rightScrollerView1/Grid/1/itemGrid/item/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("2", GameFixture.Text(view, "rightScrollerView1/Grid/1/itemGrid/item(Clone)/num"));
            // The rebate panel stays hidden until the gift is taken.
            Assert.False(view.Find("rightObj").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("bottom_btn_get").gameObject);
            // The get button asks to take gift 10001, the same two bytes 0x27,0x11.
            Assert.Equal(new byte[] { 29, 79, 0x27, 0x11 }, socket.frames[0]);
            GameFixture.Receive(29 * 256 + 79, Body((ushort)0, (ushort)10001));
            // Only the accepted reply moves the gift's state from 1 to 2, and that change brings
            // up the rebate panel with its 50s.
            Assert.Equal(2, Singleton<ZeroGiftMode>.Instance.giftInfo.Find(o => o.id == 10001).state);
            Assert.True(view.Find("rightObj").gameObject.activeSelf);
            Assert.Equal("50", GameFixture.Text(view, "rightObj/rightScrollerView2/Grid/1/nameLabel"));
            // The view and the alert are closed and the alert's goods reset, so the next newcomer
            // test starts from fresh windows.
            Singleton<ZeroGiftView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
        }

        /// <summary>
        /// Opened a second time, the newcomer gifts build their tabs anew; a pack whose time is up
        /// greys the get button, and the free gift's tab, still running, frees it for its claim.
        /// </summary>
        [Fact]
        public void TheReopenedNewcomerGiftsFreeTheGetButtonOnTheFreeGiftsTabAfterAnExpiredPack()
        {
            // Same layout as the test above, but gift 20001's uint is 0 where the others keep
            // 86400. The test's summary ties that 0 to a pack whose time is up.
            GameFixture.Receive(29 * 256 + 76, Body((ushort)0, (ushort)3,
                (ushort)10001, (byte)1, 86400u, (ushort)1, 100001u, 5u, (byte)1, (ushort)1, 900001u, 100u, (byte)0,
                (ushort)20001, (byte)0, 0u, (ushort)1, 100003u, 1u, (byte)1, (ushort)1, 900001u, 300u, (byte)0,
                (ushort)20002, (byte)0, 86400u, (ushort)1, 100003u, 2u, (byte)1, (ushort)1, 900001u, 600u, (byte)0));
            foreach (ushort id in new ushort[] { 20001, 20002, 10001 })
            {
                // Here each gift gets a single rebate entry of 50.
                GameFixture.Receive(29 * 256 + 77, Body((ushort)0, id, (ushort)1, (ushort)1, 900001u, 50u, (byte)0));
            }
            Singleton<ExperienceMode>.Instance.OpenExperieItem(310);
            // The view is opened, closed, run one frame and opened again, so the checks run on the
            // second build of the tabs.
            Singleton<ZeroGiftView>.Instance.CloseView();
            Player.Run(1);
            Singleton<ExperienceMode>.Instance.OpenExperieItem(310);
            Player.Run(1);
            Transform view = Singleton<ZeroGiftView>.Instance.gameObject.transform;
            Player.Click(view.Find("leftScrollerView/20001").gameObject);
            // With the 0-valued pack 20001 chosen, the get button is disabled.
            Assert.False(view.Find("bottom_btn_get").GetComponent<Button>().isEnabled);
            Player.Click(view.Find("leftScrollerView/10001").gameObject);
            socket.frames.Clear();
            Player.Click(view.Find("bottom_btn_get").gameObject);
            // Choosing the free gift's tab after that enables the button again, and clicking it
            // sends the 29,79 take for 10001.
            Assert.Equal(new byte[] { 29, 79, 0x27, 0x11 }, socket.frames[0]);
            Singleton<ZeroGiftView>.Instance.CloseView();
        }

        [Fact]
        public void TheSevenDayTargetsListTheDaysTargetsAndATakenOneMovesDownMarkedTaken()
        {
            // Day 2 of the seven: target 101 of day 1 is reached, day 1's reward can be taken.
            com.game.vo.MeVo.instance.job = 1;
            // The first byte 2 is the current day. Three target records follow, one day 1 record
            // listing target 101, then three reach entries of (byte, uint, uint, byte). The first
            // entry's 3 and 3 show as "(3/3)" under reachs/grid/1.
            GameFixture.Receive(29 * 256 + 63, Body((byte)2, (ushort)3,
                (byte)1, (byte)1, 10u, (ushort)1, 101u, (ushort)0,
                (byte)1, (byte)2, 0u, (ushort)0, (ushort)0,
                (byte)2, (byte)1, 10u, (ushort)0, (ushort)0,
                (ushort)3, (byte)1, 3u, 3u, (byte)1, (byte)2, 1u, 3u, (byte)0, (byte)8, 0u, 21u, (byte)0));
            UIGuideConst.openByUIGuideID(286);
            // Ten frames pass so the seven-day view, opened by guide id 286, finishes filling its
            // lists.
            Player.Run(10);
            Transform view = Singleton<GiftSevenDayView>.Instance.gameObject.transform;
            Assert.Equal("Reach level 10", GameFixture.Text(view, "list/grid/0/name"));
            // The second level row, a clone, shows its progress as 10/40: the 10 recorded for day
            // 1 against a goal of 40.
            Assert.Equal("10/40", GameFixture.Text(view, "list/grid/0(Clone)/progress"));
            Assert.Equal("(3/3)", GameFixture.Text(view, "reachs/grid/1/reach"));

            Player.Click(view.Find("list/grid/0/btn_get").gameObject);
            // The take carries target 101 as two bytes, 0 and 101.
            Assert.Equal(new byte[] { 29, 64, 0, 101 }, socket.frames[0]);
            // A refused take leaves the target to take; a done one moves it last, marked taken.
            GameFixture.Receive(29 * 256 + 64, Body((ushort)4, (ushort)101));
            Assert.Equal("Reach level 10", GameFixture.Text(view, "list/grid/0/name"));
            GameFixture.Receive(29 * 256 + 64, Body((ushort)0, (ushort)101));
            // After the accepted take, the level target's name is found on the clone row, because
            // the taken target is listed last.
            Assert.Equal("Reach level 10", GameFixture.Text(view, "list/grid/0(Clone)/name"));
            Assert.True(view.Find("list/grid/0(Clone)/isget").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("reachs/grid/1").gameObject);
            // Clicking reach entry 1 sends 29,66 with the byte 1.
            Assert.Equal(new byte[] { 29, 66, 1 }, socket.frames[0]);
            GameFixture.Receive(29 * 256 + 66, Body((ushort)0, (byte)1));
            // The accepted 29_66 reply shows the reach entry's taken mark.
            Assert.True(view.Find("reachs/grid/1/hasGet").gameObject.activeSelf);

            // Day 3 is not open on day 2: its tab gives the choice back to day 1.
            Player.Click(view.Find("left/panel/grid/3").gameObject);
            Assert.True(view.Find("left/panel/grid/1").GetComponent<UIToggle>().value);
            // CurDay is checked as well as the toggle, so the view's chosen day has gone back to
            // 1.
            Assert.Equal(1u, Singleton<GiftSevenDayView>.Instance.CurDay);

            // Day 1's growth targets with no record from the server list by id as not begun.
            GameFixture.Receive(29 * 256 + 63, Body((byte)2, (ushort)2,
                (byte)1, (byte)2, 0u, (ushort)0, (ushort)0,
                (byte)2, (byte)1, 10u, (ushort)0, (ushort)0,
                (ushort)3, (byte)1, 3u, 3u, (byte)1, (byte)2, 1u, 3u, (byte)0, (byte)8, 0u, 21u, (byte)0));
            // Clicking day 2 and then day 1, followed by ten frames, makes the view rebuild day
            // 1's list from the new data.
            Player.Click(view.Find("left/panel/grid/2").gameObject);
            Player.Click(view.Find("left/panel/grid/1").gameObject);
            Player.Run(10);
            Assert.Equal("Reach level 10", GameFixture.Text(view, "list/grid/0/name"));
            // With no record, both level targets start from 0: 0/10 and 0/40.
            Assert.Equal("0/10", GameFixture.Text(view, "list/grid/0/progress"));
            Assert.Equal("0/40", GameFixture.Text(view, "list/grid/0(Clone)/progress"));
            Singleton<GiftSevenDayView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
        }

        [Fact]
        public void TheLuckyCatsGoldWheelShowsItsRatesAndAFreeDrawTurnsToItsGold()
        {
            // One wheel: 1 free draw, 2 at the first price, 5 paid, 8 a day; rates 1x..10x; a pool of 5000.
            List<object> wheel = new List<object> { (ushort)1, 1u, (byte)1, 20u, (byte)11, 10u, (ushort)1, (ushort)2, (ushort)5, (ushort)8, (ushort)10, 5000u, (ushort)8 };
            // Eight rates in ten-thousandths, from 10000 (1x) to 100000 (10x).
            uint[] rates = { 10000, 12000, 15000, 20000, 30000, 50000, 80000, 100000 };
            // Appends eight (id, rate) pairs with ids 1 to 8. Slot items/3 is the fourth pair,
            // 20000, shown as "2 times".
            for (uint i = 0; i < 8; i++)
            {
                wheel.AddRange(new object[] { i + 1, rates[i] });
            }
            // One record entry follows the rates: "Lucky" won 3000 of item 900003, which the view
            // shows as "Lucky won 3000 gold".
            wheel.AddRange(new object[] { (ushort)1, "Lucky", 900003u, 100000u, 3000u, (ushort)0 });
            // The built list goes straight to Frame, because Body takes its fields as separate
            // arguments.
            GameFixture.Receive(79 * 256 + 5, Frame(wheel.ToArray()));
            UIGuideConst.openByUIGuideID(327);
            Player.Run(2);
            // Guide id 327 opens the lucky cat view, and opening sends the 79,5 request for the
            // wheel.
            Assert.Contains(new byte[] { 79, 5 }, socket.frames);
            Transform gold = Singleton<Fortunecatview>.Instance.gameObject.transform.Find("gold");
            Assert.Equal("2 times", GameFixture.Text(gold, "choujiang/items/3/desc"));
            Assert.Equal("Lucky won 3000 gold", GameFixture.Text(gold, "bg/lab_txt"));
            // The wheel's one free draw makes the single-draw button read "Free".
            Assert.Equal("Free", GameFixture.Text(gold, "choujiang/btn_one/label"));
            // 8/8 is the day's draws left against the day's total.
            Assert.Equal("8/8", GameFixture.Text(gold, "choujiang/Times/Value"));

            socket.frames.Clear();
            Player.Click(gold.Find("choujiang/btn_one").gameObject);
            // The draw request carries wheel 1 as four bytes and then the draw count 1.
            Assert.Equal(new byte[] { 79, 6, 0, 0, 0, 1, 1 }, socket.frames[0]);
            // A refused draw changes nothing; a done one counts the free draw off and the wheel stops on 2x.
            GameFixture.Receive(79 * 256 + 6, Body((ushort)4, 1u, (byte)1, (ushort)0, (ushort)0, (ushort)0, 0u, 0u, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0));
            Assert.Equal("8/8", GameFixture.Text(gold, "choujiang/Times/Value"));
            // The accepted reply carries the rate 20000 (2x), a gain of 2000 of item 900003, and a
            // new record for "Hero".
            GameFixture.Receive(79 * 256 + 6, Body((ushort)0, 1u, (byte)1, (ushort)0, (ushort)2, (ushort)5, 20000u, 5100u,
                (ushort)1, 900003u, 2000u, (byte)1, (ushort)0, (ushort)0, (ushort)0, (ushort)1, "Hero", 900003u, 20000u, 2000u));
            // Only the accepted reply counts a draw, so the count falls from 8/8 to 7/8.
            Assert.Equal("7/8", GameFixture.Text(gold, "choujiang/Times/Value"));
            // 160 frames let the wheel's spin run out before the effect, the record and the alert
            // are checked.
            Player.Run(160);
            // The stopped wheel plays its effect on the wheel.
            Assert.Equal(1, gold.Find("bg/effect").childCount);
            Assert.Contains("Hero", GameFixture.Text(gold, "record/ScrollView/Table/0"));
            Assert.True(Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.IsOpened);
            Singleton<Fortunecatview>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
            // With ten free draws or more, drawing again from the won gold's window costs nothing: the ten
            // draws go out at once, no price asked.
            Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes = 12;
            // The reward window opens with two gains of item 900003 (2000 and 3000); its again
            // button is the one under test.
            Singleton<FortunecatRewardView>.Instance.OpenView(new List<PGoodsSimple> { new PGoodsSimple { id = 900003, count = 2000 }, new PGoodsSimple { id = 900003, count = 3000 } });
            Player.Run(100);
            socket.frames.Clear();
            Player.Click(Singleton<FortunecatRewardView>.Instance.gameObject.transform.Find("btn_again").gameObject);
            // With the first wheel's freeTimes set to 12, the again button sends a draw of 10 (the
            // last byte) directly, with no price dialog.
            Assert.Equal(new byte[] { 79, 6, 0, 0, 0, 1, 10 }, socket.frames[0]);
            Singleton<FortunecatRewardView>.Instance.CloseView();
            // The log list is emptied, since the reward window read freeTimes from its first
            // entry.
            Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist = new List<PGoldRoulette>();
        }

        [Fact]
        public void TheRechargeRewardsShowAnActivityAndGiftPacksOnTheirTabsAReachedGoalIsTakenAndAPackBought()
        {
            InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
            // The current activity list is saved here and restored at the end, because
            // InvestPlanMode is a shared singleton.
            List<PPayActivityInfo> before = mode.ActivitiesData;
            // Activity 101, recharge in total: 300 so far; the goal of 100 can be taken, the goal of 500 not yet.
            GameFixture.Receive(29 * 256 + 14, Body((ushort)1, 101u, (byte)1, "Recharge gifts", "Recharge to take the gifts", 300u, 1700000000u, 1800000000u,
                (ushort)2, (byte)1, 100u, 0u, 0u, (byte)1, (ushort)1, 100001u, 5u, (byte)1,
                           (byte)2, 500u, 0u, 0u, (byte)0, (ushort)1, 100003u, 1u, (byte)1));
            // Packs 201 for diamonds: the small one 3 a day, the big one once.
            GameFixture.Receive(29 * 256 + 30, Body((ushort)1, 201u, (byte)1, "Value packs", "Diamond packs, a few a day", "Small pack|Big pack", 1800000000u,
                (ushort)2, (byte)1, 60u, (byte)0, (byte)3, (byte)0, (byte)0, (ushort)1, 100001u, 10u, (byte)1,
                           (byte)2, 300u, (byte)0, (byte)1, (byte)0, (byte)0, (ushort)1, 100003u, 5u, (byte)1));
            // Guide id 44 opens the recharge rewards view, and opening sends the 29,11 request.
            UIGuideConst.openByUIGuideID(44);
            Player.Run(2);
            Assert.Contains(new byte[] { 29, 11 }, socket.frames);
            Transform view = Singleton<InvestPlanMainView>.Instance.gameObject.transform;
            // The activity's tab is named by its id, 101.
            Assert.Equal("Recharge gifts", GameFixture.Text(view, "function/grid/101/background/name"));
            Assert.Equal("Recharged so far: 300", GameFixture.Text(view, "activities/value"));
            Transform goal = view.Find("activities/items/grid/0");
            Assert.Equal("100 diamonds", GameFixture.Text(goal, "value"));
            // The second goal, 500, is above the 300 recharged, so its get button is disabled.
            Assert.False(view.Find("activities/items/grid/1/btn_get").GetComponent<Button>().isEnabled);

            socket.frames.Clear();
            Player.Click(goal.Find("btn_get").gameObject);
            // The take carries activity 101 as four bytes, then goal 1 as one byte.
            Assert.Equal(new byte[] { 29, 16, 0, 0, 0, 101, 1 }, socket.frames[0]);
            // A refused take leaves the goal to take; a done one marks it taken.
            GameFixture.Receive(29 * 256 + 16, Body((ushort)4, 101u, (byte)1));
            // After the refused take the taken mark is still hidden. The accepted take shows the
            // mark and hides the get button.
            Assert.False(goal.Find("hasget").gameObject.activeSelf);
            GameFixture.Receive(29 * 256 + 16, Body((ushort)0, 101u, (byte)1));
            Assert.True(goal.Find("hasget").gameObject.activeSelf);
            Assert.False(goal.Find("btn_get").gameObject.activeSelf);

            // Clicking tab 201 shows the gift packs page. Its pack names come from the "Small
            // pack|Big pack" string split at the bar.
            Player.Click(view.Find("function/grid/201").gameObject);
            Transform packs = view.Find("haoli/items/grid");
            Assert.Equal("Small pack", GameFixture.Text(packs.GetChild(0), "name"));
            // The small pack's daily limit of 3 shows as "3 of 3 left" at VIP level 0.
            Assert.Equal("VIP0: 3 of 3 left", GameFixture.Text(packs.GetChild(0), "numtip"));
            socket.frames.Clear();
            Player.Click(packs.GetChild(0).Find("btn_get").gameObject);
            // The buy carries pack set 201 and pack 1, each as four bytes.
            Assert.Equal(new byte[] { 29, 32, 0, 0, 0, 201, 0, 0, 0, 1 }, socket.frames[0]);
            // A refused buy counts nothing; a done one counts the pack; the big pack's one buy closes it.
            GameFixture.Receive(29 * 256 + 32, Body((ushort)4, 201u, (byte)1));
            Assert.Equal("VIP0: 3 of 3 left", GameFixture.Text(packs.GetChild(0), "numtip"));
            GameFixture.Receive(29 * 256 + 32, Body((ushort)0, 201u, (byte)1));
            Assert.Equal("VIP0: 2 of 3 left", GameFixture.Text(packs.GetChild(0), "numtip"));
            Assert.True(Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.IsOpened);
            // An accepted buy of pack 2, the big pack limited to one, disables that pack's get
            // button.
            GameFixture.Receive(29 * 256 + 32, Body((ushort)0, 201u, (byte)2));
            Assert.False(packs.GetChild(1).Find("btn_get").GetComponent<Button>().isEnabled);
            Singleton<InvestPlanMainView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
            // The saved activities are put back and the gift packs emptied, so later tests of this
            // view start from known data.
            mode.SetPayActivityInfo(before);
            mode.UpdateHaoliList(new List<PSuperGift>());
        }

        [Fact]
        public void TheRechargeRewardsOpenedOnTheMonthCardShowItsTabAndPage()
        {
            InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
            List<PPayActivityInfo> before = mode.ActivitiesData;
            // No activity and no gift pack: the month card (daily goal 17) is the tab opened on.
            mode.SetPayActivityInfo(null);
            mode.UpdateHaoliList(new List<PSuperGift>());
            // The open type picks the month card page directly, not a guide id.
            Singleton<InvestPlanMainView>.Instance.OpenView(InvestPlanMainView.OpenType.MouthCard);
            Player.Run(2);
            Transform view = Singleton<InvestPlanMainView>.Instance.gameObject.transform;
            Assert.Equal("Month card", GameFixture.Text(view, "function/grid/17/background/name"));
            Assert.True(view.Find("mouthCard").gameObject.activeSelf);
            Singleton<InvestPlanMainView>.Instance.CloseView();
            // Opened again, it lists the tab once.
            Singleton<InvestPlanMainView>.Instance.OpenView(InvestPlanMainView.OpenType.MouthCard);
            Player.Run(2);
            view = Singleton<InvestPlanMainView>.Instance.gameObject.transform;
            // Tabs named "17" are counted, so a second opening that added the month card tab again
            // would give a count above 1.
            int tabs = 0;
            foreach (Transform tab in view.Find("function/grid"))
            {
                if (tab.name == "17") tabs++;
            }
            Assert.Equal(1, tabs);
            Assert.True(view.Find("mouthCard").gameObject.activeSelf);
            Singleton<InvestPlanMainView>.Instance.CloseView();
            // Only the activities are restored; the gift pack list was already set empty above.
            mode.SetPayActivityInfo(before);
        }

        [Fact]
        public void TheGrowthFundIsBoughtWithDiamondsAndAReachedLevelsDiamondsAreTaken()
        {
            // Guide id 312 opens the growth fund, which asks for its data with 29,11.
            UIGuideConst.openByUIGuideID(312);
            Player.Run(2);
            Assert.Contains(new byte[] { 29, 11 }, socket.frames);
            Transform plan = Singleton<InvestPlanViewTouzi>.Instance.gameObject.transform.Find("investplan");
            Transform rows = plan.Find("scrollView/grid");
            // The fund's price shows as 1000.
            Assert.Equal("1000", GameFixture.Text(plan, "head/lingshi"));
            Assert.Equal("Buy", GameFixture.Text(plan, "head/btn_queding/label"));
            Assert.Equal("Reach level 10", GameFixture.Text(rows.GetChild(0), "condition"));
            // Before the fund is bought, the first row's take button is disabled.
            Assert.False(rows.GetChild(0).Find("btn_quxiao").GetComponent<Button>().isEnabled);

            socket.frames.Clear();
            Player.Click(plan.Find("head/btn_queding").gameObject);
            // 3,233 is 1001 in two bytes (3*256+233), the same two bytes the take request below
            // carries for goal 1001.
            Assert.Equal(new byte[] { 29, 12, 3, 233 }, socket.frames[0]);
            // Bought at level 30: the goals of levels 10 and 20 can be taken, 40 not yet.
            GameFixture.Receive(29 * 256 + 12, Body((ushort)0));
            // The purchase reply is accepted, then a 29_11 body arrives: bought flag 1 and three
            // goals (1001, 1002, 1003), each with level 30. The first two have state 1 and the
            // third state 0.
            GameFixture.Receive(29 * 256 + 11, Body((byte)1, (ushort)3, (ushort)1001, (ushort)30, (byte)1, (ushort)1002, (ushort)30, (byte)1, (ushort)1003, (ushort)30, (byte)0));
            Assert.Equal("Bought", GameFixture.Text(plan, "head/btn_queding/label"));
            // The unreached third row adds its progress in colour markup: level 30 against 40.
            Assert.Equal("Reach level 40[FED600](30/40)[-]", GameFixture.Text(rows.GetChild(2), "condition"));

            socket.frames.Clear();
            Player.Click(rows.GetChild(0).Find("btn_quxiao").gameObject);
            // The take for goal 1001 carries the id as the two bytes 3,233.
            Assert.Equal(new byte[] { 29, 13, 3, 233 }, socket.frames[0]);
            // A refused take leaves the goal to take; a done one moves it last, marked taken.
            GameFixture.Receive(29 * 256 + 13, Body((ushort)4, (ushort)1001));
            Assert.Equal("Reach level 10", GameFixture.Text(rows.GetChild(0), "condition"));
            GameFixture.Receive(29 * 256 + 13, Body((ushort)0, (ushort)1001));
            // Once taken, the level 10 goal moves from row 0 to row 2, the last of the three.
            Assert.Equal("Reach level 10", GameFixture.Text(rows.GetChild(2), "condition"));
            Assert.True(rows.GetChild(2).Find("hasget").gameObject.activeSelf);
            // The close button shuts the view through its own click handler, not CloseView.
            Player.Click(Singleton<InvestPlanViewTouzi>.Instance.gameObject.transform.Find("btn_close").gameObject);
            Assert.False(Singleton<InvestPlanViewTouzi>.Instance.IsOpened);
            // The fund's goals are cleared so no later test sees them as bought.
            Singleton<InvestPlanMode>.Instance.investItems.Clear();
        }

        [Fact]
        public void TheLuckyCatsDiamondWheelDrawsAtTheChosenPriceUntilTheDaysDrawsAreUsed()
        {
            FortunecatMode mode = Singleton<FortunecatMode>.Instance;
            // Wheel 1: 1 of 3 draws done today, rates 1x..10x in diamonds, prices 100/200/500.
            List<object> info = new List<object> { 1u, (byte)3, (byte)1, 1800000000u, (ushort)8 };
            // The diamond wheel uses the same eight rates as the gold wheel, so items/3 again
            // reads "2 times".
            uint[] rates = { 10000, 12000, 15000, 20000, 30000, 50000, 80000, 100000 };
            // Each rate is paired with item 900001.
            foreach (uint rate in rates)
            {
                info.AddRange(new object[] { 900001u, rate });
            }
            // Three prices follow: 100, 200 and 500.
            info.AddRange(new object[] { (ushort)3, 100u, 200u, 500u });
            // The info list goes straight to Frame. Before the view opens, a 29_70 record for
            // "Rich" is also fed.
            GameFixture.Receive(29 * 256 + 68, Frame(info.ToArray()));
            GameFixture.Receive(29 * 256 + 70, Body((ushort)1, "Rich", 500u, 30000u, 900001u, 1500u));
            // Guide id 299 opens the lucky cat on its diamond page, and opening asks for the wheel
            // with 29,68.
            UIGuideConst.openByUIGuideID(299);
            Player.Run(2);
            Assert.Contains(new byte[] { 29, 68 }, socket.frames);
            Transform cat = Singleton<Fortunecatview>.Instance.gameObject.transform;
            // The diamond page shows alone, the gold page hidden.
            Assert.True(cat.Find("diam").gameObject.activeSelf);
            Assert.False(cat.Find("gold").gameObject.activeSelf);
            Assert.Equal("2 times", GameFixture.Text(cat, "diam/choujiang/items/3/desc"));
            // 3 draws a day with 1 done leaves 2. The count sits at the end of the label, wrapped
            // in NGUI colour markup.
            Assert.EndsWith("[29d41d]2[-]", GameFixture.Text(cat, "diam/choujiang/times"));
            Assert.Contains("Rich", GameFixture.Text(cat, "diam/record/ScrollView/Table/0"));

            // The choice button opens the tips panel, where the price is picked before the draw
            // goes out.
            Player.Click(cat.Find("diam/choujiang/btn_choice").gameObject);
            Assert.True(cat.Find("tips").gameObject.activeSelf);
            Player.Run(1);
            // The panel's rows take one frame to appear; conditions1/2 then picks the second
            // price, 200.
            Player.Click(cat.Find("tips/conditions1/2").gameObject);
            socket.frames.Clear();
            Player.Click(cat.Find("tips/btn_yes").gameObject);
            // The draw request carries wheel 1 and the chosen price 200, each as four bytes.
            Assert.Equal(new byte[] { 29, 69, 0, 0, 0, 1, 0, 0, 0, 200 }, socket.frames[0]);
            // A refused draw counts nothing; a done one counts the draw and the wheel stops on 2x.
            GameFixture.Receive(29 * 256 + 69, Body((ushort)4, 0u, 0u, 0u));
            // The refused reply leaves the count of done draws at 1.
            Assert.Equal(1, mode.pLuckyVo.times);
            // The accepted reply gives the rate 20000 and 400 of item 900001. 160 frames let the
            // spin finish, after which one draw is left.
            GameFixture.Receive(29 * 256 + 69, Body((ushort)0, 20000u, 900001u, 400u));
            Player.Run(160);
            Assert.EndsWith("[29d41d]1[-]", GameFixture.Text(cat, "diam/choujiang/times"));
            Assert.True(Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.IsOpened);

            // With the day's draws used up the draw button only says so.
            mode.pLuckyVo.times = 3;
            // With all 3 draws done, the choice button no longer opens the tips panel.
            Player.Click(cat.Find("diam/choujiang/btn_choice").gameObject);
            Assert.False(cat.Find("tips").gameObject.activeSelf);
            Singleton<Fortunecatview>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
            // The wheel data and the log are reset on the shared mode, so the gold wheel tests do
            // not see them.
            mode.pLuckyVo = null;
            mode.PLuckyCatLoglist = new List<PLuckyCatLog>();
        }

        [Fact]
        public void TheGiftPacksWindowOpensOnItsFirstPackSet()
        {
            InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
            // One pack set, 201, with a single pack.
            GameFixture.Receive(29 * 256 + 30, Body((ushort)1, 201u, (byte)1, "Value packs", "Diamond packs, a few a day", "Small pack", 1800000000u,
                (ushort)1, (byte)1, 60u, (byte)0, (byte)3, (byte)1, (byte)0, (ushort)1, 100001u, 10u, (byte)1));
            // Guide id 313 opens the gift packs window on its own, without the recharge tabs.
            UIGuideConst.openByUIGuideID(313);
            Player.Run(2);
            Transform view = Singleton<InvestPlanViewHaoLi>.Instance.gameObject.transform;
            Assert.Equal("Value packs", GameFixture.Text(view, "bg/biaoti/title_bg/title"));
            // The first and only pack set's tab is on when the window opens, and its title and
            // info fill the page.
            Assert.True(view.Find("function/grid/201").GetComponent<UIToggle>().value);
            Assert.Equal("Value packs", GameFixture.Text(view, "function/grid/201/background/name"));
            Assert.Equal("Diamond packs, a few a day", GameFixture.Text(view, "haoli/info"));
            Singleton<InvestPlanViewHaoLi>.Instance.CloseView();
            // The gift pack list is emptied for later tests.
            mode.UpdateHaoliList(new List<PSuperGift>());
        }

        [Fact]
        public void AStormDayEventShowsItsGoalsAndATakenRewardLeavesTheList()
        {
            // Guide id 370 opens the storm day view, which asks for its events with 29,93.
            UIGuideConst.openByUIGuideID(370);
            Player.Run(1);
            Assert.Contains(new byte[] { 29, 93 }, socket.frames);
            // One event, id 5, "Mount feeding". Its 2000 shows as "20%" on the overview, and its
            // progress is 3. Two goals follow, goal 2 and goal 5, each with one good, and the body
            // ends with an empty second list.
            GameFixture.Receive(29 * 256 + 93, Body((ushort)1, 5u, "Mount feeding", (byte)1, 2000u, 3u, 1800000000u,
                (ushort)2, (byte)1, 2u, (ushort)1, 100001u, 2u, (byte)0,
                           (byte)2, 5u, (ushort)1, 100002u, 3u, (byte)0,
                (ushort)0));
            Player.Run(1);
            Transform view = Singleton<StormDayView>.Instance.gameObject.transform;
            // The event's tab is named by its id, 5, and tab 0 is the overview.
            Assert.Equal("Mount feeding", view.Find("left/grid/5/background/name").GetComponent<UILabel>().text);
            Assert.Equal("20%", view.Find("one/info/labnum").GetComponent<UILabel>().text);

            // the tabs are one group: the event's tab turns the overview's off and shows its page,
            // and the overview's turns the event's off again
            Player.Click(view.Find("left/grid/5").gameObject);
            Assert.False(view.Find("left/grid/0").GetComponent<UIToggle>().value);
            Assert.False(view.Find("one").gameObject.activeSelf);
            Player.Click(view.Find("left/grid/0").gameObject);
            Assert.False(view.Find("left/grid/5").GetComponent<UIToggle>().value);
            Assert.True(view.Find("one").gameObject.activeSelf);
            Player.Click(view.Find("left/grid/5").gameObject);
            // The goal rows are named by their goal values, so row 2 is the reachable goal.
            Transform goal = view.Find("two/right/grid/2");
            Assert.Equal("100001", goal.Find("items/0/icon").GetComponent<UISprite>().spriteName);
            socket.frames.Clear();
            Player.Click(goal.Find("btn_get").gameObject);
            // The take carries event 5 as four bytes, then the goal's byte 1.
            Assert.Equal(new byte[] { 29, 94, 0, 0, 0, 5, 1 }, socket.frames[0]);
            // The goal of 5 is not reached at 3: its button takes nothing.
            Assert.False(view.Find("two/right/grid/5/btn_get").GetComponent<Button>().isEnabled);

            // A refused take keeps the goal's row; a done one takes it off the list.
            GameFixture.Receive(29 * 256 + 94, Body((ushort)4, 5u, (byte)1));
            Assert.True(goal.gameObject.activeSelf);
            GameFixture.Receive(29 * 256 + 94, Body((ushort)0, 5u, (byte)1));
            // The row may either be gone or only be hidden, so both cases pass.
            Assert.False(view.Find("two/right/grid/2") != null && view.Find("two/right/grid/2").gameObject.activeSelf);

            // The event ends (an empty list) while its tab is chosen: the next opening shows the overview.
            GameFixture.Receive(29 * 256 + 93, Body((ushort)0));
            // The view is closed while the event's tab is still chosen, so the reopening has to
            // fall back to the overview page.
            Singleton<StormDayView>.Instance.CloseView();
            UIGuideConst.openByUIGuideID(370);
            Player.Run(1);
            Assert.True(Singleton<StormDayView>.Instance.gameObject.transform.Find("one").gameObject.activeSelf);
            Singleton<StormDayView>.Instance.CloseView();
        }

        [Fact]
        public void TheSignInCalendarShowsTheDaysSignedAndAnUnpaidDoubleDayAsksToPay()
        {
            // Row 1 of the calendar, 5 days signed, today's double reward waits for a payment.
            GameFixture.Receive(29 * 256 + 3, Body((byte)1, (byte)5, (byte)1, (byte)0));
            // Guide id 16 opens the sign-in calendar and sends 29,3. The same reply is fed again
            // so the open view builds from it.
            UIGuideConst.openByUIGuideID(16);
            Assert.Contains(new byte[] { 29, 3 }, socket.frames);
            GameFixture.Receive(29 * 256 + 3, Body((byte)1, (byte)5, (byte)1, (byte)0));
            Transform view = Singleton<com.game.module.LoginAward.LoginAwardView>.Instance.gameObject.transform;
            // The companion's name is wrapped in colour markup.
            Assert.Equal("[FED600]Fox[-]", view.Find("right/petName").GetComponent<UILabel>().text);
            // 5 days signed out of the calendar's 28.
            Assert.Equal("5/28", view.Find("bottom/slider/label").GetComponent<UILabel>().text);
            // The grid rows are named by two digits from 00: row 00 (day 1) carries the signed
            // tag, and row 04 (day 5) glows.
            Assert.True(view.Find("content/grid/00/getTag").gameObject.activeSelf);
            Assert.True(view.Find("content/grid/04/outGlow").gameObject.activeSelf);
            // Row 06, day 7, shows its reward icon 100090.
            Assert.Equal("100090", view.Find("content/grid/06/icon").GetComponent<UISprite>().spriteName);

            Assert.False(view.Find("chongzhitip").gameObject.activeSelf);
            // Clicking the glowing day 5, whose double reward waits on a payment, shows the
            // recharge tip and sends no sign-in.
            Player.Click(view.Find("content/grid/04").gameObject);
            Assert.True(view.Find("chongzhitip").gameObject.activeSelf);
            Singleton<com.game.module.LoginAward.LoginAwardView>.Instance.CloseView();
        }

        [Fact]
        public void TheSignInsOpenDayIsSignedAndItsGoodsFlyIntoTheRewardWindow()
        {
            // 3 days signed, the fourth can be signed today: the server sends it on entering and
            // again when the screen asks.
            GameFixture.Receive(29 * 256 + 3, Body((byte)1, (byte)3, (byte)2, (byte)0));
            UIGuideConst.openByUIGuideID(16);
            // The second reply is the one the opened screen receives after asking.
            GameFixture.Receive(29 * 256 + 3, Body((byte)1, (byte)3, (byte)2, (byte)0));
            Transform view = Singleton<LoginAwardView>.Instance.gameObject.transform;
            // Row 03, the fourth day, glows because it can be signed today.
            Assert.True(view.Find("content/grid/03/outGlow").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("content/grid/03").gameObject);
            // The sign-in request is only the 29,4 pair, with no body.
            Assert.Equal(new byte[] { 29, 4 }, socket.frames[0]);
            // The sign-in is accepted, then the calendar follows with 4 days signed and the third
            // byte 0. The glow goes out and the slider reads 4/28.
            GameFixture.Receive(29 * 256 + 4, Body((ushort)0));
            GameFixture.Receive(29 * 256 + 3, Body((byte)1, (byte)4, (byte)0, (byte)0));
            Transform alert = Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.gameObject.transform;
            // The reward window's first slot, grid/1, shows the count 4.
            Assert.Equal("4", GameFixture.Text(alert, "grid/1/num"));
            Assert.Equal("4/28", GameFixture.Text(view, "bottom/slider/label"));
            Assert.False(view.Find("content/grid/03/outGlow").gameObject.activeSelf);
            Singleton<LoginAwardView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
        }

        [Fact]
        public void AGiftCodeGoesOutOnlyOnceTypedAndItsGoodsFlyIntoTheRewardWindow()
        {
            // the settings window's code button opens the code page
            Singleton<SystemSettingNewView>.Instance.OpenView();
            // The code button is found under SystemSettingView's window, and clicking it opens the
            // code page.
            Player.Click(Singleton<SystemSettingView>.Instance.gameObject.transform.Find("window/btn_cdkey").gameObject);
            GameObject page = Singleton<CdKeyView>.Instance.gameObject;
            socket.frames.Clear();

            // With the input empty, confirming sends no request.
            Player.Click(page.transform.Find("btn_queding").gameObject);
            Assert.Empty(socket.frames);
            UIInput input = page.transform.Find("inp_cdkey").GetComponent<UIInput>();
            input.value = "VIP8";
            Player.Click(page.transform.Find("btn_queding").gameObject);
            // After 29,5 and the byte 1, the code goes out as its length in two bytes (0,4)
            // followed by its four ASCII characters.
            Assert.Equal(new byte[] { 29, 5, 1, 0, 4, (byte)'V', (byte)'I', (byte)'P', (byte)'8' }, socket.frames[0]);

            // A refused code stays to be corrected; a good one is emptied and its goods shown.
            GameFixture.Receive(29 * 256 + 5, Body((ushort)1, (ushort)0));
            Assert.Equal("VIP8", input.value);
            GameFixture.Receive(29 * 256 + 5, Body((ushort)0, (ushort)1, 100003u, 2u, (byte)1));
            // After the accepted reply the input is emptied, and the code's goods, 100003 x2,
            // reach the reward window.
            Assert.Equal("", input.value);
            Transform alert = Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.gameObject.transform;
            Assert.Equal("100003", alert.Find("grid/1/icon").GetComponent<UISprite>().spriteName);
            Player.Click(page.transform.Find("btn_close").gameObject);
            // The code page's close button closes only the code page; the settings window is
            // closed by CloseView after it.
            Assert.False(Singleton<CdKeyView>.Instance.IsOpened);
            Singleton<SystemSettingNewView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
        }

        [Fact]
        public void TheDownloadGiftIsTakenOnceTheDownloadIsDone()
        {
            Singleton<DownloadGiftView>.Instance.OpenView();
            Transform view = Singleton<DownloadGiftView>.Instance.gameObject.transform;
            Player.Click(view.Find("body/btn_get").gameObject);
            // 0,0x0F,0x42,0x70 is 1000048 as four bytes, the same value the reply echoes back.
            Assert.Equal(new byte[] { 29, 6, 0, 0x0F, 0x42, 0x70 }, socket.frames[0]);
            GameFixture.Receive(29 * 256 + 6, Body((ushort)0, 1000048u));
            // Once the gift is taken, its button is disabled and the taken text shows.
            Assert.False(view.Find("body/btn_get").GetComponent<Button>().isEnabled);
            Assert.True(view.Find("body/lab_gettxt").gameObject.activeSelf);
            Singleton<DownloadGiftView>.Instance.CloseView();
        }

        [Fact]
        public void TheDaysGiftAsksForItsGiftsAndShowsTheirDaysAndGoods()
        {
            // Guide id 368 opens the days gift, and its first request is the bare 29,7 pair.
            UIGuideConst.openByUIGuideID(368);
            Assert.Equal(new byte[] { 29, 7 }, socket.frames[0]);
            // Two gifts: day 2 with 100001 x3, and day 5 with 100003 x1. The grid rows are
            // numbered from 0.
            GameFixture.Receive(29 * 256 + 7, Body((ushort)2, 2u, (ushort)1, 100001u, 3u, (byte)1, 5u, (ushort)1, 100003u, 1u, (byte)1));
            Transform view = Singleton<DaysGiftView>.Instance.gameObject.transform;
            Assert.Equal("2", GameFixture.Text(view, "Grid/0/day"));
            Assert.Equal("5", GameFixture.Text(view, "Grid/1/day"));
            Assert.Equal("100003", view.Find("Grid/1/item/icon").GetComponent<UISprite>().spriteName);
            Singleton<DaysGiftView>.Instance.CloseView();
            // opened again, the new window shows the gifts held
            UIGuideConst.openByUIGuideID(368);
            view = Singleton<DaysGiftView>.Instance.gameObject.transform;
            Assert.Equal("5", GameFixture.Text(view, "Grid/1/day"));
            Singleton<DaysGiftView>.Instance.CloseView();
        }

        [Fact]
        public void TakingTheLoginGiftAsksTheServerAndItsAnswerSetsTheNextGift()
        {
            ActivityMode mode = Singleton<ActivityMode>.Instance;
            // Pending login gift id 3 on day 3; the later assert on LoginDay shows this second 3
            // is the day.
            mode.SetLoginGift(3, 3);
            mode.GetLoginReward();
            // The take carries gift id 3 as four bytes.
            Assert.Equal(new byte[] { 29, 8, 0, 0, 0, 3 }, socket.frames[0]);
            // A refused take leaves the gift pending.
            GameFixture.Receive(29 * 256 + 8, Body((ushort)1, 0u, 0u));
            // The refused reply's zeros are not applied, so the gift id stays at 3.
            Assert.Equal(3u, mode.LoginRewardId);
            // The accepted reply sets the next gift to 5 and the day to 4.
            GameFixture.Receive(29 * 256 + 8, Body((ushort)0, 5u, 4u));
            Assert.Equal(5u, mode.LoginRewardId);
            Assert.Equal(4u, mode.LoginDay);
            // Both values are set back to zero, so the shared mode holds no pending gift after
            // this test.
            mode.SetLoginGift(0, 0);
        }

        [Fact]
        public void TheTreasureDrawShowsItsFreeDrawsAndADrawsRewardsFlyIntoTheRewardWindow()
        {
            // Three free gold draws, no cool-down; the diamond draw's free one in an hour.
            GameFixture.Receive(33 * 256 + 1, Body((ushort)3, 0u, 3600u));
            // The 33_3 body: the values 1 and 1001, then three item ids. The second, 100002, shows
            // in part3's slot 1.
            GameFixture.Receive(33 * 256 + 3, Body(1u, 1001u, (ushort)3, 100001u, 100002u, 100003u));
            // Guide id 11 opens the treasure draw view.
            UIGuideConst.openByUIGuideID(11);
            // The cool-down labels are drawn once a second.
            Player.Run(31);
            Transform view = Singleton<LuckDrawView>.Instance.gameObject.transform;
            // Three free draws out of the day's 5.
            Assert.Equal("Free draws today：3/5", view.Find("part1/time").GetComponent<UILabel>().text);
            Assert.Equal("100002", view.Find("part3/items/1/icon").GetComponent<UISprite>().spriteName);

            socket.frames.Clear();
            Player.Click(view.Find("part1/btn_one").gameObject);
            // With free gold draws left, the single draw sends the mode byte 1.
            Assert.Equal(new byte[] { 33, 2, 1 }, socket.frames[0]);
            // With the view still open the server reports no free gold draw left: the button buys one.
            GameFixture.Receive(33 * 256 + 1, Body((ushort)0, 0u, 3600u));
            socket.frames.Clear();
            Player.Click(view.Find("part1/btn_one").gameObject);
            // After the 33_1 update reports 0 free draws, the same button sends the mode byte 2.
            Assert.Equal(new byte[] { 33, 2, 2 }, socket.frames[0]);

            // A refused draw opens no reward window; a done one shows its eight rewards.
            GameFixture.Receive(33 * 256 + 2, Body((ushort)4, (byte)1, (ushort)0));
            Assert.False(Singleton<HunXiaRewardView>.Instance.IsOpened);
            // Each of the eight rewards is id 100000 + i%3 + 1 with count i. Traced: i=1 gives
            // 100002 x1, i=2 gives 100003 x2, i=3 gives 100001 x3.
            List<object> draw = new List<object> { (ushort)0, (byte)1, (ushort)8 };
            for (uint i = 1; i <= 8; i++)
            {
                draw.AddRange(new object[] { 100000u + i % 3 + 1, i, (byte)1, (byte)0, 0u, (byte)0 });
            }
            GameFixture.Receive(33 * 256 + 2, Frame(draw.ToArray()));
            // Three frames let the reward window lay out its slots.
            Player.Run(3);
            Transform rewards = Singleton<HunXiaRewardView>.Instance.gameObject.transform;
            // Slot icon/1 holds the second reward, from i=2: 100003 with count 2.
            Assert.Equal("100003", rewards.Find("icon/1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("2", rewards.Find("icon/1/num").GetComponent<UILabel>().text);
            Singleton<HunXiaRewardView>.Instance.CloseView();
            Singleton<LuckDrawView>.Instance.CloseView();
        }

        [Fact]
        public void TheTreasureDrawsExchangeListsItsPrizesAndAnExchangeSpendsItsPoints()
        {
            GameFixture.Receive(33 * 256 + 3, Body(1u, 1001u, (ushort)3, 100001u, 100002u, 100003u));
            UIGuideConst.openByUIGuideID(11);
            Player.Run(1);
            GameObject draw = Singleton<LuckDrawView>.Instance.gameObject;
            socket.frames.Clear();
            // The exchange button hides the draw view, and after a frame the exchange list request
            // 33,7 has been sent.
            Player.Click(draw.transform.Find("btn_exchange").gameObject);
            Player.Run(1);
            Assert.Equal(new byte[] { 33, 7 }, socket.frames[0]);
            Assert.False(draw.activeSelf);
            // 150 points: the stones (100) can be had, the pills (300) not.
            GameFixture.Receive(33 * 256 + 6, Body(150u));
            // Two prizes: prize 1 is 100002 x5 for 100 points, and prize 3 is 100001 x10 for 300
            // points.
            GameFixture.Receive(33 * 256 + 7, Body((ushort)2, 1u, 100002u, 5u, 100u, 3u, 100001u, 10u, 300u));
            Transform view = Singleton<Assets.Scripts.com.game.module.LuckDraw.TreasureExchangeView>.Instance.gameObject.transform;
            Assert.True(view.gameObject.activeSelf);
            Assert.EndsWith("150[-]", GameFixture.Text(view, "myScore"));
            Assert.EndsWith("x5[-]", GameFixture.Text(view, "items/0/name"));
            Assert.Equal("300", GameFixture.Text(view, "items/1/cost"));
            // 300 is above the 150 points held, so that price is coloured red.
            Assert.Equal(com.game.consts.ColorConst.RED_COLOR, view.Find("items/1/cost").GetComponent<UILabel>().color);

            socket.frames.Clear();
            Player.Click(view.Find("items/0").gameObject);
            // Picking a prize opens a confirm dialog, and its confirm button sends the exchange.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            // The exchange carries prize 1 as four bytes, then the item 100002 (0x0186A2) as four
            // bytes.
            Assert.Equal(new byte[] { 33, 8, 0, 0, 0, 1, 0, 1, 0x86, 0xA2 }, socket.frames[0]);
            // The stones fly into the reward window and the points left colour the stones' price red.
            GameFixture.Receive(33 * 256 + 8, Body((ushort)0, 100002u, 5u));
            // The points fall to 50, below the stones' 100, which turns their price red.
            GameFixture.Receive(33 * 256 + 6, Body(50u));
            Transform alert = Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.gameObject.transform;
            Assert.Equal("100002", alert.Find("grid/1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal(com.game.consts.ColorConst.RED_COLOR, view.Find("items/0/cost").GetComponent<UILabel>().color);
            Player.Click(view.Find("btnClose").gameObject);
            // Closing the exchange view shows the draw view again.
            Assert.True(draw.activeSelf);
            Singleton<LuckDrawView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.resetGoods();
        }

        [Fact]
        public void ALivenessBoxNotYetReachedShowsItsRewardsInTheTips()
        {
            // The player level is saved and set to 1 so the box is not yet reached; it is restored
            // at the end.
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 1;
            // A 53_1 reply with three zeros is fed before the experience view opens on its RCHD
            // page.
            GameFixture.Receive(53 * 256 + 1, Body((ushort)0, (ushort)0, (ushort)0));
            Singleton<ExperienceView>.Instance.OpenView(com.game.Public.Confirm.ExperienceViewType.RCHD);
            Player.Run(1);
            // The liveness slider's item named 80 is clicked while its box is not yet reached,
            // which opens the tips view.
            Player.Click(Singleton<ExperienceView>.Instance.gameObject.transform.Find("activitys/liveness/SliderScrollView/slider/items/80").gameObject);
            Transform tips = Singleton<HuoYueTipsView>.Instance.gameObject.transform;
            // The tips view lists the box's reward: 100021 x2.
            Assert.Equal("100021", tips.Find("get/items/0/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("2", GameFixture.Text(tips, "get/items/0/num"));
            Player.Click(tips.Find("btn_close").gameObject);
            Assert.False(Singleton<HuoYueTipsView>.Instance.IsOpened);
            Singleton<ExperienceView>.Instance.CloseView();
            com.game.vo.MeVo.instance.Level = level;
        }

        [Fact]
        public void TheMaidsFollowButtonOffersTheMonthCardAtItsPrice()
        {
            // Registered today, the month card (daily goal 17) not bought.
            uint regTime = com.game.vo.MeVo.instance.regTime;
            // The registration time is set to the server's current timestamp. The original value,
            // saved above, is restored at the end.
            com.game.vo.MeVo.instance.regTime = (uint)com.game.module.SystemData.ServerTime.Instance.Timestamp;
            // buyFlag 0 and the 48_4 reply with goal 17 at state 0 leave the month card unbought.
            Singleton<Com.Game.Module.Maid.MaidMode>.Instance.buyFlag = 0;
            GameFixture.Receive(48 * 256 + 4, Body((ushort)1, (byte)17, (byte)0));
            // Guide id 325 opens the maid view, and its follow button opens the month card view.
            UIGuideConst.openByUIGuideID(325);
            Player.Run(2);
            Player.Click(Singleton<Com.Game.Module.Maid.MaidView>.Instance.gameObject.transform.Find("follow").gameObject);
            Transform card = Singleton<Assets.Scripts.com.game.module.VIP.VIPYueKaWuXianView>.Instance.gameObject.transform;
            Assert.Equal("Buy for ¥25", GameFixture.Text(card, "btn_yueka/label1"));
            Singleton<Assets.Scripts.com.game.module.VIP.VIPYueKaWuXianView>.Instance.CloseView();
            // OutLookView, which opened along with the maid view, is closed as well.
            Singleton<OutLookView>.Instance.CloseView();
            // The daily goal list is set back to null, so the next daily goal test asks the server
            // again.
            DailyGoalMode.Instance.dailyGoalList = null;
            com.game.vo.MeVo.instance.regTime = regTime;
        }

        [Fact]
        public void InTheCheckModeAVipInfoWithMorePointsStillSetsTheLevelAndPoints()
        {
            Assets.Scripts.com.game.module.VIP.VIPModel vip = Assets.Scripts.com.game.module.VIP.VIPModel.Instance;
            // The VIP level and points are saved and sent back through a 32_1 reply at the end.
            uint level = vip.vipLevel, exp = vip.exp;
            // Level 3 with 1500 points is set first, before the check mode is switched on.
            GameFixture.Receive(32 * 256 + 1, Body((byte)3, 1500u, (ushort)0));
            // Key 100 set to "1" turns on the mode the test name calls the check mode.
            GameConfig.setKeyStringDic(new List<PKeyString> { new PKeyString { key = 100, val = "1" } });
            GameFixture.Receive(32 * 256 + 1, Body((byte)4, 3000u, (ushort)0));
            // The key goes back to "0" before the asserts, so a failed assert cannot leave the
            // mode on for other tests.
            GameConfig.setKeyStringDic(new List<PKeyString> { new PKeyString { key = 100, val = "0" } });
            // Level 4 and 3000 points are taken even in check mode, and MeVo's vip follows the new
            // level.
            Assert.Equal(4u, vip.vipLevel);
            Assert.Equal(3000u, vip.exp);
            Assert.Equal(4u, com.game.vo.MeVo.instance.vip);
            // The saved level and points are fed back through the same reply.
            GameFixture.Receive(32 * 256 + 1, Body((byte)level, exp, (ushort)0));
        }

        [Fact]
        public void TheCardDrawDealsItsBoardAndADrawnCardTurnsToItsGoods()
        {
            // Guide id 170 opens the card draw and sends 79,1.
            UIGuideConst.openByUIGuideID(170);
            Assert.Contains(new byte[] { 79, 1 }, socket.frames);
            // A bonus pool of 5000, then 12 cards. Card i holds the byte 0, item 100000 + i%3 + 1
            // and the count i.
            List<object> info = new List<object> { 5000u, (ushort)12 };
            for (uint i = 1; i <= 12; i++)
            {
                info.AddRange(new object[] { (byte)0, 100000u + i % 3 + 1, i });
            }
            // One record, "Lucky" with 3000 of item 900001, then a list count of 0, the byte 1 and
            // the ushort 5.
            info.AddRange(new object[] { (ushort)1, "Lucky", 900001u, 3000u, (ushort)0, (byte)1, (ushort)5 });
            GameFixture.Receive(79 * 256 + 1, Frame(info.ToArray()));
            Transform view = Singleton<DivinationView>.Instance.gameObject.transform;
            Assert.True(view.gameObject.activeSelf);
            // The bonus pool counts up from the layout's 0 over thirty frames.
            Player.Run(31);
            Assert.Equal("5000", GameFixture.Text(view, "left/num"));
            Assert.Contains("Lucky", GameFixture.Text(view, "left/maxRewardBg/desc"));

            // Dealing turns the cards over and shows the first draw's cost.
            Player.Click(view.Find("right/btn_start").gameObject);
            // 70 frames let the dealing play out. After it, the start button is hidden and the
            // first draw is free.
            Player.Run(70);
            Assert.False(view.Find("right/btn_start").gameObject.activeSelf);
            Assert.Equal("Free", GameFixture.Text(view, "right/icon/num"));
            socket.frames.Clear();
            Player.Click(view.Find("scrollview/cards/3/Beimian").gameObject);
            // Clicking the back of card 3 sends the draw for card 3.
            Assert.Equal(new byte[] { 79, 2, 3 }, socket.frames[0]);

            // A refused draw leaves the card face down; a done one turns it to its goods.
            GameFixture.Receive(79 * 256 + 2, Body((ushort)4, (ushort)0, (ushort)0));
            Assert.True(view.Find("scrollview/cards/3/Beimian").gameObject.activeSelf);
            // The accepted reply turns card 3 to 100003 x3. Thirty frames let the flip finish
            // before the back is checked hidden.
            GameFixture.Receive(79 * 256 + 2, Body((ushort)0, (ushort)1, (byte)3, 100003u, 3u, (ushort)0));
            Player.Run(30);
            Assert.False(view.Find("scrollview/cards/3/Beimian").gameObject.activeSelf);
            Assert.Equal("100003", view.Find("scrollview/cards/3/item/icon").GetComponent<UISprite>().spriteName);
            Singleton<DivinationView>.Instance.CloseView();
        }

        /// <summary>
        /// Builds one red packet record in reply order: id, a byte, sender id 1002 as a ulong, a
        /// byte, the sender's name, a byte, a uint, the byte 0, 1000, 5, 1, the state byte, then 0.
        /// The tests vary only the id, name and state.
        /// </summary>
        private static object[] Packet(uint id, string name, byte state)
        {
            return new object[] { id, (byte)1, 1002ul, (byte)1, name, (byte)1, 1700000000u, (byte)0, 1000u, (byte)5, (byte)1, state, 0u };
        }

        /// <summary>
        /// Joins a reply's leading fields, one or more packet records and any trailing fields into
        /// a single frame, so list replies can repeat Packet.
        /// </summary>
        private static MemoryStream PacketBody(object[] head, object[] packet, params object[] tail)
        {
            List<object> all = new List<object>(head);
            all.AddRange(packet);
            all.AddRange(tail);
            return Frame(all.ToArray());
        }

        [Fact]
        public void ANewRedPacketOpensThePacketListWhereItIsGrabbed()
        {
            // A 54_3 reply with one new packet id, 77, turns on the main screen's packet tip.
            GameFixture.Receive(54 * 256 + 3, Body((ushort)1, 77u));
            Assert.True(Singleton<RedPacketMode>.Instance.ShowMainViewTips);
            // The main screen's packet tip asks for the first new packet; its details open the list.
            Singleton<RedPacketMode>.Instance.isRedPointClick = true;
            // With the tip marked clicked, the packet's 54_4 details, ending in the message "Good
            // luck", open the list view. Opening sends 54,8,1,1 for the list and 54,1.
            GameFixture.Receive(54 * 256 + 4, PacketBody(new object[] { (ushort)0 }, Packet(77, "Rich", 1), "Good luck"));
            Player.Run(1);
            Assert.True(Singleton<RedPacketView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 54, 8, 1, 1 }, socket.frames);
            Assert.Contains(new byte[] { 54, 1 }, socket.frames);

            // The list reply: three bytes of 1, a count of 1, and packet 77 in state 1, which
            // shows the grab button.
            GameFixture.Receive(54 * 256 + 8, PacketBody(new object[] { (byte)1, (byte)1, (byte)1, (ushort)1 }, Packet(77, "Rich", 1)));
            Transform row = Singleton<RedPacketView>.Instance.gameObject.transform.Find("left/RedPacketsList/ScrollView/Grid/item");
            Assert.Equal("Rich", row.Find("name").GetComponent<UILabel>().text);
            Assert.True(row.Find("btn_rob").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(row.Find("btn_rob").gameObject);
            // The grab carries packet 77 as four bytes.
            Assert.Equal(new byte[] { 54, 9, 0, 0, 0, 77 }, socket.frames[0]);

            // A refused grab leaves the packet to grab; a done one marks it taken.
            GameFixture.Receive(54 * 256 + 9, Body((ushort)4, 77u, (byte)0, 0u, (byte)1, "Rich"));
            // A refused grab leaves recvState at 1. An accepted one sets it to 2 and stores the
            // 200 diamonds grabbed.
            Assert.Equal(1, Singleton<RedPacketMode>.Instance.GetRecvDataById(77).recvState);
            GameFixture.Receive(54 * 256 + 9, Body((ushort)0, 77u, (byte)0, 200u, (byte)1, "Rich"));
            Assert.Equal(2, Singleton<RedPacketMode>.Instance.GetRecvDataById(77).recvState);
            Assert.Equal(200u, Singleton<RedPacketMode>.Instance.GetRecvDataById(77).diam);
            // Closed and opened again, the new layout's list shows the packets as the first did.
            Singleton<RedPacketView>.Instance.CloseView();
            // The list view is reopened on the world tab and the list reply is fed again, now with
            // packet 77 in state 2; the reused row still shows it.
            Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.world);
            Player.Run(1);
            GameFixture.Receive(54 * 256 + 8, PacketBody(new object[] { (byte)1, (byte)1, (byte)1, (ushort)1 }, Packet(77, "Rich", 2)));
            row = Singleton<RedPacketView>.Instance.gameObject.transform.Find("left/RedPacketsList/ScrollView/Grid/item");
            Assert.True(row.gameObject.activeSelf);
            Assert.Equal("Rich", row.Find("name").GetComponent<UILabel>().text);
            Singleton<RedPacketView>.Instance.CloseView();
        }

        [Fact]
        public void TheRecordTabShowsTheSentPacketsInPlaceOfThePacketsToGrab()
        {
            Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.world);
            Player.Run(1);
            Transform view = Singleton<RedPacketView>.Instance.gameObject.transform;
            Transform grid = view.Find("left/RedPacketsList/ScrollView/Grid");
            // Two packets to grab, 77 from "Rich" and 79 from "Ivo", fill the row and one clone.
            GameFixture.Receive(54 * 256 + 8, PacketBody(new object[] { (byte)1, (byte)1, (byte)1, (ushort)2 }, Packet(77, "Rich", 1), Packet(79, "Ivo", 1)));
            socket.frames.Clear();
            Player.Click(view.Find("left/Togfunction/record").gameObject);
            // The record tab asks for the sent packets with 54,7,1,1.
            Assert.Equal(new byte[] { 54, 7, 1, 1 }, socket.frames[0]);

            // One packet sent: 500 diamonds in 10, 4 grabbed; it alone shows, where the two to grab showed.
            GameFixture.Receive(54 * 256 + 7, Body((byte)1, (byte)1, (byte)1, (ushort)1, 78u, (byte)1, 1700000200u, (byte)0, 500u, 500u, (byte)10, (byte)4, (byte)0));
            // The clone row left from the second packet is hidden, and the first row is reused for
            // the sent packet without a grab button.
            Assert.False(grid.Find("item(Clone)").gameObject.activeSelf);
            Assert.Equal("Red packet", GameFixture.Text(grid, "item/name"));
            Assert.Equal("500", GameFixture.Text(grid, "item/show_Count/count"));
            Assert.False(grid.Find("item/btn_rob").gameObject.activeSelf);
            Singleton<RedPacketView>.Instance.CloseView();
        }

        [Fact]
        public void TheSendTabAloneIsOnAndItsPacketGoesOutAs54_2OnceConfirmed()
        {
            // A 71_22 reply with 5000 is fed before the view opens.
            GameFixture.Receive(71 * 256 + 22, Body(5000u));
            Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.world);
            Player.Run(1);
            Transform view = Singleton<RedPacketView>.Instance.gameObject.transform;
            // The send tab turns off both the grab and record tabs and shows the send form.
            Player.Click(view.Find("left/Togfunction/Send").gameObject);
            Assert.False(view.Find("left/Togfunction/Rob").GetComponent<UIToggle>().value);
            Assert.False(view.Find("left/Togfunction/record").GetComponent<UIToggle>().value);
            Assert.True(view.Find("left/sendRedPacket").gameObject.activeSelf);

            // The world and guild tabs are one group: with no guild the guild tab says so and leaves the world tab alone on.
            uint guild = com.game.vo.MeVo.instance.guildId;
            // With no guild, the guild tab leaves the world tab on and the title unchanged. The
            // saved guild id is restored right after.
            com.game.vo.MeVo.instance.guildId = 0;
            Player.Click(view.Find("function/guild").gameObject);
            Assert.True(view.Find("function/world").GetComponent<UIToggle>().value);
            Assert.False(view.Find("function/guild").GetComponent<UIToggle>().value);
            Assert.Equal("Red packets", GameFixture.Text(view, "title"));
            com.game.vo.MeVo.instance.guildId = guild;

            // The form starts at 100 diamonds in 5 packets; one more step of packets makes 10.
            Player.Click(view.Find("left/sendRedPacket/btn_increase_count").gameObject);
            socket.frames.Clear();
            Player.Click(view.Find("left/sendRedPacket/btn_send").gameObject);
            Player.Run(1);
            // Sending opens ConfirmView2; its confirm button sends the packet.
            Player.Click(Player.Find("UIRoot/ConfirmView2(Clone)/tanchuang1/btn_queding"));
            // Only the first eight bytes are compared: 54,2, the byte 1, 100 diamonds as four
            // bytes, and 10 packets. Any further bytes are not checked.
            Assert.Equal(new byte[] { 54, 2, 1, 0, 0, 0, 100, 10 }, socket.frames[0][..8]);
            Singleton<RedPacketView>.Instance.CloseView();
        }

        /// <summary>
        /// Packs reply fields in order by their runtime type. Values of any other type, such as an
        /// int literal without a cast, add nothing, so callers cast each field or give it a suffix.
        /// </summary>
        private static MemoryStream Frame(params object[] fields)
        {
            MemoryStream ms = new MemoryStream();
            foreach (object f in fields)
            {
                if (f is byte b) ms.writeUByte(b);
                else if (f is ushort s) ms.writeUShort(s);
                else if (f is uint u) ms.writeUInt(u);
                else if (f is ulong l) ms.writeULong(l);
                else if (f is string str) ms.writeString(str);
            }
            // The stream is rewound so the message reader starts from the first field.
            ms.Position = 0;
            return ms;
        }

        [Fact]
        public void GrowthGoalsArriveThenAnUpdateReplacesTheGoalWithItsId()
        {
            // A new DailyGoalMode, not the singleton, so the shared view state is not touched and
            // the event fires only for this test.
            DailyGoalMode mode = new DailyGoalMode();
            List<int> codes = new List<int>();
            mode.dataUpdated += (sender, code) => codes.Add(code);

            GrowTaskInfoMsg_48_1 info = new GrowTaskInfoMsg_48_1();
            // Two goals: id 1 (state 1, value 3) and id 2 (state 0, value 1).
            info.read(Frame((ushort)2, 1u, (byte)1, 3u, 2u, (byte)0, 1u));
            mode.UpdateGrowInfo(info.taskList);
            GrowTaskUpdateMsg_48_2 update = new GrowTaskUpdateMsg_48_2();
            // The update holds id 1 with state 2 and a new id 5.
            update.read(Frame((ushort)2, 1u, (byte)2, 3u, 5u, (byte)0, 0u));
            mode.UpdateGrowTask(update.updateList);

            // The update replaces goal 1 where it stands and adds goal 5 at the end, giving 1, 2,
            // 5. Each call raises one GROW_TAST event.
            Assert.Equal(new[] { 1u, 2u, 5u }, mode.growTaskList.ConvertAll(t => t.id));
            Assert.Equal(2, mode.growTaskList[0].state);
            Assert.Equal(new[] { (int)DailyGoalMode.DataUpdateType.GROW_TAST, (int)DailyGoalMode.DataUpdateType.GROW_TAST }, codes);
        }

        [Fact]
        public void DailyGoalTipsShowOnlyWhileAGoalWaitsToBeClaimed()
        {
            DailyGoalMode mode = new DailyGoalMode();
            // An empty mode shows no tip, and looking up a missing goal returns null.
            Assert.False(mode.ShowTipsDaily);
            Assert.Null(mode.GetPDailyGoal(17));

            // Goal 17 in state 1 turns the tip on; goal 3 is already in state 2.
            mode.UpdateInfo(new List<PDailyGoal> { new PDailyGoal { id = 17, state = 1 }, new PDailyGoal { id = 3, state = 2 } });
            Assert.True(mode.ShowTipsDaily);
            Assert.Equal(1, mode.GetPDailyGoal(17).state);

            // Setting state 2 on the stored object turns the tip off, which shows the property
            // reads the list each time.
            mode.GetPDailyGoal(17).state = 2;
            Assert.False(mode.ShowTipsDaily);
        }

        [Fact]
        public void ARouletteDrawSpendsAFreeSpinFirstAndTheWheelTurnsToItsPrize()
        {
            GiftLuckyRouletteMode mode = new GiftLuckyRouletteMode();
            // Wheel 1 with one free spin and the count 3, offering 100002 x1 and 100001 x2.
            PLuckyRoulette wheel = new PLuckyRoulette { id = 1, free = 1, count = 3 };
            wheel.reward.Add(new PGoodsSimple { id = 100002, count = 1 });
            wheel.reward.Add(new PGoodsSimple { id = 100001, count = 2 });
            mode.infoList.Add(wheel);
            mode.currRouletteVO = wheel;
            List<int> codes = new List<int>();
            mode.dataUpdatedWithParam += (sender, code, param) => codes.Add(code);

            GiftLuckyRouletteOpenMsg_29_36 draw = new GiftLuckyRouletteOpenMsg_29_36();
            // A draw on wheel 1 giving 100001 x2.
            draw.read(Frame(1u, 100001u, 2u, 100001u, 2u));
            mode.UpdateOpen(draw);

            // The free spin is spent first, so free falls to 0 and count stays at 3. Two events
            // follow, 1002 then 1003.
            Assert.Equal(0u, wheel.free);
            Assert.Equal(3u, wheel.count);
            Assert.Equal(new[] { 1002, 1003 }, codes);
            GiftLuckyRouletteOpenMsg_29_36 next = mode.GetNextReward();
            // The reply object itself is queued and handed back as the next reward.
            Assert.Same(draw, next);
            // 100001 x2 matches the wheel's second reward, index 1. An unknown id gives 0.
            Assert.Equal(1, mode.getRewardIndexById(wheel, next.goodsid, next.num));
            Assert.Equal(0, mode.getRewardIndexById(wheel, 999, 1));
        }

        [Fact]
        public void TheRouletteLogKeepsTheLastTwelveDrawsNewestFirst()
        {
            GiftLuckyRouletteMode mode = new GiftLuckyRouletteMode();
            // With no current wheel, AddLog stores nothing.
            mode.AddLog("Hero", 100001, 1);
            Assert.Empty(mode.dicLog);

            mode.currRouletteVO = new PLuckyRoulette { id = 4 };
            // 13 draws are logged on wheel 4, numbered 1 to 13.
            for (uint i = 1; i <= 13; i++)
            {
                mode.AddLog("Hero", 100001, i);
            }
            List<PLuckyRouletteLog> log = mode.dicLog[4];
            // Only 12 are kept, newest first: 13 at the head and 2 last, so draw 1 is dropped.
            Assert.Equal(12, log.Count);
            Assert.Equal(13u, log[0].num);
            Assert.Equal(2u, log[11].num);
        }

        [Fact]
        public void AJoinReplyOpensTheRoomAndAKickOfThePlayerTakesHimToTheHall()
        {
            var mode = Singleton<com.game.module.RedPacketReplay.RedPacketReplayMode>.Instance;
            var room = Singleton<Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView>.Instance;
            var hall = Singleton<Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayEnterView>.Instance;
            // The player's own id, used below to tell the player apart from the other room member.
            ulong me = com.game.vo.MeVo.instance.Id;
            // A refused join opens nothing.
            GameFixture.Receive(91 * 256 + 4, Body((ushort)4, (ushort)7, (ushort)0));
            Assert.False(room.IsOpened);
            // The join for room 7 lists two players: the player with state 0 and id me+1 with
            // state 1.
            GameFixture.Receive(91 * 256 + 4, Body((ushort)0, (ushort)7, (ushort)2, me, (byte)0, me + 1, (byte)1));
            Assert.True(room.IsOpened);
            Assert.True(mode.IsInRoom());
            Assert.Equal(2, mode.Players.Count);

            // Another player kicked leaves the room open; the player kicked goes to the hall.
            GameFixture.Receive(91 * 256 + 15, Body((ushort)0, me + 1));
            Assert.True(room.IsOpened);
            GameFixture.Receive(91 * 256 + 15, Body((ushort)0, me));
            Assert.False(room.IsOpened);
            Assert.True(hall.IsOpened);
            // The hall is closed and QuitSuccess clears the shared mode's room.
            hall.CloseView();
            mode.QuitSuccess();
        }

        [Fact]
        public void JoiningARoomPutsThePlayerInItAndQuittingTakesHimOut()
        {
            // A new mode, kept apart from the singleton used by the room view above.
            com.game.module.RedPacketReplay.RedPacketReplayMode mode = new com.game.module.RedPacketReplay.RedPacketReplayMode();
            Assert.False(mode.IsInRoom());

            ChainJoinRoomMsg_91_4 join = new ChainJoinRoomMsg_91_4();
            // Room 7 with one player, 1001, in state 0.
            join.read(Frame((ushort)0, (ushort)7, (ushort)1, 1001ul, (byte)0));
            mode.UpdateRoomPlayers(join.roomId, join.list);
            ChainUpdateStateMsg_91_6 ready = new ChainUpdateStateMsg_91_6();
            // The 91_6 update sets player 1001's state to 1.
            ready.read(Frame((ushort)0, 1001ul, (byte)1));
            mode.UpdatePlayerState(ready.roleId, ready.state);

            Assert.True(mode.IsInRoom());
            Assert.Equal(1, mode.Players[0].state);
            // QuitSuccess leaves the room and empties the player list.
            mode.QuitSuccess();
            Assert.False(mode.IsInRoom());
            Assert.Empty(mode.Players);
        }
    }
}
