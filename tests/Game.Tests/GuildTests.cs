using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Guild;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Guild (issue 18): the guild list a role without a guild opens from the main screen (panel 7),
    /// the pages and the search the server answers, and the apply it sends.
    /// </summary>
    [Collection("Game")]
    public class GuildTests : System.IDisposable
    {
        private static readonly SentFrames socket = new SentFrames();
        private readonly int level = MeVo.instance.Level;

        public GuildTests(GameFixture fixture)
        {
            socket.frames.Clear();
            AppNet.gameNet = socket;
        }

        /// <summary>The role goes back to the level it had and leaves the guild a test gave it.</summary>
        public void Dispose()
        {
            MeVo.instance.Level = level;
            MeVo.instance.guildId = 0;
        }

        private static void Guild(MemoryStream ms, uint id, string name, byte lvl, ushort members, string owner, string notice)
        {
            ms.writeUInt(id); ms.writeString(name); ms.writeUByte(lvl); ms.writeUShort(members);
            ms.writeULong(9000 + id); ms.writeString(owner); ms.writeString(notice); ms.writeBool(false);
        }

        /// <summary>31_8: page, pages, then the guilds of the page.</summary>
        private static MemoryStream Page(byte page, params uint[] ids)
        {
            MemoryStream ms = new MemoryStream();
            ms.writeUByte(page); ms.writeUByte(2); ms.writeUShort((ushort)ids.Length);
            foreach (uint id in ids)
            {
                Guild(ms, id, "Guild" + id, 1, 4, "Owner" + id, "Notice" + id);
            }
            return ms;
        }

        private static Transform OpenJoin()
        {
            MeVo.instance.Level = 30;
            UIGuideConst.openByUIGuideID(7);
            Player.Run(1);
            return Singleton<GuildJoinView>.Instance.gameObject.transform;
        }

        /// <summary>The guild window of a role in guild 103 (as a created guild makes it).</summary>
        private static Transform OpenGuild()
        {
            MeVo.instance.Level = 30;
            MeVo.instance.guildId = 103;
            Singleton<GuildView>.Instance.OpenView();
            Player.Run(1);
            return Singleton<GuildView>.Instance.gameObject.transform;
        }

        private static Transform OpenBenefits(Transform guild)
        {
            Player.Click(guild.Find("function/ckb_benefit").gameObject);
            GameFixture.Receive(31, 45, ms =>
            {
                ms.writeUByte(0); ms.writeUByte(2); ms.writeUByte(3); ms.writeUByte(1); ms.writeUByte(5);
                ms.writeUByte(2); ms.writeUByte(4); ms.writeUInt(300);
            });
            return guild.Find("benefit/ScrolView/grid");
        }

        [Fact]
        public void TheGuildListShowsTheServersGuildsAndAnApplyGoesOutAs31_11()
        {
            Transform view = OpenJoin();
            Assert.Equal(new byte[] { 31, 8, 0, 1, 1 }, socket.frames[0]);

            MemoryStream page = new MemoryStream();
            page.writeUByte(1); page.writeUByte(1); page.writeUShort(2);
            Guild(page, 101, "Red Lotus", 3, 18, "Ayla", "Daily boss at eight.");
            Guild(page, 102, "North Wind", 1, 4, "Brann", "All welcome.");
            GameFixture.Receive(31 * 256 + 8, page);
            Transform grid = view.Find("guildlist/ScrolView/grid");
            Assert.Equal("Red Lotus", Text(grid, "item_0000/fmlname"));
            Assert.Equal("18/35", Text(grid, "item_0000/num"));
            Assert.Equal("Brann", Text(grid, "item_0001/owner"));

            Player.Click(grid.Find("item_0001").gameObject);
            Assert.Equal("All welcome.", Text(view, "menxun/content"));
            Player.Click(view.Find("btn_apply_enter").gameObject);
            Assert.Equal(new byte[] { 31, 11, 0, 0, 0, 102 }, socket.frames[1]);
            Singleton<GuildJoinView>.Instance.CloseView();
        }

        [Fact]
        public void APageOutOfOrderIsDroppedTheNextIsAddedAndASearchShowsOnlyTheGuildFound()
        {
            Transform view = OpenJoin();
            GameFixture.Receive(31 * 256 + 8, Page(1, 201));
            GameFixture.Receive(31 * 256 + 8, Page(3, 203));
            Transform grid = view.Find("guildlist/ScrolView/grid");
            Assert.Null(grid.Find("item_0001"));

            GameFixture.Receive(31 * 256 + 8, Page(2, 202));
            Assert.Equal("Guild202", Text(grid, "item_0001/fmlname"));

            socket.frames.Clear();
            view.Find("search/inp_zongpaimingcheng").GetComponent<UIInput>().value = "202";
            Player.Click(view.Find("search/btn_ss").gameObject);
            Assert.Equal(new byte[] { 31, 20, 0, 0, 0, 202 }, socket.frames[0]);
            MemoryStream found = new MemoryStream();
            found.writeUShort(0); found.writeUShort(1);
            Guild(found, 202, "Guild202", 1, 4, "Owner202", "Notice202");
            GameFixture.Receive(31 * 256 + 9, found);
            Assert.Equal("Guild202", Text(grid, "item_0000/fmlname"));
            Assert.False(grid.Find("item_0001").gameObject.activeSelf);
            Singleton<GuildJoinView>.Instance.CloseView();
        }

        [Fact]
        public void ACreatedGuildBecomesTheRolesAndItsInfoIsAskedADisbandLeavesIt()
        {
            MemoryStream created = new MemoryStream();
            created.writeUShort(0); created.writeUInt(103);
            GameFixture.Receive(31 * 256 + 1, created);
            Assert.Equal(103u, MeVo.instance.guildId);
            Assert.Equal(new byte[] { 31, 6, 0, 0, 0, 103 }, socket.frames[socket.frames.Count - 1]);

            MemoryStream disbanded = new MemoryStream();
            disbanded.writeUShort(0); disbanded.writeUInt(103);
            GameFixture.Receive(31 * 256 + 2, disbanded);
            Assert.Equal(0u, MeVo.instance.guildId);
        }
    
        [Fact]
        public void ACreatedGuildTurnsTheJoinListIntoTheGuildWindowWithTheGuildsInfo()
        {
            OpenJoin();
            GameFixture.Receive(31, 1, ms => { ms.writeUShort(0); ms.writeUInt(103); });
            Player.Run(1);
            Assert.False(Singleton<GuildJoinView>.Instance.IsOpened);
            Assert.True(Singleton<GuildView>.Instance.IsOpened);

            GameFixture.Receive(31, 6, ms =>
            {
                ms.writeUShort(0);
                Guild(ms, 103, "Oaks", 1, 1, "Hero", "Welcome.");
                ms.writeString("Hero"); ms.writeUInt(500); ms.writeUByte(10); ms.writeUByte(0); ms.writeUShort(0);
                ms.writeUByte(0); ms.writeUInt(20); ms.writeUByte(0); ms.writeUByte(0); ms.writeUByte(100); ms.writeUShort(1);
            });
            Transform view = Singleton<GuildView>.Instance.gameObject.transform;
            Assert.Equal("Oaks", Text(view, "info/info/guildname/value"));
            Assert.Equal("103", Text(view, "info/info/guildid/value"));
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void TheBenefitTabShowsTheWeeksGiftsAndClaimingOneGoesOutAs31_46()
        {
            Transform grid = OpenBenefits(OpenGuild());
            Assert.Equal("Weekly gift", Text(grid, "0001_1/name"));
            Assert.EndsWith("2/3[-]", Text(grid, "0001_1/ext"));

            Player.Click(grid.Find("0001_1/btn_open").gameObject);
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 31, 46 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(31, 46, ms => { ms.writeUShort(0); ms.writeUByte(1); ms.writeUShort(0); });
            Assert.EndsWith("1/3[-]", Text(grid, "0001_1/ext"));
            Assert.False(grid.Find("0001_1/btn_open").GetComponent<Button>().isEnabled);
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void AGiftErrorLeavesTheCountAndNoGiftsLeftDisablesTheClaim()
        {
            Transform grid = OpenBenefits(OpenGuild());
            GameFixture.Receive(31, 46, ms => { ms.writeUShort(1); ms.writeUByte(0); ms.writeUShort(0); });
            Assert.EndsWith("2/3[-]", Text(grid, "0001_1/ext"));
            Assert.True(grid.Find("0001_1/btn_open").GetComponent<Button>().isEnabled);

            GameFixture.Receive(31, 45, ms =>
            {
                ms.writeUByte(0); ms.writeUByte(0); ms.writeUByte(3); ms.writeUByte(1); ms.writeUByte(5);
                ms.writeUByte(2); ms.writeUByte(4); ms.writeUInt(300);
            });
            Assert.EndsWith("0/3[-]", Text(grid, "0001_1/ext"));
            Assert.False(grid.Find("0001_1/btn_open").GetComponent<Button>().isEnabled);
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void TheSkillsRowOpensTheGuildSkillsWhichListTheServersSkillsAndLearnGoesOutAs31_37()
        {
            Transform grid = OpenBenefits(OpenGuild());
            Player.Click(grid.Find("0004_4/btn_open").gameObject);
            Player.Run(1);
            Assert.True(Singleton<GuildSkillView>.Instance.IsOpened);
            Assert.Equal(new byte[] { 31, 36 }, socket.frames[socket.frames.Count - 1]);

            GameFixture.Receive(31, 36, ms => { ms.writeUShort(2); ms.writeUInt(71001); ms.writeUInt(70001); });
            Transform skills = Singleton<GuildSkillView>.Instance.gameObject.transform.Find("list/grid");
            Assert.Equal("Guild vigour", Text(skills, "0000/name"));
            Assert.Equal("Guild might", Text(skills, "0001/name"));
            Player.Click(skills.Find("0001/btn_learn").gameObject);
            Assert.Equal(new byte[] { 31, 37, 0, 1, 0x15, 0x59 }, socket.frames[socket.frames.Count - 1]);
            Singleton<GuildSkillView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }
    }
}
