using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.KingWar;
using com.elrinia.bases.display.character;
using com.game;
using com.game.module.BraveDuel;
using com.game.module.CrossTeamDuel;
using com.game.module.Experience;
using com.game.module.main;
using com.game.module.PVPLd;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.MPAutomaticKill;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// PvP: the duel, melee and brave duel screens opened as their openers open them
    /// (an activity's opening hint, the activity list), the reply frames in and the widgets, a
    /// click and the request frame out; the automatic-kill invitation's bubble; the king war
    /// result's bubble and alert; the tournament's replies read into KingWarMode and raise the codes its views listen for; the live finals
    /// ranking's row updates; the request bytes of module 65; cross coins.
    /// </summary>
    [Collection("Game")]
    public class PvpTests : IDisposable
    {
        private readonly GameFixture fixture;
        private readonly SentFrames socket = new SentFrames();

        public PvpTests(GameFixture fixture)
        {
            this.fixture = fixture;
            AppNet.gameNet = socket;
        }

        public void Dispose()
        {
            AppNet.gameNet = fixture.Socket;
        }

        /// <summary>
        /// The role stands in the city (the activity hints open on a city or field map).
        /// </summary>
        private static void InTheCity()
        {
            if (MapParser.Instance.MapVo != null && MapParser.Instance.MapId == 10000)
            {
                return;
            }
            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
        }

        /// <summary>
        /// The melee: its state push (59_1, open) brings its opening hint; the hint's go button
        /// opens the melee screen, which asks for the first ranking page (59_2) and the role's own
        /// row (59_3) and shows them; the match button asks 59_10, whose answer opens the matching
        /// screen, and its cancel asks 59_11. A match refused for its cool-down (5903) opens nothing.
        /// </summary>
        [Fact]
        public void TheMeleeHintOpensTheMeleeScreenWithItsRanksAndAMatchOpensTheMatchingScreen()
        {
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 101;
            InTheCity();
            Singleton<ActivityOpenHintView>.Instance.CloseView();
            Receive(59, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 1800); });
            Assert.True(Singleton<ActivityOpenHintView>.Instance.IsOpened);
            Transform hint = Singleton<ActivityOpenHintView>.Instance.gameObject.transform;
            Assert.Equal("Melee", Text(hint, "item/name"));

            socket.frames.Clear();
            Player.Click(hint.Find("btn_queding").gameObject);
            Player.Run(2);
            Assert.True(Singleton<PVPLuanDouView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 59, 2, 1 }, socket.frames);
            Assert.Contains(new byte[] { 59, 3 }, socket.frames);
            Receive(59, 2, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUShort(ms, 1);
                proto_util.writeString(ms, "Rival");
                proto_util.writeUInt(ms, 500);
                proto_util.writeUInt(ms, 12);
            });
            Receive(59, 3, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 300); proto_util.writeUInt(ms, 5); proto_util.writeShort(ms, 0); });
            Player.Run(2);
            Transform view = Singleton<PVPLuanDouView>.Instance.gameObject.transform;
            Assert.Equal("Rival", Text(view, "panel/rankGrid/00/name"));
            Assert.Equal("500", Text(view, "panel/rankGrid/00/score"));
            Assert.Equal("2", Text(view, "MyRankItem/pos"));
            Assert.Equal("300", Text(view, "MyRankItem/score"));
            Assert.False(view.Find("RankNone").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("btn_startFight").gameObject);
            Assert.Equal(new byte[] { 59, 10 }, socket.frames[0]);
            Receive(59, 10, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); });
            Assert.True(Singleton<MatchingView>.Instance.IsOpened);
            Player.Click(Singleton<MatchingView>.Instance.gameObject.transform.Find("btn_cancel").gameObject);
            Assert.Contains(new byte[] { 59, 11 }, socket.frames);
            Assert.False(Singleton<MatchingView>.Instance.IsOpened);

            Receive(59, 10, ms => { proto_util.writeUShort(ms, 5903); proto_util.writeUInt(ms, 30); });
            Assert.False(Singleton<MatchingView>.Instance.IsOpened);
            Singleton<PVPLuanDouView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// The melee's log: the melee screen's log button asks today's log (59_4), whose answer opens
        /// the log window with the role's totals and its rows (a kill takes two: the kill with its
        /// points, and whom the killed one was); its close button closes it.
        /// </summary>
        [Fact]
        public void TheMeleeLogButtonAsksTodaysLogWhoseAnswerOpensTheLogWindow()
        {
            Singleton<PVPLuanDouView>.Instance.OpenView();
            socket.frames.Clear();
            Player.Click(Singleton<PVPLuanDouView>.Instance.gameObject.transform.Find("btn_log").gameObject);
            Assert.Equal(new byte[] { 59, 4 }, socket.frames[0]);
            Receive(59, 4, ms =>
            {
                foreach (uint n in new uint[] { 420, 6, 2, 1, 95, 3, 2 })
                {
                    proto_util.writeUInt(ms, n);
                }
                proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 60);
                proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "Rival");
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 1002);
                proto_util.writeUInt(ms, 20);
                // a second kill, of a role with no title
                proto_util.writeUInt(ms, 80);
                proto_util.writeUByte(ms, 1);
                proto_util.writeString(ms, "Stranger");
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 20);
            });
            Transform log = Singleton<PvpLdRecordView>.Instance.gameObject.transform;
            Assert.Equal("[8b7560]Score: [-][5e4641]420[-]", Text(log, "part/score"));
            Assert.Equal("[8b7560]Time: [-][5e4641]01:35[-]", Text(log, "part/time"));
            Assert.Equal("Killed", Text(log, "part/bg/scrollView/item/action"));
            Assert.Equal("+20 points", Text(log, "part/bg/scrollView/item/score"));
            Assert.Equal("Killed by", Text(log, "part/bg/scrollView/item(Clone)/action"));
            Transform last = null;
            foreach (Transform row in log.Find("part/bg/scrollView"))
            {
                if (row.name == "item(Clone)") last = row;
            }
            Assert.Equal("Killed by", Text(last, "action"));
            Assert.Equal(string.Empty, Text(last, "name"));
            Assert.False(log.Find("none").gameObject.activeSelf);

            Player.Click(log.Find("part/btn_close").gameObject);
            Assert.False(Singleton<PvpLdRecordView>.Instance.IsOpened);
            Singleton<PVPLuanDouView>.Instance.CloseView();
        }

        /// <summary>
        /// The brave duel: its state push (111_1) brings its opening hint, which opens the brave
        /// duel screen by its activity id; the screen asks 111_2 and shows wins and score; the match
        /// button asks 111_4, whose answer opens the matching screen and the cancel's answer (111_5)
        /// closes it; a refused match (an error code) opens nothing.
        /// </summary>
        [Fact]
        public void TheBraveDuelHintOpensItsScreenWithWinsAndScoreAndAMatchWaitsForAnOpponent()
        {
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 101;
            InTheCity();
            Singleton<ActivityOpenHintView>.Instance.CloseView();
            Receive(111, 1, ms => proto_util.writeUShort(ms, 1800));
            Assert.True(Singleton<ActivityOpenHintView>.Instance.IsOpened);
            Transform hint = Singleton<ActivityOpenHintView>.Instance.gameObject.transform;
            Assert.Equal("Brave duel", Text(hint, "item/name"));

            socket.frames.Clear();
            Player.Click(hint.Find("btn_queding").gameObject);
            Assert.True(Singleton<BraveDuelView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 111, 2 }, socket.frames);
            Receive(111, 2, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 1000);
                proto_util.writeUInt(ms, 200);
                proto_util.writeUInt(ms, 2);
                proto_util.writeUInt(ms, 40);
                proto_util.writeUInt(ms, 10);
                proto_util.writeUInt(ms, 40);
                proto_util.writeUByte(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            Transform view = Singleton<BraveDuelView>.Instance.gameObject.transform;
            Assert.Equal("2/10", Text(view, "win"));
            Assert.Equal("40", Text(view, "score"));

            socket.frames.Clear();
            Player.Click(view.Find("btn_match").gameObject);
            Assert.Equal(new byte[] { 111, 4 }, socket.frames[0]);
            Receive(111, 4, ms => proto_util.writeUShort(ms, 0));
            Assert.True(Singleton<MatchingView>.Instance.IsOpened);
            Receive(111, 5, ms => proto_util.writeUShort(ms, 0));
            Assert.False(Singleton<MatchingView>.Instance.IsOpened);
            Receive(111, 4, ms => proto_util.writeUShort(ms, 1));
            Assert.False(Singleton<MatchingView>.Instance.IsOpened);
            Singleton<BraveDuelView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// The brave duel's ranking (its screen's rank button asks 111_3) opens on the role's own
        /// section and lists that section's rows with their rewards, the role's at place 6 too.
        /// </summary>
        [Fact]
        public void TheBraveDuelRankButtonListsTheRolesSectionWithItsRewards()
        {
            Singleton<BraveDuelView>.Instance.OpenView();
            Receive(111, 2, ms =>
            {
                proto_util.writeUByte(ms, 2); proto_util.writeUShort(ms, 6); proto_util.writeUShort(ms, 0);
                proto_util.writeULong(ms, 1000); proto_util.writeUInt(ms, 200); proto_util.writeUInt(ms, 2);
                proto_util.writeUInt(ms, 40); proto_util.writeUInt(ms, 10); proto_util.writeUInt(ms, 40);
                proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 0);
            });
            socket.frames.Clear();
            Player.Click(Singleton<BraveDuelView>.Instance.gameObject.transform.Find("btn_rank").gameObject);
            Assert.Equal(new byte[] { 111, 3 }, socket.frames[0]);
            Receive(111, 3, ms =>
            {
                proto_util.writeShort(ms, 3);
                proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 1); proto_util.writeString(ms, "Other"); proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 12);
                proto_util.writeUByte(ms, 2); proto_util.writeUShort(ms, 1); proto_util.writeString(ms, "Rival"); proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 9);
                proto_util.writeUByte(ms, 2); proto_util.writeUShort(ms, 6); proto_util.writeString(ms, "Hero"); proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 2);
            });
            Player.Run(1);

            Transform view = Singleton<BraveDuelRankView>.Instance.gameObject.transform;
            Assert.True(view.Find("function/1").GetComponent<UIToggle>().value);
            Assert.Equal("6", Text(view, "bottom/rank"));
            Transform grid = view.Find("reward/panel/grid");
            Assert.Equal("Rival", Text(grid, "0/name"));
            Assert.Equal("S2", Text(grid, "0/sever"));
            Assert.Equal("Hero", Text(grid, "1/name"));
            Assert.Equal("6", Text(grid, "1/rank"));
            Assert.Equal("900003", grid.Find("1/items/0/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("1700", Text(grid, "1/items/0/num"));
            Singleton<BraveDuelRankView>.Instance.CloseView();
            Singleton<BraveDuelView>.Instance.CloseView();
        }

        /// <summary>
        /// The duel, from its activity row (61): the screen asks the role's duel panel (36_1) and
        /// shows the score, the rank and the dragon ranking's rows; the rewards button lists the rank
        /// rewards of the role's power bracket with its rank's row marked; the cross-server ranking button
        /// asks page 1 (36_13), whose reply opens the cross ranking with its rows. Unranked (rank 0)
        /// shows the word for it and an empty top list shows no rows.
        /// </summary>
        [Fact]
        public void TheDuelScreenShowsTheRolesScoreRankAndTopRowsAndAsksTheCrossRanking()
        {
            Singleton<ExperienceMode>.Instance.OpenExperieItem(61);
            Assert.True(Singleton<PVPDuelView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 36, 1 }, socket.frames);
            Receive(36, 1, ms =>
            {
                proto_util.writeUInt(ms, 120);
                proto_util.writeUInt(ms, 3);
                proto_util.writeInt(ms, 3);
                proto_util.writeShort(ms, 2);
                proto_util.writeULong(ms, 2001);
                proto_util.writeString(ms, "Rival");
                proto_util.writeUInt(ms, 9);
                proto_util.writeUInt(ms, 300);
                proto_util.writeULong(ms, 1001);
                proto_util.writeString(ms, "Hero");
                proto_util.writeUInt(ms, 4);
                proto_util.writeUInt(ms, 120);
            });
            Transform view = Singleton<PVPDuelView>.Instance.gameObject.transform;
            Assert.Equal("120", Text(view, "longhu/myjf"));
            Assert.Equal("3", Text(view, "longhu/mypm"));
            Assert.Equal("Rival", Text(view, "longhu/panel/list/01/name"));
            Assert.Equal("300", Text(view, "longhu/panel/list/01/fen"));
            Assert.Equal("Hero", Text(view, "longhu/panel/list/02/name"));
            Assert.False(view.Find("longhu/panel/list/03").gameObject.activeSelf);

            Player.Click(view.Find("longhu/btn_jl").gameObject);
            Player.Run(1);
            Transform rewards = Singleton<PVPDuelRankView>.Instance.gameObject.transform;
            Assert.True(rewards.Find("menu_grid/0").GetComponent<UIToggle>().value);
            Assert.Contains("3", Text(rewards, "lab_myRank"));
            Transform grid = rewards.Find("panel/grid");
            Assert.False(grid.GetChild(1).Find("select").gameObject.activeSelf);
            Assert.True(grid.GetChild(2).Find("select").gameObject.activeSelf);
            Assert.Equal("Ranks 4-10", Text(grid.GetChild(3), "label"));
            Player.Click(rewards.Find("btn_close").gameObject);

            // opened again, the rewards show their tab and rows as the first time
            Player.Click(view.Find("longhu/btn_jl").gameObject);
            Player.Run(1);
            rewards = Singleton<PVPDuelRankView>.Instance.gameObject.transform;
            Assert.True(rewards.Find("menu_grid/0").GetComponent<UIToggle>().value);
            Assert.Equal("Ranks 4-10", Text(rewards.Find("panel/grid").GetChild(3), "label"));
            Player.Click(rewards.Find("btn_close").gameObject);
            Assert.False(Singleton<PVPDuelRankView>.Instance.IsOpened);

            socket.frames.Clear();
            Player.Click(view.Find("longhu/btn_kfph").gameObject);
            Assert.Contains(new byte[] { 36, 13, 1 }, socket.frames);
            Receive(36, 13, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 1);
                proto_util.writeULong(ms, 2001);
                proto_util.writeString(ms, "Rival");
                proto_util.writeUInt(ms, 300);
                proto_util.writeUShort(ms, 2);
            });
            Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
            Assert.True(Singleton<PVPDuelRankCrossView>.Instance.IsOpened);
            Transform cross = Singleton<PVPDuelRankCrossView>.Instance.gameObject.transform;
            Assert.Equal("Rival", Text(cross, "panel/grid/001/name"));
            Assert.Equal("300", Text(cross, "panel/grid/001/jifen"));
            Assert.Contains(LanguageManager.GetWord("PVPDuelRankView_100"), Text(cross, "desclbls/lab_myRank"));
            Singleton<PVPDuelRankCrossView>.Instance.CloseView();

            Receive(36, 1, ms => { proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeInt(ms, 0); proto_util.writeShort(ms, 0); });
            Assert.Equal(LanguageManager.GetWord("PVPDuelView_200"), Text(view, "longhu/mypm"));
            Assert.False(view.Find("longhu/panel/list/01").gameObject.activeSelf);
            Singleton<PVPDuelView>.Instance.CloseView();
        }

        /// <summary>
        /// The duel's open state (36_17, pushed on entering) lets the duel screen's start button ask
        /// for a match (36_5).
        /// </summary>
        [Fact]
        public void TheDuelsOpenStateLetsItsStartButtonAskForAMatch()
        {
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 101;
            InTheCity();
            Receive(36, 17, ms => proto_util.writeUByte(ms, 1));
            Singleton<ActivityOpenHintView>.Instance.CloseView();
            Singleton<ExperienceMode>.Instance.OpenExperieItem(61);
            Transform start = Singleton<PVPDuelView>.Instance.gameObject.transform.Find("btn_start");
            Assert.True(start.GetComponent<Button>().isEnabled);

            socket.frames.Clear();
            Player.Click(start.gameObject);
            Assert.Equal(new byte[] { 36, 5 }, socket.frames[0]);
            Receive(36, 17, ms => proto_util.writeUByte(ms, 0));
            Singleton<PVPDuelView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// The automatic-kill event: an invitation (89_2) lights the main screen's bubble; a click
        /// asks to accept it, and OK sends the entry request (89_1) and puts the bubble out.
        /// </summary>
        [Fact]
        public void AnAutomaticKillInvitationLightsTheBubbleAndAcceptingItAsksToEnter()
        {
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 30;
            InTheCity();
            Singleton<MainView>.Instance.OpenView();
            Receive(89, 2, ms => proto_util.writeString(ms, "Rival"));
            Assert.True(Singleton<MPAutomaticKillMode>.Instance.BeInvite);
            Player.Run(90);
            Transform bubble = Singleton<MainView>.Instance.gameObject.transform.Find("bottom/container/tips/mpakTips");
            Assert.True(bubble.gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(bubble.gameObject);
            Assert.False(Singleton<MPAutomaticKillMode>.Instance.BeInvite);
            Assert.Empty(socket.frames);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 89, 1 }, socket.frames[0]);
            Player.Run(90);
            Assert.False(bubble.gameObject.activeSelf);
            Singleton<MainView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }
        /// <summary>
        /// The king war's finals result (65_19: the server's placed finalists) makes the first one
        /// the champion, stands its figure in the city and lights the main screen's king war
        /// bubble; the bubble opens the result alert: the finalist's name and level, the title of
        /// the finals row of its place and that row's two server rewards. Its flower button asks
        /// for the finalist's flowers (52_4) and closes the alert.
        /// </summary>
        [Fact]
        public void TheKingWarResultLightsTheBubbleWhoseAlertShowsTheFinalistWithItsPlacesTitleAndRewards()
        {
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 30;
            InTheCity();
            Singleton<MainView>.Instance.OpenView();
            Receive(65, 19, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeULong(ms, 3001);
                proto_util.writeString(ms, "King");
                proto_util.writeUShort(ms, 120);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 56000);
                proto_util.writeULong(ms, 0);
                proto_util.writeULong(ms, 3001);
                proto_util.writeString(ms, "King");
                proto_util.writeUShort(ms, 120);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 2);
                for (int i = 0; i < 7; i++)
                {
                    proto_util.writeUInt(ms, 0);
                }
            });
            Assert.Equal("King", KingWarMode.Instance.TopRole.name);
            PlayerDisplay figure = AppMap.Instance.GetPlayer("2009");
            Assert.Equal("KingWarTopRole", figure.GoBase.name);
            Player.Run(90);
            Transform bubble = Singleton<MainView>.Instance.gameObject.transform.Find("bottom/container/tips/kingwarTips");
            Assert.True(bubble.gameObject.activeSelf);

            Player.Click(bubble.gameObject);
            Transform alert = Singleton<KingWarAlert>.Instance.gameObject.transform;
            Assert.Equal("King", Text(alert, "window/name"));
            Assert.Equal("120", Text(alert, "window/head/lv"));
            Assert.Equal("[FFFFFF]Title: [-][FED600]Martial Runner-up[-]", Text(alert, "window/rank"));
            Assert.Equal("100001", alert.Find("window/item1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("10", Text(alert, "window/item1/num"));
            Assert.Equal("110101", alert.Find("window/item2/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("3", Text(alert, "window/item2/num"));

            socket.frames.Clear();
            Player.Click(alert.Find("window/btn_flower").gameObject);
            Assert.Equal(new byte[] { 52, 4, 0, 0, 0, 0, 0, 0, 0x0B, 0xB9 }, socket.frames[0]);
            Assert.False(Singleton<KingWarAlert>.Instance.IsOpened);

            Singleton<WaitingView>.Instance.CloseView();
            AppMap.Instance.remove(figure);
            KingWarMode.Instance.UpdateFinalResult(new KingWarFinalResultMsg_65_19());
            KingWarMode.Instance.TopRole = null;
            Singleton<MainView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        private static MemoryStream Body(params byte[] bytes)
        {
            return new MemoryStream(bytes);
        }

        [Fact]
        public void AQualifyingRankingPageFillsTheModeAndRaisesCode3()
        {
            // page 1 of 2, own rank 2, one row: rank 1, role 7, "Ab", vip 0, phase 2, score 300
            MemoryStream body = Body(1, 2, 0, 2, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 7, 0, 2, (byte)'A', (byte)'b', 0, 2, 0, 0, 1, 44);
            KingWarQualifyRankMsg_65_3 msg = new KingWarQualifyRankMsg_65_3();
            msg.read(body);
            List<int> codes = new List<int>();
            KingWarMode.Instance.dataUpdated += (sender, code) => codes.Add(code);

            KingWarMode.Instance.UpdateCrossRankInfo(msg);

            Assert.Equal(2, KingWarMode.Instance.PrimaryRankInfo.myRank);
            Assert.Equal(2, KingWarMode.Instance.PrimaryRankInfo.pageSum);
            PKwQualifyRank row = KingWarMode.Instance.PrimaryRankInfo.list[0];
            Assert.Equal("Ab", row.name);
            Assert.Equal(2, row.phase);
            Assert.Equal(300u, row.score);
            Assert.Equal(body.Length, body.Position);
            Assert.Contains(KingWarMode.UPDATE_PRIMARY_RANK, codes);
        }

        [Fact]
        public void ALiveRankingUpdateReplacesTheRolesRowOrAddsIt()
        {
            KingWarRealRecordMsg_65_14 all = new KingWarRealRecordMsg_65_14();
            all.list.Add(new PKwFinalRank { roleId = 1, score = 10 });
            KingWarMode.Instance.UpdateFightInfo(all);

            KingWarRecordUpdateMsg_65_15 same = new KingWarRecordUpdateMsg_65_15();
            same.record = new PKwFinalRank { roleId = 1, score = 30 };
            KingWarMode.Instance.UpdateFightInfo(same);
            KingWarRecordUpdateMsg_65_15 other = new KingWarRecordUpdateMsg_65_15();
            other.record = new PKwFinalRank { roleId = 2, score = 5 };
            KingWarMode.Instance.UpdateFightInfo(other);

            Assert.Equal(2, KingWarMode.Instance.FightRankList.Count);
            Assert.Equal(30u, KingWarMode.Instance.FightRankList[0].score);
            Assert.Equal(2ul, KingWarMode.Instance.FightRankList[1].roleId);
        }

        [Fact]
        public void CheeredRolesCountDoubleCharmAndAnEmptyResultHasNoFinalist()
        {
            KingWarEncourageInfoMsg_65_17 cheers = new KingWarEncourageInfoMsg_65_17();
            cheers.list.Add(5);
            KingWarMode.Instance.UpdataCheerInfo(cheers);
            KingWarMode.Instance.UpdataCheerInfo(new KingWarUpdateEncourageMsg_65_18 { roleId = 6 });
            Assert.True(KingWarMode.Instance.isDoubleCharm(5));
            Assert.True(KingWarMode.Instance.isDoubleCharm(6));
            Assert.False(KingWarMode.Instance.isDoubleCharm(7));

            KingWarMode.Instance.UpdateFinalResult(new KingWarFinalResultMsg_65_19());
            Assert.Null(KingWarMode.Instance.GetKingWarResultTipsRole());
        }

        [Fact]
        public void RequestsCarryModuleSubAndTheirArguments()
        {
            Assert.Equal(new byte[] { 65, 13, 2 }, Module_65.write_65_13(2).ToArray());
            Assert.Equal(new byte[] { 65, 5 }, Module_65.write_65_5().ToArray());
            Assert.Equal(new byte[] { 36, 16, 2 }, Module_36.write_36_16(2).ToArray());
            Assert.Equal(new byte[] { 59, 12, 0, 2, 0, 100, 1, 44 }, Module_59.write_59_12(new List<ushort> { 100, 300 }).ToArray());
        }

        /// <summary>
        /// The cross team duel, from the team screen's row for its map (96203): a match asks 49_2
        /// alone (1) for that map; the match answer for it goes to the duel's mode; the team formed
        /// for that map (49_5), in the city, opens the duel's panel (fights left and cross coins of
        /// 93_1) and its start screen (open and seconds of 93_3); the teams matched (93_6) open the
        /// screen with both sides' heads, a side of one showing one; the fight's result (93_8) shows
        /// won and each fighter's kills, deaths and coins.
        /// </summary>
        [Fact]
        public void TheCrossTeamDuelsMapMatchesFromTheTeamScreenTheMatchedTeamsShowTheirHeadsAndTheResultItsFighters()
        {
            uint coins = MeVo.instance.ctdCoin;
            EnterMap(10000);
            // opened before, the screen chose the current map's row, which went with it
            Singleton<com.game.module.Team.TeamView>.Instance.OpenView();
            Player.Run(1);
            Singleton<com.game.module.Team.TeamView>.Instance.CloseView();
            Player.Run(1);
            Singleton<com.game.module.Team.TeamView>.Instance.OpenView();
            Player.Run(1);
            Transform team = Singleton<com.game.module.Team.TeamView>.Instance.gameObject.transform;
            Assert.False(team.Find("btn_match").gameObject.activeSelf);
            Player.Click(team.Find("maplist/grid/Beast Battlefield").gameObject);
            Assert.True(team.Find("btn_match").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(team.Find("btn_match").gameObject);
            Assert.Equal(new byte[] { 49, 2, 1, 0, 1, 0x77, 0xCB }, socket.frames[0]);

            Receive(49, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 96203); proto_util.writeUByte(ms, 1); });
            Assert.Equal(1, CrossTeamDuelMode.Instance.matchType);
            Receive(93, 3, ms => { proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 1800); });
            Receive(93, 1, ms => { proto_util.writeUByte(ms, 3); proto_util.writeUInt(ms, 120); });
            Receive(49, 5, ms =>
            {
                proto_util.writeUInt(ms, 1);
                proto_util.writeUInt(ms, 96203);
                PTeamMember.writeLoop(ms, new List<PTeamMember> { new PTeamMember { pos = 1, id = MeVo.instance.Id, name = "Hero", mapId = 10000, sex = 1, job = 1, lvl = 101 } });
            });
            Transform panel = Singleton<CrossTeamDuelView>.Instance.gameObject.transform;
            Assert.Equal("3", Text(panel, "times"));
            Assert.Equal("120", Text(panel, "coin"));
            Transform start = Singleton<CrossTeamDuelStartView>.Instance.gameObject.transform;
            Assert.True(start.Find("open").gameObject.activeSelf);
            Assert.Equal("1800", Text(start, "time"));
            Action<MemoryStream, byte, ulong, string, byte> player = (ms, pos, id, name, job) =>
            {
                proto_util.writeUByte(ms, pos);
                proto_util.writeULong(ms, id);
                proto_util.writeString(ms, name);
                proto_util.writeUByte(ms, job);
            };
            Receive(93, 6, ms =>
            {
                proto_util.writeShort(ms, 1);
                player(ms, 1, 1001, "Hero", 1);
                proto_util.writeShort(ms, 2);
                player(ms, 1, 2001, "Rival", 2);
                player(ms, 2, 2002, "Lily", 3);
            });
            Transform heads = Singleton<CrossTeamDuelMatchOkView>.Instance.gameObject.transform;
            Assert.Equal("Hero", Text(heads, "headMy/0/name"));
            Assert.False(heads.Find("headMy/1").gameObject.activeSelf);
            Assert.Equal("Rival", Text(heads, "headEnemy/0/name"));
            Assert.Equal("Lily", Text(heads, "headEnemy/1/name"));
            Assert.False(heads.Find("headEnemy/2").gameObject.activeSelf);

            Receive(93, 8, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeULong(ms, 1001);
                proto_util.writeString(ms, "Hero");
                proto_util.writeUByte(ms, 1);
                proto_util.writeUShort(ms, 101);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 30);
                proto_util.writeUByte(ms, 1);
            });
            Transform result = Singleton<CrossTeamDuelResultView>.Instance.gameObject.transform;
            Assert.True(result.Find("win").gameObject.activeSelf);
            Assert.False(result.Find("lose").gameObject.activeSelf);
            Assert.Equal("Hero 2/0 +30\n", Text(result, "list"));
            Singleton<CrossTeamDuelResultView>.Instance.CloseView();
            Singleton<CrossTeamDuelMatchOkView>.Instance.CloseView();
            Singleton<CrossTeamDuelStartView>.Instance.CloseView();
            Singleton<CrossTeamDuelView>.Instance.CloseView();
            Singleton<com.game.module.Team.TeamView>.Instance.CloseView();
            Receive(49, 6, ms => proto_util.writeUByte(ms, 0));
            Com.Game.Module.TeamCopy.TeamCopyMode.Instance.IsLeader = false;
            MeVo.instance.ctdCoin = coins;
        }

        [Fact]
        public void CrossCoinsGoToTheRoleAndTellTheShop()
        {
            List<int> codes = new List<int>();
            CrossTeamDuelMode.Instance.dataUpdated += (sender, code) => codes.Add(code);

            CrossTeamDuelMode.Instance.UpdateCTDCoin(75);

            Assert.Equal(75u, MeVo.instance.ctdCoin);
            Assert.Contains((int)CrossTeamDuelMode.MODIFY_DATA_TYPE.CTD_COIN_CHANGE, codes);
        }

        /// <summary>
        /// The tournament joins the activity list: with its stage open (65_1: qualifying) its row under
        /// the timed tab shows Go, and the row's button opens the tournament screen, which asks the
        /// role's qualifying info (65_2) and page 1 of the ranking (65_3) and shows the grade; its
        /// rewards button opens the qualifying rewards with the role's grade and its row marked. In
        /// the finals the row opens the finals, whose places show their titles.
        /// </summary>
        [Fact]
        public void TheActivityListsTournamentRowOpensTheTournamentWhoseRewardsShowTheRolesGrade()
        {
            Receive(53, 1, ms => { proto_util.writeUShort(ms, 40); proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0); });
            Receive(65, 1, ms => proto_util.writeUByte(ms, 1));
            Singleton<ExperienceView>.Instance.OpenView();
            Player.Run(1);
            Transform list = Singleton<ExperienceView>.Instance.gameObject.transform;
            Player.Click(list.Find("left/ckb_jjkq").gameObject);
            Transform join = null;
            foreach (Transform row in list.Find("activitys/right1/Grid"))
            {
                if (row.gameObject.activeSelf && Text(row, "title") == "Tournament")
                {
                    join = row.Find("join");
                }
            }
            Player.Run(1);
            Assert.Equal("Go", Text(join, "label"));

            socket.frames.Clear();
            Player.Click(join.gameObject);
            Assert.True(Singleton<KingWarView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 65, 2 }, socket.frames);
            Assert.Contains(new byte[] { 65, 3, 1 }, socket.frames);
            Receive(65, 2, ms =>
            {
                proto_util.writeUByte(ms, 3);
                foreach (uint n in new uint[] { 850, 150, 6, 2 })
                {
                    proto_util.writeUInt(ms, n);
                }
                proto_util.writeUShort(ms, 0);
            });
            Transform view = Singleton<KingWarView>.Instance.gameObject.transform;
            Assert.Equal("Gold", Text(view, "right_1/txts/duanwei"));
            Assert.Equal("850", Text(view, "right_1/txts/score"));

            Player.Click(view.Find("right_1/btn_see_awards").gameObject);
            Transform awards = Singleton<KingWarAwardsShowView>.Instance.gameObject.transform;
            Assert.Equal("My grade: Gold", Text(awards, "lab_myRank"));
            Transform grid = awards.Find("panel/grid");
            Assert.Equal("Gold", Text(grid.GetChild(3), "label"));
            Assert.True(grid.GetChild(3).Find("select").gameObject.activeSelf);
            Assert.False(grid.GetChild(2).Find("select").gameObject.activeSelf);
            Singleton<KingWarAwardsShowView>.Instance.CloseView();
            Singleton<KingWarView>.Instance.CloseView();

            // in the finals (65_1: 3) the row opens the finals, each place showing its title
            Receive(65, 1, ms => proto_util.writeUByte(ms, 3));
            Player.Click(join.gameObject);
            view = Singleton<KingWarView>.Instance.gameObject.transform;
            Assert.Equal("3001", view.Find("right_2/1/title/title/0/image").GetComponent<UISprite>().spriteName);
            Assert.Equal("3003", view.Find("right_2/3/title/title/0/image").GetComponent<UISprite>().spriteName);
            Receive(65, 1, ms => proto_util.writeUByte(ms, 1));
            Singleton<KingWarView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
        }
    }
}
