/*
 * Drives the forge, appraisal, exchange, returned-materials and wedding-ring screens end to end by
 * feeding server records into the game and reading the widgets and outgoing frames that result.
 * Each test pushes bag, worn-equipment and weapon-slot records built by the helpers below through
 * GameFixture.Receive. It then opens a screen through a guide id or a click, clicks a button, and
 * compares socket.frames against the exact bytes expected before replaying the server's answer.
 * The static SentFrames instance replaces AppNet.gameNet, so every request a screen sends lands in
 * its frames list, which the constructor empties before each test. Singletons and the role's state
 * outlive a test, so many tests end by closing their views and pushing records that put the bag,
 * the worn sword and the weapon slot back as Wear leaves them.
 */
using System.IO;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.module.Alchemy.Gem;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Exchange;
using Com.Game.Module.GoodsSend;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Equipment forging: the role wears the iron sword (21001, one attack gem set, strengthen
    /// level 5) with gems and strengthen stones in the bag; each forge screen opened as the player opens
    /// it, a click and the request frame out, the reply frames in and the screen's widgets.
    /// </summary>
    [Collection("Game")]
    public class ForgeTests : System.IDisposable
    {
        /// <summary>
        /// Static, so one instance serves every test in the class. xUnit builds a new class
        /// instance for each test, so the constructor clears it and installs it again each time.
        /// </summary>
        private static readonly SentFrames socket = new SentFrames();
        /// <summary>
        /// Field initializers run once per test instance, so this holds the role's level from
        /// before the test body runs. Wear raises the level to 30 and one test drops it to 10, and
        /// Dispose writes this value back.
        /// </summary>
        private readonly int level = MeVo.instance.Level;

        /// <summary>
        /// The fixture argument comes from the "Game" collection and is not kept; the static
        /// GameFixture helpers are used instead. xUnit runs the tests of one collection one at a
        /// time, so the shared socket and singletons are not touched by two tests at once.
        /// </summary>
        public ForgeTests(GameFixture fixture)
        {
            // Emptied first so that socket.frames[0] is the first request the test's own clicks
            // send. Opening a screen can send requests of its own, so several tests clear the list
            // again right before the click under test.
            socket.frames.Clear();
            AppNet.gameNet = socket;
        }

        /// <summary>The role goes back to the level it had.</summary>
        public void Dispose()
        {
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// Lets a reply body be written inline at the Receive call through a lambda. Each call
        /// makes a fresh stream, so two bodies never share bytes.
        /// </summary>
        private static MemoryStream Body(System.Action<MemoryStream> fields)
        {
            MemoryStream ms = new MemoryStream();
            fields(ms);
            return ms;
        }

        /// <summary>A PGoods without an equip record: id, goods id, count, bag slot.</summary>
        private static void Goods(MemoryStream ms, uint id, uint goodsId, ushort count, byte pos)
        {
            // A count of 0 is how several tests take goods out of a bag again: the sword off bag
            // 2, the used charms, the refine stones. Count is written as given, with no check.
            ms.writeUInt(id); ms.writeUInt(goodsId); ms.writeUShort(count); ms.writeUByte(pos); ms.writeUByte(0);
            // The fields after pos are zeros. The final ushort sits where Worn, Ring and the
            // crystal record write 1 before their equip record, so 0 here leaves that record out.
            ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0); ms.writeUShort(0);
        }

        /// <summary>The weapon slot (14_2): strengthen level, the gems set in it, polish slot 1 with its rolls.</summary>
        private static MemoryStream WeaponSlot(ushort stren, params uint[] gems)
        {
            // Shorthand for a slot with refine 0 and no pending polish rolls. WeaponSlot(5)
            // therefore gives a level 5 slot with no gem, which the taken-off test pushes.
            return WeaponSlot(stren, 0, new uint[0], gems);
        }

        /// <summary>
        /// Used by the polish test to hand back new rolls. The integer constants for stren and the
        /// gems convert implicitly, and a uint[] in second place can only bind to this overload,
        /// not to the one whose second parameter is refine.
        /// </summary>
        private static MemoryStream WeaponSlot(ushort stren, uint[] polishTmp, params uint[] gems)
        {
            return WeaponSlot(stren, 0, polishTmp, gems);
        }

        /// <summary>
        /// Every overload ends here, so the slot layout is written in one place. Refine goes into
        /// the uint after the strengthen level, and the refine test raises it to 1 to light the
        /// first star.
        /// </summary>
        private static MemoryStream WeaponSlot(ushort stren, uint refine, uint[] polishTmp, params uint[] gems)
        {
            return Body(ms =>
            {
                // One slot record, for slot 1: strengthen level, two zero bytes, refine, then
                // zeros up to the gem list.
                ms.writeUShort(1);
                ms.writeUByte(1); ms.writeUShort(stren); ms.writeUByte(0); ms.writeUByte(0); ms.writeUInt(refine);
                ms.writeUByte(0); ms.writeUByte(0); ms.writeUInt(0);
                // The gem list is count-prefixed, so WeaponSlot(5, 110101, 110101) writes a count
                // of 2. After a one-key set, the gem tab reads level 2 from that count.
                ms.writeUShort((ushort)gems.Length);
                foreach (uint gem in gems) ms.writeUInt(gem);
                // Polish slot 1 carries the two kept rolls 1001 and 1002 whatever the caller
                // passes. Only the pending list after them varies.
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1);
                ms.writeUShort(2); ms.writeUInt(1001); ms.writeUInt(1002);
                // The pending rolls: after a 14_2 carrying { 1003, 1002 }, the polish test reads
                // that array back from RoleMode's polishAttrs[0].polishTmp, and saving it sends
                // 14_12.
                ms.writeUShort((ushort)polishTmp.Length);
                foreach (uint roll in polishTmp) ms.writeUInt(roll);
                ms.writeUShort(0);
            });
        }

        /// <summary>Bag: three attack gems, ten strengthen stones, five polish stones, three temper stones; worn: the sword, level 5, one gem.</summary>
        private static void Wear(uint sword)
        {
            // Level 30 is above the level 20 at which the gem entry opens, so each forge tab is
            // reachable. Map 10000 is the map EnterMap loads in the main-screen tests.
            MeVo.instance.Level = 30;
            MeVo.instance.mapId = 10000;
            // 5 * 256 + 1 = 1281 packs module 5 and command 1 of 5_1 into one code. The first byte
            // selects bag 1, and four goods records fill slots 1 to 4.
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(4); Goods(ms, 5, 110101, 3, 1); Goods(ms, 6, 100002, 10, 2); Goods(ms, 7, 100012, 5, 3); Goods(ms, 8, 100014, 3, 4); }));
            GameFixture.Receive(5 * 256 + 1, Worn(sword, 0));
            // 14 * 256 + 2 = 3586 is the 14_2 slot record. It arrives after the worn sword and
            // sets strengthen level 5 with one attack gem.
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101));
        }

        /// <summary>The worn sword (5_1, bag 2) with its temper slot 1 at the given value, appraised or not (life +50).</summary>
        private static MemoryStream Worn(uint sword, uint temper, bool appraised = false)
        {
            return Body(ms =>
            {
                // Bag 2 with one record: id 10, the given goods id, count 1, position 1. Id 10 is
                // the id that the 14_19, 14_20, 14_24, 14_32 and 14_50 replies in the tests name
                // back.
                ms.writeUByte(2); ms.writeUShort(1);
                ms.writeUInt(10); ms.writeUInt(sword); ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(1); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(0); ms.writeUInt(0); ms.writeUInt(300);
                // The appraised list is count-prefixed: no entries by default, or one entry of
                // attribute 4 with value 50. The first-appraisal test shows that entry as HP 50
                // once this record and the 14_20 reply have arrived.
                ms.writeUShort((ushort)(appraised ? 1 : 0));
                if (appraised) { ms.writeUByte(4); ms.writeUInt(50); ms.writeUByte(3); ms.writeBool(false); }
                ms.writeUShort(0); ms.writeUShort(0);
                // The temper list holds slot 1 alone. A temper of 250 here shows as +2.5% on the
                // temper tab, which is the value divided by 100.
                ms.writeUShort(1); ms.writeUByte(1); ms.writeBool(true); ms.writeUInt(temper);
            });
        }

        /// <summary>
        /// The default 21001 is the iron sword. The refine, cut and temper tests pass 21004, the
        /// purple sword whose tabs they check.
        /// </summary>
        private static Transform OpenForge(uint sword = 21001)
        {
            Wear(sword);
            // Set before the view opens so that it starts on this tab. With NAV_ALCHEMY, the first
            // test finds EquipmentIntensify active.
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            // Guide id 2 opens the forge hub. Elsewhere in the file, guide id 1 opens the bag and
            // 290 the returned-materials view.
            UIGuideConst.openByUIGuideID(2);
            Player.Run(3);
            return Singleton<AlchemyView>.Instance.gameObject.transform;
        }

        [Fact]
        public void TheForgeHubOpensOnStrengthenWithTheWornWeaponAndAStrengthenGoesOutAs14_1()
        {
            Transform forge = OpenForge();
            Assert.True(forge.Find("EquipmentIntensify").gameObject.activeSelf);
            // "+5" comes from the level 5 slot that Wear pushed. "10/1" is the ten strengthen
            // stones of bag slot 2 against the one stone a strengthen costs.
            Assert.Equal("+5", Text(forge, "EquipmentIntensify/SimpleEquipList/1/stren"));
            Assert.Equal("10/1", Text(forge, "EquipmentIntensify/info/consum/item/num"));

            // The frame is in the list as soon as the click returns, before any reply is fed in.
            // Its first two bytes are module 14 and command 1.
            Player.Click(forge.Find("EquipmentIntensify/info/btnContainer/btn_cer").gameObject);
            Assert.Equal(new byte[] { 14, 1, 1, 1, 0 }, socket.frames[0]);

            // The 14_1 reply is followed by a 14_2 slot record at level 6. After one Run step,
            // curLv reads 6 and the next icon reads +7, one level above.
            GameFixture.Receive(14 * 256 + 1, Body(ms => { ms.writeUShort(0); ms.writeUByte(1); ms.writeBool(true); ms.writeUShort(6); ms.writeUByte(0); }));
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(6, 110101));
            Player.Run(1);
            Assert.Equal("[5e4641]6 ", Text(forge, "EquipmentIntensify/info/equipInfo/curLv"));
            Assert.Equal("+7", Text(forge, "EquipmentIntensify/info/equipInfo/nextIcon/stren"));

            // past +10 the screen reads the next level's row (its cost, stones and rate)
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(11, 110101));
            Player.Run(1);
            Assert.Equal("[5e4641]11 ", Text(forge, "EquipmentIntensify/info/equipInfo/curLv"));
            Assert.Equal("+12", Text(forge, "EquipmentIntensify/info/equipInfo/nextIcon/stren"));
            // Closing leaves the slot at level 11. A test that needs level 5 pushes it again
            // through Wear.
            Singleton<AlchemyView>.Instance.CloseView();
        }

        [Fact]
        public void TheMainScreensGemIconOpensTheForgeOnItsGemTab()
        {
            // EnterMap builds the main screen, whose bottom-right icon 52 is the gem entry clicked
            // below.
            EnterMap(10000);
            GameObject icon = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform.Find("bottomright/icons/52").gameObject;
            // the gem opens at level 20 (guide limit row 52): below it the icon opens nothing
            MeVo.instance.Level = 10;
            // With level 10, below 20, the click leaves AlchemyView closed even after three Run
            // steps.
            Player.Click(icon);
            Player.Run(3);
            Assert.False(Singleton<AlchemyView>.Instance.IsOpened);

            // Wear raises the level to 30 and puts the sword on, so the same click now opens the
            // hub. NAV_SOUL, set beforehand, makes GemView the visible panel.
            Wear(21001);
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_SOUL;
            Player.Click(icon);
            Player.Run(3);
            Assert.True(Singleton<AlchemyView>.Instance.gameObject.transform.Find("GemView").gameObject.activeSelf);
            // Both views are closed so that neither stays open into another test.
            Singleton<AlchemyView>.Instance.CloseView();
            Singleton<com.game.module.main.MainView>.Instance.CloseView();
        }

        [Fact]
        public void TheSoulTabShowsTheWeaponsHolesAndTheSoulBagFromTheEnteringSoulInfo()
        {
            // Two 81_1 pushes fill the soul lists. The push whose first byte is 0 ends up in the
            // right grid at Lv.2, and the push with 1 ends up in the left holes at Lv.3, as the
            // asserts below check.
            GameFixture.Receive(81, 1, ms => { ms.writeUByte(0); ms.writeUShort(1); ms.writeUInt(2); ms.writeUInt(1002); ms.writeUByte(2); ms.writeUInt(0); ms.writeUByte(1); });
            GameFixture.Receive(81, 1, ms => { ms.writeUByte(1); ms.writeUShort(1); ms.writeUInt(3); ms.writeUInt(1001); ms.writeUByte(3); ms.writeUInt(0); ms.writeUByte(1); });
            Wear(21004);
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_SOUL;
            // Opening goes through guide id 2 with NAV_SOUL set, after Wear, so the Soul panel
            // reads both lists as it builds.
            UIGuideConst.openByUIGuideID(2);
            Player.Run(3);
            Transform soul = Singleton<AlchemyView>.Instance.gameObject.transform.Find("Soul");
            Assert.True(soul.gameObject.activeSelf);
            Assert.Equal("Lv.3", Text(soul, "left/souls/0/icon/lv"));
            Assert.Equal("Lv.2", Text(soul, "right/grid/0/icon/lv"));
            Singleton<AlchemyView>.Instance.CloseView();
            // Empty 81_1 lists for both first bytes clear what this test pushed.
            GameFixture.Receive(81, 1, ms => { ms.writeUByte(0); ms.writeUShort(0); });
            GameFixture.Receive(81, 1, ms => { ms.writeUByte(1); ms.writeUShort(0); });
        }

        [Fact]
        public void TheGemTabListsTheBagsGemsAndAOneKeySetGoesOutAs14_24()
        {
            Transform forge = OpenForge();
            // The equipment menu and then the tab's own toggle is the route each gem, polish,
            // refine, temper and rebirth test takes into its panel.
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_Fuwen").gameObject);
            Player.Run(1);
            // Level 1 is the single gem that Wear set. "3" is the three attack gems of bag slot 1.
            Assert.Equal("1", Text(forge, "GemView/info/lab_currLv"));
            Assert.Equal("3", Text(forge, "GemView/panel/grid/item(Clone)/num"));

            Player.Click(forge.Find("GemView/btn_onekey_inset").gameObject);
            // frames[0] is the one-key set, because the constructor emptied the list and opening
            // the tab sent nothing before it.
            Assert.Equal(new byte[] { 14, 24, 0, 0, 0, 10, 1, 0, 0 }, socket.frames[0]);

            // The two-gem slot arrives before the 14_24 reply. After one Run step, the level reads
            // 2 and hole 2 shows the gem's sprite, which is named by its goods id.
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101, 110101));
            GameFixture.Receive(14 * 256 + 24, Body(ms => { ms.writeUShort(0); ms.writeUInt(10); ms.writeUByte(1); }));
            Player.Run(1);
            Assert.Equal("2", Text(forge, "GemView/info/lab_currLv"));
            Assert.Equal("110101", forge.Find("GemView/slot/item2/icon").GetComponent<UISprite>().spriteName);
            Singleton<AlchemyView>.Instance.CloseView();
        }

        [Fact]
        public void TheGemTabOpenedOnAnEmptyWeaponSlotSendsNoOneKeyMergeAndSaysNoGemCanBeUpgraded()
        {
            Transform forge = OpenForge();
            // the sword taken off (5_1, bag 2, count 0): the gem tab opens on the empty weapon slot
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(2); ms.writeUShort(1); Goods(ms, 10, 21001, 0, 1); }));
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_Fuwen").gameObject);
            Player.Run(1);
            // Cleared after the tab opens, so the empty-frames check covers the one-key merge
            // click alone.
            socket.frames.Clear();
            Player.Click(forge.Find("GemView/btn_onekey_compostion").gameObject);
            // The message label lives on the top UI layer, not under the hub's own transform.
            Assert.Equal("No gems can be upgraded", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);
            Assert.Empty(socket.frames);
            Singleton<AlchemyView>.Instance.CloseView();
            // Puts the sword back on bag 2. The weapon slot was not changed in this test, so no
            // 14_2 follows.
            GameFixture.Receive(5 * 256 + 1, Worn(21001, 0));
        }

        [Fact]
        public void TheGemTabOpenedAgainAfterTheWeaponWasTakenOffShowsTheEmptyWeaponSlotInsteadOfTheSwordsLevelsGemsAndBagGems()
        {
            Transform forge = OpenForge();
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_Fuwen").gameObject);
            Player.Run(1);
            // The first visit shows the sword's state: level 1 and a visible bag gem cell, for
            // contrast with the second visit.
            Assert.Equal("1", Text(forge, "GemView/info/lab_currLv"));
            Assert.True(forge.Find("GemView/panel/grid/item(Clone)").gameObject.activeSelf);

            // on the strengthen tab the sword is taken off (5_1, bag 2, count 0) and the weapon slot holds no gem (14_2)
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(2); ms.writeUShort(1); Goods(ms, 10, 21001, 0, 1); }));
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5));
            // Back on the gem tab after the pushes, the panel has to rebuild from the emptied slot
            // rather than keep the first visit's sword, level, gem and bag cell.
            Player.Click(forge.Find("function/chb_menu_Fuwen").gameObject);
            Player.Run(1);
            Assert.Equal("Weapon", Text(forge, "GemView/lab_partTitle"));
            Assert.Equal("0", Text(forge, "GemView/info/lab_currLv"));
            Assert.Equal("0%", Text(forge, "GemView/info/lab_currValue"));
            // NotEqual rather than an expected sprite: the check is only that the sword's and the
            // gem's sprites are gone.
            Assert.NotEqual("21001", forge.Find("GemView/equiptItem/icon").GetComponent<UISprite>().spriteName);
            Assert.NotEqual("110101", forge.Find("GemView/slot/item1/icon").GetComponent<UISprite>().spriteName);
            Assert.False(forge.Find("GemView/panel/grid/item(Clone)").gameObject.activeSelf);
            Singleton<AlchemyView>.Instance.CloseView();
            // Both the sword and its level 5, one-gem slot are put back.
            GameFixture.Receive(5 * 256 + 1, Worn(21001, 0));
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101));
        }
    

        [Fact]
        public void TheGemTabsCutButtonOpensGemCuttingOnTheWornCuttableGemAndACutGoesOutAs14_40OnlyWithKnivesEnough()
        {
            // The purple sword 21004 is worn, and its slot then gets a second gem, 110107. The
            // cutting view picks that gem and shows 110108 as the result.
            Transform forge = OpenForge(21004);
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101, 110107));
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_Fuwen").gameObject);
            Player.Run(1);
            Player.Click(forge.Find("GemView/btnCut").gameObject);
            Player.Run(2);
            Transform view = Singleton<GemCuttingView>.Instance.gameObject.transform;
            Assert.Equal("110107", view.Find("SimpleBag/equipList/0/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("110107", view.Find("itemBefore/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("110108", view.Find("itemAfter/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("Perfect cut chance: 50%", Text(view, "rate"));

            // no carving knife: the count shows red, the way to get one opens and nothing is sent
            Assert.Equal("[5e4641]Carving Knife [ee0001]0[-]/2[-]", Text(view, "itemInfo"));
            // Cleared so that the empty check covers the cut click alone.
            socket.frames.Clear();
            Player.Click(view.Find("btnCut").gameObject);
            Assert.Empty(socket.frames);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();

            // three knives come (a gem set in the weapon has no bag record, so the cost line empties)
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 18, 100016, 3, 13); }));
            // With three knives against the two needed, the same click now sends the cut request.
            Player.Click(view.Find("btnCut").gameObject);
            Assert.Equal(new byte[] { 14, 40, 0, 0, 0, 10, 0, 1, 0xAE, 0x1B, 0 }, socket.frames[0]);

            // an error code leaves the gem picked; a perfect cut lets it go
            GameFixture.Receive(14, 40, ms => { ms.writeUShort(1); ms.writeUInt(0); });
            // The three-argument Receive takes module and command as separate arguments. Error
            // code 1 leaves the picked gem in place.
            Assert.Equal("110107", view.Find("itemBefore/icon").GetComponent<UISprite>().spriteName);
            // The success path pushes the slot with 110108 first, then a 14_40 reply with code 0
            // naming that gem.
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101, 110108));
            GameFixture.Receive(14, 40, ms => { ms.writeUShort(0); ms.writeUInt(110108); });
            Player.Run(1);
            // After the success and one Run step, both the before icon and the rate are empty
            // strings, so no gem stays picked.
            Assert.Equal("", view.Find("itemBefore/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("", Text(view, "rate"));
            Singleton<GemCuttingView>.Instance.CloseView();
            // 5_2 naming id 18 takes the knives out of bag 1, and the slot goes back to one gem.
            GameFixture.Receive(5, 2, ms => { ms.writeUByte(1); ms.writeUShort(1); ms.writeUInt(18); });
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101));
        }

        [Fact]
        public void ThePolishTabShowsTheSlotsRollsAndARollWithGoldEnoughGoesOutAs14_11()
        {
            Transform forge = OpenForge();
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_xilian").gameObject);
            Player.Run(1);
            Transform rows = forge.Find("Polish/left/equipInfo/attribute/xilian");
            // lock1/attribute1 is a row of the slot's kept rolls. "5/1" is the five polish stones
            // of bag slot 3 against one per roll.
            Assert.True(rows.Find("lock1/attribute1").gameObject.activeSelf);
            Assert.Equal("5/1", Text(forge, "Polish/left/showItem/xilian/item/num"));

            // the role's gold is short of the roll's 10000: the way to get gold opens, nothing is sent
            Player.Click(forge.Find("Polish/left/btnxl/btn_polish").gameObject);
            Assert.Empty(socket.frames);
            // Gold is set to exactly the 10000 a roll costs for one click, then dropped to 0
            // again.
            MeVo.instance.gold = 10000;
            Player.Click(forge.Find("Polish/left/btnxl/btn_polish").gameObject);
            MeVo.instance.gold = 0;
            Assert.Equal(new byte[] { 14, 11, 1, 1, 0, 0, 0 }, socket.frames[0]);

            // The new rolls arrive as the slot's pending list before the 14_11 reply with code 0.
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, new uint[] { 1003, 1002 }, 110101));
            GameFixture.Receive(14 * 256 + 11, Body(ms => ms.writeUShort(0)));
            Player.Run(1);
            Assert.Equal("[c400e1]Max physical attack：+120[-] (6 stars)", Text(rows, "lock0/attribute2"));
            // The pending rolls are stored on the model, not only drawn: RoleMode's position 1
            // holds them in polishAttrs[0].polishTmp.
            Assert.Equal(new uint[] { 1003, 1002 }, Singleton<RoleMode>.Instance.GetEquipPos(1).polishAttrs[0].polishTmp);

            // keeping the new rolls of slot 1
            Player.Click(forge.Find("Polish/left/btnxl/btn_polish_save").gameObject);
            // Read from the end of the list, because the roll's frame is still at index 0.
            Assert.Equal(new byte[] { 14, 12, 1, 1 }, socket.frames[socket.frames.Count - 1]);
            GameFixture.Receive(14 * 256 + 12, Body(ms => ms.writeUShort(0)));
            Singleton<AlchemyView>.Instance.CloseView();
            // Reset so that GoodsMode's flag does not carry into another test.
            Singleton<GoodsMode>.Instance.isShowEquipPolish = false;
        }
    

        [Fact]
        public void TheRefineTabShowsItsCostAgainWhenTheForgeIsReopened()
        {
            // Two rounds of open, read and close. The second round checks that the cost label
            // fills again on a hub opened a second time.
            for (int i = 0; i < 2; i++)
            {
                Transform forge = OpenForge(21004);
                Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
                Player.Click(forge.Find("function/chb_menu_refine").gameObject);
                Player.Run(1);
                // "0/2": the bag holds no refine stone, and a refine costs two.
                Assert.Equal("0/2", Text(forge, "Refine/showItem/useit/items/0/num"));
                Singleton<AlchemyView>.Instance.CloseView();
            }
        }

        [Fact]
        public void TheRefineTabShowsTheNextStarsCostAndARefineGoesOutAs14_3OnlyWithStonesEnough()
        {
            // The role's gold is saved so it can be restored after each temporary change below.
            uint gold = MeVo.instance.gold;
            Transform forge = OpenForge(21004);
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_refine").gameObject);
            Player.Run(1);
            Transform refine = forge.Find("Refine");
            // 80% is the rate shown at refine 0. It drops to 60% once the slot reports refine 1.
            Assert.Equal("[5e4641]80%[-]", Text(refine, "showItem/rate"));
            Assert.Equal("0/2", Text(refine, "showItem/useit/items/0/num"));

            // no refine stone in the bag: the way to get one opens and nothing is sent
            MeVo.instance.gold = 1000;
            Player.Click(refine.Find("btn").gameObject);
            Assert.Empty(socket.frames);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();

            // Five refine stones (100015) arrive in bag slot 9, so the same click now goes out.
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 14, 100015, 5, 9); }));
            Player.Click(refine.Find("btn").gameObject);
            MeVo.instance.gold = gold;
            // The last byte is 0 here and 1 in the charm request below, which is the only
            // difference between the two refine frames.
            Assert.Equal(new byte[] { 14, 3, 1, 0, 0, 0, 0 }, socket.frames[0]);

            // Refine 1 comes through the fourth overload's refine argument and is pushed before
            // the 14_3 reply.
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 1, new uint[0], 110101));
            GameFixture.Receive(14, 3, ms => { ms.writeUShort(0); ms.writeUInt(1); ms.writeUShort(1); ms.writeUByte(1); ms.writeUInt(0); });
            Player.Run(1);
            // With refine 1, the first star sprite becomes star07. The next refine costs three
            // stones ("5/3" with five held) and 2000 gold, shown red once the saved gold is back.
            Assert.Equal("star07", refine.Find("stars/0").GetComponent<UISprite>().spriteName);
            Assert.Equal("[5e4641]60%[-]", Text(refine, "showItem/rate"));
            Assert.Equal("5/3", Text(refine, "showItem/useit/items/0/num"));
            Assert.Equal("[ee0001]2000[-]", Text(refine, "showItem/gold"));

            // with the lucky charm ticked, the next refine click asks for the charms to use;
            // cancelled, that click is dropped: ticking the box again and confirming sends nothing
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 15, 100327, 2, 10); }));
            // Two lucky charms (100327) sit in bag slot 10, and gold covers the 2000 cost for the
            // whole sequence.
            MeVo.instance.gold = 2000;
            Player.Click(refine.Find("showItem/autoLuckyfu").gameObject);
            Player.Click(refine.Find("ConfirmView/tanchuang1/btn_queding").gameObject);
            socket.frames.Clear();
            Player.Click(refine.Find("btn").gameObject);
            Player.Click(refine.Find("btn").gameObject);
            Player.Click(refine.Find("ConfirmView/tanchuang1/btn_quxiao").gameObject);
            Player.Click(refine.Find("showItem/autoLuckyfu").gameObject);
            Player.Click(refine.Find("ConfirmView/tanchuang1/btn_queding").gameObject);
            // Assert.Single fails on any frame count other than one, so this also proves that the
            // cancelled click sent nothing.
            Assert.Equal(new byte[] { 14, 3, 1, 0, 0, 0, 1 }, Assert.Single(socket.frames));
            // Unticking the charm box, restoring gold, and zeroing the charms and then the stones
            // puts the bag back as Wear left it.
            Player.Click(refine.Find("showItem/autoLuckyfu").gameObject);
            MeVo.instance.gold = gold;
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 15, 100327, 0, 10); }));
            Singleton<AlchemyView>.Instance.CloseView();
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 14, 100015, 0, 9); }));
            GameFixture.Receive(14 * 256 + 2, WeaponSlot(5, 110101));
        }

        [Fact]
        public void ARebirthFeedsTheBagsAppraisedSwordIntoTheWornOneAndGoesOutAs14_19()
        {
            // a second appraised purple sword (id 15: life +80, 100 transfer exp) in the bag, count 1 or 0
            System.Action<MemoryStream, ushort> feed = (ms, count) =>
            {
                // Bag 1, one record of goods 21004 with id 15 in slot 10. Only count changes: 1
                // puts it in, and 0 takes it out after the rebirth.
                ms.writeUByte(1); ms.writeUShort(1);
                ms.writeUInt(15); ms.writeUInt(21004); ms.writeUShort(count); ms.writeUByte(10); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(0); ms.writeUInt(100); ms.writeUInt(280);
                ms.writeUShort(1); ms.writeUByte(4); ms.writeUInt(80); ms.writeUByte(4); ms.writeBool(false);
                ms.writeUShort(0); ms.writeUShort(0); ms.writeUShort(0);
            };
            // The worn sword is then replaced by an appraised record of the same goods, and the
            // sword to feed goes into the bag.
            Wear(21004);
            GameFixture.Receive(5 * 256 + 1, Worn(21004, 0, true));
            GameFixture.Receive(5, 1, ms => feed(ms, 1));
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            UIGuideConst.openByUIGuideID(2);
            Player.Run(3);
            Transform forge = Singleton<AlchemyView>.Instance.gameObject.transform;
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_reborn").gameObject);
            Player.Run(3);
            Transform reborn = forge.Find("Reborn");
            // the bag's tabs are one group: each click turns the one before off, which shows its plain name
            Transform tab = reborn.Find("SimpleBag/tab");
            Player.Click(tab.Find("onbag").gameObject);
            Assert.False(tab.Find("onbody").GetComponent<UIToggle>().value);
            Assert.True(tab.Find("onbody/posName2").gameObject.activeSelf);
            Player.Click(tab.Find("onConstellation").gameObject);
            Assert.False(tab.Find("onbag").GetComponent<UIToggle>().value);
            Player.Click(tab.Find("onbody").gameObject);
            Assert.False(tab.Find("onConstellation").GetComponent<UIToggle>().value);
            Assert.True(tab.Find("onbody/posName1").gameObject.activeSelf);
            // After the three tab clicks, onbody is selected again, and entry 0 of its list fills
            // item0 and the exp label. "100/300" pairs the fed sword's 100 transfer exp with 300.
            Player.Click(reborn.Find("SimpleBag/equipList/0").gameObject);
            Assert.Equal("21004", reborn.Find("items/item0/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("100/300", Text(reborn, "expinfo/exp/label"));

            Player.Click(reborn.Find("btn_up").gameObject);
            // Read from the end, because other requests may have gone out while the tabs changed.
            Assert.Equal(new byte[] { 14, 19, 0, 0, 0, 10, 0, 1, 0, 0, 0, 15, 0, 0, 0, 15 }, socket.frames[socket.frames.Count - 1]);

            // The reply sequence: the fed sword's count drops to 0, the worn record turns into
            // 21006 with appraised HP 80, and then the 14_19 reply names id 10.
            GameFixture.Receive(5, 1, ms => feed(ms, 0));
            GameFixture.Receive(5 * 256 + 1, Body(ms =>
            {
                ms.writeUByte(2); ms.writeUShort(1);
                ms.writeUInt(10); ms.writeUInt(21006); ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(1); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1); ms.writeUInt(100); ms.writeUInt(300);
                ms.writeUShort(1); ms.writeUByte(4); ms.writeUInt(80); ms.writeUByte(4); ms.writeBool(false);
                ms.writeUShort(0); ms.writeUShort(0); ms.writeUShort(0);
            }));
            GameFixture.Receive(14, 19, ms => { ms.writeUShort(0); ms.writeUInt(10); ms.writeUByte(1); ms.writeUInt(100); });
            Player.Run(3);
            // nothing left to feed it: the screen clears; picking the sword again shows what it became
            Assert.Equal("0/0", Text(reborn, "expinfo/exp/label"));
            Player.Click(reborn.Find("SimpleBag/equipList/0").gameObject);
            Assert.Equal("21006", reborn.Find("item1/icon").GetComponent<UISprite>().spriteName);
            // HP 80 is the appraised value that the new worn record carries.
            Assert.Equal("[c400e1][9c8775]HP：[-]80[-]\n", Text(reborn, "attrs/attr0/label"));
            Singleton<AlchemyView>.Instance.CloseView();
            // The worn sword goes back to the unappraised 21004 with temper 0.
            GameFixture.Receive(5 * 256 + 1, Worn(21004, 0));
        }

        [Fact]
        public void ARebirthOfASwordAtTheTopTierShowsItsExpAgainstTheTopTiersRow()
        {
            // an appraised purple sword of the top tier (2, 300 transfer exp) in the bag, picked in the rebirth tab
            Wear(21004);
            GameFixture.Receive(5 * 256 + 1, Body(ms =>
            {
                ms.writeUByte(1); ms.writeUShort(1);
                ms.writeUInt(15); ms.writeUInt(21004); ms.writeUShort(1); ms.writeUByte(10); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(2); ms.writeUInt(300); ms.writeUInt(280);
                ms.writeUShort(1); ms.writeUByte(4); ms.writeUInt(80); ms.writeUByte(4); ms.writeBool(false);
                ms.writeUShort(0); ms.writeUShort(0); ms.writeUShort(0);
            }));
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            UIGuideConst.openByUIGuideID(2);
            Player.Run(3);
            Transform forge = Singleton<AlchemyView>.Instance.gameObject.transform;
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_reborn").gameObject);
            Player.Run(3);
            Transform reborn = forge.Find("Reborn");
            // onbag is picked, so entry 0 of the list is this bag sword rather than the worn one.
            Player.Click(reborn.Find("SimpleBag/tab/onbag").gameObject);
            Player.Click(reborn.Find("SimpleBag/equipList/0").gameObject);
            Assert.Equal("21004", reborn.Find("item1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("300/300", Text(reborn, "expinfo/exp/label"));
            Singleton<AlchemyView>.Instance.CloseView();
            // 5_2 naming id 15 removes the bag sword; the worn sword from Wear stays.
            GameFixture.Receive(5 * 256 + 2, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); ms.writeUInt(15); }));
        }

        [Fact]
        public void TheTemperTabShowsAPurpleSwordsSlotsAndATemperGoesOutAs14_50()
        {
            Transform forge = OpenForge(21004);
            Player.Click(forge.Find("function/chb_menu_zhuangbei").gameObject);
            Player.Click(forge.Find("function/chb_menu_temper").gameObject);
            Player.Run(1);
            // "3/1" is the three temper stones (100014) of bag slot 4 against one per temper.
            // "+0%" is the worn record's temper 0.
            Assert.Equal("3/1", Text(forge, "Temper/right/item/item/num"));
            Assert.Equal("+0%", Text(forge, "Temper/right/attrlist/grid/0/lab_value"));

            Player.Click(forge.Find("Temper/right/btn").gameObject);
            // The frame is there on the click, with one stone held and no reply fed in yet.
            Assert.Equal(new byte[] { 14, 50, 2, 0, 0, 0, 10, 0, 0, 0, 0, 1 }, socket.frames[0]);

            // The worn record with temper 250 comes first, then the 14_50 reply carrying 250 for
            // slot 1. The tab then reads +2.5%.
            GameFixture.Receive(5 * 256 + 1, Worn(21004, 250));
            GameFixture.Receive(14 * 256 + 50, Body(ms =>
            {
                ms.writeUShort(0); ms.writeUByte(2); ms.writeUInt(10); ms.writeBool(false);
                ms.writeUByte(1); ms.writeBool(true); ms.writeUInt(250);
            }));
            Player.Run(1);
            Assert.Equal("+2.5%", Text(forge, "Temper/right/attrlist/grid/0/lab_value"));
            Singleton<AlchemyView>.Instance.CloseView();
        }

        [Fact]
        public void TheExchangeTabListsTheOffersAndAnExchangeGoesOutAs16_2WhileAnErrorLeavesTheCount()
        {
            Wear(21001);
            // Opens the appraisal hub on its exchange tab. The 16_1 offer list arrives after the
            // view is up.
            Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.exchange, 0);
            Player.Run(3);
            // one offer on tab 1: five strengthen stones for a lucky charm, 3 left today
            GameFixture.Receive(16, 1, ms =>
            {
                ms.writeUShort(1);
                ms.writeUShort(1); ms.writeString("Stones for a charm"); ms.writeUByte(1); ms.writeUShort(3); ms.writeUShort(10); ms.writeUInt(3600);
                ms.writeUShort(1); ms.writeUInt(100002); ms.writeUInt(5); ms.writeUByte(0);
                ms.writeUShort(1); ms.writeUInt(100095); ms.writeUInt(1); ms.writeUByte(1);
                ms.writeUShort(1); ms.writeUInt(1); ms.writeUInt(1);
            });
            Player.Run(1);
            Transform item = Singleton<IdentifyMainView>.Instance.gameObject.transform.Find("ActExchangeView/all/scrollView/grid/item");
            Assert.Equal("Stones for a charm", Text(item, "name"));
            // "10/5" compares the ten strengthen stones held with the five that an exchange costs.
            Assert.Equal("10/5", Text(item, "num0"));
            Assert.Equal("Exchange 2/10", Text(item, "btn_exchange/label"));

            socket.frames.Clear();
            Player.Click(item.Find("btn_exchange").gameObject);
            // The exchange button raises a confirmation, and the request is in the list after its
            // OK button, which is found under UIRoot.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 16, 2, 0, 1, 0, 1 }, socket.frames[0]);

            // A 16_2 reply with code 0 takes the offer's count from the pushed 3 to 2. The next
            // reply, with code 1, leaves it at 2.
            GameFixture.Receive(16, 2, ms => { ms.writeUShort(0); ms.writeUShort(1); ms.writeUShort(1); });
            Player.Run(1);
            Assert.Equal(2, Singleton<ExchangeMode>.Instance.ActExchanges[0].count);
            GameFixture.Receive(16, 2, ms => { ms.writeUShort(1); ms.writeUShort(1); ms.writeUShort(1); });
            Player.Run(1);
            Assert.Equal(2, Singleton<ExchangeMode>.Instance.ActExchanges[0].count);
            // the offer now gives a charm and a stone: both show, the third reward place stays hidden
            GameFixture.Receive(16, 1, ms =>
            {
                ms.writeUShort(1);
                ms.writeUShort(1); ms.writeString("Stones for a charm"); ms.writeUByte(1); ms.writeUShort(2); ms.writeUShort(10); ms.writeUInt(3600);
                ms.writeUShort(1); ms.writeUInt(100002); ms.writeUInt(5); ms.writeUByte(0);
                ms.writeUShort(2); ms.writeUInt(100095); ms.writeUInt(1); ms.writeUByte(1); ms.writeUInt(100002); ms.writeUInt(1); ms.writeUByte(1);
                ms.writeUShort(1); ms.writeUInt(1); ms.writeUInt(1);
            });
            Player.Run(1);
            // dest1 shows the second reward; dest2 stays hidden because no third reward exists.
            Assert.True(item.Find("dest1").gameObject.activeSelf);
            Assert.False(item.Find("dest2").gameObject.activeSelf);
            Singleton<IdentifyMainView>.Instance.CloseView();
        }

        [Fact]
        public void AFirstAppraisalOfTheWornSwordGoesOutAs14_20OnlyWithAHerbAndShowsTheAppraisedAttribute()
        {
            uint gold = MeVo.instance.gold;
            Wear(21004);
            Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, 10);
            Player.Run(3);
            Transform left = Singleton<IdentifyMainView>.Instance.gameObject.transform.Find("identify/left");
            Assert.Equal("21004", left.Find("equip/icon").GetComponent<UISprite>().spriteName);
            // An appraisal costs 2000 gold and one herb, and the bag holds no herb.
            Assert.Equal("2000", Text(left, "gold/num"));
            Assert.Equal("0/1", Text(left, "item/num"));

            // no appraisal herb in the bag: the way to get one opens and nothing is sent
            MeVo.instance.gold = 2000;
            socket.frames.Clear();
            Player.Click(left.Find("btn").gameObject);
            Assert.Empty(socket.frames);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();

            // Two herbs arrive in bag slot 5, and the open panel's count turns to 2/1 without
            // being reopened.
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 9, 100019, 2, 5); }));
            Assert.Equal("2/1", Text(left, "item/num"));
            // This press sends the first request.
            Player.Click(left.Find("btn").gameObject);
            // a second press within 0.6 s turns the button off: a press then does nothing, not even open the way
            // to get gold for a short purse; 0.6 s later it appraises again
            Player.Click(left.Find("btn").gameObject);
            MeVo.instance.gold = 0;
            Player.Click(left.Find("btn").gameObject);
            Assert.False(Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            MeVo.instance.gold = 2000;
            // Twenty Run steps pass the lock-out, and the next press sends a second request.
            Player.Run(20);
            Player.Click(left.Find("btn").gameObject);
            MeVo.instance.gold = gold;
            Assert.Equal(new byte[] { 14, 20, 2, 0, 0, 0, 10, 1, 1 }, socket.frames[0]);
            // frames[1] equals frames[0]: the second request matches the first byte for byte.
            Assert.Equal(socket.frames[0], socket.frames[1]);

            GameFixture.Receive(5 * 256 + 1, Worn(21004, 0, true));
            GameFixture.Receive(14, 20, ms => { ms.writeUShort(0); ms.writeUInt(10); ms.writeUByte(2); ms.writeUShort(0); });
            // 45 Run steps pass before the appraised attribute line is read. HP 50 is the value
            // Worn writes when appraised is true.
            Player.Run(45);
            Assert.Equal("[0ea4cf][9c8775]HP：[-]50[-]\n", Text(left, "identifyAttr/label"));
            Singleton<IdentifyMainView>.Instance.CloseView();
        }

        [Fact]
        public void ARecastOfTheWornSwordGoesOutAs14_32AndItsTipsShowTheSwordItBecame()
        {
            uint gold = MeVo.instance.gold;
            Wear(21004);
            // One recast stone (100062) goes into bag slot 6, matching the "1/1" read below.
            GameFixture.Receive(5 * 256 + 1, Body(ms => { ms.writeUByte(1); ms.writeUShort(1); Goods(ms, 11, 100062, 1, 6); }));
            Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.again, 0);
            Player.Run(3);
            Transform main = Singleton<IdentifyMainView>.Instance.gameObject.transform;
            // chb_menu_zhuanxi switches to the changejob panel, and entry 0 of its bag list picks
            // the sword.
            Player.Click(main.Find("function/chb_menu_zhuanxi").gameObject);
            Player.Run(1);
            Transform view = main.Find("changejob");
            Player.Click(view.Find("SimpleBag/equipList/0").gameObject);
            Assert.Equal("1/1", Text(view, "left/item/num"));
            Assert.Equal("3000", Text(view, "left/gold/num"));

            // Gold is set to exactly the 3000 shown for the click and restored right after.
            MeVo.instance.gold = 3000;
            socket.frames.Clear();
            Player.Click(view.Find("left/btn").gameObject);
            MeVo.instance.gold = gold;
            Assert.Equal(new byte[] { 14, 32, 2, 0, 0, 0, 10 }, socket.frames[0]);

            // The worn record becomes 21005 before the 14_32 reply names id 10 and goods 21005.
            // After the wait, both the panel's icon and the tips show the new sword.
            GameFixture.Receive(5 * 256 + 1, Worn(21005, 0));
            GameFixture.Receive(14, 32, ms => { ms.writeUShort(0); ms.writeUByte(2); ms.writeUInt(10); ms.writeUInt(21005); });
            Player.Run(45);
            Assert.Equal("21005", view.Find("left/equip/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("[c400e1]Azure Blade[-]", Text(EquiptTipsView.Instance.gameObject.transform, "lab_name"));
            EquiptTipsView.Instance.CloseView();
            Singleton<IdentifyMainView>.Instance.CloseView();
            // The worn sword goes back to 21004.
            GameFixture.Receive(5 * 256 + 1, Worn(21004, 0));
        }

        [Fact]
        public void TheHubOpenedForTheComposeTypeShowsItsReforgeTab()
        {
            // No equipment is set up: opening on the compose type alone shows the Reborn panel
            // under the title Reforge.
            Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.compose, 0);
            Player.Run(3);
            Transform main = Singleton<IdentifyMainView>.Instance.gameObject.transform;
            Assert.True(main.Find("Reborn").gameObject.activeSelf);
            Assert.Equal("Reforge", Text(main, "bg/title"));
            Singleton<IdentifyMainView>.Instance.CloseView();
        }
            [Fact]
        public void TheReturnedMaterialsListShowsTheWingsReadyRowAndAClaimGoesOutAs78_4WhileAnErrorLeavesItReady()
        {
            // The job is saved and set to 1 for the test, then restored at its end.
            var job = MeVo.instance.job;
            MeVo.instance.job = 1;
            // One returned-materials entry whose last byte is 2, which shows the plain "Ready to
            // claim" with the claim button up. The later push with 3 turns the text green and
            // hides the button.
            GameFixture.Receive(78, 3, ms => { ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1); ms.writeUByte(2); });
            UIGuideConst.openByUIGuideID(290);
            Player.Run(3);
            Transform view = Singleton<BackMaterialsView>.Instance.gameObject.transform;
            Assert.Equal("Wing refund", Text(view, "left/grid/1_1/title"));
            Assert.Equal("Ready to claim", Text(view, "left/grid/1_1/content"));
            Assert.Equal("200001", view.Find("left/grid/1_1/head/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("Returns the materials spent on upgrading wings", Text(view, "lbExplain"));

            Player.Click(view.Find("btn_get").gameObject);
            // btn_get sends the claim as soon as it is clicked, before any reply.
            Assert.Equal(new byte[] { 78, 4, 1, 1 }, socket.frames[0]);

            // an error code: the row stays ready to claim
            GameFixture.Receive(78, 4, ms => { ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1); });
            Assert.Equal("Ready to claim", Text(view, "left/grid/1_1/content"));
            Assert.True(view.Find("btn_get").gameObject.activeSelf);

            // Success comes as a fresh 78_3 with state 3, followed by a 78_4 with code 0.
            GameFixture.Receive(78, 3, ms => { ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(1); ms.writeUByte(3); });
            GameFixture.Receive(78, 4, ms => { ms.writeUShort(0); ms.writeUByte(1); ms.writeUByte(1); });
            Assert.Equal("[1aba00]Ready to claim[-]", Text(view, "left/grid/1_1/content"));
            Assert.False(view.Find("btn_get").gameObject.activeSelf);
            Singleton<BackMaterialsView>.Instance.CloseView();
            // Empties GoodsSendMode's list and sets isShowBackMaterialsView back to true, so this
            // entry does not reach another test.
            Singleton<GoodsSendMode>.Instance.UpdateBackInfo(new System.Collections.Generic.List<PCustomDataType.PMaterialBack>());
            Singleton<GoodsSendMode>.Instance.isShowBackMaterialsView = true;
            MeVo.instance.job = job;
        }
            /// <summary>The wedding ring 60003 (id 20) in a bag: in the ring bag (10) or worn in slot 13 (2); its ring attribute life +100, and Hit if kept.</summary>
        private static MemoryStream Ring(byte repos, byte pos, uint hit = 0)
        {
            return Body(ms =>
            {
                ms.writeUByte(repos); ms.writeUShort(1);
                ms.writeUInt(20); ms.writeUInt(60003); ms.writeUShort(1); ms.writeUByte(pos); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(13); ms.writeUByte(0); ms.writeUInt(0); ms.writeUInt(150);
                // The ring attribute list holds life (type 4, value 100) and, when hit is not 0, a
                // second entry of type 8 with the hit value. The count written before them is 1 or
                // 2 to match.
                ms.writeUShort(0); ms.writeUShort((ushort)(hit == 0 ? 1 : 2)); ms.writeUInt(4); ms.writeUInt(100); ms.writeUInt(0);
                if (hit != 0) { ms.writeUInt(8); ms.writeUInt(hit); ms.writeUInt(0); }
                ms.writeUShort(0); ms.writeUShort(0);
            });
        }

        [Fact]
        public void TheBagsRingSlotListsTheRingsAndPuttingOnTheOwnedOneGoesOutAs5_6WhileAnUnownedOneSendsNothing()
        {
            byte job = MeVo.instance.job;
            MeVo.instance.job = 1;
            MeVo.instance.Level = 30;
            // The ring starts in ring bag 10, slot 1, so 60003 reads Active and the unowned 60004
            // reads Not active.
            GameFixture.Receive(5 * 256 + 1, Ring(10, 1));
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            Transform bag = Singleton<GoodsView>.Instance.gameObject.transform;
            // Slot 13 of the bag's equipment list opens MarryRingView.
            Player.Click(bag.Find("EquipList/Background/left/13").gameObject);
            Player.Run(1);
            Transform rings = Singleton<MarryRingView>.Instance.gameObject.transform.Find("window/ScrollView/Grid");
            Assert.Equal("Bond Ring", Text(rings, "60003/name"));
            Assert.Equal("Active", Text(rings, "60003/jihuo"));
            Assert.Equal("Not active", Text(rings, "60004/jihuo"));
            // Closed and opened again, the new layout lists the rings as the first did.
            Player.Click(Singleton<MarryRingView>.Instance.gameObject.transform.Find("btn_close").gameObject);
            Player.Click(bag.Find("EquipList/Background/left/13").gameObject);
            Player.Run(1);
            rings = Singleton<MarryRingView>.Instance.gameObject.transform.Find("window/ScrollView/Grid");
            Assert.Equal("Active", Text(rings, "60003/jihuo"));
            Assert.Equal("Not active", Text(rings, "60004/jihuo"));

            socket.frames.Clear();
            // Clicking the unowned ring sends nothing. Clicking the owned one sends 5_6 and closes
            // the list.
            Player.Click(rings.Find("60004").gameObject);
            Assert.Empty(socket.frames);
            Player.Click(rings.Find("60003").gameObject);
            Assert.Equal(new byte[] { 5, 6, 0, 0, 0, 20, 10, 1 }, socket.frames[0]);
            Assert.False(Singleton<MarryRingView>.Instance.IsOpened);

            // The worn record, in bag 2 slot 13, arrives before the 5_6 reply, and slot 13 then
            // shows the ring's sprite.
            GameFixture.Receive(5 * 256 + 1, Ring(2, 13));
            GameFixture.Receive(5, 6, ms => ms.writeUShort(0));
            Assert.Equal("60003", bag.Find("EquipList/Background/left/13/icon").GetComponent<UISprite>().spriteName);
            Singleton<GoodsView>.Instance.CloseView();
            // The detail view's update handler is cancelled, 5_2 removes id 20 from ring bag 10,
            // and RoleMode drops it as equipment before the job is restored.
            Singleton<GoodsDetailView>.Instance.CancelUpdateHandler();
            GameFixture.Receive(5, 2, ms => { ms.writeUByte(10); ms.writeUShort(1); ms.writeUInt(20); });
            Singleton<RoleMode>.Instance.DeleteEquip(new System.Collections.Generic.List<uint> { 20 });
            MeVo.instance.job = job;
        }

        /// <summary>The ring's wheel (14_42): the drawn slot (0 none), its six bonuses (type, value, colour, percent); slot 2 is Hit +30.</summary>
        private static void Wheel(MemoryStream ms, byte pos)
        {
            ms.writeUByte(pos); ms.writeUShort(6);
            // Each row is type, value and colour, and the percent flag is true only for colour 5,
            // the last row. The second row, type 8 with value 30, is the Hit +30 shown in
            // reward_1; type 8 is also the Hit type that Ring writes.
            foreach (uint[] b in new[] { new uint[] { 4, 200, 2 }, new uint[] { 8, 30, 3 }, new uint[] { 9, 30, 3 }, new uint[] { 10, 20, 4 }, new uint[] { 11, 20, 4 }, new uint[] { 4, 500, 5 } })
            {
                ms.writeUByte((byte)b[0]); ms.writeUInt(b[1]); ms.writeUByte((byte)b[2]); ms.writeBool(b[2] == 5);
            }
        }

        /// <summary>
        /// The ring's strengthening (panel 227, which the ring's tips and the rings list's strengthen button open)
        /// on the worn ring: the wheel and the times left (the level less 14_41's used) as the server pushed them;
        /// a draw goes out as 14_45, and the drawn slot's bonus shows once the wheel has spun; keeping it goes
        /// out as 14_43 and the answer's count and undrawn wheel show.
        /// </summary>
        [Fact]
        public void TheWornRingsStrengthenWindowDrawsAs14_45AndKeepsTheDrawnBonusAs14_43()
        {
            MeVo.instance.Level = 30;
            GameFixture.Receive(5 * 256 + 1, Ring(2, 13));
            // 14_41 gives 3 used, so at level 30 the window shows 30 - 3 = 27 left.
            GameFixture.Receive(14, 41, ms => ms.writeUInt(3));
            // Slot 0 means nothing has been drawn, so panel1 with the wheel is the one shown.
            GameFixture.Receive(14, 42, ms => Wheel(ms, 0));
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            Player.Click(Singleton<GoodsView>.Instance.gameObject.transform.Find("EquipList/Background/left/13").gameObject);
            Player.Run(1);
            Player.Click(Singleton<MarryRingView>.Instance.gameObject.transform.Find("btn_streng").gameObject);
            Player.Run(1);
            Transform ring = Singleton<MarryRingStrengthView>.Instance.gameObject.transform;
            Assert.Equal("Strengthens left today: 27", Text(ring, "times"));
            Assert.Equal("[0ea4cf]Hit\n+30[-]", Text(ring, "panel1/items/reward_1/prop"));

            // a draw goes 1.5 s after the last at the earliest
            Player.Run(45);
            // Cleared after the wait so that frames[0] is the draw.
            socket.frames.Clear();
            Player.Click(ring.Find("panel1/btn_Play").gameObject);
            Assert.Equal(new byte[] { 14, 45 }, socket.frames[0]);
            // The wheel with slot 2 drawn comes before the 14_45 reply. Two hundred Run steps let
            // it spin, and then panel2 shows the drawn Hit +30.
            GameFixture.Receive(14, 42, ms => Wheel(ms, 2));
            GameFixture.Receive(14, 45, ms => ms.writeUShort(0));
            Player.Run(200);
            Assert.True(ring.Find("panel2").gameObject.activeSelf);
            Assert.Equal("[0ea4cf]Hit\n+30[-]", Text(ring, "panel2/reward/prop"));

            socket.frames.Clear();
            Player.Click(ring.Find("panel2/btn_strength").gameObject);
            Assert.Equal(new byte[] { 14, 43, 1 }, socket.frames[0]);
            // Used goes to 4, so 30 - 4 = 26 left, and the undrawn wheel brings panel1 back.
            GameFixture.Receive(14, 41, ms => ms.writeUInt(4));
            GameFixture.Receive(14, 42, ms => Wheel(ms, 0));
            Assert.Equal("Strengthens left today: 26", Text(ring, "times"));
            Assert.True(ring.Find("panel1").gameObject.activeSelf);
            Singleton<MarryRingStrengthView>.Instance.CloseView();
            Singleton<MarryRingView>.Instance.CloseView();
            Singleton<GoodsView>.Instance.CloseView();
            // Removing id 20 from RoleMode drops the worn ring, so another ring test starts from
            // its own Ring pushes.
            Singleton<RoleMode>.Instance.DeleteEquip(new System.Collections.Generic.List<uint> { 20 });
        }

        /// <summary>
        /// The same strengthening reached through the role screen (the head's title button, the property tab, its
        /// ring slot), whose strengthen button closes the role screen: keeping the drawn bonus goes out as 14_43 and
        /// the kept ring (5_1) shows it.
        /// </summary>
        [Fact]
        public void TheRoleScreensRingSlotOpensTheStrengthenWindowWhereTheKeptBonusShows()
        {
            GameFixture.EnterMap(10000);
            MeVo.instance.Level = 30;
            GameFixture.Receive(5 * 256 + 1, Ring(2, 13));
            // The wheel already has slot 2 drawn, so panel2's keep button is there on opening,
            // with no draw needed.
            GameFixture.Receive(14, 42, ms => Wheel(ms, 2));
            Transform head = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform.Find("topleft");
            // The head opens the top-left menu, btn_title opens the role screen, ckb_shuxing opens
            // its property tab, and ring slot 13 there opens the ring list.
            Player.Click(head.Find("head").gameObject);
            Player.Click(head.Find("juese/btn_title").gameObject);
            Player.Run(2);
            Transform role = Singleton<RoleView>.Instance.gameObject.transform;
            Player.Click(role.Find("left/ckb_shuxing").gameObject);
            Player.Click(role.Find("Property/EquipList/Background/left/13").gameObject);
            Player.Run(1);
            Player.Click(Singleton<MarryRingView>.Instance.gameObject.transform.Find("btn_streng").gameObject);
            Player.Run(1);
            Transform ring = Singleton<MarryRingStrengthView>.Instance.gameObject.transform;

            socket.frames.Clear();
            Player.Click(ring.Find("panel2/btn_strength").gameObject);
            Assert.Equal(new byte[] { 14, 43, 1 }, socket.frames[0]);
            // The ring pushed with hit 30 makes baseAttr/2 read Hit 30.
            GameFixture.Receive(5 * 256 + 1, Ring(2, 13, 30));
            GameFixture.Receive(14, 42, ms => Wheel(ms, 0));
            Assert.Equal("[8b7560]Hit:[-][5e4641]30[-]\n", Text(ring, "baseAttr/2"));
            Singleton<MarryRingStrengthView>.Instance.CloseView();
            Singleton<RoleMode>.Instance.DeleteEquip(new System.Collections.Generic.List<uint> { 20 });
        }

        /// <summary>A magic crystal's offer (PDailyExchange): id, limit type, count left, the costs (goods id, count), the item got.</summary>
        private static void Offer(MemoryStream ms, ushort id, byte type, ushort count, uint target, params uint[] costs)
        {
            ms.writeUShort(id); ms.writeUByte(type); ms.writeUShort(count);
            // Costs come in goods-id and count pairs, and the count written is half their length.
            // An odd length would make costs[i + 1] run past the array's end.
            ms.writeUShort((ushort)(costs.Length / 2));
            for (int i = 0; i < costs.Length; i += 2) { ms.writeUInt(costs[i]); ms.writeUInt(costs[i + 1]); ms.writeUByte(0); }
            ms.writeUInt(target); ms.writeUInt(1); ms.writeUByte(1);
        }

        [Fact]
        public void ACrystalsTipsOpenTheCrystalExchangeWhoseCategoriesAskForTheirOffersAs16_3AndAnExchangeGoesOutAs16_4()
        {
            // The map id is saved and set to 10000 for the test, then restored at its end.
            uint map = MeVo.instance.mapId;
            MeVo.instance.mapId = 10000;
            // the magic crystal 70001 (id 16) in the bag, with an equip record
            GameFixture.Receive(5 * 256 + 1, Body(ms =>
            {
                ms.writeUByte(1); ms.writeUShort(1);
                ms.writeUInt(16); ms.writeUInt(70001); ms.writeUShort(1); ms.writeUByte(11); ms.writeUByte(1);
                ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(1); ms.writeUByte(0); ms.writeUByte(0); ms.writeUInt(0); ms.writeUInt(0);
                ms.writeUShort(0); ms.writeUShort(0); ms.writeUShort(0); ms.writeUShort(0);
            }));
            UIGuideConst.openByUIGuideID(1);
            Player.Run(2);
            Transform page = Singleton<GoodsView>.Instance.gameObject.transform.Find("content/PageView/0");
            GameObject cell = null;
            // The crystal's cell is found among the bag page's children by its icon's sprite name.
            // A later match replaces an earlier one, and with no match cell stays null.
            foreach (Transform child in page)
            {
                Transform icon = child.Find("icon");
                if (icon != null && icon.GetComponent<UISprite>().spriteName == "70001") cell = child.gameObject;
            }
            Player.Click(cell);
            Player.Run(1);
            socket.frames.Clear();
            // The tips' generated button opens ExchangeView, which asks for category 1's offers as
            // it opens, so frames[0] is 16_3 with no further click.
            Player.Click(EquiptTipsView.Instance.gameObject.transform.Find("right_background/btnGrid/btn_temp(Clone)").gameObject);
            Player.Run(2);
            Transform view = Singleton<ExchangeView>.Instance.gameObject.transform;
            Assert.Equal("Equipment exchange", Text(view, "left/grid/0/select/label"));
            Assert.Equal("Item exchange", Text(view, "left/grid/1/select/label"));
            Assert.True(view.Find("left/grid/0").GetComponent<UIToggle>().value);
            Assert.Equal(new byte[] { 16, 3, 0, 1 }, socket.frames[0]);

            // category 1: 20 crystals for a lucky charm, 5 a day
            GameFixture.Receive(16, 3, ms => { ms.writeUShort(1); ms.writeUShort(1); Offer(ms, 11, 1, 5, 100095, 900004, 20); });
            // The same row Transform is read again after each category switch below, and it shows
            // that category's offer.
            Transform row = view.Find("right/ScrollView/Grid/0");
            Assert.Equal("20", Text(row, "item2/num"));
            Assert.Equal("100095", row.Find("targetItem/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("Today [1aba00]5[-] left", Text(row, "label"));

            // category 2 is asked for when its toggle is first picked; its offer has two costs and no limit
            socket.frames.Clear();
            Player.Click(view.Find("left/grid/1").gameObject);
            Assert.Equal(new byte[] { 16, 3, 0, 2 }, socket.frames[0]);
            // Two cost pairs fill item1 as well, and limit type 0 leaves the label empty.
            GameFixture.Receive(16, 3, ms => { ms.writeUShort(2); ms.writeUShort(1); Offer(ms, 21, 0, 0, 100015, 900004, 10, 100002, 2); });
            Assert.True(row.Find("item1").gameObject.activeSelf);
            Assert.Equal("10", Text(row, "item1/num"));
            Assert.Equal("", Text(row, "label"));

            // back on category 1 its kept offers show without asking again; an exchange, an error, then done
            socket.frames.Clear();
            Player.Click(view.Find("left/grid/0").gameObject);
            // Empty, because category 1's offers were kept from its first answer.
            Assert.Empty(socket.frames);
            Player.Click(row.Find("btn").gameObject);
            Assert.Equal(new byte[] { 16, 4, 0, 11, 0, 1 }, socket.frames[0]);
            // A 16_4 reply with code 1 and count 4 leaves the label at 5. The same reply with code
            // 0 moves it to 4.
            GameFixture.Receive(16, 4, ms => { ms.writeUShort(1); ms.writeUShort(1); Offer(ms, 11, 1, 4, 100095, 900004, 20); });
            Assert.Equal("Today [1aba00]5[-] left", Text(row, "label"));
            GameFixture.Receive(16, 4, ms => { ms.writeUShort(0); ms.writeUShort(1); Offer(ms, 11, 1, 4, 100095, 900004, 20); });
            Assert.Equal("Today [1aba00]4[-] left", Text(row, "label"));
            Singleton<ExchangeView>.Instance.CloseView();
            // After closing, GetExchangeInfo(1) is null, so the kept offers do not survive the
            // view.
            Assert.Null(Singleton<ExchangeMode>.Instance.GetExchangeInfo(1));
            // 5_2 naming id 16 takes the crystal back out of bag 1.
            GameFixture.Receive(5, 2, ms => { ms.writeUByte(1); ms.writeUShort(1); ms.writeUInt(16); });
            MeVo.instance.mapId = map;
        }
    }
}
