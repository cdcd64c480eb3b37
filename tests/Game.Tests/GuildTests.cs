/*
 * Tests for the guild screens, driven through the game's own views. Each test swaps the game
 * socket for a recorder of sent frames, opens a view, feeds it server messages built byte by byte,
 * then checks the labels shown and the exact bytes sent back. A small set of helpers builds the
 * records that many messages share, such as a guild row, a page of guilds or the guild's info, and
 * opens the windows a test needs. Those opens depend on role state held on MeVo, such as level,
 * guild id and position, so the constructor and Dispose save and restore that state around every
 * test. The "Game" collection runs these tests one after another, because they all share that
 * state and the static recorder.
 */
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using com.game.module.GuildSiege;
using com.game.module.GuildSlay;
using com.game.vo;
using com.net;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Guild: the guild list a role without a guild opens from the main screen (panel 7),
    /// the pages and the search the server answers, and the apply it sends.
    /// </summary>
    [Collection("Game")]
    public class GuildTests : System.IDisposable
    {
        /// <summary>
        /// Static, so every test instance records into the same list; the constructor clears it, so
        /// each test starts with no frames and indexes from 0 or from the end.
        /// </summary>
        private static readonly SentFrames socket = new SentFrames();
        /// <summary>
        /// Field initializers run before any test body, so these capture the role's level and gold
        /// as they were before the test changed them; Dispose writes them back.
        /// </summary>
        private readonly int level = MeVo.instance.Level;
        private readonly uint gold = MeVo.instance.gold;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs once per test. It points
        /// AppNet.gameNet at the recorder, so sends from the views land in socket.frames and reach
        /// no real connection.
        /// </summary>
        public GuildTests(GameFixture fixture)
        {
            // Clearing here keeps indexes such as frames[0] and counts such as "sent" free of
            // frames left over from an earlier test.
            socket.frames.Clear();
            AppNet.gameNet = socket;
        }

        /// <summary>The role goes back to the level it had and leaves the guild a test gave it.</summary>
        public void Dispose()
        {
            // Tests raise the level to 30 and set gold, guild id and position directly on the
            // shared MeVo singleton; without this reset, the next test would open the guild window
            // instead of the join list, or start with leader rights.
            MeVo.instance.Level = level;
            MeVo.instance.gold = gold;
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
        }

        /// <summary>
        /// Writes one guild record in the order the list, search and info messages read it: id,
        /// name, level, member count, an owner id derived as 9000 + id (guild 101 gives 9101),
        /// owner name, notice, then a false flag.
        /// </summary>
        private static void Guild(MemoryStream ms, uint id, string name, byte lvl, ushort members, string owner, string notice)
        {
            ms.writeUInt(id); ms.writeString(name); ms.writeUByte(lvl); ms.writeUShort(members);
            ms.writeULong(9000 + id); ms.writeString(owner); ms.writeString(notice); ms.writeBool(false);
        }

        /// <summary>31_8: page, pages, then the guilds of the page.</summary>
        private static MemoryStream Page(byte page, params uint[] ids)
        {
            MemoryStream ms = new MemoryStream();
            // Header of a 31_8 page: the page number, a total of 2 pages, and the count of guild
            // records that follow, so Page(1, 111, 112) writes 1, 2, then 2 records.
            ms.writeUByte(page); ms.writeUByte(2); ms.writeUShort((ushort)ids.Length);
            foreach (uint id in ids)
            {
                // Each guild gets level 1, 4 members and names built from its id, so guild 202
                // shows as "Guild202" with owner "Owner202".
                Guild(ms, id, "Guild" + id, 1, 4, "Owner" + id, "Notice" + id);
            }
            return ms;
        }

        /// <summary>
        /// Opens the join list of a role without a guild: level 30 lets panel 7 open, and
        /// Player.Run(1) advances the game so the view gets built before its transform is read.
        /// </summary>
        private static Transform OpenJoin()
        {
            // Every open sets level 30 first, so the panel is not held back by a level the
            // previous state left; Dispose restores the real level.
            MeVo.instance.Level = 30;
            UIGuideConst.openByUIGuideID(7);
            Player.Run(1);
            return Singleton<GuildJoinView>.Instance.gameObject.transform;
        }

        /// <summary>The guild window of a role in guild 103 (as a created guild makes it), opened from the guild icon (panel 7), with the guild's info it asks (level 1).</summary>
        private static Transform OpenGuild()
        {
            MeVo.instance.Level = 30;
            // With a guild id set, panel 7 opens the guild window and not the join list, which the
            // assert two lines down checks.
            MeVo.instance.guildId = 103;
            UIGuideConst.openByUIGuideID(7);
            Player.Run(1);
            Assert.False(Singleton<GuildJoinView>.Instance.IsOpened);
            // The info reply comes after the window opens, as the window's own request would be
            // answered; callers that need another level or fund send GuildInfo again later.
            GuildInfo(1);
            return Singleton<GuildView>.Instance.gameObject.transform;
        }

        /// <summary>31_6: guild 103 "Oaks" at the level given, then its other info (a fund of 500 unless given).</summary>
        private static void GuildInfo(byte lvl, uint fund = 500)
        {
            // Receive(31, 6, ...) hands the bytes the lambda writes to the handler for module 31,
            // command 6; other tests pass the same pair packed as 31 * 256 + 6 along with a ready
            // stream.
            GameFixture.Receive(31, 6, ms =>
            {
                // A leading status of 0 comes before the guild record; the member count is 1 and
                // the owner "Hero" is the role's name used elsewhere in these tests.
                ms.writeUShort(0);
                Guild(ms, 103, "Oaks", lvl, 1, "Hero", "Welcome.");
                // After the repeated owner name comes the fund, taken from the argument, so
                // GuildInfo(2, 2500) feeds the upgrade dialog its "2500" and GuildInfo(3, 500) its
                // "500".
                ms.writeString("Hero"); ms.writeUInt(fund); ms.writeUByte(10); ms.writeUByte(0); ms.writeUShort(0);
                ms.writeUByte(0); ms.writeUInt(20); ms.writeUByte(0); ms.writeUByte(0); ms.writeUByte(100); ms.writeUShort(1);
            });
        }

        /// <summary>Clicks the open button of an activity tab row (named reorder_id, e.g. 0003_16).</summary>
        private static void OpenActivity(Transform guild, string row)
        {
            // The activity tab has to be selected before its rows can be found and clicked; the
            // row names differ per activity, for example 0003_16 for slay and 0006_20 for
            // invasion.
            Player.Click(guild.Find("function/ckb_activity").gameObject);
            Player.Click(guild.Find("activity/ScrolView/grid/" + row + "/btn_open").gameObject);
            // One run lets the activity's window open and send its first request, which the
            // callers then check as the last frame.
            Player.Run(1);
        }

        /// <summary>
        /// Opens the benefit tab and answers its 31_45 request, and returns the grid whose rows,
        /// such as 0001_1 and 0004_4, the tests click.
        /// </summary>
        private static Transform OpenBenefits(Transform guild)
        {
            Player.Click(guild.Find("function/ckb_benefit").gameObject);
            GameFixture.Receive(31, 45, ms =>
            {
                // The second byte, 2, is what the weekly gift row shows as "2/3"; the second
                // benefit test sends the same message with 0 there to get "0/3".
                ms.writeUByte(0); ms.writeUByte(2); ms.writeUByte(3); ms.writeUByte(1); ms.writeUByte(5);
                ms.writeUByte(2); ms.writeUByte(4); ms.writeUInt(300);
            });
            return guild.Find("benefit/ScrolView/grid");
        }

        [Fact]
        public void TheGuildListShowsTheServersGuildsAndAnApplyGoesOutAs31_11()
        {
            Transform view = OpenJoin();
            // Opening the join list requests page 1 at once: after the 31, 8 header comes 0, then
            // a page number of 1 and a final 1.
            Assert.Equal(new byte[] { 31, 8, 0, 1, 1 }, socket.frames[0]);

            MemoryStream page = new MemoryStream();
            // A hand-built page 1 of 1 with two guilds, so the grid shows exactly item_0000 and
            // item_0001.
            page.writeUByte(1); page.writeUByte(1); page.writeUShort(2);
            Guild(page, 101, "Red Lotus", 3, 18, "Ayla", "Daily boss at eight.");
            Guild(page, 102, "North Wind", 1, 4, "Brann", "All welcome.");
            GameFixture.Receive(31 * 256 + 8, page);
            Transform grid = view.Find("guildlist/ScrolView/grid");
            Assert.Equal("Red Lotus", Text(grid, "item_0000/fmlname"));
            // 18 is the member count from the record; the 35 after the slash is the cap the view
            // shows for this level-3 guild.
            Assert.Equal("18/35", Text(grid, "item_0000/num"));
            Assert.Equal("Brann", Text(grid, "item_0001/owner"));

            // Selecting a row fills the notice panel with that guild's notice and makes it the
            // target of btn_apply_enter.
            Player.Click(grid.Find("item_0001").gameObject);
            Assert.Equal("All welcome.", Text(view, "menxun/content"));
            Player.Click(view.Find("btn_apply_enter").gameObject);
            // The apply carries the selected guild's id, 102, as four big-endian bytes after the
            // 31, 11 header.
            Assert.Equal(new byte[] { 31, 11, 0, 0, 0, 102 }, socket.frames[1]);
            // Closing here keeps the open join view from reaching the next test, which opens it
            // again.
            Singleton<GuildJoinView>.Instance.CloseView();
        }

        [Fact]
        public void AOneKeyApplyMarksOnlyTheGuildsItsAnswerListsSoAnotherCanStillBeAppliedTo()
        {
            Transform view = OpenJoin();
            GameFixture.Receive(31 * 256 + 8, Page(1, 111, 112));
            Player.Click(view.Find("btn_onekey_apply").gameObject);
            // The one-key apply goes out as 31_44 with a two-byte zero and no guild ids; which
            // guilds it reached comes only from the answer below.
            Assert.Equal(new byte[] { 31, 44, 0, 0 }, socket.frames[socket.frames.Count - 1]);
            // The answer lists one guild, 111, so only that row is marked as applied; 112, also on
            // the page, stays open for a normal apply.
            GameFixture.Receive(31, 44, ms => { ms.writeUShort(1); ms.writeUInt(111); });

            Transform grid = view.Find("guildlist/ScrolView/grid");
            // Clearing lets Assert.Empty prove that the apply to 111 sends nothing at all.
            socket.frames.Clear();
            Player.Click(grid.Find("item_0000").gameObject);
            Player.Click(view.Find("btn_apply_enter").gameObject);
            // No frame: the row already marked from the one-key answer refuses a second apply.
            Assert.Empty(socket.frames);
            Player.Click(grid.Find("item_0001").gameObject);
            Player.Click(view.Find("btn_apply_enter").gameObject);
            // Guild 112 was not in the answer, so its apply still goes out with 112 as a
            // big-endian id.
            Assert.Equal(new byte[] { 31, 11, 0, 0, 0, 112 }, socket.frames[0]);
            Singleton<GuildJoinView>.Instance.CloseView();
        }

        [Fact]
        public void APageOutOfOrderIsDroppedTheNextIsAddedAndASearchShowsOnlyTheGuildFound()
        {
            Transform view = OpenJoin();
            // Page 1 arrives and then page 3; page 3 skips page 2, so it is dropped and the grid
            // keeps only item_0000.
            GameFixture.Receive(31 * 256 + 8, Page(1, 201));
            GameFixture.Receive(31 * 256 + 8, Page(3, 203));
            Transform grid = view.Find("guildlist/ScrolView/grid");
            Assert.Null(grid.Find("item_0001"));

            // Page 2 now follows page 1, so its guild goes on the end as item_0001 and does not
            // replace the first.
            GameFixture.Receive(31 * 256 + 8, Page(2, 202));
            Assert.Equal("Guild202", Text(grid, "item_0001/fmlname"));

            socket.frames.Clear();
            // The search input takes the guild id as text; "202" goes out as the four-byte id 202
            // in a 31_20 frame.
            view.Find("search/inp_zongpaimingcheng").GetComponent<UIInput>().value = "202";
            Player.Click(view.Find("search/btn_ss").gameObject);
            Assert.Equal(new byte[] { 31, 20, 0, 0, 0, 202 }, socket.frames[0]);
            MemoryStream found = new MemoryStream();
            // A search reply (31_9) begins with a status of 0 and a count of 1, then one guild
            // record in the same layout as a page.
            found.writeUShort(0); found.writeUShort(1);
            Guild(found, 202, "Guild202", 1, 4, "Owner202", "Notice202");
            GameFixture.Receive(31 * 256 + 9, found);
            // The found guild replaces the list: it takes item_0000, and item_0001 from the
            // earlier pages is kept but hidden, not destroyed, so Find still returns it.
            Assert.Equal("Guild202", Text(grid, "item_0000/fmlname"));
            Assert.False(grid.Find("item_0001").gameObject.activeSelf);
            Singleton<GuildJoinView>.Instance.CloseView();
        }

        [Fact]
        public void ACreatedGuildBecomesTheRolesAndItsInfoIsAskedADisbandLeavesIt()
        {
            MemoryStream created = new MemoryStream();
            // Create reply 31_1: a status of 0, then the new guild's id, 103.
            created.writeUShort(0); created.writeUInt(103);
            GameFixture.Receive(31 * 256 + 1, created);
            // A successful create sets the role's guild id, and the role then asks for that
            // guild's info with 31_6 and id 103.
            Assert.Equal(103u, MeVo.instance.guildId);
            Assert.Equal(new byte[] { 31, 6, 0, 0, 0, 103 }, socket.frames[socket.frames.Count - 1]);

            MemoryStream disbanded = new MemoryStream();
            // The disband reply has the same shape; with the role's guild 103 disbanded, its guild
            // id drops to 0.
            disbanded.writeUShort(0); disbanded.writeUInt(103);
            GameFixture.Receive(31 * 256 + 2, disbanded);
            Assert.Equal(0u, MeVo.instance.guildId);
        }
    
        [Fact]
        public void AGuildNameOfMoreThanSevenCharactersIsRefusedWithTheLimitsItIsCheckedAgainst()
        {
            Transform join = OpenJoin();
            int sent = socket.frames.Count;
            Player.Click(join.Find("btn_create").gameObject);
            // The text goes onto the input's label, which the create button reads from;
            // "Thornwick" has 9 characters, more than the 7 allowed.
            join.Find("create/inp_zongpaimingcheng").GetComponent<UIInput>().label.text = "Thornwick";
            Player.Click(join.Find("create/btn_create").gameObject);
            // The refusal shows on the top layer's Message label, the same label the boss test
            // reads for "Operation failed".
            Assert.Equal("The guild name must be 2 to 7 characters long", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            // Comparing with the count taken before the clicks proves the create sends no frame
            // when the name is refused.
            Assert.Equal(sent, socket.frames.Count);
            Singleton<GuildJoinView>.Instance.CloseView();
        }

        [Fact]
        public void ACreatedGuildTurnsTheJoinListIntoTheGuildWindowWithTheGuildsInfo()
        {
            OpenJoin();
            // A create reply while the join list is open; after one run, the join list closes and
            // the guild window takes its place.
            GameFixture.Receive(31, 1, ms => { ms.writeUShort(0); ms.writeUInt(103); });
            Player.Run(1);
            Assert.False(Singleton<GuildJoinView>.Instance.IsOpened);
            Assert.True(Singleton<GuildView>.Instance.IsOpened);

            // The guild window gets its content from the 31_6 reply, which also stores the guild
            // name on MeVo, hence the assert on guildName below.
            GuildInfo(1);
            Transform view = Singleton<GuildView>.Instance.gameObject.transform;
            Assert.Equal("Oaks", Text(view, "info/info/guildname/value"));
            Assert.Equal("103", Text(view, "info/info/guildid/value"));
            Assert.Equal("Oaks", MeVo.instance.guildName);
            Singleton<GuildView>.Instance.CloseView();

            // opened again, the window shows its info tab with the guild's info as the first time
            view = OpenGuild();
            Assert.True(view.Find("info").gameObject.activeSelf);
            Assert.Equal("Oaks", Text(view, "info/info/guildname/value"));
            Singleton<GuildView>.Instance.CloseView();
            // Dispose does not reset guildName, so it is cleared here, which keeps "Oaks" from
            // leaking into other tests.
            MeVo.instance.guildName = string.Empty;
        }

        [Fact]
        public void TheBenefitTabShowsTheWeeksGiftsAndClaimingOneGoesOutAs31_46()
        {
            Transform grid = OpenBenefits(OpenGuild());
            Assert.Equal("Weekly gift", Text(grid, "0001_1/name"));
            // EndsWith because the label wraps the count in color markup, and "[-]" closes the
            // color.
            Assert.EndsWith("2/3[-]", Text(grid, "0001_1/ext"));

            Player.Click(grid.Find("0001_1/btn_open").gameObject);
            // Claiming asks for a confirmation first; only its confirm button sends 31_46, a frame
            // with no body.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 31, 46 }, socket.frames[socket.frames.Count - 1]);
            // A status of 0 means success; the gift count drops from 2 to 1 and the claim button
            // turns off even with gifts left.
            GameFixture.Receive(31, 46, ms => { ms.writeUShort(0); ms.writeUByte(1); ms.writeUShort(0); });
            Assert.EndsWith("1/3[-]", Text(grid, "0001_1/ext"));
            Assert.False(grid.Find("0001_1/btn_open").GetComponent<Button>().isEnabled);
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void AGiftErrorLeavesTheCountAndNoGiftsLeftDisablesTheClaim()
        {
            Transform grid = OpenBenefits(OpenGuild());
            // A status of 1 is an error, so the count stays at 2/3 and the claim button stays on.
            GameFixture.Receive(31, 46, ms => { ms.writeUShort(1); ms.writeUByte(0); ms.writeUShort(0); });
            Assert.EndsWith("2/3[-]", Text(grid, "0001_1/ext"));
            Assert.True(grid.Find("0001_1/btn_open").GetComponent<Button>().isEnabled);

            // A fresh 31_45 with 0 gifts left shows 0/3 and disables the claim, with no claim
            // attempted.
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
            Transform guild = OpenGuild();
            // the role's own row in its guild's list carries its devotion
            GameFixture.Receive(31, 7, ms =>
            {
                ms.writeUInt(103); ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(1);
                ms.writeULong(MeVo.instance.Id); ms.writeString("Hero"); ms.writeUByte(1); ms.writeUShort(30); ms.writeUByte(0);
                // 350 is the devotion that the skills window shows in its "devotion" label.
                ms.writeUByte(1); ms.writeUInt(350); ms.writeUInt(900); ms.writeUInt(0); ms.writeUByte(0);
            });
            Transform grid = OpenBenefits(guild);
            // The row 0004_4 of the benefit grid opens the skills window, which asks for its list
            // with 31_36, a frame with no body.
            Player.Click(grid.Find("0004_4/btn_open").gameObject);
            Player.Run(1);
            Assert.True(Singleton<GuildSkillView>.Instance.IsOpened);
            Assert.Equal(new byte[] { 31, 36 }, socket.frames[socket.frames.Count - 1]);

            // Two skill ids come back; the grid lists them in the order the asserts check: row
            // 0000 "Guild vigour" and row 0001 "Guild might".
            GameFixture.Receive(31, 36, ms => { ms.writeUShort(2); ms.writeUInt(71001); ms.writeUInt(70001); });
            Transform skills = Singleton<GuildSkillView>.Instance.gameObject.transform.Find("list/grid");
            Assert.Equal("Guild vigour", Text(skills, "0000/name"));
            Assert.Equal("Guild might", Text(skills, "0001/name"));
            Assert.Equal("350", Text(Singleton<GuildSkillView>.Instance.gameObject.transform, "devotion"));
            Player.Click(skills.Find("0001/btn_learn").gameObject);
            // Learning the second row's skill sends a 31_37 frame whose body is the exact bytes
            // asserted.
            Assert.Equal(new byte[] { 31, 37, 0, 1, 0x15, 0x59 }, socket.frames[socket.frames.Count - 1]);
            Singleton<GuildSkillView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }
    
        [Fact]
        public void TheSlayRowOpensGuildSlayWhichShowsTheRoundsTheBossesHealthAndTheGuildRanks()
        {
            OpenActivity(OpenGuild(), "0003_16");
            Assert.True(Singleton<GuildSlayView>.Instance.IsOpened);
            // Contains, not the last frame, since opening sends both 98_6 and 98_4 and the test
            // does not fix their order.
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 98 && f[1] == 6);
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 98 && f[1] == 4);

            Transform view = Singleton<GuildSlayView>.Instance.gameObject.transform;
            // The ushort 3 is shown as "3/10"; the 10 after the slash comes from the view, not
            // from this message.
            GameFixture.Receive(98, 2, ms => { ms.writeUShort(3); ms.writeUInt(0); ms.writeUShort(0); });
            // Health 7500 of a full 10000 gives 7500 * 100 / 10000 = 75, shown as "75%".
            GameFixture.Receive(98, 4, ms => { ms.writeUInt(7500); ms.writeUInt(10000); });
            Assert.Equal("3/10", Text(view, "fight/ready/count"));
            Assert.Equal("75%", Text(view, "fight/ready/hp/value"));

            Player.Click(view.Find("function/ckb_rank").gameObject);
            // The rank tab asks for page 1 with 98_9 and a one-byte page number.
            Assert.Equal(new byte[] { 98, 9, 1 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(98, 9, ms =>
            {
                // Page 1 of 1 with one row: the rank 1, the guild name, then 12000 as damage,
                // shown as written.
                ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(1);
                ms.writeUShort(1); ms.writeString("Red Lotus"); ms.writeULong(12000);
            });
            Assert.Equal("Red Lotus", Text(view, "rank/list/grid/0000/name"));
            Assert.Equal("12000", Text(view, "rank/list/grid/0000/damage"));
            Singleton<GuildSlayView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void ABossWithNoFullHealthShowsAFullBar()
        {
            OpenActivity(OpenGuild(), "0003_16");
            // A full health of 0 would make the ratio a division by zero; the view shows such a
            // boss as "100%".
            GameFixture.Receive(98, 4, ms => { ms.writeUInt(0); ms.writeUInt(0); });
            Assert.Equal("100%", Text(Singleton<GuildSlayView>.Instance.gameObject.transform, "fight/ready/hp/value"));
            Singleton<GuildSlayView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }

        private static Transform OpenInvasion()
        {
            Transform guild = OpenGuild();
            // The invasion needs a guild above level 1, so the info is sent again at level 2
            // before the row is clicked.
            GuildInfo(2);
            OpenActivity(guild, "0006_20");
            Assert.Equal(new byte[] { 125, 1 }, socket.frames[socket.frames.Count - 1]);
            // The 125_1 reply ends with 2030 as the start time, which the window shows as "20:30".
            GameFixture.Receive(125, 1, ms => { ms.writeUByte(1); ms.writeUInt(0); ms.writeUShort(2030); });
            return Singleton<GuildMonsterInvadeView>.Instance.gameObject.transform;
        }

        [Fact]
        public void TheInvasionRowShowsTheStartTimeAndAPickedTimeGoesOutAs125_2()
        {
            Transform view = OpenInvasion();
            Assert.Equal("20:30", Text(view, "info/selectTime"));

            Player.Click(view.Find("info/btn_ChangeTime").gameObject);
            Player.Run(1);
            Transform times = view.Find("TimeView/info/timeList/grid");
            // The list of times starts at 20:00, which the OK below sends as 2000.
            Assert.Equal("20:00", Text(times, "0/time"));
            // the times are one group: another time turns the first off, and the time chosen
            // clicked again stays on
            Player.Click(times.GetChild(1).gameObject);
            Assert.False(times.GetChild(0).GetComponent<UIToggle>().value);
            Player.Click(times.Find("0").gameObject);
            Player.Click(times.Find("0").gameObject);
            Assert.True(times.Find("0").GetComponent<UIToggle>().value);
            Assert.False(times.GetChild(1).GetComponent<UIToggle>().value);
            Player.Click(view.Find("TimeView/info/btn_OK").gameObject);
            // 0x07D0 is 2000 as a big-endian ushort, the 20:00 picked from the list.
            Assert.Equal(new byte[] { 125, 2, 0x07, 0xD0 }, socket.frames[socket.frames.Count - 1]);
            // A status of 0 accepts, so the shown time becomes the one in the reply, 2000, shown
            // as 20:00.
            GameFixture.Receive(125, 2, ms => { ms.writeUShort(0); ms.writeUShort(2000); });
            Assert.Equal("20:00", Text(view, "info/selectTime"));
            Singleton<GuildMonsterInvadeView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void ALevelOneGuildGetsNoInvasionAndARefusedTimeKeepsTheOldOne()
        {
            Transform guild = OpenGuild();
            GuildInfo(1);
            OpenActivity(guild, "0006_20");
            // At guild level 1 the invasion row does not open its window.
            Assert.False(Singleton<GuildMonsterInvadeView>.Instance.IsOpened);
            Singleton<GuildView>.Instance.CloseView();

            Transform view = OpenInvasion();
            // A status of 1 refuses, so 2100 in the reply is ignored and the shown time stays at
            // 20:30.
            GameFixture.Receive(125, 2, ms => { ms.writeUShort(1); ms.writeUShort(2100); });
            Assert.Equal("20:30", Text(view, "info/selectTime"));
            Singleton<GuildMonsterInvadeView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }
    
        /// <summary>The siege window in the hand-in phase (113_1 state 0), with the depot (31_51) holding the tokens given.</summary>
        private static Transform OpenSiege(uint tokens)
        {
            // State 0 in 113_1 puts the siege in its hand-in phase before the row is clicked, so
            // the siege window opens on that phase and asks for its ranking with 113_2.
            GameFixture.Receive(113, 1, ms => { ms.writeUByte(0); ms.writeUByte(1); ms.writeUShort(0); ms.writeUInt(0); });
            OpenActivity(OpenGuild(), "0005_19");
            Assert.Contains(socket.frames, f => f.Length == 2 && f[0] == 113 && f[1] == 2);
            GameFixture.Receive(31, 51, ms =>
            {
                // The depot reply has one entry of item 100066, whose count is the token count
                // given, so OpenSiege(5) shows 5 on the hand-in button.
                ms.writeUShort(1);
                ms.writeUInt(1); ms.writeUInt(100066); ms.writeUInt(tokens); ms.writeUByte(0); ms.writeUInt(0); ms.writeUShort(0);
            });
            return Singleton<GuildSiegeView>.Instance.gameObject.transform;
        }

        private static void CloseSiege()
        {
            Singleton<GuildSiegeView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
            // ActState is static, so it is set back to End here so that no later test opens the
            // siege in the hand-in phase.
            GuildSiegeMode.ActState = GuildSiegeMode.ActStateType.End;
        }

        /// <summary>
        /// One open only: the view is destroyed on close but keeps its row list (BaseView.Destroy
        /// clears nothing), so a second open in the same process would show the rows shifted.
        /// </summary>
        [Fact]
        public void TheSiegeRowShowsTheHandInRankingTheTokensGoOutAs113_3AndNoneLeftDisablesTheHandIn()
        {
            Transform view = OpenSiege(5);
            GameFixture.Receive(113, 2, ms =>
            {
                // The 113_2 reply: the leading guild and its leader, then the role's guild's own
                // rank 2 and its totals, then a list of two ranked guilds.
                ms.writeString("Red Lotus"); ms.writeUByte(1); ms.writeString("Ayla"); ms.writeUShort(45); ms.writeUByte(3);
                ms.writeUShort(2); ms.writeUInt(3); ms.writeUInt(30); ms.writeUShort(2);
                ms.writeUShort(1); ms.writeString("Red Lotus"); ms.writeUInt(8); ms.writeUInt(80);
                ms.writeUShort(2); ms.writeString("Oaks"); ms.writeUInt(3); ms.writeUInt(30);
            });
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal("Ayla", Text(view, "left/rname"));
            Assert.Equal("Red Lotus", Text(view, "right/panel/rankGrid/rankItem/lab_name"));
            Assert.Equal("2", Text(view, "right/MyRankItem/lab_rank"));
            Assert.Equal("5", Text(view, "right/commitNum/btn_multiple/label"));

            Player.Click(view.Find("right/btn_commit").gameObject);
            // The hand-in sends every held token: 5 as a big-endian uint after the 113, 3 header.
            Assert.Equal(new byte[] { 113, 3, 0, 0, 0, 5 }, socket.frames[socket.frames.Count - 1]);

            // An empty depot (a count of 0) after the hand-in leaves no tokens, so the button
            // shows 0 and turns off.
            GameFixture.Receive(31, 51, ms => ms.writeUShort(0));
            GameFixture.Receive(113, 2, ms =>
            {
                // An empty ranking with a list count of 0 shows RankNone and hides the template
                // row.
                ms.writeString(""); ms.writeUByte(0); ms.writeString(""); ms.writeUShort(0); ms.writeUByte(0);
                ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0); ms.writeUShort(0);
            });
            Assert.True(view.Find("right/RankNone").gameObject.activeSelf);
            Assert.False(view.Find("right/panel/rankGrid/rankItem").gameObject.activeSelf);
            Assert.Equal("0", Text(view, "right/commitNum/btn_multiple/label"));
            Assert.False(view.Find("right/btn_commit").GetComponent<Button>().isEnabled);
            CloseSiege();
        }
    
        /// <summary>121_1: the personal slay boss's hp of 10000, three attacks left, the twelve board cells (element ids 1 2 1 3 / 1 2 2 3 / 1 3 3 2).</summary>
        private static Transform OpenPersonalSlay(uint hp)
        {
            OpenActivity(OpenGuild(), "0004_17");
            Assert.Equal(new byte[] { 121, 1 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(121, 1, ms =>
            {
                // The first uint is the boss's current health, taken from the argument, against a
                // full health of 10000; the third, 3, is the attacks left shown in attCount.
                ms.writeUInt(hp); ms.writeUInt(10000); ms.writeUInt(3); ms.writeUInt(0); ms.writeUInt(4000);
                // The ushort of 12 before the loop is the count of board cells; each cell follows
                // as a uint element id.
                ms.writeUByte(0); ms.writeBool(false); ms.writeUByte(0); ms.writeUShort(0); ms.writeUShort(12);
                foreach (uint id in new uint[] { 1, 2, 1, 3, 1, 2, 2, 3, 1, 3, 3, 2 })
                {
                    ms.writeUInt(id);
                }
            });
            // The "fight/start" panel holds the health bar, the board of skill cells, the attack
            // button and the revive controls.
            return Singleton<GuildNewSlayView>.Instance.gameObject.transform.Find("fight/start");
        }

        [Fact]
        public void ThePersonalSlayRowShowsTheBossAndTwoLinkedCellsGoOutAs121_2()
        {
            Transform start = OpenPersonalSlay(6000);
            // A health of 6000 of 10000 shows as 60%, inside color markup, hence EndsWith.
            Assert.EndsWith("60%[-]", Text(start, "hp/value"));
            Assert.Equal("3", Text(start, "attCount"));

            // Cells 11 and 13 are picked, and the attack then sends 121_2 with a count of 2 and
            // the body asserted below.
            Player.Click(start.Find("skills/11").gameObject);
            Player.Click(start.Find("skills/13").gameObject);
            Player.Click(start.Find("btn_att").gameObject);
            Assert.Equal(new byte[] { 121, 2, 0, 2, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 2, 0, 0, 0, 1 }, socket.frames[socket.frames.Count - 1]);
            Singleton<GuildNewSlayView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();

            // opened again, the bar shows its reward chests again (SysSlayRewardVo 3000, 5000, 8000)
            start = OpenPersonalSlay(6000);
            Assert.True(start.Find("hp/box/3000").gameObject.activeSelf);
            Assert.True(start.Find("hp/box/8000").gameObject.activeSelf);
            Singleton<GuildNewSlayView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void ADeadPersonalBossOffersTheReviveAndSendsNoAttack()
        {
            // A health of 0 shows the Dead mark and the revive button with a cost of "0".
            Transform start = OpenPersonalSlay(0);
            Assert.True(start.Find("Dead").gameObject.activeSelf);
            Assert.True(start.Find("btn_Recive").gameObject.activeSelf);
            Assert.Equal("0", Text(start, "btn_Recive/Cost"));

            // Against this count, a pick and an attack on a dead boss must send nothing.
            int sent = socket.frames.Count;
            Player.Click(start.Find("skills/11").gameObject);
            Player.Click(start.Find("btn_att").gameObject);
            Assert.Equal(sent, socket.frames.Count);
            Singleton<GuildNewSlayView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }
    
        /// <summary>
        /// The guild boss window from the activity row: the role's own row in its guild's list (31_7) makes it the
        /// president; the server answers 31_27 with the entries (31_75: 1 of 3 used), last time's rank 2 reward not
        /// claimed (31_73) and boss 1 (31_27), open or not.
        /// </summary>
        private static Transform OpenBoss(byte position, bool open)
        {
            Transform guild = OpenGuild();
            // The member row's position byte comes from the argument: OpenBoss(1, ...) gives the
            // leader's rights and OpenBoss(3, ...) a member without them.
            GameFixture.Receive(31, 7, ms =>
            {
                ms.writeUInt(103); ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(1);
                ms.writeULong(MeVo.instance.Id); ms.writeString("Hero"); ms.writeUByte(1); ms.writeUShort(30); ms.writeUByte(0);
                ms.writeUByte(position); ms.writeUInt(200); ms.writeUInt(900); ms.writeUInt(0); ms.writeUByte(0);
            });
            OpenActivity(guild, "0002_15");
            Assert.Equal(new byte[] { 31, 27 }, socket.frames[socket.frames.Count - 1]);
            // 31_75 gives 1 entry used of 3, which the window shows as "Entries left 2/3".
            GameFixture.Receive(31, 75, ms => { ms.writeUShort(1); ms.writeUShort(3); });
            // Last time's rank 2 with a claimed flag of 0, so its reward shows as still to claim.
            GameFixture.Receive(31, 73, ms => { ms.writeUShort(2); ms.writeUByte(0); });
            BossInfo(open);
            return Singleton<GuildBossView>.Instance.gameObject.transform;
        }

        /// <summary>31_27 of boss 1: not open (full health), or open and fought by 3 of 20 with one entry used, 75% health left.</summary>
        private static void BossInfo(bool open)
        {
            GameFixture.Receive(31, 27, ms =>
            {
                // Boss 1's record: the open flag, then fighters (3 when open, 0 if not) of 20,
                // entries used, and health against 100000, so 75000 shows as 75%.
                ms.writeUByte(1); ms.writeUByte(open ? (byte)1 : (byte)0); ms.writeUByte(open ? (byte)3 : (byte)0); ms.writeUByte(20);
                ms.writeUByte(open ? (byte)1 : (byte)0); ms.writeUByte(3); ms.writeUInt(open ? 75000u : 100000u); ms.writeUInt(100000);
            });
        }

        /// <summary>31_28, page 1 of 1: the rows given as (role id, rank, name, damage).</summary>
        private static void BossRanks(params (ulong id, ushort rank, string name, ulong damage)[] rows)
        {
            GameFixture.Receive(31, 28, ms =>
            {
                // Page 1 of 1 and the count of rows; BossRanks() with no rows sends an empty
                // ranking.
                ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort((ushort)rows.Length);
                foreach (var row in rows)
                {
                    // Each row: role id, rank, name, a zero byte, then the damage as a ulong.
                    ms.writeULong(row.id); ms.writeUShort(row.rank); ms.writeString(row.name); ms.writeUByte(0); ms.writeULong(row.damage);
                }
            });
        }

        private static void CloseBoss()
        {
            Singleton<GuildBossView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
            // The boss tests give the role a position through the member list, so it is cleared
            // along with the windows.
            MeVo.instance.guildPosition = 0;
        }

        [Fact]
        public void TheBossCardsShowTheBossTableAnOpenGoesOutAs31_29AndTheFightsRewardShowsAfterIt()
        {
            Transform cards = OpenBoss(1, false).Find("boss/Items/Grid");
            Assert.Equal("Entries left [00ff00]2/3[-]", Text(cards.parent.parent, "time"));
            Assert.Equal("Stone Giant's Hall", Text(cards, "0/name"));
            // The card's open condition has to mention the 100 that the boss table sets for this
            // boss.
            Assert.Contains("100", Text(cards, "0/open/condition"));
            Assert.True(cards.Find("0/open/btn_open").gameObject.activeSelf);
            // The second card is a boss this guild cannot open yet, so its button is off.
            Assert.False(cards.Find("1/open/btn_open").GetComponent<Button>().isEnabled);

            Player.Click(cards.Find("0/open/btn_open").gameObject);
            // Opening sends 31_29 with the boss number, 1, as one byte.
            Assert.Equal(new byte[] { 31, 29, 1 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(31, 29, ms => { ms.writeUShort(0); ms.writeUByte(1); });
            // After an open reply of status 0, a new 31_27 marks the boss open, which swaps the
            // card's open panel for its enter panel.
            BossInfo(true);
            Assert.False(cards.Find("0/open").gameObject.activeSelf);
            Assert.Equal("75%", Text(cards, "0/enter/sldHp/value"));
            Assert.EndsWith("3/20[-]", Text(cards, "0/enter/num"));
            Assert.Equal("Entries left 2/3", Text(cards, "0/enter/time"));
            // (its enter, 4_1 to map 92001, opens the companion choice first: tried in the player)
            Assert.True(cards.Find("0/enter/btn_enter").gameObject.activeSelf);

            // the fight's end (on the boss's map) brings its reward
            GameFixture.Receive(31, 31, ms => { ms.writeUShort(2); ms.writeUInt(1234567); ms.writeUInt(3000); });
            Transform reward = Singleton<GuildBossRewardView>.Instance.gameObject.transform.Find("window/body");
            Assert.Equal("1234567", Text(reward, "Damage/Value"));
            Assert.Equal("2", Text(reward, "RemainTime/Value"));
            Assert.Equal("3000", Text(reward, "Award/item/num"));
            // Clicking the mask outside the window closes it.
            Player.Click(reward.parent.parent.Find("mask").gameObject);
            Assert.False(Singleton<GuildBossRewardView>.Instance.IsOpened);
            CloseBoss();
        }

        [Fact]
        public void TheRankTabListsTheDamageRanksWithTheirRewardsAndTheClaimGoesOutAs31_74()
        {
            Transform view = OpenBoss(1, true);
            Player.Click(view.Find("function/Rank").gameObject);
            Assert.Equal(new byte[] { 31, 28, 1 }, socket.frames[socket.frames.Count - 1]);
            // The second row carries the role's own id, so the info panel shows rank 2 and its
            // damage; 1234567 shows there as "1230k" and 2500000 as "2500k" in the list.
            BossRanks((9001, 1, "Ayla", 2500000), (MeVo.instance.Id, 2, "Hero", 1234567), (9003, 3, "Cora", 40000), (9004, 4, "Dain", 30000), (9002, 60, "Brann", 5000));
            Transform grid = view.Find("rank/ScrollView/Grid");
            Assert.Equal("Ayla", Text(grid.GetChild(0), "name"));
            Assert.Equal("2500k", Text(grid.GetChild(0), "hurt"));
            Assert.Equal("5000", Text(grid.GetChild(0), "reward"));
            // each rank to 50 takes its own reward, a rank past 50 the rank 50 one
            Assert.Equal("1000", Text(grid.GetChild(3), "reward"));
            Assert.Equal("60", Text(grid.GetChild(4), "rank"));
            Assert.Equal("500", Text(grid.GetChild(4), "reward"));
            Assert.Equal("2", Text(view, "rank/info/rank"));
            Assert.Equal("1230k", Text(view, "rank/info/hurt"));
            Assert.Equal("3000", Text(view, "rank/Reward/show/num"));
            // The hhhd mark shows while last time's reward (from 31_73) is still to claim.
            Assert.True(view.Find("function/Rank/hhhd").gameObject.activeSelf);

            Player.Click(view.Find("rank/Reward/btn_GetReward").gameObject);
            Assert.Equal(new byte[] { 31, 74 }, socket.frames[socket.frames.Count - 1]);
            // A claim reply of status 0 clears the mark and turns off the claim button.
            GameFixture.Receive(31, 74, ms => { ms.writeUShort(0); ms.writeUShort(2); ms.writeUByte(1); ms.writeUShort(0); });
            Assert.False(view.Find("function/Rank/hhhd").gameObject.activeSelf);
            Assert.False(view.Find("rank/Reward/btn_GetReward").GetComponent<Button>().isEnabled);
            // A second click on the off button must send nothing, checked against this count.
            int sent = socket.frames.Count;
            Player.Click(view.Find("rank/Reward/btn_GetReward").gameObject);
            Assert.Equal(sent, socket.frames.Count);
            CloseBoss();
        }

        [Fact]
        public void TheRankTabsMoreButtonAsksForTheNextPageWhileMorePagesExist()
        {
            Transform view = OpenBoss(1, true);
            Player.Click(view.Find("function/Rank").gameObject);
            // page 1 of 2: one row
            GameFixture.Receive(31, 28, ms =>
            {
                // Page 1 of 2 pages, so the grid shows its "add" button for the next page.
                ms.writeUByte(1); ms.writeUByte(2); ms.writeUShort(1);
                ms.writeULong(9001); ms.writeUShort(1); ms.writeString("Ayla"); ms.writeUByte(0); ms.writeULong(2500000);
            });
            Transform add = view.Find("rank/ScrollView/Grid/add");
            Assert.True(add.gameObject.activeSelf);
            Player.Click(add.gameObject);
            // The add button asks for page 2 with 31_28 and a page byte of 2.
            Assert.Equal(new byte[] { 31, 28, 2 }, socket.frames[socket.frames.Count - 1]);
            CloseBoss();
        }

        [Fact]
        public void AMemberWithoutRightsSeesTheLockARefusedOpenShowsItsErrorAndAnEmptyRankingShowsNone()
        {
            Transform view = OpenBoss(3, false);
            Transform card = view.Find("boss/Items/Grid/0/open");
            // Position 3 lacks open rights: the card shows its lock background in place of the
            // open button.
            Assert.True(card.Find("bg").gameObject.activeSelf);
            Assert.False(card.Find("btn_open").gameObject.activeSelf);

            // An open reply with status 1 shows "Operation failed" and leaves the card's open
            // panel as it was.
            GameFixture.Receive(31, 29, ms => { ms.writeUShort(1); ms.writeUByte(1); });
            Assert.Equal("Operation failed", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Assert.True(card.gameObject.activeSelf);

            Player.Click(view.Find("function/Rank").gameObject);
            BossRanks();
            // No rows shows None and hides both the row template and the add button.
            Assert.True(view.Find("rank/None").gameObject.activeSelf);
            Assert.False(view.Find("rank/ScrollView/Grid/item").gameObject.activeSelf);
            Assert.False(view.Find("rank/ScrollView/Grid/add").gameObject.activeSelf);
            CloseBoss();
        }

        [Fact]
        public void TheLeadersUpgradeShowsOnceTheMemberListCameItsDialogSends31_49AndShowsTheNextLevelsCosts()
        {
            Transform guild = OpenGuild();
            // Enough gold for the 20000 that the dialog lists at level 2.
            MeVo.instance.gold = 50000;
            GuildInfo(2, 2500);
            // the role's own row in its guild's list, come after the window opened, makes it the leader
            GameFixture.Receive(31, 7, ms =>
            {
                ms.writeUInt(103); ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(1);
                ms.writeULong(MeVo.instance.Id); ms.writeString("Hero"); ms.writeUByte(1); ms.writeUShort(30); ms.writeUByte(0);
                ms.writeUByte(1); ms.writeUInt(200); ms.writeUInt(900); ms.writeUInt(0); ms.writeUByte(0);
            });
            // The upgrade button is only checked after the member row has made the role the
            // leader, with the window already open.
            Player.Click(guild.Find("info/memu/btn_build").gameObject);
            Assert.True(guild.Find("info/build/btn_upgrade").gameObject.activeSelf);
            Player.Click(guild.Find("info/build/btn_upgrade").gameObject);
            Player.Run(1);
            Transform dialog = Singleton<GuildUpgradeView>.Instance.gameObject.transform.Find("tanchuang1");
            Assert.Equal("2", Text(dialog, "level/value"));
            Assert.Equal("20000", Text(dialog, "gold/value"));
            // The fund is shown against the level's need: 2500 from the info against 2000 for
            // level 2.
            Assert.Equal("2500/2000", Text(dialog, "fund/value"));

            Player.Click(dialog.Find("btn_queding").gameObject);
            Assert.Equal(new byte[] { 31, 49 }, socket.frames[socket.frames.Count - 1]);
            // New info at level 3 with a fund of 500 refreshes the open dialog to 500/3000, and
            // confirm turns off as the fund falls short.
            GuildInfo(3, 500);
            Assert.Equal("3", Text(dialog, "level/value"));
            Assert.Equal("500/3000", Text(dialog, "fund/value"));
            Assert.False(dialog.Find("btn_queding").GetComponent<Button>().isEnabled);
            Player.Click(dialog.Find("btn_close").gameObject);
            Assert.False(Singleton<GuildUpgradeView>.Instance.IsOpened);
            Singleton<GuildView>.Instance.CloseView();
        }

        [Fact]
        public void TheLeadersJoinLevelDialogSendsALimitAbove255As31_17()
        {
            Transform guild = OpenGuild();
            // Sets the leader's position directly, with no member list, before opening the member
            // tab's manage dialog.
            MeVo.instance.guildPosition = (byte)GuildPosition.PRESIDENT;
            Player.Click(guild.Find("function/ckb_member").gameObject);
            Player.Click(guild.Find("member/memberlist/btn_manager").gameObject);
            Player.Run(1);
            Transform dialog = Singleton<GuildMemberManageView>.Instance.gameObject.transform.Find("tanchuang1");
            UIInput level = dialog.Find("inp_level").GetComponent<UIInput>();
            // The dialog starts at the join level of 10 from the guild info.
            Assert.Equal("10", level.value);
            level.value = "300";
            Player.Click(dialog.Find("btn_queding").gameObject);
            // 300 does not fit in a byte; it goes out as the big-endian ushort 1, 44 (1 * 256 + 44
            // = 300), then three zero bytes.
            Assert.Equal(new byte[] { 31, 17, 1, 44, 0, 0, 0 }, socket.frames[socket.frames.Count - 1]);
            Singleton<GuildMemberManageView>.Instance.CloseView();
            Singleton<GuildView>.Instance.CloseView();
        }

        /// <summary>
        /// The invitation window is destroyed on close; opened again (from the main screen's tip, as
        /// MainBottomView does), it lists the invitation still open, whose agree goes out as 31_72.
        /// </summary>
        [Fact]
        public void AnInvitationShowsAgainWhenItsWindowIsReopenedAndItsAgreeGoesOutAs31_72()
        {
            // The invite message: the inviter's id 9003 and name, then the guild id 103 and its
            // name.
            GameFixture.Receive(31, 71, ms => { ms.writeULong(9003); ms.writeString("Cara"); ms.writeUInt(103); ms.writeString("Oaks"); });
            Singleton<GuildBeInviteView>.Instance.OpenView();
            Player.Run(1);
            // Closing destroys the window; the invite has to stay in GuildMode so the second open
            // lists it again.
            Player.Click(Singleton<GuildBeInviteView>.Instance.gameObject.transform.Find("btn_close").gameObject);
            Singleton<GuildBeInviteView>.Instance.OpenView();
            Player.Run(1);

            Transform row = Singleton<GuildBeInviteView>.Instance.gameObject.transform.Find("teamlist/grid/0");
            Assert.True(row.gameObject.activeSelf);
            Assert.Equal("Oaks invites you to join", Text(row, "name"));
            Player.Click(row.Find("btn_agree").gameObject);
            // The agree holds the guild id 103, the inviter id 9003 as eight big-endian bytes
            // (0x23 * 256 + 0x2B = 9003), then 1 for agree.
            Assert.Equal(new byte[] { 31, 72, 0, 0, 0, 103, 0, 0, 0, 0, 0, 0, 0x23, 0x2B, 1 }, socket.frames[socket.frames.Count - 1]);
            // Answering the invite takes it off GuildMode's list and hides its row.
            Assert.Empty(Singleton<GuildMode>.Instance.GuildInviteList);
            Assert.False(row.gameObject.activeSelf);
            Singleton<GuildBeInviteView>.Instance.CloseView();
        }
    }
}
