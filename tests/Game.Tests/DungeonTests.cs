using System;
using System.IO;
using com.game;
using Assets.Scripts.com.game.consts;
using com.game.module.ContendBoss;
using com.game.module.test;
using Com.Game.Module.Boss;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using com.game.module.DungeonEnter;
using Com.Game.Module.Exploration;
using Assets.Scripts.com.game.module.BossBook;
using com.game.module.CrossBoss;
using com.game.module.SurviveDungeon;
using com.game.module.StarWar;
using com.game.module.StarMaze;
using com.game.module.Experience;
using com.game.module.Tips;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.RedTower;
using Assets.Scripts.com.game.module.Role.Goods;
using com.net;
using com.game.module.map;
using com.game.Public.Revive;
using com.elrinia.bases.display.character;
using com.game.sound;
using com.game.module.Task;
using com.game.module.TeamDungeon;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.GuardShengZong;
using Proto;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Dungeons, towers and bosses: each screen opened as the player opens it, a reply
    /// frame in and the view's widgets, a click and the request frame out; then the rules the
    /// copies rest on (an error reply changes nothing, the entries left count down).
    /// </summary>
    [Collection("Game")]
    public class DungeonTests : IDisposable
    {
        private static readonly SentFrames socket = new SentFrames();
        private readonly byte job;
        private readonly int level;

        public DungeonTests(GameFixture fixture)
        {
            // Main's controls registered their handlers at start; the requests go to this socket.
            socket.frames.Clear();
            AppNet.gameNet = socket;
            // the screens show goods for the role's job; a role of level 110 has every copy and
            // boss open
            job = MeVo.instance.job;
            level = MeVo.instance.Level;
            MeVo.instance.job = 1;
            MeVo.instance.Level = 110;
        }

        public void Dispose()
        {
            MeVo.instance.job = job;
            MeVo.instance.Level = level;
        }

        /// <summary>The tower: the floor last cleared, the highest, boss HP, reset price, stage, box, resets.</summary>
        private static void TowerInfo(uint lastCleared, ulong hp)
        {
            Receive(8, 20, ms => { ms.writeUInt(lastCleared); ms.writeUInt(lastCleared); ms.writeULong(hp); ms.writeUShort(20); ms.writeUShort(1); ms.writeUByte(0); ms.writeUByte(1); });
        }

        /// <summary>A copy's record: map, stars, entries today, resets.</summary>
        private static void CopyInfo(MemoryStream ms, uint mapId, byte grade, byte entered)
        {
            ms.writeUInt(mapId); ms.writeUByte(grade); ms.writeUByte(entered); ms.writeUByte(0);
        }

        [Fact]
        public void TheTowerShowsTheFloorAfterTheLastClearedAndItsStartButtonEntersThatFloorAndClosedItListensNoMore()
        {
            TowerInfo(30001, 0);
            Singleton<ClimbTowerView>.Instance.OpenView(false);
            Assert.Contains(new byte[] { 8, 20 }, socket.frames);
            TowerInfo(30002, 5000);

            Transform main = Singleton<ClimbTowerView>.Instance.gameObject.transform.Find("Main");
            Assert.Equal(30003u, Singleton<ClimbTowerMode>.Instance.MapId);
            Assert.Equal("Floor 3", Text(main, "curLayer/label"));
            Assert.StartsWith("5000/", Text(main, "hp/txt"));

            socket.frames.Clear();
            Player.Click(main.Find("btn_start").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 0, 0x75, 0x33 }, socket.frames[0][..6]);
            Singleton<ClimbTowerView>.Instance.CloseView();

            // closed, its panel is gone: the tower's next news, once the copy screen's challenge tab has shown the tower and closed
            // too, finds no panel listening (the tab's own answer, then a push)
            Transform copy = OpenCopyTab(47);
            Player.Click(copy.Find("Challenge/function/19").gameObject);
            Assert.True(copy.Find("Challenge/ClimbTower").gameObject.activeInHierarchy);
            TowerInfo(30002, 5000);
            Player.Click(copy.Find("panelTop/btn_close").gameObject);
            Player.Run(1);
            TowerInfo(30002, 5000);
        }

        [Fact]
        public void TheCopyScreenListsTheChapterAndASweepOfOneCopyCountsItsEntriesDown()
        {
            Receive(8, 3, ms => { ms.writeUShort(3); CopyInfo(ms, 20001, 3, 1); CopyInfo(ms, 20002, 3, 0); CopyInfo(ms, 20003, 0, 0); });
            Singleton<MainCopyView>.Instance.OpenView(MainCopyView.MainCopyType.common);
            Transform grid = Singleton<MainCopyView>.Instance.gameObject.transform.Find("common/CopydetailViews/Grid");
            Assert.Equal("Wolf Cave", Text(grid, "CopyDetailView0/CopyDetail/top/section/name"));
            Assert.Equal("2/3", Text(grid, "CopyDetailView0/CopyDetail/Right/remain/value"));

            socket.frames.Clear();
            Player.Click(grid.Find("CopyDetailView0/CopyDetail/Right/btn_clear").gameObject);
            Assert.Equal(new byte[] { 8, 65, 0, 1, 0, 0, 0x4E, 0x21 }, socket.frames[0]);
            Receive(8, 2, ms => CopyInfo(ms, 20001, 3, 2));
            Player.Run(1);
            Assert.Equal("1/3", Text(grid, "CopyDetailView0/CopyDetail/Right/remain/value"));

            // the two tabs are one group: the rebirth tab turns the copies tab off and hides its panel, and back
            Transform tabs = Singleton<MainCopyView>.Instance.gameObject.transform.Find("panelTop/left/Grid");
            Player.Click(tabs.Find("2").gameObject);
            Assert.False(tabs.Find("1").GetComponent<UIToggle>().value);
            Assert.False(grid.gameObject.activeInHierarchy);
            Player.Click(tabs.Find("1").gameObject);
            Assert.False(tabs.Find("2").GetComponent<UIToggle>().value);
            Assert.True(grid.gameObject.activeInHierarchy);
            Singleton<MainCopyView>.Instance.CloseView();
        }

        /// <summary>Today's world boss: challenges left, wait, dead, comeback, time, encouragements.</summary>
        private static void WorldBossInfo(byte left, byte gold)
        {
            Receive(22, 1, ms => { ms.writeUByte(left); ms.writeUInt(0); ms.writeUByte(0); ms.writeUInt(0); ms.writeString("12:00-12:30"); ms.writeUByte(gold); ms.writeUByte(0); });
        }

        [Fact]
        public void TheBossScreenOpensOnTheWorldBossWithItsRankAndAnEncouragementGoesOutAs22_6()
        {
            // a frame passes after the boss screen closed before (its layout goes at the frame's end), as between a player's clicks
            Player.Run(1);
            UIGuideConst.openByUIGuideID(45);
            Assert.Contains(new byte[] { 22, 1 }, socket.frames);
            Assert.Contains(new byte[] { 22, 3 }, socket.frames);
            WorldBossInfo(3, 1);
            Receive(22, 3, ms =>
            {
                ms.writeUInt(2); ms.writeULong(45000); ms.writeUShort(5);
                ms.writeULong(2002); ms.writeString("Rival"); ms.writeUByte(3); ms.writeULong(90000);
                ms.writeULong(1001); ms.writeString("Hero"); ms.writeUByte(0); ms.writeULong(45000);
                for (uint i = 3; i <= 5; i++)
                {
                    ms.writeULong(2000 + i); ms.writeString("Rival" + i); ms.writeUByte(1); ms.writeULong(50000 - i * 1000);
                }
            });
            Player.Run(1);

            Transform boss = Singleton<AllBossView>.Instance.gameObject.transform.Find("WorldBoss");
            Assert.EndsWith("3[-]", Text(boss, "open/leftTime"));
            Assert.Contains("Rival", Text(boss, "topList/Items/grid/0/btn_name/label"));
            Assert.Equal("90000", Text(boss, "topList/Items/grid/0/fightNum"));
            Assert.Equal("2", Text(boss, "topList/myNum"));
            // past the three medals a rank shows as a number, and each listed rank has its reward
            Assert.Equal("4", Text(boss, "topList/Items/grid/3/num"));
            Assert.Equal("1500", Text(boss, "topList/Items/grid/4/gold"));

            Player.Click(boss.Find("open/btn_guwu").gameObject);
            Transform guwu = Singleton<WorldBossCopyGuwuView>.Instance.gameObject.transform;
            Assert.Equal("4/5", Text(guwu, "goldAdd/Count"));
            socket.frames.Clear();
            Player.Click(guwu.Find("btn_queding").gameObject);
            Assert.Equal(new byte[] { 22, 6, 2 }, socket.frames[0]);

            // a refused encouragement changes nothing; a done one shows the new bonus
            string bonus = Text(boss, "open/GuwuTips");
            Receive(22, 6, ms => { ms.writeUShort(4); ms.writeUByte(2); ms.writeUByte(0); });
            Assert.Equal(bonus, Text(boss, "open/GuwuTips"));
            Receive(22, 6, ms => { ms.writeUShort(0); ms.writeUByte(2); ms.writeUByte(0); });
            Assert.EndsWith("20%[-]", Text(boss, "open/GuwuTips"));
            Assert.Equal("3/5", Text(guwu, "goldAdd/Count"));
            Singleton<WorldBossCopyGuwuView>.Instance.CloseView();
            Singleton<AllBossView>.Instance.CloseView();
        }

        [Fact]
        public void TheStarWarScreenListsItsTasksAndADoneTaskIsHandedInAs112_5AndItsEnterWaitsForTheWarToBegin()
        {
            Receive(112, 1, ms => ms.writeUShort(0));
            UIGuideConst.openByUIGuideID(279);
            Assert.Contains(new byte[] { 112, 2 }, socket.frames);
            Receive(112, 2, ms =>
            {
                ms.writeUShort(2);
                ms.writeUInt(1); ms.writeUInt(1); ms.writeUInt(3); ms.writeUByte(0);
                ms.writeUInt(2); ms.writeUInt(5); ms.writeUInt(5); ms.writeUByte(1);
            });

            Transform grid = Singleton<StarWarView>.Instance.gameObject.transform.Find("reward/panel/grid");
            Assert.Equal("Kill star domain guards(1/3)", Text(grid, "0/target"));
            Assert.False(grid.Find("0/btn").gameObject.activeSelf);
            Assert.Equal("Gather star shards(5/5)", Text(grid, "1/target"));
            socket.frames.Clear();
            Player.Click(grid.Find("1/btn").gameObject);
            Assert.Equal(new byte[] { 112, 5, 2 }, socket.frames[0]);
            // a task the server holds none of shows its accept button, which asks for it as 112_4
            Receive(112, 2, ms => { ms.writeUShort(1); ms.writeUInt(2); ms.writeUInt(5); ms.writeUInt(5); ms.writeUByte(2); });
            Assert.True(grid.Find("0/btn").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(grid.Find("0/btn").gameObject);
            Assert.Equal(new byte[] { 112, 4, 1 }, socket.frames[0]);

            // opened before the war began (its enter button off), the screen's enter button enters the war's map once it begins
            Receive(112, 1, ms => ms.writeUShort(600));
            Player.Run(31);
            socket.frames.Clear();
            Player.Click(Singleton<StarWarView>.Instance.gameObject.transform.Find("btn_in").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 0, 0xEA, 0x67 }, socket.frames[0][..6]);
            Singleton<StarWarView>.Instance.CloseView();
        }

        [Fact]
        public void TheStarMazeHintOpensTheMazeListAndGoEntersAMazeAs74_1()
        {
            // the hint shows on a map
            EnterMap(10000);
            Singleton<ActivityOpenHintView>.Instance.CloseView();
            Receive(74, 7, ms => ms.writeUByte(1));
            Transform hint = Singleton<ActivityOpenHintView>.Instance.gameObject.transform;
            Assert.Equal("Star Maze", Text(hint, "item/name"));
            Player.Click(hint.Find("btn_queding").gameObject);

            // the screen hides itself until it is open, then asks for the mazes
            StarMazeActivityView view = Singleton<StarMazeActivityView>.Instance;
            Assert.True(view.IsOpened && view.gameObject.activeSelf);
            Assert.Contains(new byte[] { 74, 8 }, socket.frames);
            Receive(74, 8, ms =>
            {
                ms.writeUShort(1);
                ms.writeUInt(30); ms.writeString("Maze"); ms.writeUInt(4); ms.writeBool(false); ms.writeUShort(1); ms.writeUInt(100001);
                ms.writeUInt(1800);
            });
            Transform row = view.gameObject.transform.Find("panel/grid/item(Clone)");
            Assert.Equal("Maze", Text(row, "lab_name"));
            Assert.Equal("4", Text(row, "lab_lv"));
            Assert.Equal("0:30:00", Text(view.gameObject.transform, "lab_countDown"));
            socket.frames.Clear();
            Player.Click(row.Find("btn_gogo").gameObject);
            Assert.Equal(new byte[] { 74, 1, 0, 0, 0, 30 }, socket.frames[0]);
            Assert.False(view.IsOpened);
            Receive(74, 7, ms => ms.writeUByte(0));
        }

        /// <summary>The secret copies' state: entries used, refresh price, cooldown, the copies (SysExploration ids).</summary>
        private static void SecretCopies(params byte[] ids)
        {
            Receive(8, 30, ms => { ms.writeUByte(3); ms.writeUInt(50); ms.writeUShort(0); ms.writeUShort((ushort)ids.Length); foreach (byte id in ids) ms.writeUByte(id); });
        }

        [Fact]
        public void TheSecretCopiesShowTheirRowsAndOnlyADoneRefreshChangesThemAndASweepShowsItsGoods()
        {
            SecretCopies(1, 2, 3);
            Singleton<ExplorationView>.Instance.OpenView();
            Transform main = Singleton<ExplorationView>.Instance.gameObject.transform.Find("MianView");
            Assert.Equal("3/10", Text(main, "count"));
            Assert.Equal("50", Text(main, "jinbi/num"));
            Assert.Equal("Shadow Wood Realm", Text(main, "copy_1/title"));
            Assert.Equal("Defeat the beasts of the wood", Text(main, "copy_1/desc"));
            Assert.Equal("110101", main.Find("copy_2/items/2/icon").GetComponent<UISprite>().spriteName);
            Assert.False(main.Find("copy_2/items/3").gameObject.activeSelf);
            Assert.True(main.Find("copy_2/stars/2").gameObject.activeSelf);
            Assert.False(main.Find("copy_2/stars/3").gameObject.activeSelf);
            // holding the question mark shows the copy's map text
            GameObject question = main.Find("copy_1/question").gameObject;
            question.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            Assert.Equal("Beasts of the wood guard its treasure", Text(main, "copy_1/tips/txt"));
            question.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            Assert.False(main.Find("copy_1/tips").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(main.Find("btn_refresh").gameObject);
            Assert.Equal(new byte[] { 8, 31 }, socket.frames[0]);
            Receive(8, 31, ms => { ms.writeUShort(0); ms.writeUInt(80); ms.writeUShort(3); ms.writeUByte(3); ms.writeUByte(1); ms.writeUByte(2); });
            Assert.Equal("80", Text(main, "jinbi/num"));
            Assert.Equal("Frost Realm", Text(main, "copy_1/title"));
            Receive(8, 31, ms => { ms.writeUShort(3); ms.writeUInt(120); ms.writeUShort(0); });
            Assert.Equal("80", Text(main, "jinbi/num"));
            Assert.Equal("Frost Realm", Text(main, "copy_1/title"));

            // a sweep, asked twice (the sweep, then the diamonds for the missing tickets), goes out
            // as 8_15 for the copy's map; its goods show in the popup
            socket.frames.Clear();
            Player.Click(main.Find("copy_1/btn_sd").gameObject);
            Player.Run(1);
            Player.Click(Player.Find("UIRoot/ConfirmView2(Clone)/tanchuang1/btn_queding"));
            Player.Run(1);
            Player.Click(Player.Find("UIRoot/ConfirmView2(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 8, 15, 0, 1, 0x38, 0x83, 1, 0 }, socket.frames[0]);
            Receive(8, 15, ms => { ms.writeUShort(0); ms.writeUInt(80003);
                ms.writeUShort(1); ms.writeUInt(1200); ms.writeUInt(300); ms.writeUShort(1); ms.writeUInt(100001); ms.writeUInt(2); ms.writeUByte(1);
                ms.writeUShort(1); ms.writeUInt(110101); ms.writeUInt(1); ms.writeUByte(1); });
            Player.Run(1);
            Transform popup = Singleton<CommonNewItemsAlertView>.Instance.gameObject.transform;
            Assert.Equal("Healing Pill", Text(popup, "grid/1/item_name_1"));
            Assert.Equal("Attack Gem Lv1", Text(popup, "grid/2/item_name_2"));
            Singleton<CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<CommonNewItemsAlertView>.Instance.resetGoods();
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<ExplorationView>.Instance.CloseView();
        }

        [Fact]
        public void ASecretCopysFightEntersItsMapAndItsResultShowsTheStarsAndCloseTakesTheReward()
        {
            ulong hp = MeVo.instance.CurHp;
            MeVo.instance.CurHp = 1000;
            SecretCopies(1, 2, 3);
            Singleton<ExplorationView>.Instance.OpenView();
            socket.frames.Clear();
            Player.Click(Singleton<ExplorationView>.Instance.gameObject.transform.Find("MianView/copy_1/btn_fight").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 1, 0x38, 0x81 }, socket.frames[0][..6]);
            Assert.False(Singleton<ExplorationView>.Instance.IsOpened);

            EnterMap(80001);
            Receive(8, 5, ms => { ms.writeUByte(2); ms.writeUInt(95); ms.writeUByte(0); ms.writeUByte(0); ms.writeUByte(0);
                ms.writeUShort(0); ms.writeUShort(0); });
            Player.Run(150);
            Transform bottom = Singleton<CopyAwardView>.Instance.gameObject.transform.Find("win/bottom");
            Assert.Equal("Stars: [1aba00]2[-]", Text(bottom, "labels2/label"));
            Assert.True(bottom.Find("labels2/2").gameObject.activeSelf);
            Assert.False(bottom.Find("labels2/3").gameObject.activeSelf);
            Assert.False(bottom.Find("labels1").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(bottom.Find("btn_close").gameObject);
            Assert.Equal(new byte[] { 8, 24, 0 }, socket.frames[0]);
            Assert.Equal(new byte[] { 8, 4 }, socket.frames[1]);
            EnterMap(10000);
            MeVo.instance.CurHp = hp;
        }

        [Fact]
        public void TheSurvivalCopyShowsItsBestTimeEntriesLeftAndRank()
        {
            UIGuideConst.openByUIGuideID(220);
            Assert.Contains(new byte[] { 8, 56 }, socket.frames);
            Assert.Contains(new byte[] { 8, 57 }, socket.frames);
            Receive(8, 56, ms => { ms.writeUInt(1); ms.writeUShort(95); });
            Receive(8, 57, ms =>
            {
                ms.writeUShort(2);
                ms.writeUShort(1); ms.writeString("Rival"); ms.writeUInt(180);
                ms.writeUShort(2); ms.writeString("Hero"); ms.writeUInt(95);
            });

            Transform view = Singleton<SurviveDungeonEnterView>.Instance.gameObject.transform;
            Assert.Equal("95s", Text(view, "bestTime"));
            Assert.Equal("1", Text(view, "timesLeft"));
            Assert.Equal("Rival", Text(view, "scrollView/grids/0/name"));
            Assert.Equal("95s", Text(view, "scrollView/grids/0(Clone)/time"));
            Singleton<SurviveDungeonEnterView>.Instance.CloseView();
        }

        [Fact]
        public void TheCrossServerBossShowsItsBossAndTimeAndGoEntersItsMap()
        {
            Receive(92, 1, ms => ms.writeUShort(800));
            UIGuideConst.openByUIGuideID(195);
            Transform view = Singleton<CrossBossView>.Instance.gameObject.transform;
            Player.Run(1);
            Assert.Equal("Bandit", Text(view, "bossName"));
            Assert.Contains("0h13m", Text(view, "intoTime"));

            socket.frames.Clear();
            Player.Click(view.Find("btn_go").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 1, 0x7B, 0xB1 }, socket.frames[0][..6]);
        }

        [Fact]
        public void TheBossHandbookShowsACardGroupsProgressAndTheLifeItsCardsGive()
        {
            Singleton<BossBookView>.Instance.OpenView();
            Assert.Contains(new byte[] { 87, 1 }, socket.frames);
            Receive(87, 1, ms => { ms.writeUShort(1); ms.writeUInt(1); ms.writeUInt(1); ms.writeUInt(2); });

            Transform view = Singleton<BossBookView>.Instance.gameObject.transform;
            Assert.Equal("Wild bosses", Text(view, "list/grid/item/name"));
            Assert.Equal("1/3", Text(view, "exp_progress/value"));
            Assert.Contains("100", Text(view, "list1/attr"));
            Singleton<BossBookView>.Instance.CloseView();
        }

        [Fact]
        public void TheWildBossTabListsItsBossWithTheTimeUntilItComesBackAndGoFliesToItsMap()
        {
            UIGuideConst.openByUIGuideID(117);
            Assert.Contains(new byte[] { 58, 4 }, socket.frames);
            uint back = (uint)(com.game.module.SystemData.ServerTime.Instance.Timestamp + 600);
            Receive(58, 4, ms => { ms.writeUShort(1); ms.writeUInt(1); ms.writeUInt(30002); ms.writeUInt(back); ms.writeUInt(5); });
            Player.Run(1);

            Transform wild = Singleton<AllBossView>.Instance.gameObject.transform.Find("WildBoss");
            Assert.Equal("5", Text(wild, "lab_countDown"));
            Assert.Equal("Bandit", Text(wild, "panel/grid/item(Clone)/lab_name"));
            Assert.StartsWith("[ee0001]", Text(wild, "panel/grid/item(Clone)/lab_map"));
            socket.frames.Clear();
            Player.Click(wild.Find("panel/grid/item(Clone)/btn_gogo").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 0, 0x27, 0x11 }, socket.frames[0][..6]);
            Singleton<AllBossView>.Instance.CloseView();
        }

        [Fact]
        public void TheContendTabListsItsBossWithItsPlayersAndGoods()
        {
            // a role below level 101 (reborn tier 0) has the contend bosses of its own tier
            MeVo.instance.Level = 50;
            UIGuideConst.openByUIGuideID(288);
            Assert.Contains(new byte[] { 60, 1 }, socket.frames);
            uint back = (uint)(com.game.module.SystemData.ServerTime.Instance.Timestamp + 300);
            Receive(60, 1, ms => { ms.writeUShort(0); ms.writeBool(false); ms.writeUByte(2); ms.writeUByte(3); ms.writeUShort(1); ms.writeUInt(98001); ms.writeUShort(12); ms.writeUInt(back); });

            Transform row = Singleton<AllBossView>.Instance.gameObject.transform.Find("ContendBoss/reward/panel/grid/0");
            Assert.True(row.gameObject.activeSelf);
            Assert.Equal("12 / 30", Text(row, "people"));
            Assert.Equal("30002", row.Find("BossIcon").GetComponent<UISprite>().spriteName);
            Assert.Equal("110101", row.Find("items/1/icon").GetComponent<UISprite>().spriteName);

            // a boss with 30 players is full: its Go is turned off, sends no 60_4 and enters nothing
            Receive(60, 1, ms => { ms.writeUShort(0); ms.writeBool(false); ms.writeUByte(2); ms.writeUByte(3); ms.writeUShort(1); ms.writeUInt(98001); ms.writeUShort(30); ms.writeUInt(back); });
            socket.frames.Clear();
            Player.Click(row.Find("btn_go").gameObject);
            Assert.Empty(socket.frames);

            // the tabs are one group: the world tab turns the contend tab off and its panel shows alone; clicked again it stays on
            Transform view = Singleton<AllBossView>.Instance.gameObject.transform;
            Transform left = view.Find("left");
            Player.Run(1);
            Player.Click(left.Find("ckb_world").gameObject);
            Assert.False(left.Find("ckb_contend").GetComponent<UIToggle>().value);
            Assert.Equal(new[] { "WorldBoss" }, System.Linq.Enumerable.Where(new[] { "WorldBoss", "WildBoss", "ContendBoss", "RandomBoss" }, panel => view.Find(panel).gameObject.activeSelf));
            Player.Click(left.Find("ckb_world").gameObject);
            Assert.True(left.Find("ckb_world").GetComponent<UIToggle>().value);
            Singleton<AllBossView>.Instance.CloseView();
        }

        [Fact]
        public void TheContendTabShowsABossThatIsUpAsAliveAtAnyHour()
        {
            MeVo.instance.Level = 50;
            int now = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            // just past midnight, the hour when a countdown from the epoch has no whole hours
            com.game.module.SystemData.ServerTime.Instance.Timestamp = 1699920100;
            UIGuideConst.openByUIGuideID(288);
            Receive(60, 1, ms => { ms.writeUShort(0); ms.writeBool(false); ms.writeUByte(2); ms.writeUByte(3); ms.writeUShort(1); ms.writeUInt(98001); ms.writeUShort(12); ms.writeUInt(0); });
            Transform row = Singleton<AllBossView>.Instance.gameObject.transform.Find("ContendBoss/reward/panel/grid/0");
            Assert.Equal("Alive", Text(row, "time"));
            com.game.module.SystemData.ServerTime.Instance.Timestamp = now;
            Singleton<AllBossView>.Instance.CloseView();
        }

        [Fact]
        public void TheSummonTabShowsARoundsFiveBossesAndABetOnOneGoesOutAs47_2()
        {
            // the day's rounds: round 1 at 20:00, open for bets, one entry left
            Receive(47, 1, ms => { ms.writeUShort(1); ms.writeUShort(1); ms.writeUByte(20); ms.writeUByte(0); ms.writeUByte(1); ms.writeUInt(0); ms.writeUByte(0); ms.writeUShort(0); ms.writeString(""); ms.writeUByte(0); ms.writeUByte(1); });
            UIGuideConst.openByUIGuideID(74);
            Assert.Contains(new byte[] { 47, 6, 0, 1 }, socket.frames);
            Receive(47, 6, ms =>
            {
                ms.writeUShort(1); ms.writeUShort(300); ms.writeUShort(100); ms.writeUInt(10001);
                ms.writeUShort(1); ms.writeUInt(100001); ms.writeUInt(1); ms.writeUByte(1);
                ms.writeUShort(1); ms.writeUInt(110101); ms.writeUInt(1); ms.writeUByte(1);
                ms.writeUShort(5); ms.writeUInt(30001); ms.writeUInt(30002); ms.writeUInt(710001); ms.writeUInt(710002); ms.writeUInt(710003);
                ms.writeUShort(1); ms.writeUInt(1); ms.writeUInt(10);
            });

            Transform random = Singleton<AllBossView>.Instance.gameObject.transform.Find("RandomBoss");
            Assert.Equal("1", Text(random, "left/ScrolView/grid/1/num"));
            Assert.Equal("Bandit", Text(random, "right/guessinfo/2/bossItem(Clone)/bossname"));
            Player.Click(random.Find("right/guessinfo/2/bossItem(Clone)").gameObject);
            Player.Click(random.Find("right/bottom/guessing/btn_buy").gameObject);
            socket.frames.Clear();
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 47, 2, 0, 1, 1, 0, 1, 0, 0, 0x75, 0x32 }, socket.frames[0]);
            Singleton<AllBossView>.Instance.CloseView();
        }

        [Fact]
        public void TheRedTowerHintOpensTheTowerWithItsTimeEntriesAndPreviewAndJoinWithoutATicketShowsWhereToGetOne()
        {
            EnterMap(10000);
            // the liveness: the red tower (189) entered once today
            Receive(53, 1, ms => { ms.writeUShort(40); ms.writeUShort(1); ms.writeUInt(189); ms.writeUShort(1); ms.writeUInt(10); ms.writeUByte(0); ms.writeUShort(0); });
            Singleton<ActivityOpenHintView>.Instance.CloseView();
            Receive(88, 1, ms => { ms.writeUByte(0); ms.writeUInt(1200); });
            Transform hint = Singleton<ActivityOpenHintView>.Instance.gameObject.transform;
            Assert.Equal("Red Flame Tower", Text(hint, "item/name"));
            Player.Click(hint.Find("btn_queding").gameObject);

            RedTowerView view = Singleton<RedTowerView>.Instance;
            Assert.Contains(new byte[] { 88, 1 }, socket.frames);
            Receive(88, 1, ms => { ms.writeUByte(0); ms.writeUInt(1150); });
            Player.Run(31);
            Transform item = view.gameObject.transform.Find("item");
            Assert.EndsWith("0h19m[-]", Text(item, "time"));
            Assert.Equal("1/3", Text(item, "count"));
            Assert.Equal("0/1", Text(item, "itemcount"));
            // the dragon's preview stands in its container, without its AI
            Assert.Equal(1, view.gameObject.transform.Find("modelContianer").childCount);
            Player.Click(item.Find("btn_join").gameObject);
            Assert.True(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
            view.CloseView();
        }

        /// <summary>Opens the copy screen on a tab (its challenge tab walks the tower from the floor last cleared).</summary>
        private static Transform OpenCopyTab(int id)
        {
            TowerInfo(30001, 0);
            UIGuideConst.openByUIGuideID(id);
            Player.Run(2);
            return Singleton<OtherCopyView>.Instance.gameObject.transform;
        }

        /// <summary>The daily copies of type 5: entries left, map 21001 with three stars.</summary>
        private static void DailyCopies(byte left)
        {
            Receive(8, 51, ms => { ms.writeUShort(1); ms.writeUByte(5); ms.writeUByte(left); ms.writeUShort(1); ms.writeUInt(21001); ms.writeUByte(3); });
        }

        [Fact]
        public void TheDailyCopyTabShowsItsEntriesLeftAndASweepGoesOutAs8_15AndEachMaterialTabEntersItsCopy()
        {
            DailyCopies(2);
            Transform daily = OpenCopyTab(318).Find("Material/Daily");
            Assert.Equal("2/2", Text(daily, "Time"));

            socket.frames.Clear();
            Player.Click(daily.Find("btn_Sweep").gameObject);
            Assert.Equal(new byte[] { 8, 15, 0, 0, 0x52, 0x0A, 1, 0 }, socket.frames[0]);
            DailyCopies(1);
            Assert.Equal("1/2", Text(daily, "Time"));

            // the other materials tabs (mount, relic, wing, awakening, maid), each with its copies' kind
            // pushed (both entries left, the first map cleared): Start enters the second map (49_22)
            foreach (var (tab, kind, map) in new (int, byte, uint)[] { (320, 27, 22002), (326, 30, 23002), (322, 32, 25002), (319, 25, 26002), (324, 26, 27002) })
            {
                Receive(8, 51, ms => { ms.writeUShort(1); ms.writeUByte(kind); ms.writeUByte(2); ms.writeUShort(1); ms.writeUInt(map - 1); ms.writeUByte(3); });
                Player.Click(daily.parent.Find("function/" + tab).gameObject);
                Assert.Equal("2/2", Text(daily, "Time"));
                socket.frames.Clear();
                Player.Click(daily.Find("btn_Start").gameObject);
                Assert.Equal(new byte[] { 49, 22, 0, 0, (byte)(map >> 8), (byte)map }, socket.frames[0]);
            }
            Singleton<OtherCopyView>.Instance.CloseView();
        }

        [Fact]
        public void TheGoldTabShowsItsEntriesLeftChoosesTheCopyAfterTheClearedOneAndGoEntersIt()
        {
            // the gold copies (type 24): both entries left, map 24001 cleared with three stars
            Receive(8, 51, ms => { ms.writeUShort(1); ms.writeUByte(24); ms.writeUByte(2); ms.writeUShort(1); ms.writeUInt(24001); ms.writeUByte(3); });
            Transform daily = OpenCopyTab(137).Find("Team/Daily");
            Assert.Equal("2/2", Text(daily, "Time"));
            Assert.Equal("Opens at level 30", Text(daily, "rule"));
            Assert.True(daily.Find("Items/Grid/1").GetComponent<UIToggle>().value);

            // the rows are one group: choosing one turns the other off
            Player.Click(daily.Find("Items/Grid/0").gameObject);
            Assert.False(daily.Find("Items/Grid/1").GetComponent<UIToggle>().value);
            Player.Click(daily.Find("Items/Grid/1").gameObject);
            Assert.False(daily.Find("Items/Grid/0").GetComponent<UIToggle>().value);

            socket.frames.Clear();
            Player.Click(daily.Find("btn_go").gameObject);
            Assert.Equal(new byte[] { 49, 22, 0, 0, 0x5D, 0xC2 }, socket.frames[0]);
            Singleton<OtherCopyView>.Instance.CloseView();
        }

        /// <summary>The liveness 53_1 the activity screen sorts its rows by: 40 points, adventure (20) once of 3.</summary>
        private static void Liveness()
        {
            Receive(53, 1, ms => { ms.writeUShort(40); ms.writeUShort(1); ms.writeUInt(20); ms.writeUShort(1); ms.writeUInt(10); ms.writeUByte(0); ms.writeUShort(0); });
        }

        [Fact]
        public void TheActivityScreensDailyCopyRowJoinsTheCopyScreenOnItsTabWithItsEntriesLeft()
        {
            UIToggle.current = null;
            TowerInfo(30001, 0);
            DailyCopies(2);
            Liveness();
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            Player.Run(1);
            Transform join = null;
            foreach (Transform row in Singleton<ExperienceView>.Instance.gameObject.transform.Find("activitys/right/Grid"))
            {
                if (row.gameObject.activeSelf && Text(row, "title") == "Treasure dungeon")
                {
                    join = row.Find("join");
                }
            }

            Player.Click(join.gameObject);
            Player.Run(2);
            Transform daily = Singleton<OtherCopyView>.Instance.gameObject.transform.Find("Material/Daily");
            Assert.True(daily.gameObject.activeInHierarchy);
            Assert.Equal("2/2", Text(daily, "Time"));
            Singleton<OtherCopyView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
        }

        [Fact]
        public void TheGuardTabShowsItsTriesAndRedDotStartingWithNoFriendsChosenSends8_35AndLeavingTheGuardCopyReturnsToIt()
        {
            // the guard's red dot is a guild member's
            uint guild = MeVo.instance.guildId;
            MeVo.instance.guildId = 103;
            // closed once by its button (after which a close destroys it), the copy screen is still kept through the copy
            Player.Click(OpenCopyTab(47).Find("panelTop/btn_close").gameObject);
            Transform view = OpenCopyTab(47);
            Assert.Contains(new byte[] { 8, 33 }, socket.frames);
            Receive(8, 33, ms => { ms.writeUByte(0); ms.writeUByte(1); });
            // a page of friends who may help: Rival and Lily, not asked yet
            Receive(8, 34, ms =>
            {
                ms.writeUShort(0); ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(2);
                foreach (string name in new[] { "Rival", "Lily" })
                {
                    ms.writeULong(name == "Rival" ? 2002UL : 2003UL); ms.writeString(name); ms.writeUByte(2); ms.writeUByte(1); ms.writeUShort(35); ms.writeUByte(3); ms.writeUInt(4200); ms.writeUByte(0);
                    ms.writeUInt(0); ms.writeUByte(0); ms.writeUInt(0); ms.writeUByte(0); ms.writeUInt(0); ms.writeUByte(0); ms.writeUShort(0);
                }
            });
            Player.Run(3);
            Transform all = view.Find("Challenge/DaMing/all");
            Assert.EndsWith("[00EBFF]1/1[-]", Text(all, "time"));

            // a helper's place lists both with the first marked, and so again when opened a second time
            for (int i = 0; i < 2; i++)
            {
                Player.Click(all.Find("teammates/item1/button").gameObject);
                Transform grid = Singleton<GuardSelectView>.Instance.gameObject.transform.Find("all/scrollView/grid");
                Assert.Equal("Lily", Text(grid, "item001/juese/name"));
                Assert.True(grid.Find("item000/neikuang3/hl").gameObject.activeSelf);
                Assert.False(grid.Find("item001/neikuang3/hl").gameObject.activeSelf);
                Player.Click(Singleton<GuardSelectView>.Instance.gameObject.transform.Find("all/btn_close").gameObject);
            }

            socket.frames.Clear();
            Player.Click(all.Find("btn_kaisi").gameObject);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 8, 35, 0, 3 }, socket.frames[0][..4]);
            Assert.Equal(28, socket.frames[0].Length);
            // the start closes the copy screen, as the tower's start does, so none is left over the guard's map
            Assert.False(Singleton<OtherCopyView>.Instance.IsOpened);

            // the guard copy's map (40002), entered, remembers the guard (GuardMode.ChangeSceneOk); leaving it (8_4, then
            // the city) comes back to the copy screen's guard tab, which asks for its tries again, and not to the guard's own screen
            GameFixture.EnterMap(40002);
            socket.frames.Clear();
            Receive(8, 4, ms => { });
            GameFixture.EnterMap(10000);
            Player.Run(2);
            view = Singleton<OtherCopyView>.Instance.gameObject.transform;
            Assert.True(view.Find("Challenge/DaMing").gameObject.activeInHierarchy);
            Assert.Contains(new byte[] { 8, 33 }, socket.frames);
            Assert.False(Singleton<GuardMainView>.Instance.IsOpened);
            // kept through the copy (ConfirmBegin's _isDestory = false), it still holds its three boss figures
            for (int i = 1; i <= 3; i++)
            {
                Assert.Equal(1, view.Find("Challenge/DaMing/all/boss" + i + "/bossBg").childCount);
            }

            // built anew, the challenge tab and its guard toggle carry the red dot while a try is left, not once none is
            Player.Click(view.Find("panelTop/btn_close").gameObject);
            view = OpenCopyTab(47);
            Assert.True(view.Find("Challenge/function/47/hhhd").gameObject.activeSelf);
            Assert.True(view.Find("panelTop/left/Grid/2/hhhd").gameObject.activeSelf);
            Receive(8, 33, ms => { ms.writeUByte(1); ms.writeUByte(1); });
            Player.Click(view.Find("panelTop/btn_close").gameObject);
            view = OpenCopyTab(47);
            Assert.False(view.Find("Challenge/function/47/hhhd").gameObject.activeSelf);
            Assert.False(view.Find("panelTop/left/Grid/2/hhhd").gameObject.activeSelf);
            Singleton<OtherCopyView>.Instance.CloseView();

            // started from the activity screen's guard row through the guard's own screen (left over the guard's map, closed
            // there to play), the copy screen, gone, is built anew on 8_4 while still on the guard's map: it comes back on the
            // guard tab, which asks 8_33, and the bosses it made, gone with that map's scene, throw nothing
            UIToggle.current = null;
            Liveness();
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            Player.Run(1);
            foreach (Transform row in Singleton<ExperienceView>.Instance.gameObject.transform.Find("activitys/right/Grid"))
            {
                if (row.gameObject.activeSelf && Text(row, "title") == "Defend the Holy Sect")
                {
                    Player.Click(row.Find("join").gameObject);
                }
            }
            Assert.True(Singleton<GuardMainView>.Instance.IsOpened);
            Receive(8, 33, ms => { ms.writeUByte(0); ms.writeUByte(1); });
            socket.frames.Clear();
            Player.Click(Singleton<GuardMainView>.Instance.gameObject.transform.Find("all/btn_kaisi").gameObject);
            Assert.Equal(new byte[] { 8, 35, 0, 3 }, socket.frames[0][..4]);
            GameFixture.EnterMap(40002);
            Singleton<GuardMainView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
            socket.frames.Clear();
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                Receive(8, 4, ms => { });
                GameFixture.EnterMap(10000);
                Player.Run(2);
            }
            finally { Console.SetError(console); }
            Assert.DoesNotContain("at ChallengeCopyView", errors.ToString());
            view = Singleton<OtherCopyView>.Instance.gameObject.transform;
            Assert.True(view.Find("Challenge/DaMing").gameObject.activeInHierarchy);
            Assert.Contains(new byte[] { 8, 33 }, socket.frames);
            Singleton<OtherCopyView>.Instance.CloseView();
            MeVo.instance.guildId = guild;
        }

        [Fact]
        public void TheRefineTabListsTheFiveCopiesWithTheirWavesAndStartEntersTheChosenOne()
        {
            // the refine reward's guide (panel 53) opens the copy screen on this tab, which asks for the copies
            socket.frames.Clear();
            Transform material = OpenCopyTab(53).Find("Material");
            Assert.True(material.Find("function/53").GetComponent<UIToggle>().value);
            Assert.Contains(new byte[] { 8, 41 }, socket.frames);
            // five copies: the first cleared (3 of 3 waves), the second at wave 2, the rest not begun
            Receive(8, 41, ms =>
            {
                ms.writeUShort(5);
                for (uint i = 0; i < 5; i++)
                {
                    ms.writeUInt(93001 + i); ms.writeUByte((byte)(i == 0 ? 3 : i == 1 ? 1 : 0)); ms.writeUShort((ushort)(i < 3 ? 3 - i : 0)); ms.writeUShort(3); ms.writeUInt(10);
                }
            });
            Player.Run(2);
            Transform rows = material.Find("Stren/Items/Grid");
            Assert.Equal("Metal Trial", Text(rows, "0/lab_name"));
            Assert.Equal("Wave: 3/3", Text(rows, "0/sldWave/wave"));
            Assert.Equal("Wave: 0/3", Text(rows, "4/sldWave/wave"));
            // the last copy opens only after the one before it is cleared
            Assert.Equal("[ff0000]Clear first: Fire Trial[-]", Text(rows, "4/lab_desc"));
            // the copies are one group: another copy turns the first off, and the first turns it off again
            Assert.True(rows.Find("0").GetComponent<UIToggle>().value);
            Player.Click(rows.Find("1").gameObject);
            Assert.False(rows.Find("0").GetComponent<UIToggle>().value);
            Player.Click(rows.Find("0").gameObject);
            Assert.False(rows.Find("1").GetComponent<UIToggle>().value);

            socket.frames.Clear();
            Player.Click(material.Find("Stren/btn_Start").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 1, 0x6B, 0x49 }, socket.frames[0][..6]);
            Singleton<OtherCopyView>.Instance.CloseView();
        }

        [Fact]
        public void TheOpenBattlefieldAsksIfItWasPassedItsScreenShowsTheRewardsAndGoAsksToEnterARefusalShowsItsError()
        {
            // open (state 1) for 1200 s: the pass state is asked at once
            Receive(126, 1, ms => { ms.writeUByte(1); ms.writeUInt(1200); });
            Assert.Contains(new byte[] { 126, 2 }, socket.frames);
            Receive(126, 2, ms => ms.writeBool(false));

            UIGuideConst.openByUIGuideID(365);
            Transform main = Singleton<MemoryStreamView>.Instance.gameObject.transform.Find("MainView");
            Assert.Equal("100001", main.Find("Grid/item/icon").GetComponent<UISprite>().spriteName);
            socket.frames.Clear();
            Player.Click(main.Find("btn_go").gameObject);
            Assert.Equal(new byte[] { 126, 4 }, socket.frames[0]);
            Receive(126, 4, ms => ms.writeUShort(3));
            Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
            Assert.Equal("Not enough gold", message.GetComponent<UILabel>().text);
            Singleton<MemoryStreamView>.Instance.CloseView();
        }

        [Fact]
        public void TheTeamCopyTabListsItsCopiesAndASingleMatchGoesOutAs49_2ARefusalOpensNoMatching()
        {
            Transform team = OpenCopyTab(62).Find("Team/Team");
            Assert.Contains(new byte[] { 49, 1 }, socket.frames);
            // copy 50001: none used of 2, no stars; 1 of today's 3 entries used
            Receive(49, 1, ms => { ms.writeUShort(1); ms.writeUInt(50001); ms.writeUByte(0); ms.writeUByte(2); ms.writeUByte(0); ms.writeUByte(3); ms.writeUByte(1); });
            Player.Run(2);
            Assert.Equal("Netherworld Road", Text(team, "scrollView/grid/item(Clone)/mapname"));
            Assert.Equal("Netherworld", Text(team, "left/panel/grid/1/hightlight/label"));
            // the group tabs are one toggle group: the tab on stays on when clicked again
            Player.Click(team.Find("left/panel/grid/1").gameObject);
            Assert.True(team.Find("left/panel/grid/1").GetComponent<UIToggle>().value);
            Assert.EndsWith("2/3[-]", Text(team, "num"));

            socket.frames.Clear();
            Player.Click(team.Find("btn_SingleMatch").gameObject);
            Assert.Equal(new byte[] { 49, 2, 1, 0, 0, 0xC3, 0x51 }, socket.frames[0]);
            Receive(49, 2, ms => { ms.writeUShort(3); ms.writeUInt(50001); ms.writeUByte(1); });
            Assert.Equal("Not enough gold", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Assert.False(Singleton<MatchingView>.Instance.IsOpened);
            Receive(49, 2, ms => { ms.writeUShort(0); ms.writeUInt(50001); ms.writeUByte(1); });
            Assert.True(Singleton<MatchingView>.Instance.IsOpened);

            socket.frames.Clear();
            Player.Click(Singleton<MatchingView>.Instance.gameObject.transform.Find("btn_cancel").gameObject);
            Assert.Equal(new byte[] { 49, 3 }, socket.frames[0]);
            Receive(49, 3, ms => ms.writeUShort(0));
            Assert.False(Singleton<MatchingView>.Instance.IsOpened);
            Singleton<OtherCopyView>.Instance.CloseView();
        }

        [Fact]
        public void TheTeamsInfoInTheCityOpensTheTeamCopyScreenOnItsGroupWhoseTabStaysOnClickedAgain()
        {
            EnterMap(10000);
            // a team of one for copy 50001, as after a match; the screen asks for the copies (49_1)
            socket.frames.Clear();
            Receive(49, 5, ms =>
            {
                ms.writeUInt(7); ms.writeUInt(50001); ms.writeUShort(1);
                ms.writeUByte(1); ms.writeULong(MeVo.instance.Id); ms.writeString("Hero"); ms.writeUInt(10000); ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(110);
            });
            Assert.Contains(new byte[] { 49, 1 }, socket.frames);
            Receive(49, 1, ms => { ms.writeUShort(1); ms.writeUInt(50001); ms.writeUByte(0); ms.writeUByte(2); ms.writeUByte(0); ms.writeUByte(3); ms.writeUByte(1); });
            Player.Run(2);
            Transform view = Singleton<TeamCopyView>.Instance.gameObject.transform;
            Assert.Equal("Netherworld Road", Text(view, "scrollView/grid/item(Clone)/mapname"));
            // the group tabs are one toggle group: the tab clicked is on and stays on when clicked again
            // (after a match the screen shows the last copy's group without turning its tab on)
            Player.Click(view.Find("left/panel/grid/1").gameObject);
            Assert.True(view.Find("left/panel/grid/1").GetComponent<UIToggle>().value);
            Player.Click(view.Find("left/panel/grid/1").gameObject);
            Assert.True(view.Find("left/panel/grid/1").GetComponent<UIToggle>().value);
            Singleton<TeamCopyMatchView>.Instance.CloseView();
            Singleton<TeamCopyView>.Instance.CloseView();
            Receive(49, 6, ms => ms.writeUByte(0));
        }

        [Fact]
        public void TheHookTabShowsItsRunsLeftAndGoEntersTheHookCopyUntilTheRunsAreUsedUp()
        {
            // 1 of 3 runs used today, told while the team tab shows: the hook tab's row makes its
            // boss (a wolf, not one of the maps' wolves kept for reuse) out of sight, whose new
            // controller still sets its speeds on the model's action player
            com.game.data.SysMonsterVo wolf = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMonsterVo>(30001);
            for (MonsterDisplay kept; (kept = MonsterMgr.Instance.TryGetMonCache(wolf)) != null;) kept.Dispose();
            OpenCopyTab(62);
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                Receive(49, 30, ms => { ms.writeUByte(1); ms.writeUByte(3); });
                Player.Run(2);
            }
            finally { Console.SetError(console); }
            Assert.DoesNotContain("at com.elrinia.bases.display.controler.ActionControler", errors.ToString());
            Transform view = Singleton<OtherCopyView>.Instance.gameObject.transform;
            Player.Click(view.Find("Team/function/332").gameObject);
            Transform hook = view.Find("Team/Hook");
            Assert.Equal("[1ABA00]2[-][5e4641]/3", Text(hook, "lab_time"));
            Assert.Equal("Hunting Realm", Text(hook, "scrollview/grid/item(Clone)/lab_name"));

            socket.frames.Clear();
            Player.Click(hook.Find("btn_go").gameObject);
            Assert.Equal(new byte[] { 49, 22, 0, 0, 0xC3, 0xB5 }, socket.frames[0]);

            // every run used: go sends nothing
            Receive(49, 30, ms => { ms.writeUByte(3); ms.writeUByte(3); });
            UIGuideConst.openByUIGuideID(62);
            Player.Run(2);
            view = Singleton<OtherCopyView>.Instance.gameObject.transform;
            Player.Click(view.Find("Team/function/332").gameObject);
            hook = view.Find("Team/Hook");
            socket.frames.Clear();
            Player.Click(hook.Find("btn_go").gameObject);
            Assert.DoesNotContain(socket.frames, f => f[0] == 49 && f[1] == 22);
            Singleton<OtherCopyView>.Instance.CloseView();

            // the hook screen of its own (panel 332) lists the same maps and runs
            UIGuideConst.openByUIGuideID(332);
            Player.Run(2);
            Transform screen = Singleton<TeamDungeonHookView>.Instance.gameObject.transform;
            Assert.Equal("[1ABA00]0[-][5e4641]/3", Text(screen, "lab_time"));
            Assert.Equal("Hunting Realm", Text(screen, "scrollview/grid/item(Clone)/lab_name"));
            // with every run used its go sends nothing either: it tells so
            socket.frames.Clear();
            Player.Click(screen.Find("btn_go").gameObject);
            Assert.DoesNotContain(socket.frames, f => f[0] == 49 && f[1] == 22);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Singleton<TeamDungeonHookView>.Instance.CloseView();
        }

        [Fact]
        public void TheTeamDungeonTaskShowsOnTheTaskScreenWithItsTargetAndItsRewardsAreAskedAs49_28()
        {
            TaskType type = Singleton<TaskModel>.Instance.CurTaskType;
            // 2 of today's 10 team tasks done; task 1 held, cycle 1 of 5, 1 of 3 wolves beaten
            Receive(49, 27, ms => { ms.writeUInt(2); ms.writeUInt(10); });
            Receive(49, 23, ms => { ms.writeUInt(1); ms.writeUInt(1); ms.writeUInt(5); ms.writeUShort(1); ms.writeUInt(30001); ms.writeUInt(1); ms.writeUInt(3); ms.writeUShort(0); });
            Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.taken);
            Player.Run(2);
            Transform window = Singleton<TaskView>.Instance.gameObject.transform.Find("window");
            Assert.Equal("Team quests(2/10)", Text(window, "left/body/ScrollView/Grid/16/txt"));
            socket.frames.Clear();
            Player.Click(window.Find("left/body/ScrollView/Grid/16").gameObject);
            Assert.StartsWith("[5e4641]Defeat the guards of the Netherworld Road", Text(window, "right/txt1"));
            Assert.Contains(new byte[] { 49, 28 }, socket.frames);
            Receive(49, 28, ms => { ms.writeUShort(2); ms.writeUInt(100001); ms.writeUInt(2); ms.writeUByte(1); ms.writeUInt(900003); ms.writeUInt(1000); ms.writeUByte(0); });
            Assert.Equal("1000", Text(window, "right/reward/items/0(Clone)/num"));

            // the tabs are one group: the can-take tab turns the taken tab off, and back
            // (the branch task 300001 can be taken: its row's details take its type's words)
            Receive(6, 6, ms => { ms.writeUShort(1); ms.writeUInt(300001); });
            Player.Click(window.Find("function/cantake").gameObject);
            Assert.False(window.Find("function/cur").GetComponent<UIToggle>().value);
            Player.Click(window.Find("left/body/ScrollView/Grid/9").gameObject);
            Assert.EndsWith("Extra tasks beside the main story.[-]", Text(window, "right/txt3"));
            Player.Click(window.Find("function/cur").gameObject);
            Assert.False(window.Find("function/cantake").GetComponent<UIToggle>().value);
            Assert.Equal("Team quests(2/10)", Text(window, "left/body/ScrollView/Grid/16/txt"));

            Singleton<TaskView>.Instance.CloseView();
            Singleton<TaskModel>.Instance.RemoveTaskByType(TaskType.ZhiXian);
            Singleton<TeamDungeonModel>.Instance.taskInfo = null;
            Singleton<TaskModel>.Instance.CurTaskType = type;
        }

        [Fact]
        public void AWonCopysResultShowsItsTimeAndDropsOnceTheWinActionEndsAndCloseTakesTheRewardAndLeaves()
        {
            ulong hp = MeVo.instance.CurHp;
            MeVo.instance.CurHp = 1000;
            EnterMap(20001);
            // the result of the wolf den: 3 stars in 95 s, first pass, 500 gold dropped, no cards
            Receive(8, 5, ms => { ms.writeUByte(3); ms.writeUInt(95); ms.writeUByte(1); ms.writeUByte(0); ms.writeUByte(0);
                ms.writeUShort(1); ms.writeUInt(900003); ms.writeUInt(500); ms.writeUByte(1); ms.writeUShort(0); });
            Assert.Equal(3, Singleton<AwardMode>.Instance.award.grade);
            // the hero plays its win action; the award screen opens when it ends (its clip's event)
            Assert.Equal(ActionState.NAME_Win, AppMap.Instance.me.Controller.ACTControler.CurClipName);
            Assert.False(Singleton<CopyAwardView>.Instance.IsOpened);
            Player.Run(150);
            Assert.True(Singleton<CopyAwardView>.Instance.IsOpened);

            Transform win = Singleton<CopyAwardView>.Instance.gameObject.transform.Find("win");
            Assert.EndsWith("01:35", Text(win, "top/time"));
            Assert.True(win.Find("bottom").gameObject.activeSelf);
            // the drops with the map's own reward: experience 100, gold 500 + 50
            Assert.Equal("100", Text(win, "awardItems/drogScrollView/grid/900000/num"));
            Assert.Equal("550", Text(win, "awardItems/drogScrollView/grid/900003/num"));
            socket.frames.Clear();
            Player.Click(win.Find("bottom/btn_close").gameObject);
            Assert.Equal(new byte[] { 8, 24, 0 }, socket.frames[0]);
            Assert.Equal(new byte[] { 8, 4 }, socket.frames[1]);
            Assert.False(Singleton<CopyAwardView>.Instance.IsOpened);
            EnterMap(10000);
            MeVo.instance.CurHp = hp;
        }

        [Fact]
        public void ARefusedSweepOrResetChangesNoCopyAndShowsItsError()
        {
            Receive(8, 3, ms => { ms.writeUShort(1); CopyInfo(ms, 20001, 3, 1); });
            Receive(8, 65, ms => { ms.writeUShort(3); ms.writeUShort(0); ms.writeUShort(0); });
            Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
            Assert.Equal("Not enough gold", message.GetComponent<UILabel>().text);
            Receive(8, 63, ms => ms.writeUShort(1));
            Assert.Equal("Operation failed", message.GetComponent<UILabel>().text);
            Assert.Equal(1, Singleton<CopyPointMode>.Instance.GetPointInfo(20001).enterCount);
        }

        [Fact]
        public void TheActivityScreensWeekTabListsTheCalendarAndACellOpensItsActivitysTips()
        {
            UIToggle.current = null;
            Liveness();
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.Week);
            Player.Run(1);

            // the week rows (SysWeekActivityVo 12:00 and 20:00): the time column, then Monday..Sunday
            Transform grid = Singleton<ExperienceView>.Instance.gameObject.transform.Find("week/items/Grid");
            Assert.Equal("Red Flame Tower", Text(grid, "item/1/Label"));
            Assert.Equal("Star domain war", Text(grid, "item/6/Label"));
            Assert.Equal("Guild demons", Text(grid, "item(Clone)/1/Label"));

            Player.Click(grid.Find("item/1").gameObject);
            Assert.True(Singleton<ActivityTipsView>.Instance.IsOpened);
            Assert.Equal("Red Flame Tower", Text(Singleton<ActivityTipsView>.Instance.gameObject.transform, "Scroll View/lab_name"));
            Singleton<ActivityTipsView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
        }

        [Fact]
        public void TheWeekTabTallerThanItsPanelStaysOnTheRowOfTheTimeOfDayNotOfTheRowsNumber()
        {
            UIToggle.current = null;
            Liveness();
            // the rows numbered 1 and 2 (12:00 and 20:00), at 13:00, in a panel one and a half rows high
            var rows = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysWeekActivityVo>();
            uint[] ids = { rows[0].id, rows[1].id };
            rows[0].id = 1;
            rows[1].id = 2;
            int now = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            com.game.module.SystemData.ServerTime.Instance.Timestamp = (int)com.game.utils.TimeUtil.ConvertDateTimeInt(DateTime.Today.AddHours(13));
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            Player.Run(1);
            Transform items = Singleton<ExperienceView>.Instance.gameObject.transform.Find("week/items");
            items.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 300f, 150f);
            Vector3 top = items.localPosition;
            Player.Click(Singleton<ExperienceView>.Instance.gameObject.transform.Find("left/ckb_week").gameObject);
            Player.Run(1);
            Assert.Equal(top, items.localPosition);
            rows[0].id = ids[0];
            rows[1].id = ids[1];
            com.game.module.SystemData.ServerTime.Instance.Timestamp = now;
            Singleton<ExperienceView>.Instance.CloseView();
        }

        /// <summary>
        /// The red tower's end (its score 88_4, its reward 88_5) opens the reward window with the goods,
        /// the score and the double claim's price (SysPriceVo 4750); the double claim asks 88_6 with 2 and
        /// opens the goods got, whose answer says the reward is claimed and whose mask closes it.
        /// </summary>
        [Fact]
        public void TheRedTowersEndOpensItsRewardWhoseDoubleClaimAsksForItAndShowsTheGoodsGot()
        {
            EnterMap(10000);
            uint diamond = MeVo.instance.diamond;
            MeVo.instance.diamond = 100;
            // up to level 50 the reward window counts 15 s down and then closes
            MeVo.instance.Level = 50;
            Receive(88, 4, ms => ms.writeUInt(360));
            Receive(88, 5, ms => { ms.writeUShort(2); ms.writeUInt(100001); ms.writeUInt(2); ms.writeUByte(1); ms.writeUInt(100002); ms.writeUInt(1); ms.writeUByte(1); });
            Transform view = Singleton<FiveRefineRewardView>.Instance.gameObject.transform;
            Assert.Equal("Your score: [1aba00]360[-]", Text(view, "top/txt1"));
            Assert.Equal("2", Text(view, "top/rank_up/body/item1/num"));
            Assert.Equal("30", Text(view, "top/rank_up/btn_duobei/reward/num"));

            socket.frames.Clear();
            Player.Click(view.Find("top/rank_up/btn_duobei").gameObject);
            Assert.Equal(new byte[] { 88, 6, 2 }, socket.frames[0]);
            Assert.False(Singleton<FiveRefineRewardView>.Instance.IsOpened);
            Transform got = Singleton<DailyGetRewardView>.Instance.gameObject.transform;
            Assert.Contains("Healing Pill", Text(got, "grid/1/name"));
            Assert.False(got.Find("grid/3").gameObject.activeSelf);
            Receive(88, 6, ms => ms.writeUShort(0));
            Assert.Equal("Reward claimed", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Player.Click(got.Find("mask").gameObject);
            Assert.False(Singleton<DailyGetRewardView>.Instance.IsOpened);

            // the first window, claimed before its 15 s end, does not close the next end's window
            Player.Run(300);
            // the next end's double claim shows its goods got again
            Receive(88, 5, ms => { ms.writeUShort(1); ms.writeUInt(100001); ms.writeUInt(3); ms.writeUByte(1); });
            Player.Run(210);
            Assert.True(Singleton<FiveRefineRewardView>.Instance.IsOpened);
            Player.Click(Singleton<FiveRefineRewardView>.Instance.gameObject.transform.Find("top/rank_up/btn_duobei").gameObject);
            got = Singleton<DailyGetRewardView>.Instance.gameObject.transform;
            Assert.Contains("Healing Pill", Text(got, "grid/1/name"));
            Assert.True(got.Find("grid/1").gameObject.activeSelf);
            Player.Click(got.Find("mask").gameObject);
            MeVo.instance.diamond = diamond;
        }

        /// <summary>
        /// Up to level 50 the red tower's reward window counts 15 s down; left alone to its end, it claims
        /// the reward (88_6 with 1) as its claim button does, and closes.
        /// </summary>
        [Fact]
        public void TheRedTowersRewardLeftToItsCountdownsEndClaimsTheRewardAs88_6AndCloses()
        {
            EnterMap(10000);
            MeVo.instance.Level = 50;
            Receive(88, 4, ms => ms.writeUInt(360));
            Receive(88, 5, ms => { ms.writeUShort(1); ms.writeUInt(100001); ms.writeUInt(2); ms.writeUByte(1); });
            Assert.True(Singleton<FiveRefineRewardView>.Instance.IsOpened);

            socket.frames.Clear();
            Player.Run(510);
            Assert.False(Singleton<FiveRefineRewardView>.Instance.IsOpened);
            Assert.Contains(new byte[] { 88, 6, 1 }, socket.frames);
        }
    }
}
