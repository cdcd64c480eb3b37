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
using com.net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Dungeons, towers and bosses (issue 19): each screen opened as the player opens it, a reply
    /// frame in and the view's widgets, a click and the request frame out; then the rules the
    /// copies rest on (an error reply changes nothing, the entries left count down).
    /// </summary>
    [Collection("Game")]
    public class DungeonTests
    {
        private static readonly SentFrames socket = new SentFrames();

        public DungeonTests(GameFixture fixture)
        {
            // Main's controls registered their handlers at start; the requests go to this socket.
            socket.frames.Clear();
            AppNet.gameNet = socket;
        }

        private static void Receive(byte module, byte sub, Action<MemoryStream> fields)
        {
            MemoryStream ms = new MemoryStream();
            fields(ms);
            GameFixture.Receive((uint)(module * 256 + sub), ms);
        }

        private static string Label(Transform root, string path)
        {
            return root.Find(path).GetComponent<UILabel>().text;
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
        public void TheTowerShowsTheFloorAfterTheLastClearedAndItsStartButtonEntersThatFloor()
        {
            // a floor shows its goods for the role's job
            byte job = MeVo.instance.job;
            MeVo.instance.job = 1;
            TowerInfo(30001, 0);
            Singleton<ClimbTowerView>.Instance.OpenView(false);
            Assert.Contains(new byte[] { 8, 20 }, socket.frames);
            TowerInfo(30002, 5000);

            Transform main = Singleton<ClimbTowerView>.Instance.gameObject.transform.Find("Main");
            Assert.Equal(30003u, Singleton<ClimbTowerMode>.Instance.MapId);
            Assert.Equal("第3层", Label(main, "curLayer/label"));
            Assert.StartsWith("5000/", Label(main, "hp/txt"));

            socket.frames.Clear();
            Player.Click(main.Find("btn_start").gameObject);
            Assert.Equal(new byte[] { 4, 1, 0, 0, 0x75, 0x33 }, socket.frames[0][..6]);
            MeVo.instance.job = job;
        }

        [Fact]
        public void TheCopyScreenListsTheChapterAndASweepOfOneCopyCountsItsEntriesDown()
        {
            Receive(8, 3, ms => { ms.writeUShort(3); CopyInfo(ms, 20001, 3, 1); CopyInfo(ms, 20002, 3, 0); CopyInfo(ms, 20003, 0, 0); });
            Singleton<MainCopyView>.Instance.OpenView(MainCopyView.MainCopyType.common);
            Transform grid = Singleton<MainCopyView>.Instance.gameObject.transform.Find("common/CopydetailViews/Grid");
            Assert.Equal("野狼洞", Label(grid, "CopyDetailView0/CopyDetail/top/section/name"));
            Assert.Equal("2/3", Label(grid, "CopyDetailView0/CopyDetail/Right/remain/value"));

            socket.frames.Clear();
            Player.Click(grid.Find("CopyDetailView0/CopyDetail/Right/btn_clear").gameObject);
            Assert.Equal(new byte[] { 8, 65, 0, 1, 0, 0, 0x4E, 0x21 }, socket.frames[0]);
            Receive(8, 2, ms => CopyInfo(ms, 20001, 3, 2));
            Player.Run(1);
            Assert.Equal("1/3", Label(grid, "CopyDetailView0/CopyDetail/Right/remain/value"));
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
            UIGuideConst.openByUIGuideID(45);
            Assert.Contains(new byte[] { 22, 1 }, socket.frames);
            Assert.Contains(new byte[] { 22, 3 }, socket.frames);
            WorldBossInfo(3, 1);
            Receive(22, 3, ms =>
            {
                ms.writeUInt(2); ms.writeULong(45000); ms.writeUShort(2);
                ms.writeULong(2002); ms.writeString("Rival"); ms.writeUByte(3); ms.writeULong(90000);
                ms.writeULong(1001); ms.writeString("Hero"); ms.writeUByte(0); ms.writeULong(45000);
            });
            Player.Run(1);

            Transform boss = Singleton<AllBossView>.Instance.gameObject.transform.Find("WorldBoss");
            Assert.EndsWith("3[-]", Label(boss, "open/leftTime"));
            Assert.Contains("Rival", Label(boss, "topList/Items/grid/0/btn_name/label"));
            Assert.Equal("90000", Label(boss, "topList/Items/grid/0/fightNum"));
            Assert.Equal("2", Label(boss, "topList/myNum"));

            Player.Click(boss.Find("open/btn_guwu").gameObject);
            Transform guwu = Singleton<WorldBossCopyGuwuView>.Instance.gameObject.transform;
            Assert.Equal("4/5", Label(guwu, "goldAdd/Count"));
            socket.frames.Clear();
            Player.Click(guwu.Find("btn_queding").gameObject);
            Assert.Equal(new byte[] { 22, 6, 2 }, socket.frames[0]);

            // a refused encouragement changes nothing; a done one shows the new bonus
            string bonus = Label(boss, "open/GuwuTips");
            Receive(22, 6, ms => { ms.writeUShort(4); ms.writeUByte(2); ms.writeUByte(0); });
            Assert.Equal(bonus, Label(boss, "open/GuwuTips"));
            Receive(22, 6, ms => { ms.writeUShort(0); ms.writeUByte(2); ms.writeUByte(0); });
            Assert.EndsWith("20%[-]", Label(boss, "open/GuwuTips"));
            Assert.Equal("3/5", Label(guwu, "goldAdd/Count"));
            Singleton<WorldBossCopyGuwuView>.Instance.CloseView();
            Singleton<AllBossView>.Instance.CloseView();
        }
    }
}
