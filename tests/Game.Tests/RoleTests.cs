/*
 * Drives the role, bag, title, achievement, synthesis, rebirth and fame code the way the server
 * and the player would. Each test writes reply frames with proto_util in the field order the
 * handlers read, feeds them to Receive, and then checks model state, dispatched update codes, UI
 * labels and sprites, and the bytes that the SentFrames socket captured. Start comes first in any
 * test that touches the network: it builds Main once and puts a fresh socket in AppNet.gameNet.
 * The singletons, Main and the views live on across every test in the "Game" collection, so tests
 * that fill containers, change level, gold or vip, or open views undo those changes at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Fame;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.StateLevel;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Character, attributes and inventory: reply frames go through Main's command
    /// table to the role part's handlers and land in the modes; the requests they send.
    /// </summary>
    [Collection("Game")]
    public class RoleTests
    {
        /// <summary>
        /// Hands back the socket that this test's requests land in, so socket.frames[0] is the
        /// first request made after the call.
        /// </summary>
        private static SentFrames Start()
        {
            // Main's Awake (run by AddComponent) loads the data and creates every control, whose
            // handlers go into its command table.
            if (AppNet.main == null)
            {
                // Built only while AppNet.main is null, so later tests reuse the first Main and
                // its command table instead of registering the handlers again.
                new GameObject("Main").AddComponent<Main>();
            }
            // the role stands in the city, as after entering the game
            com.game.vo.MeVo.instance.mapId = 10000;
            // A new socket on every call keeps frames from earlier tests out of this test's
            // indexes.
            SentFrames socket = new SentFrames();
            // Controls send through AppNet.gameNet, so from here on their requests are recorded
            // rather than sent anywhere.
            AppNet.gameNet = socket;
            return socket;
        }

        /// <summary>
        /// A frame from the server as Main receives it: module and sub, then the fields.
        /// </summary>

        private static void Goods(MemoryStream ms, uint id, uint goodsId, byte pos)
        {
            // One equipment record in the order the goods handlers read it: instance id, goods id,
            // count, position, then a run of zero fields and a single equip record.
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, goodsId);
            // The count is always 1, which keeps the piece in its container; a record with count 0
            // takes it out, as the stack-of-none test shows.
            proto_util.writeUShort(ms, 1);
            proto_util.writeUByte(ms, pos);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUShort(ms, 1);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 0);
            // an equipment carries its one equip record
            PCustomDataType.PEquip.writeLoop(ms, new List<PCustomDataType.PEquip> { new PCustomDataType.PEquip() });
        }

        /// <summary>
        /// One body-slot record: the position, then a 5 that the property tab shows as the "+5"
        /// strengthening, and the luck value in the sixth field.
        /// </summary>
        private static void Slot(MemoryStream ms, byte pos, byte luck)
        {
            proto_util.writeUByte(ms, pos);
            proto_util.writeUShort(ms, 5);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUByte(ms, 0);
            // Luck read back through GetEquipPos; Slot(ms, 1, 3) gives GetEquipPos(1).luck == 3.
            proto_util.writeUByte(ms, luck);
            proto_util.writeUInt(ms, 0);
            proto_util.writeShort(ms, 0);
            proto_util.writeShort(ms, 0);
            proto_util.writeShort(ms, 0);
        }

        /// <summary>
        /// A plain stack: the same leading fields as Goods but with its own count. It writes 0
        /// where Goods writes 1 and ends with a single short 0 where Goods writes its equip record.
        /// </summary>
        private static void Item(MemoryStream ms, uint id, uint goodsId, ushort count, byte pos)
        {
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, goodsId);
            // The count the bag shows; Item(ms, 2, 100001, 20, 2) puts "20" under the second cell.
            proto_util.writeUShort(ms, count);
            proto_util.writeUByte(ms, pos);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUShort(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeShort(ms, 0);
        }

        /// <summary>
        /// Another role's look (3_3): role 2002 of level 35, its partner, and the worn weapon
        /// (goods 21001 at pos 1) when weapon is not 0.
        /// </summary>
        private static void OtherRole(MemoryStream ms, string name, string loveName, uint weapon)
        {
            proto_util.writeUShort(ms, 0);
            proto_util.writeShort(ms, 1);
            // Role id 2002, the id that OtherInfoView.OpenView(2002) asks for in the other-player
            // test.
            proto_util.writeULong(ms, 2002);
            // The name shown as rname on the other player's screen, or kept in otherAttrLove when
            // the love box asked.
            proto_util.writeString(ms, name);
            proto_util.writeUByte(ms, 2);
            proto_util.writeUShort(ms, 35);
            proto_util.writeUByte(ms, 1);
            proto_util.writeULong(ms, 0);
            proto_util.writeULong(ms, 0);
            // The goods id 21001 is written here whatever weapon is passed; the worn weapon itself
            // comes from the list at the end.
            proto_util.writeUInt(ms, 21001);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUByte(ms, 0);
            proto_util.writeString(ms, "");
            proto_util.writeUInt(ms, 0);
            proto_util.writeString(ms, "");
            // The partner name; the love-box test passes "Hero" and the other-player test passes
            // an empty string.
            proto_util.writeString(ms, loveName);
            proto_util.writeUInt(ms, 10);
            proto_util.writeUInt(ms, 0);
            proto_util.writeUInt(ms, 1);
            // Exactly 25 uint fields, because the reader takes a fixed number of them; writing
            // more or fewer shifts every field after this loop.
            for (int i = 0; i < 25; i++)
            {
                proto_util.writeUInt(ms, 0);
            }
            proto_util.writeULong(ms, 0);
            proto_util.writeUInt(ms, 0);
            // The 4200 that the other player's screen shows under zl.
            proto_util.writeULong(ms, 4200);
            // The worn list: a count of 0 when there is no weapon, otherwise a count of 1 and one
            // Goods record, id 20 at position 1.
            if (weapon == 0)
            {
                proto_util.writeShort(ms, 0);
            }
            else
            {
                proto_util.writeShort(ms, 1);
                Goods(ms, 20, weapon, 1);
            }
            // A trailing empty list that ends the frame.
            proto_util.writeShort(ms, 0);
        }

        private static string Sprite(Transform root, string path)
        {
            // Transform.Find returns null for a wrong path, so a path the view does not have fails
            // the test with a NullReferenceException rather than an assertion message.
            return root.Find(path).GetComponent<UISprite>().spriteName;
        }

        /// <summary>
        /// The bag as the server sends it at entry: blessing oil (5), pills (20) and a helmet.
        /// </summary>
        private static void FillBag()
        {
            // In the tests, the first byte of 5_1 picks the container: 1 is the bag, 2 the worn
            // pieces, 3 the warehouse.
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                // The count must match the number of records that follow: two stacks and one
                // helmet, with ids 1, 2 and 3 at positions 1, 2 and 3.
                proto_util.writeShort(ms, 3);
                Item(ms, 1, 100017, 5, 1);
                Item(ms, 2, 100001, 20, 2);
                Goods(ms, 3, 22001, 3);
            });
        }

        /// <summary>
        /// The bag and the worn pieces as they were: the stacks FillBag gave leave again.
        /// </summary>
        private static void EmptyBag()
        {
            // 5_2 removes ids 1, 2 and 3 from the bag, so the next test starts with an empty bag.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 3); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); proto_util.writeUInt(ms, 3); });
            // Id 3 is also dropped from the worn list, because the put-on test moves the helmet
            // there.
            Singleton<RoleMode>.Instance.DeleteEquip(new List<uint> { 3 });
        }

        /// <summary>
        /// The bag closes as its close button does; its Init listened to the goods once more than
        /// the close takes back, so that listener goes too.
        /// </summary>
        private static void CloseBag()
        {
            // The view's contents are cleared before it closes, and the goods listeners are
            // removed only after CloseView.
            Singleton<GoodsView>.Instance.Clear();
            Singleton<GoodsView>.Instance.CloseView();
            Singleton<GoodsView>.Instance.CancelUpdateHandler();
            // The detail view's listener goes too, since clicking a stack in the bag opens the
            // detail view.
            Singleton<GoodsDetailView>.Instance.CancelUpdateHandler();
        }

        [Fact]
        public void WornEquipmentAndBodySlotsFromTheServerAreWhatTheRoleScreenReads()
        {
            Start();
            RoleMode mode = Singleton<RoleMode>.Instance;
            List<int> codes = new List<int>();
            // Collects every update code RoleMode dispatches while the two frames are handled.
            DataUpateHandler listener = (sender, code) => codes.Add(code);
            // Removed again after the frames, so later tests' frames never add to this list.
            mode.dataUpdated += listener;

            // The weapon goes to the worn container (2) at position 1.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 1); Goods(ms, 10, 21001, 1); });
            // 14_2 sends the body slots: one slot, position 1, luck 3.
            Receive(14, 2, ms => { proto_util.writeShort(ms, 1); Slot(ms, 1, 3); });
            mode.dataUpdated -= listener;

            Assert.Equal(21001u, mode.getEquipByPos(1, 1).goodsId);
            // False here means goods 21001 counts as worn.
            Assert.False(mode.IsNotOnEuiped(21001));
            Assert.Equal(3, mode.GetEquipPos(1).luck);
            Assert.Contains(mode.UPDATE_EQUIP, codes);
        }

        [Fact]
        public void TheBagRepositoryIsNotWornEquipmentAndAStackOfNoneIsTakenOff()
        {
            Start();
            RoleMode mode = Singleton<RoleMode>.Instance;
            // Helmet 11 goes to the worn container at position 2; getEquipByPos(2, 1) finds it
            // below.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 1); Goods(ms, 11, 22001, 2); });
            // The same kind of record sent to the bag (1) must not show up among the worn pieces.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); Goods(ms, 12, 21001, 2); });

            Assert.Equal(11u, mode.getEquipByPos(2, 1).id);
            Assert.Null(mode.getEquipById(12));

            // A record with count 0 for a worn id removes it from the list instead of updating it.
            mode.UpdateEquipList(new List<PCustomDataType.PGoods> { new PCustomDataType.PGoods { id = 11, goodsId = 22001, count = 0 } });
            Assert.Null(mode.getEquipById(11));
        }

        [Fact]
        public void TheWeaponsLuckGoesToTheLuckyTabAsTheNewValue()
        {
            Start();
            RoleMode mode = Singleton<RoleMode>.Instance;
            // The weapon slot starts at luck 2, so the tab's value is a change and not the first
            // value.
            Receive(14, 2, ms => { proto_util.writeShort(ms, 1); Slot(ms, 1, 2); });
            object luck = null;
            // Only the WEAPON_LUCKY_UPDATE code is kept; other codes dispatched with a parameter
            // are ignored.
            DataUpateHandlerWithParam listener = (sender, code, param) => { if (code == RoleMode.WEAPON_LUCKY_UPDATE) luck = param; };
            mode.dataUpdatedWithParam += listener;

            // 14_25 carries the new luck as a byte (4) and then a uint.
            Receive(14, 25, ms => { proto_util.writeUByte(ms, 4); proto_util.writeUInt(ms, 0); });
            mode.dataUpdatedWithParam -= listener;

            // The parameter arrives boxed as a ushort, so the expected value is cast; a boxed int
            // 4 would not compare equal.
            Assert.Equal((ushort)4, luck);
            // The handler also writes the new luck into the weapon slot, replacing the 2 set
            // above.
            Assert.Equal(4, mode.GetEquipPos(1).luck);
        }

        [Fact]
        public void AnotherRolesLookAskedByTheLoveBoxStaysOutOfTheOtherPlayersScreen()
        {
            Start();
            RoleMode mode = Singleton<RoleMode>.Instance;
            // Shared state is reset first, so the assertions below see only what this reply does.
            mode.otherAttr.Clear();
            mode.isOpenOtherInfo = false;

            // A 3_3 reply with a partner name and no weapon.
            Receive(3, 3, ms => OtherRole(ms, "Partner", "Hero", 0));

            // The reply is stored in otherAttrLove; otherAttr stays empty, so the other player's
            // screen has nothing to show.
            Assert.Equal("Partner", mode.otherAttrLove[0].name);
            Assert.Empty(mode.otherAttr);
            Assert.True(mode.isOpenOtherInfo);
        }

        [Fact]
        public void TheTitlesTheServerListsAreTheOwnedOnesOfTheTitleTab()
        {
            Start();
            RoleMode mode = Singleton<RoleMode>.Instance;
            List<int> codes = new List<int>();
            DataUpateHandler listener = (sender, code) => codes.Add(code);
            mode.dataUpdated += listener;

            Receive(42, 1, ms =>
            {
                // 42_1: a short count of owned title ids (2), the ids, then a short count of timed
                // entries, each a title id and a value.
                proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 1001);
                proto_util.writeUInt(ms, 2001);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 2001);
                // The 3600 read back as titleTimeInfo[0].val for title 2001.
                proto_util.writeUInt(ms, 3600);
            });
            mode.dataUpdated -= listener;

            Assert.Equal(new List<uint> { 1001, 2001 }, mode.titleList);
            Assert.Equal(3600u, mode.titleTimeInfo[0].val);
            Assert.Contains(mode.UPDATE_TITLE_LIST, codes);
        }

        [Fact]
        public void RoleRequestsCarryTheirArgumentsAfterModuleAndSub()
        {
            SentFrames socket = Start();

            // After module and sub, a bool argument is a single byte, 1 for true.
            Singleton<RoleControl>.Instance.Request14_49(true);
            // Two byte arguments follow module and sub in call order: 2, then 3.
            Singleton<RoleControl>.Instance.Request3_63(2, 3);
            // ReLife with no argument sends sub 20 with kind 1.
            Singleton<RoleMode>.Instance.ReLife();
            Singleton<RoleMode>.Instance.PutOnTitle(1001);

            Assert.Equal(new byte[] { 14, 49, 1 }, socket.frames[0]);
            Assert.Equal(new byte[] { 3, 63, 2, 3 }, socket.frames[1]);
            // Without a kind, the revive is in place (1).
            Assert.Equal(new byte[] { 3, 20, 1 }, socket.frames[2]);
            // PutOnTitle(1001) writes the id as a big-endian uint: 0, 0, 3, 233, since 3 × 256 +
            // 233 = 1001.
            Assert.Equal(new byte[] { 42, 2, 0, 0, 3, 233 }, socket.frames[3]);
        }

        [Fact]
        public void TheTribulationIsDueOnlyWhenAllFiveConditionsAreClaimed()
        {
            // A pure model test; it needs no socket because nothing here sends.
            StateLevelModel model = Singleton<StateLevelModel>.Instance;
            List<PCustomDataType.PLevelType> conditions = new List<PCustomDataType.PLevelType>();
            for (byte type = 1; type <= 5; type++)
            {
                // Five conditions, all claimed (state 1) except type 3.
                conditions.Add(new PCustomDataType.PLevelType { type = type, state = (byte)(type == 3 ? 0 : 1) });
            }
            // With one of the five unclaimed, isDujieStatu is false, and the first info sets no
            // needOpenUpView.
            model.updateLevelInfo(1, conditions);
            Assert.False(model.isDujieStatu());
            Assert.False(model.needOpenUpView);

            // Claiming condition 3 for level 1 completes all five.
            model.updateLevelReward(1, 3);
            Assert.True(model.isDujieStatu());

            // Info for level 2 sets needOpenUpView, and its empty list has no claimed conditions,
            // so isDujieStatu is false again.
            model.updateLevelInfo(2, new List<PCustomDataType.PLevelType>());
            Assert.True(model.needOpenUpView);
            Assert.False(model.isDujieStatu());
        }

        [Fact]
        public void AnEatenRecoveryItemCoolsDownForTenSeconds()
        {
            SkillMode mode = Singleton<SkillMode>.Instance;
            // Starts with no cooldown; this test relies on no earlier test having eaten goods
            // 100001.
            Assert.False(mode.IsUseEatCDByGoodsID(100001));

            mode.SetUseEatCDByGoodsID(100001);
            Assert.True(mode.IsUseEatCDByGoodsID(100001));
            // Right after eating, the remaining rate is close to 1; the range leaves room for
            // float rounding and time already passed.
            Assert.InRange(mode.GetUseEatCDRateByGoodsID(100001), 0.9f, 1.001f);
            // The cooldown is kept per goods id, so 100136 is unaffected.
            Assert.False(mode.IsUseEatCDByGoodsID(100136));

            // Runs 10.5 seconds of frames, past the ten-second cooldown, after which the rate
            // reads exactly 0.
            EngineLoop.RunFrame(10.5f);
            Assert.False(mode.IsUseEatCDByGoodsID(100001));
            Assert.Equal(0f, mode.GetUseEatCDRateByGoodsID(100001));
        }
            [Fact]
        public void TheRoleMenusTitleButtonOpensTheRoleScreenOnTheRankTitlesEachTimeWithItsWornGearAndLuck()
        {
            Start();
            // Worn weapon 21001 at position 1, then its slot with luck 3; the property and lucky
            // tabs below read both.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 1); Goods(ms, 10, 21001, 1); });
            Receive(14, 2, ms => { proto_util.writeShort(ms, 1); Slot(ms, 1, 3); });

            // the role menu's title button opens panel 66; the owned titles come on asking
            UIGuideConst.openByUIGuideID(66);
            // Two frames let panel 66 finish opening before its parts are looked up.
            Player.Run(2);
            // The owned titles arrive only after the panel opens: one owned id (1001) and no timed
            // entries.
            Receive(42, 1, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1001); proto_util.writeShort(ms, 0); });
            Transform role = Singleton<RoleView>.Instance.gameObject.transform;
            // the layout's wing, star and spirit tabs, which this screen does not serve, are hidden
            Assert.False(role.Find("left/ckb_wing").gameObject.activeSelf);
            Assert.False(role.Find("left/ckb_star").gameObject.activeSelf);
            Assert.False(role.Find("left/ckb_spirit").gameObject.activeSelf);
            // Row 0 of the rank kind is title 1001; "+800" is the combat power it adds.
            Assert.Equal("Mightiest", Text(role, "Title/right/leftGrid/0/name"));
            Assert.Equal("+800", Text(role, "Title/right/leftGrid/0/zhanli"));
            Assert.True(role.Find("Title/menu/ckb_ph").GetComponent<UIToggle>().value);

            // the title rows are one group, and the title kinds another: a row or a kind chosen turns the one before off
            Player.Run(1);
            Player.Click(role.Find("Title/right/leftGrid/0").gameObject);
            // Picking row 1 clears row 0, since the rows form one toggle group.
            Player.Click(role.Find("Title/right/leftGrid/1").gameObject);
            Assert.False(role.Find("Title/right/leftGrid/0").GetComponent<UIToggle>().value);
            Player.Click(role.Find("Title/menu/ckb_ph").gameObject);
            // Switching to the consumer kind clears the rank kind and refills the rows with that
            // kind's titles.
            Player.Click(role.Find("Title/menu/ckb_xf").gameObject);
            Assert.False(role.Find("Title/menu/ckb_ph").GetComponent<UIToggle>().value);
            Assert.Equal("Big Spender", Text(role, "Title/right/leftGrid/0/name"));
            // not owned, it is unlit and cannot be worn
            Assert.False(role.Find("Title/right/leftGrid/0").GetComponent<UIToggle>().value);
            // btn_ok stays disabled for a title the role does not own.
            Assert.False(role.Find("Title/btn_ok").GetComponent<Button>().isEnabled);

            // the property tab shows the worn weapon with its strengthening
            Player.Click(role.Find("left/ckb_shuxing").gameObject);
            Assert.True(role.Find("Property").gameObject.activeSelf);
            // the tabs are one group: the title tab and its part went off
            Assert.False(role.Find("left/ckb_Title").GetComponent<UIToggle>().value);
            Assert.False(role.Find("Title").gameObject.activeSelf);
            // The icon's sprite name is the goods id, so "21001" shows that the worn weapon is in
            // slot 1.
            Assert.Equal("21001", Sprite(role, "Property/EquipList/Background/left/1/icon"));
            // "+5" comes from the 5 that Slot writes.
            Assert.Equal("+5", Text(role, "Property/EquipList/Background/left/1/stren"));

            // the lucky tab lights a star a point of the weapon's luck, and more as it grows
            Player.Click(role.Find("left/ckb_Lucky").gameObject);
            // Stars are lit up to the luck value: luck 3 lights star 3 (star_xy_1) and leaves star
            // 4 unlit (star_xy_2).
            Assert.Equal("star_xy_1", Sprite(role, "Lucky/stars/3"));
            Assert.Equal("star_xy_2", Sprite(role, "Lucky/stars/4"));
            // The luck rises to 4 through 14_25, and star 4 lights on the open tab without
            // reopening it.
            Receive(14, 25, ms => { proto_util.writeUByte(ms, 4); proto_util.writeUInt(ms, 0); });
            Assert.Equal("star_xy_1", Sprite(role, "Lucky/stars/4"));
            // Closed here so the reopen below starts the panel again.
            Singleton<RoleView>.Instance.CloseView();

            // opened again, after the consumer kind, it is back on the rank kind, lit
            UIGuideConst.openByUIGuideID(66);
            Player.Run(2);
            Receive(42, 1, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1001); proto_util.writeShort(ms, 0); });
            // Fetched again, because the reopened panel may be a new object.
            role = Singleton<RoleView>.Instance.gameObject.transform;
            // The rank kind is on again even though the consumer kind was chosen before closing.
            Assert.True(role.Find("Title/menu/ckb_ph").GetComponent<UIToggle>().value);
            Assert.Equal("Mightiest", Text(role, "Title/right/leftGrid/0/name"));
            Singleton<RoleView>.Instance.CloseView();
        }

        [Fact]
        public void TheBagShowsItsStacksAndTheDetailUsesAWholeStack()
        {
            SentFrames socket = Start();
            FillBag();
            // a pill is for roles of level 1 and up
            com.game.vo.MeVo.instance.Level = 30;

            // the main screen's bag button opens panel 1
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            Transform bag = Singleton<GoodsView>.Instance.gameObject.transform;
            // The cells follow the stack positions: position 1 is cell 0, position 2 cell 1,
            // position 3 cell 2.
            Assert.Equal("100017", Sprite(bag, "content/PageView/0/0/icon"));
            Assert.Equal("100001", Sprite(bag, "content/PageView/0/1/icon"));
            Assert.Equal("20", Text(bag, "content/PageView/0/1/num"));
            Assert.Equal("22001", Sprite(bag, "content/PageView/0/2/icon"));

            Player.Click(bag.Find("content/PageView/0/1").gameObject);
            Transform detail = Singleton<GoodsDetailView>.Instance.gameObject.transform;
            Assert.Equal("Healing Pill", Text(detail, "background/lblGoodsName"));
            // The use count defaults to the whole stack, 20 of 20.
            Assert.Equal("20/20", Text(detail, "background/numSelect/use_count/Label"));
            Player.Click(detail.Find("background/Grid/btn_use").gameObject);
            // the stack's id and the count
            Assert.Equal(new byte[] { 5, 4, 0, 0, 0, 2, 0, 20 }, socket.frames[socket.frames.Count - 1]);

            // A 5_4 reply with code 0 and stack id 2, followed by 5_2 removing id 2 from the bag.
            Receive(5, 4, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 2); proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 0); });
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 2); });
            Assert.Equal(0, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001, -1));
            // With the stack gone, the detail view has closed and cell 1 has no icon.
            Assert.False(Singleton<GoodsDetailView>.Instance.IsOpened);
            Assert.Equal(string.Empty, Sprite(bag, "content/PageView/0/1/icon"));
            // The bag is closed before emptying, so the removals do not redraw an open view.
            CloseBag();
            EmptyBag();
        }

        [Fact]
        public void AnEquipmentsTipsPutItOnAfterAConfirmAndTheListThenShowsIt()
        {
            SentFrames socket = Start();
            FillBag();
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            Transform bag = Singleton<GoodsView>.Instance.gameObject.transform;

            Player.Click(bag.Find("content/PageView/0/2").gameObject);
            Transform tips = Singleton<EquiptTipsView>.Instance.gameObject.transform;
            // The name is wrapped in a colour tag that the view adds for the piece's quality.
            Assert.Equal("[1aba00]Iron Helm[-]", Text(tips, "lab_name"));
            Assert.Equal("22001", Sprite(tips, "item/icon"));

            // an unbound piece is put on only after the confirm: its id, the bag, the set
            Player.Click(tips.Find("right_background/btnGrid/btn_equip").gameObject);
            // The put-on request is sent only after the confirm dialog's OK button is clicked.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            // 5_6: the helmet id 3 as a uint, then container 1 and a 0.
            Assert.Equal(new byte[] { 5, 6, 0, 0, 0, 3, 1, 0 }, socket.frames[socket.frames.Count - 1]);

            // Code 0 accepts; the container changes come as separate frames: 5_2 takes id 3 out of
            // the bag, 5_1 adds it to the worn container.
            Receive(5, 6, ms => proto_util.writeUShort(ms, 0));
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 3); });
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 1); Goods(ms, 3, 22001, 2); });
            // The helmet appears in slot 6 of the equipment list, and its bag cell is empty.
            Assert.Equal("22001", Sprite(bag, "EquipList/Background/left/6/icon"));
            Assert.Equal(string.Empty, Sprite(bag, "content/PageView/0/2/icon"));
            // taken off again (a stack of none on the body), its slot empties
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 1); Item(ms, 3, 22001, 0, 2); });
            Assert.Equal(string.Empty, Sprite(bag, "EquipList/Background/left/6/icon"));

            // a refused put-on shows the server's reason (5: the bag is full)
            Receive(5, 6, ms => proto_util.writeUShort(ms, 5));
            Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
            Assert.Equal("Your bag is full", message.GetComponent<UILabel>().text);
            CloseBag();
            EmptyBag();
        }
        [Fact]
        public void TheBagsForgeButtonSmeltsTheGreenPiecesItPicksAndTheSmeltedOnesLeaveTheList()
        {
            SentFrames socket = Start();
            FillBag();
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            // The forge button hides the bag and opens the smelting window.
            Player.Click(Singleton<GoodsView>.Instance.gameObject.transform.Find("btn_forge").gameObject);
            Com.Game.Module.Equip.EquipDestroyView smelt = Singleton<Com.Game.Module.Equip.EquipDestroyView>.Instance;
            Transform view = smelt.gameObject.transform.Find("window");
            Assert.False(Singleton<GoodsView>.Instance.IsOpened);
            // the green helmet (it smelts into refining stones) is picked on opening, the stacks are no equipment
            Assert.Equal("22001", Sprite(view, "part1/ScrollView/grid/0000/icon"));
            Assert.Equal("1/1", Text(view, "part1/ScrollView/grid/0000/num"));
            Assert.Equal("1 selected", Text(view, "bottom/count/txt"));
            Assert.Equal(string.Empty, Sprite(view, "part1/ScrollView/grid/0001/icon"));

            // the picked stack's id and count
            Player.Click(view.Find("bottom/btn_destory").gameObject);
            // 14_5: a short count of picks (0, 1), then the stack id 3 and its count 1, each as a
            // uint.
            Assert.Equal(new byte[] { 14, 5, 0, 1, 0, 0, 0, 3, 0, 0, 0, 1 }, socket.frames[socket.frames.Count - 1]);
            // a refused smelt shows the server's reason (5: the bag is full) and keeps the pick
            Receive(14, 5, ms => { proto_util.writeUShort(ms, 5); proto_util.writeShort(ms, 0); });
            Assert.Equal("Your bag is full", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Assert.Equal("1 selected", Text(view, "bottom/count/txt"));

            // The helmet first leaves the bag; the successful 14_5 then rebuilds the list without
            // it.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 3); });
            Receive(14, 5, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 0); });
            Assert.Equal(string.Empty, Sprite(view, "part1/ScrollView/grid/0000/icon"));
            Assert.Equal(string.Empty, Text(view, "part1/ScrollView/grid/0000/num"));
            Assert.Equal("0 selected", Text(view, "bottom/count/txt"));
            // nothing picked: a message, no request
            int sent = socket.frames.Count;
            Player.Click(view.Find("bottom/btn_destory").gameObject);
            Assert.Equal(sent, socket.frames.Count);
            Assert.Equal("Choose the equipment to break down first.", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);

            // closing it brings the bag back
            Player.Click(view.Find("btn_close").gameObject);
            Assert.True(Singleton<GoodsView>.Instance.IsOpened);
            CloseBag();
            // Removes stacks 1 and 2 only, because the helmet (id 3) was already removed above.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); });
        }
        [Fact]
        public void AnotherPlayersInfoIsAskedForAndItsReplyOpensTheirScreenWithTheirGear()
        {
            SentFrames socket = Start();
            // a team member's info button asks for the role's look
            Singleton<OtherInfoView>.Instance.OpenView(2002);
            // The role id is a big-endian 8-byte value: 7 × 256 + 210 = 2002.
            Assert.Equal(new byte[] { 3, 3, 0, 0, 0, 0, 0, 0, 7, 210 }, socket.frames[socket.frames.Count - 1]);
            Assert.False(Singleton<OtherInfoView>.Instance.IsOpened);

            // The reply names no partner and carries a worn weapon, 21001 at position 1.
            Receive(3, 3, ms => OtherRole(ms, "Rival", "", 21001));
            Transform view = Singleton<OtherInfoView>.Instance.gameObject.transform;
            Assert.Equal("Rival", Text(view, "EquipList/Background/rname"));
            Assert.Equal("4200", Text(view, "EquipList/Background/zl"));
            Assert.Equal("21001", Sprite(view, "EquipList/Background/left/1/icon"));
            // the parts of the own role's screen stay hidden
            Assert.False(view.Find("Lucky").gameObject.activeSelf);
            Assert.False(view.Find("left/ckb_Title").gameObject.activeSelf);
            Assert.False(view.Find("Title").gameObject.activeSelf);
            Singleton<OtherInfoView>.Instance.CloseView();
            // Closing leaves nothing in otherAttr for the next caller.
            Assert.Empty(Singleton<RoleMode>.Instance.otherAttr);
        }
        [Fact]
        public void TheBagsStoreTabOpensTheWarehouseAtVipThreeAndABagStackClickedThereGoesIn()
        {
            SentFrames socket = Start();
            FillBag();
            // A pill stack of 10 goes into the warehouse container (3), at position 1.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 3); proto_util.writeShort(ms, 1); Item(ms, 4, 100001, 10, 1); });
            // Vip 3 opens the store tab; it is reset to 0 at the end.
            com.game.vo.MeVo.instance.vip = 3;
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            Transform bag = Singleton<GoodsView>.Instance.gameObject.transform;

            Player.Click(bag.Find("function/ckb_store").gameObject);
            Transform store = Singleton<com.game.module.Warehouse.WarehouseView>.Instance.gameObject.transform;
            Assert.Equal("100001", Sprite(store, "left/content/PageView/0/0/icon"));
            // One stack used out of a capacity of 20.
            Assert.Equal("1/20", Text(store, "left/lab_capacity"));
            // The right side lists the bag, starting with the oil stack (id 1).
            Assert.Equal("100017", Sprite(store, "right/content/PageView/0/0/icon"));
            // the bag tab stays the one on
            Assert.True(bag.Find("function/ckb_item").GetComponent<UIToggle>().value);

            Player.Click(store.Find("right/content/PageView/0/0").gameObject);
            // 5_22 carries only the bag stack's id, 1, as a uint.
            Assert.Equal(new byte[] { 5, 22, 0, 0, 0, 1 }, socket.frames[socket.frames.Count - 1]);
            Receive(5, 22, ms => proto_util.writeUShort(ms, 5));
            Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
            Assert.Equal("Your bag is full", message.GetComponent<UILabel>().text);

            // closed (destroyed) and opened again, it builds its pages anew
            Singleton<com.game.module.Warehouse.WarehouseView>.Instance.CloseView();
            Player.Click(bag.Find("function/ckb_store").gameObject);
            store = Singleton<com.game.module.Warehouse.WarehouseView>.Instance.gameObject.transform;
            Assert.Equal("100001", Sprite(store, "left/content/PageView/0/0/icon"));
            Singleton<com.game.module.Warehouse.WarehouseView>.Instance.CloseView();
            // The warehouse stack is removed before the vip reset and the bag emptying.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 3); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 4); });
            com.game.vo.MeVo.instance.vip = 0;
            CloseBag();
            EmptyBag();
        }
        private static void Achievements(MemoryStream ms, bool done)
        {
            // One entry, then bytes 1 and 1 and a progress of 3; the view shows it as "3/3" and
            // "3/10" on two rows.
            proto_util.writeShort(ms, 1);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUInt(ms, 3);
            // A short count of claimable ids: one (101) when done, none otherwise.
            proto_util.writeShort(ms, (short)(done ? 1 : 0));
            if (done)
            {
                proto_util.writeUInt(ms, 101);
            }
            // A trailing empty list.
            proto_util.writeShort(ms, 0);
        }

        [Fact]
        public void TheAchievementsListTheirProgressAndAClaimedOneGoesBelowTheOthers()
        {
            SentFrames socket = Start();
            com.game.vo.MeVo.instance.Level = 30;
            // The done record makes row 0 claimable; 37_10 sets the achievement points to 30.
            Receive(37, 1, ms => Achievements(ms, true));
            Receive(37, 10, ms => proto_util.writeUInt(ms, 30));
            // the main screen's achievement icon opens panel 283
            UIGuideConst.openByUIGuideID(283);
            Player.Run(2);
            Transform view = Singleton<com.game.module.Achievement.AchievementView>.Instance.gameObject.transform;
            // Switches to the overview before the kind rows are clicked; one frame passes so they
            // exist.
            Player.Click(view.Find("menu/tog_view").gameObject);
            Player.Run(1);
            // the kinds are one group: the kind on stays on when clicked again
            Player.Click(view.Find("overview/left/grid/0").gameObject);
            // Clicking the kind that is already on keeps it on, since the kinds form one toggle
            // group.
            Assert.True(view.Find("overview/left/grid/0").GetComponent<UIToggle>().value);
            Assert.Equal("30", Text(view, "overview/nowAchievementPoint/nowAchievementPointLabel"));
            Assert.Equal("First Steps", Text(view, "overview/right/grid/0/name"));
            Assert.Equal("3/3", Text(view, "overview/right/grid/0/slider/label"));
            Assert.Equal("3/10", Text(view, "overview/right/grid/1/slider/label"));

            Player.Click(view.Find("overview/right/grid/0/btnGet").gameObject);
            // 37_2 sends the claimable id 101 as a ushort (0, 101).
            Assert.Equal(new byte[] { 37, 2, 0, 101 }, socket.frames[socket.frames.Count - 1]);
            // Code 0 and id 101: the claimed row moves below the others and its claim button
            // hides.
            Receive(37, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 101); });
            Assert.Equal("Making Progress", Text(view, "overview/right/grid/0/name"));
            Assert.Equal("First Steps", Text(view, "overview/right/grid/1/name"));
            Assert.False(view.Find("overview/right/grid/1/btnGet").gameObject.activeSelf);
            Singleton<com.game.module.Achievement.AchievementView>.Instance.CloseView();
            // The record is sent again without the claimable id, so later tests start unclaimed.
            Receive(37, 1, ms => Achievements(ms, false));
        }
            [Fact]
        public void TheBlessingOilsGuideListsItsSourcesByStarsAndItsDropRowShowsTheItemsUse()
        {
            Start();
            // The bag is empty here because the earlier tests emptied it; the guide wording
            // depends on that.
            Assert.Equal(0, Singleton<GoodsMode>.Instance.getGoodsCountInBag(100017, -1));
            // the sources are open from level 1
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 30;
            // the lucky tab's use button with no oil in the bag (run in the player)
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100017, true);

            // the oil's sources, one row each in the order of its guide row: synthesis (4 stars), dungeon drops (3)
            Transform guide = Singleton<GoodsGuideToGetView>.Instance.gameObject.transform;
            Assert.Equal("[5e4641]Not enough [-][1aba00]Blessing Oil[-][5e4641]. Get more from:[-]", Text(guide, "msg"));
            // Source rows start at child 1; with no sources, main keeps just one child, as checked
            // below.
            Transform synthesis = guide.Find("main").GetChild(1);
            Transform drops = guide.Find("main").GetChild(2);
            Assert.Equal("Synthesis", Text(synthesis, "name"));
            // Synthesis is rated 4 stars: star 4 is lit (star02) and star 5 is not (star01).
            Assert.Equal("star02", Sprite(synthesis, "stars/4"));
            Assert.Equal("star01", Sprite(synthesis, "stars/5"));
            Assert.Equal("Dungeon drops", Text(drops, "name"));
            // Dungeon drops is rated 3 stars, so star 4 stays unlit.
            Assert.Equal("star01", Sprite(drops, "stars/4"));

            // no dungeon drops the oil: its source view shows how it is used
            Player.Click(drops.Find("btn_go").gameObject);
            Assert.False(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Transform source = Singleton<com.game.module.Bag.GoodsSourceView>.Instance.gameObject.transform;
            Assert.Equal("[1aba00]Blessing Oil[-]", Text(source, "lab_goodsName"));
            Assert.Equal("Use it on a weapon in the luck tab of the character screen", Text(source, "panel/lab_desc"));
            Singleton<com.game.module.Bag.GoodsSourceView>.Instance.CloseView();

            // an item that names no source shows "none"
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100001);
            guide = Singleton<GoodsGuideToGetView>.Instance.gameObject.transform;
            Assert.True(guide.Find("none").gameObject.activeSelf);
            Assert.Equal(1, guide.Find("main").childCount);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
            com.game.vo.MeVo.instance.Level = level;
        }

        [Fact]
        public void TheGuidesSynthesisRowOpensSynthesisWhoseRecipeCountsTheBagsPillsAndIsSentAs5_27()
        {
            SentFrames socket = Start();
            // The pills from FillBag (20) are what the recipe counts.
            FillBag();
            // the synthesis source is open from level 1
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 30;
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100017);
            // Child 1 is the synthesis row, as in the guide test.
            Transform row = Singleton<GoodsGuideToGetView>.Instance.gameObject.transform.Find("main").GetChild(1);
            Player.Click(row.Find("btn_go").gameObject);
            // One frame for the synthesis view to build its kind list.
            Player.Run(1);
            Transform view = Singleton<com.game.module.Synthesis.SynthesisView>.Instance.gameObject.transform;
            Assert.Equal("Item synthesis", Text(view, "left/grid/0/name"));
            // nothing to make before a kind is chosen
            Player.Click(view.Find("btn_ok").gameObject);
            Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
            Assert.Equal("Choose the item to combine first", message.GetComponent<UILabel>().text);

            // the kind's first recipe is chosen: 5 pills (20 in the bag) make an oil for 1000 gold at 80%
            Player.Click(view.Find("left/grid/0").gameObject);
            Assert.Equal("[1aba00]Blessing Oil[-]", Text(view, "right/grid/0/name"));
            Assert.False(view.Find("right/grid/1").gameObject.activeSelf);
            Assert.Equal("1/1", Text(view, "right/page/page"));
            // Bag count over the needed count, white when there is enough: 20 of 5.
            Assert.Equal("[FFFFFF]20/5[-]", Text(view, "0/num"));
            Assert.Equal("1000", Text(view, "gold"));
            Assert.Equal("80%", Text(view, "rate"));
            Player.Click(view.Find("btn_ok").gameObject);
            // recipe 1, one, bound materials not first
            Assert.Equal(new byte[] { 5, 27, 0, 1, 0, 1, 0 }, socket.frames[socket.frames.Count - 1]);

            // a failed roll says so; the pills it took come as the stack left
            Receive(5, 27, ms => { proto_util.writeUShort(ms, 0); proto_util.writeBool(ms, false); });
            Assert.Equal("Combining failed", message.GetComponent<UILabel>().text);
            // The pill stack drops to 3, and the count turns red (ee0001) because 3 < 5.
            Receive(5, 1, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); Item(ms, 2, 100001, 3, 2); });
            Assert.Equal("[ee0001]3/5[-]", Text(view, "0/num"));
            // a refusal shows the server's reason (5: the bag is full)
            Receive(5, 27, ms => { proto_util.writeUShort(ms, 5); proto_util.writeBool(ms, false); });
            Assert.Equal("Your bag is full", message.GetComponent<UILabel>().text);
            Singleton<com.game.module.Synthesis.SynthesisView>.Instance.CloseView();
            com.game.vo.MeVo.instance.Level = level;
            EmptyBag();
        }
            [Fact]
        public void TheCopyScreensRebirthTabShowsTheNextTiersBonusesAndItsCostAndOnlyADoneRebirthIsAnnounced()
        {
            SentFrames socket = Start();
            // Gold is saved here and set back at the end.
            uint gold = com.game.vo.MeVo.instance.gold;
            com.game.vo.MeVo.instance.gold = 50000;
            // Opens the copy screen on its reborn tab; one frame lets it build.
            Singleton<Com.Game.Module.Copy.MainCopyView>.Instance.OpenView(Com.Game.Module.Copy.MainCopyView.MainCopyType.reborn);
            Player.Run(1);
            Transform view = Singleton<Com.Game.Module.Copy.MainCopyView>.Instance.gameObject.transform.Find("RoleRebornView");
            // tier 0 gives nothing; tier 1 life +5000, physical defence +300, for 100000 gold (short: red)
            Assert.False(view.Find("attrsCur/0").gameObject.activeSelf);
            Assert.EndsWith(":  +5000", Text(view, "attrsReborn/0"));
            Assert.EndsWith(":  +300", Text(view, "attrsReborn/1"));
            Assert.False(view.Find("attrsReborn/2").gameObject.activeSelf);
            Assert.Equal("900003", Sprite(view, "cost/item/icon"));
            // Red because 50000 gold is short of the 100000 cost.
            Assert.Equal("[ee0001]100000[-]", Text(view, "cost/item/num"));
            // at level 101 and up, with the trial copy (20001) starred and the gold, the button asks for it
            int level = com.game.vo.MeVo.instance.Level;
            com.game.vo.MeVo.instance.Level = 110;
            com.game.vo.MeVo.instance.gold = 150000;
            // 8_2 marks copy 20001 with 3 stars, which the rebirth button checks along with level
            // and gold.
            Receive(8, 2, ms => { proto_util.writeUInt(ms, 20001); proto_util.writeUByte(ms, 3); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0); });
            Player.Click(view.Find("btnReborn").gameObject);
            // The request is just module 3, sub 54, with no arguments.
            Assert.Equal(new byte[] { 3, 54 }, socket.frames[socket.frames.Count - 1]);
            com.game.vo.MeVo.instance.Level = level;

            List<int> codes = new List<int>();
            DataUpateHandler listener = (sender, code) => codes.Add(code);
            Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.dataUpdated += listener;
            // the reply: code, the new tier
            Receive(3, 54, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUShort(ms, 0); });
            Assert.Equal("Your bag is full", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Assert.Empty(codes);
            // Code 0 with tier 1 dispatches UPDATE_REBORN once and sets CollegeLv to 1.
            Receive(3, 54, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 1); });
            Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.dataUpdated -= listener;
            Assert.Equal(new List<int> { com.game.module.RoleReborn.RoleRebornMode.UPDATE_REBORN }, codes);
            // tier 1 is the last: no cost, no next bonuses
            Assert.Equal(1, Singleton<RoleMode>.Instance.CollegeLv);
            // Tier 1 is the last tier, so the cost and next-bonus rows hide.
            Assert.False(view.Find("cost").gameObject.activeSelf);
            Assert.False(view.Find("attrsReborn/0").gameObject.activeSelf);
            Singleton<Com.Game.Module.Copy.MainCopyView>.Instance.CloseView();
            // The tier is set back to 0 for later tests.
            Singleton<RoleMode>.Instance.UpdateCollegeLv(0);
            com.game.vo.MeVo.instance.gold = gold;
        }

        /// <summary>
        /// Fame points enough for the next fame title (84_1) light the bubble's fame hint; it opens
        /// the arena screen on page 4, the fame page: points, bar, the titles with their bonuses.
        /// The up button asks 84_2; the new rank (84_3) and points (84_1) show, a refusal only tells.
        /// </summary>
        [Fact]
        public void FamePointsLightTheBubblesFameHintWhichOpensTheArenasFamePageWhoseUpButtonAsks84_2()
        {
            SentFrames socket = Start();
            com.game.vo.MeVo me = com.game.vo.MeVo.instance;
            FameModel fame = Singleton<FameModel>.Instance;
            // 84_1 with 100 points, enough for the next title, turns isShowFame on and so shows
            // the bubble's fame hint.
            Receive(84, 1, ms => proto_util.writeUInt(ms, 100));
            Assert.True(fame.isShowFame);
            Singleton<com.game.module.main.MainBubbleView>.Instance.OpenView();
            Transform bubble = Singleton<com.game.module.main.MainBubbleView>.Instance.gameObject.transform;
            Assert.True(bubble.Find("ScrollView/Grid/Go_Fame").gameObject.activeSelf);
            Player.Click(bubble.Find("ScrollView/Grid/Go_Fame").gameObject);
            // Two frames for the arena screen to open on the fame page.
            Player.Run(2);
            Transform arena = Singleton<Com.Game.Module.Arena.ArenaView>.Instance.gameObject.transform;
            Transform view = arena.Find("fame");
            Assert.Equal("4", Text(arena, "page"));
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal("100", Text(view, "top/fameValue"));
            // Points over the next title's need: 100 of 100, so the button reads Promote.
            Assert.Equal("100/100", Text(view, "top/exp_progress/value"));
            Assert.Equal("Promote", Text(view, "top/btn_up/label"));
            Assert.Equal("3002", Sprite(view, "list/grid/2/txt"));
            // The lock on row 2 shows while that title is not yet reached.
            Assert.True(view.Find("list/grid/2/suo").gameObject.activeSelf);

            Player.Click(view.Find("top/btn_up").gameObject);
            Assert.Equal(new byte[] { 84, 2 }, socket.frames[socket.frames.Count - 1]);
            // The rank is pushed for the hero's own id and applies to the hero: title 3001.
            Receive(84, 3, ms => { proto_util.writeULong(ms, me.Id); proto_util.writeUByte(ms, 1); });
            // Points 120 against the next need of 300: the bar reads 120/300, the button is
            // disabled, and isShowFame turns off.
            Receive(84, 1, ms => proto_util.writeUInt(ms, 120));
            Receive(84, 2, ms => proto_util.writeUShort(ms, 0));
            Assert.Equal("3001", Sprite(view, "top/titleIcon"));
            Assert.Equal("120/300", Text(view, "top/exp_progress/value"));
            Assert.Equal("Not enough fame", Text(view, "top/btn_up/label"));
            Assert.False(view.Find("top/btn_up").GetComponent<Button>().isEnabled);
            Assert.False(view.Find("list/grid/2/suo").gameObject.activeSelf);
            Assert.False(fame.isShowFame);
            // A code-5 refusal only shows the message; the bar keeps 120/300.
            Receive(84, 2, ms => proto_util.writeUShort(ms, 5));
            Assert.Equal("Your bag is full", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Assert.Equal("120/300", Text(view, "top/exp_progress/value"));
            // a rank pushed for a role not on the map leaves the hero's rank as it was
            Receive(84, 3, ms => { proto_util.writeULong(ms, me.Id + 1); proto_util.writeUByte(ms, 2); });
            Assert.Equal("3001", Sprite(view, "top/titleIcon"));

            Singleton<Com.Game.Module.Arena.ArenaView>.Instance.CloseView();
            // Closing the arena also closes the fame view inside it.
            Assert.False(Singleton<FameView>.Instance.IsOpened);
            // The title and points are set back so isShowFame starts off in later tests.
            me.FameTitleId = 0;
            Receive(84, 1, ms => proto_util.writeUInt(ms, 0));
        }
    }
}
