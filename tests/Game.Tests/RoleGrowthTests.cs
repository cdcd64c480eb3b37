/*
 * Drives the role's growth screens end to end. Server packets are faked with Receive, and what the
 * client sends is read from a SentFrames socket put into AppNet.gameNet in place of the real one.
 * Each test saves the shared values it changes, pushes the packets a screen reads, opens the
 * screen by a guide id or a click, and lets frames pass with Player.Run. It then checks labels and
 * the frames sent. At the end it closes its views, pushes removals or zero values for what it
 * added, and puts the saved values back, because the tests share the same static game state.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.module.Mall;
using com.game.module.test;
using com.net;
using com.game.vo;
using Com.Game.Module.Soul;
using Com.Game.Module.Role;
using com.game.module.Constellation;
using com.game.module.PrimordialSpirit;
using com.game.module.main;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// The role's growth screens: the constellation hub with its soul and
    /// elixir tabs, filled by what the server pushes at entry; the VIP screen with its level's shop offer.
    /// </summary>
    [Collection("Game")]
    public class RoleGrowthTests
    {
        /// <summary>
        /// Pushes a soul list (81/1) for one repository: the repos byte, a count of
        /// idSoulLvl.Length / 3, then one entry per triple. For example, Souls(0, 1, 1001, 1, 2,
        /// 1002, 2) writes a count of 2, then soul 1 (type 1001, Lv.1) and soul 2 (type 1002,
        /// Lv.2). The array length must be a multiple of three, or the loop reads past the array's
        /// end.
        /// </summary>
        private static void Souls(byte repos, params uint[] idSoulLvl)
        {
            // In these tests repos 0 holds the bag and repos 1 holds the weapon's holes, as their
            // calls and removals show.
            Receive(81, 1, ms =>
            {
                proto_util.writeUByte(ms, repos);
                // The count is a short, so each triple after the first adds one entry; an empty
                // idSoulLvl writes a count of 0.
                proto_util.writeShort(ms, (short)(idSoulLvl.Length / 3));
                for (int i = 0; i < idSoulLvl.Length; i += 3)
                {
                    proto_util.writeUInt(ms, idSoulLvl[i]);
                    proto_util.writeUInt(ms, idSoulLvl[i + 1]);
                    // The level is cut to a byte, so only levels up to 255 pass through unchanged.
                    proto_util.writeUByte(ms, (byte)idSoulLvl[i + 2]);
                    // This slot is the soul's exp: the eat test's hand-written list puts 20 here,
                    // and that shows as "20/100".
                    proto_util.writeUInt(ms, 0);
                    // Positions follow the order given, starting at 1. Souls(1, 3, 1001, 2, 1,
                    // 1001, 1) therefore puts soul 3 in hole 1 and soul 1 in hole 2, which is how
                    // the inlay test seats soul 1 in the second hole.
                    proto_util.writeUByte(ms, (byte)(i / 3 + 1));
                }
            });
        }

        // the weapon's body slot (pos 1), as the server sends it at entry
        private static void WeaponSlot()
        {
            // The soul and hub tests push this slot before the hub opens, so the souls pushed for
            // repos 1 have a weapon slot to sit in.
            Receive(14, 2, ms =>
            {
                // A count of one slot, followed by that slot's fields; everything after its first
                // few values is written as zero.
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0);
            });
        }

        [Fact]
        public void TheMainScreensSoulIconOpensTheHubOnItsSoulTabWithThePushedSoulsAndTheElixirTabShowsTheirFightPoint()
        {
            // Main is only created when AppNet.main is still null, so running this test after
            // others doesn't add a second Main object.
            if (AppNet.main == null)
            {
                new GameObject("Main").AddComponent<Main>();
            }
            // The real net is kept in net and put back as the last step, so requests made while
            // the hub is open land in socket.frames and not on the game connection.
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            WeaponSlot();
            // souls in the bag (1001 Lv.1, 1002 Lv.2) and one on the weapon's first hole (Lv.2); elixirs' fight point
            Souls(0, 1, 1001, 1, 2, 1002, 2);
            // Repos 1 gets soul 3 (type 1001, Lv.2) in hole 1, which the hole view below shows as
            // "Lv.2".
            Souls(1, 3, 1001, 2);
            // The same layout as Elixirs(1200): a fight point of 1200 and an elixir count of 0.
            Receive(39, 1, ms => { proto_util.writeUInt(ms, 1200); proto_util.writeShort(ms, 0); });

            UIGuideConst.openByUIGuideID(177);
            // The view is only built after some frames pass, so the hub is only looked up after
            // Run.
            Player.Run(3);
            Transform hub = Singleton<ConstellationMainView>.Instance.gameObject.transform;
            Assert.True(hub.Find("function/ckb_soul").GetComponent<UIToggle>().value);
            Assert.Equal("Lv.2", Text(hub, "Soul/left/souls/0/icon/lv"));
            // The bag grid doesn't keep the order pushed: the Lv.2 soul 2 comes before the Lv.1
            // soul 1.
            Assert.Equal("Lv.2", Text(hub.Find("Soul/right/grid").GetChild(0), "icon/lv"));
            Assert.Equal("Lv.1", Text(hub.Find("Soul/right/grid").GetChild(1), "icon/lv"));
            Assert.Equal("1/20", Text(hub, "Soul/right/page/lab_page"));

            Player.Click(hub.Find("function/ckb_Medicine").gameObject);
            Player.Run(2);
            Assert.True(hub.Find("Medicine").gameObject.activeSelf);
            // The label only has to end with the fight point pushed by 39/1, so any text in front
            // of it is allowed.
            Assert.EndsWith("1200", Text(hub, "Medicine/right/txt1"));

            Singleton<ConstellationMainView>.Instance.CloseView();
            // 81/2 removes souls by id from a repository (repos byte, count, ids): here souls 1
            // and 2 leave the bag and, on the next line, soul 3 leaves the holes, so later tests
            // start without them.
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); });
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 3); });
            AppNet.gameNet = net;
        }

        [Fact]
        public void TheSoulTabsHuntButtonOpensTheHuntWhereAHuntBringsTheCaughtSoulAndChipsBuyASoulInTheExchange()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            WeaponSlot();
            Souls(0, 1, 1001, 1);
            Souls(1, 3, 1001, 2);
            // 81/10 sets which hunt monster is lit (colour 1 here), and 81/8 sets the crystals
            // held, which the hunt's cost label shows.
            Receive(81, 10, ms => proto_util.writeUByte(ms, 1));
            Receive(81, 8, ms => proto_util.writeUInt(ms, 1000));
            UIGuideConst.openByUIGuideID(177);
            Player.Run(3);
            Player.Click(Singleton<ConstellationMainView>.Instance.gameObject.transform.Find("Soul/right/btn_getSoul").gameObject);
            Player.Run(3);
            Transform hunt = Singleton<SoulHuntView>.Instance.gameObject.transform;
            // the lit monster (colour 1) carries its cost; the crystals held
            Assert.Equal("100", Text(hunt, "left/monster/1/lab_soulcry"));
            Assert.Equal("1000", Text(hunt, "left/soulcost/lab_soulcost"));

            Player.Click(hunt.Find("btn_hunt").gameObject);
            // Frames are stored as byte arrays that begin with the two numbers Receive takes, so a
            // bare {81, 6} is a hunt request with no body.
            Assert.Equal(new byte[] { 81, 6 }, socket.frames[socket.frames.Count - 1]);
            // a refused hunt changes nothing
            Receive(81, 6, ms => proto_util.writeUShort(ms, 1));
            Assert.Equal("1000", Text(hunt, "left/soulcost/lab_soulcost"));
            // After the success, the server's new state follows in separate pushes: monster 2 lit,
            // 900 crystals (the 1000 held less monster 1's 100) and the caught soul 4 (type 1002,
            // Lv.1).
            Receive(81, 6, ms => proto_util.writeUShort(ms, 0));
            Receive(81, 10, ms => proto_util.writeUByte(ms, 2));
            Receive(81, 8, ms => proto_util.writeUInt(ms, 900));
            // A one-soul list for the bag adds to it rather than replacing it: the closing removal
            // takes out both soul 1 and soul 4.
            Souls(0, 4, 1002, 1);
            // Two frames pass before the hunt's labels show the new values.
            Player.Run(2);
            Assert.Equal("200", Text(hunt, "left/monster/2/lab_soulcry"));
            Assert.Equal("900", Text(hunt, "left/soulcost/lab_soulcost"));
            Assert.Equal("Lv.1", Text(hunt.Find("right/pageView/grid").GetChild(1), "icon/lv"));

            // the exchange lists the souls sold for chips; one bought with the chips held is asked for after a confirm
            Receive(81, 9, ms => proto_util.writeUInt(ms, 5));
            Player.Click(hunt.Find("right/btn_duihuan").gameObject);
            Player.Run(2);
            Transform exchange = Singleton<SoulExchangeView>.Instance.gameObject.transform;
            Assert.EndsWith("5[-]", Text(exchange, "count"));
            Assert.Equal("[1aba00]Azure Soul[-]", Text(exchange, "right/ScrollView/grid/1001/name"));
            Player.Click(exchange.Find("right/ScrollView/grid/1001").gameObject);
            // The buy request only goes out after the confirm dialog's OK button, so the frame is
            // checked after both clicks.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 81, 7, 0, 0, 3, 233 }, socket.frames[socket.frames.Count - 1]);
            // The new chip total is pushed before the buy's result code, and the count label then
            // reads 2.
            Receive(81, 9, ms => proto_util.writeUInt(ms, 2));
            Receive(81, 7, ms => proto_util.writeUShort(ms, 0));
            Assert.EndsWith("2[-]", Text(exchange, "count"));
            // a soul dearer than the chips left is not asked for
            int sent = socket.frames.Count;
            Player.Click(exchange.Find("right/ScrollView/grid/1002").gameObject);
            Assert.Equal(sent, socket.frames.Count);
            Singleton<SoulExchangeView>.Instance.CloseView();

            Singleton<SoulHuntView>.Instance.CloseView();
            Singleton<ConstellationMainView>.Instance.CloseView();
            // The closing removals take out souls 1 and 4 from the bag and soul 3 from the holes.
            // They also set the lit monster, crystals and chips back to 0, so another hunt test
            // starts from the same state.
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 4); });
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 3); });
            Receive(81, 10, ms => proto_util.writeUByte(ms, 0));
            Receive(81, 8, ms => proto_util.writeUInt(ms, 0));
            Receive(81, 9, ms => proto_util.writeUInt(ms, 0));
            AppNet.gameNet = net;
        }

        [Fact]
        public void ASoulFromTheHubsBagIsInlaidIntoAHoleTwoLevelTenSoulsMergeAndTheEatScreenFeedsAMainSoul()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // The player's level is set to 30 for this test and the saved value is put back at the
            // end.
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 30;
            WeaponSlot();
            // the bag: 7 and 8 (1001 Lv.10, a pair), 1, 6 and 9 (1001 Lv.1); soul 3 in the weapon's first hole
            Souls(0, 7, 1001, 10, 8, 1001, 10, 1, 1001, 1, 6, 1001, 1, 9, 1001, 1);
            Souls(1, 3, 1001, 2);
            Receive(81, 10, ms => proto_util.writeUByte(ms, 1));
            Receive(81, 8, ms => proto_util.writeUInt(ms, 1000));
            UIGuideConst.openByUIGuideID(177);
            Player.Run(3);
            Transform hub = Singleton<ConstellationMainView>.Instance.gameObject.transform;
            // the hub opens on the tab used last
            Player.Click(hub.Find("function/ckb_soul").gameObject);
            Player.Run(2);
            Transform bag = hub.Find("Soul/right/grid");

            // inlay: a bag soul's tips send it to the weapon's first empty hole (pos 2)
            Player.Click(bag.GetChild(2).Find("icon").gameObject);
            Player.Run(2);
            Player.Click(Player.Find("UIRoot/TopUILabyer/SoulTipsView/right/btn/btn_Inset"));
            Assert.Equal(new byte[] { 81, 3, 0, 0, 0, 0, 1, 1, 0, 2 }, socket.frames[socket.frames.Count - 1]);
            // The inlay answer comes in three pushes: soul 1 leaves the bag, the hole list is sent
            // again with soul 3 in hole 1 and soul 1 in hole 2, and then the result code 0.
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); });
            Souls(1, 3, 1001, 2, 1, 1001, 1);
            Receive(81, 3, ms => proto_util.writeUShort(ms, 0));
            Assert.Equal("Lv.1", Text(hub, "Soul/left/souls/1/icon/lv"));
            // take-off: the hole's tips send it to the bag's first cell; refused, it stays in the hole
            Player.Click(hub.Find("Soul/left/souls/1/icon").gameObject);
            Player.Run(2);
            Player.Click(Player.Find("UIRoot/TopUILabyer/SoulTipsView/right/btn/btn_Outset"));
            Assert.Equal(new byte[] { 81, 3, 1, 0, 0, 0, 1, 0, 0, 1 }, socket.frames[socket.frames.Count - 1]);
            // Result code 1 refuses the take-off, so hole 2 still shows soul 1's "Lv.1".
            Receive(81, 3, ms => proto_util.writeUShort(ms, 1));
            Assert.Equal("Lv.1", Text(hub, "Soul/left/souls/1/icon/lv"));

            // merge: a Lv.10 soul's tips merge it with its twin after a confirm
            Player.Click(bag.GetChild(0).Find("icon").gameObject);
            Player.Run(2);
            Player.Click(Player.Find("UIRoot/TopUILabyer/SoulTipsView/right/btn/btn_combine"));
            // The merge also asks for a confirm, through a second dialog type, ConfirmView2,
            // before anything is sent.
            Player.Click(Player.Find("UIRoot/ConfirmView2(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 81, 14, 0, 0, 0, 0, 7, 0, 0, 0, 0, 8 }, socket.frames[socket.frames.Count - 1]);
            // The merge answer removes soul 8 and sends the bag again with soul 7 at Lv.11,
            // followed by souls 6 and 9.
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 8); });
            Souls(0, 7, 1001, 11, 6, 1001, 1, 9, 1001, 1);
            Receive(81, 14, ms => proto_util.writeUShort(ms, 0));
            // Only the leading digit of the Lv.11 soul's level label is checked.
            Assert.StartsWith("1", Text(bag.GetChild(0), "icon/lv"));

            // eat: the hunt's eat button opens the eat screen; a soul above Lv.10 can't be the main,
            // nothing is sent without food; soul 6 eats soul 9
            Player.Click(hub.Find("Soul/right/btn_getSoul").gameObject);
            Player.Run(3);
            Player.Click(Singleton<SoulHuntView>.Instance.gameObject.transform.Find("btn_autoeat").gameObject);
            Player.Run(3);
            Transform eat = Singleton<SoulEatView>.Instance.gameObject.transform;
            // Opening the eat screen sends a soul list request (81/1 with one byte of body), which
            // is the last frame once the views are up.
            Assert.Equal(new byte[] { 81, 1, 99 }, socket.frames[socket.frames.Count - 1]);
            Transform souls = eat.Find("soulsView/grid");
            // Cell 0 holds the Lv.11 soul 7, so clicking it leaves the main slot empty and the
            // name blank.
            Player.Click(souls.GetChild(0).Find("icon").gameObject);
            Assert.Equal("", Text(eat, "MainInfo/name"));
            // Cell 1 holds soul 6, which becomes the main soul and shows the type's name.
            Player.Click(souls.GetChild(1).Find("icon").gameObject);
            Assert.Equal("Azure Soul", Text(eat, "MainInfo/name"));
            // With a main soul but no food picked, the eat button sends nothing, so the frame
            // count stays the same.
            int sent = socket.frames.Count;
            Player.Click(eat.Find("btn_eat").gameObject);
            Assert.Equal(sent, socket.frames.Count);
            // Once soul 6 is the main soul, cell 1 holds soul 9; picking it as food previews the
            // exp line in green as 20 of 100.
            Player.Click(souls.GetChild(1).Find("icon").gameObject);
            Assert.Equal("[1aba00]20[-]/100", Text(eat, "MainInfo/Exp/value"));
            // the main and food picked are let go on closing: the next opening starts empty and
            // feeds anew (soul 6 went back to the bag's end)
            Player.Click(eat.Find("btn_close").gameObject);
            Player.Click(Singleton<SoulHuntView>.Instance.gameObject.transform.Find("btn_autoeat").gameObject);
            Player.Run(3);
            eat = Singleton<SoulEatView>.Instance.gameObject.transform;
            souls = eat.Find("soulsView/grid");
            Assert.Equal("", Text(eat, "MainInfo/name"));
            // After the reopening, soul 6 sits in cell 2, at the bag's end, and soul 9 in cell 1;
            // the main is picked first, then the food.
            Player.Click(souls.GetChild(2).Find("icon").gameObject);
            Player.Click(souls.GetChild(1).Find("icon").gameObject);
            Player.Click(eat.Find("btn_eat").gameObject);
            // The eat request names the main soul 6 first and the food soul 9 after it.
            Assert.Equal(new byte[] { 81, 15, 0, 0, 0, 0, 6, 0, 1, 0, 0, 0, 9 }, socket.frames[socket.frames.Count - 1]);
            // The eat answer removes soul 9 and sends a hand-written bag list in the Souls layout:
            // soul 6 with exp 20 at position 2 and soul 7 at Lv.11 at position 1. The result code
            // 0 comes last.
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 9); });
            Receive(81, 1, ms =>
            {
                proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 2);
                proto_util.writeUInt(ms, 6); proto_util.writeUInt(ms, 1001); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 20); proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 7); proto_util.writeUInt(ms, 1001); proto_util.writeUByte(ms, 11); proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 1);
            });
            Receive(81, 15, ms => proto_util.writeUShort(ms, 0));
            // Once the answer is applied, the exp shows without the green preview colour, and the
            // food cell is emptied.
            Assert.Equal("20/100", Text(eat, "MainInfo/Exp/value"));
            Assert.Equal("", Text(eat.Find("addView/grid").GetChild(0), "icon/lv"));

            Singleton<SoulEatView>.Instance.CloseView();
            Singleton<SoulHuntView>.Instance.CloseView();
            Singleton<ConstellationMainView>.Instance.CloseView();
            // The closing removals take out souls 6 and 7 from the bag and souls 3 and 1 from the
            // holes, and set the hunt's lit monster and crystals back to zero.
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 6); proto_util.writeUInt(ms, 7); });
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 3); proto_util.writeUInt(ms, 1); });
            Receive(81, 10, ms => proto_util.writeUByte(ms, 0));
            Receive(81, 8, ms => proto_util.writeUInt(ms, 0));
            MeVo.instance.Level = level;
            AppNet.gameNet = net;
        }

        /// <summary>
        /// Pushes the elixir state (39/1): the fight point, a count of typeLvlExp.Length / 3, then
        /// per triple a type byte, a level, an exp and two zero fields. Elixirs(1200, 1, 2, 30, 3,
        /// 1, 0) gives type 1 at Lv.2 with 30 exp and type 3 at Lv.1 with 0 exp. The length must be
        /// a multiple of three.
        /// </summary>
        private static void Elixirs(uint fightPoint, params ushort[] typeLvlExp)
        {
            Receive(39, 1, ms =>
            {
                proto_util.writeUInt(ms, fightPoint);
                proto_util.writeShort(ms, (short)(typeLvlExp.Length / 3));
                for (int i = 0; i < typeLvlExp.Length; i += 3)
                {
                    proto_util.writeUByte(ms, (byte)typeLvlExp[i]); proto_util.writeUShort(ms, typeLvlExp[i + 1]);
                    // The last uint is the purify exp: the purify answer puts 60 here and the
                    // panel shows "60/100".
                    proto_util.writeUInt(ms, typeLvlExp[i + 2]); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0);
                }
            });
        }

        [Fact]
        public void TheElixirTabListsTheElixirsAndTheBagsOnesAbsorbingThemUpgradesTheElixirAndItsPurifyPanelPurifiesIt()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // The map, gold, job and net are saved and restored at the end; the map is set to
            // 10000, the city, for this test.
            uint map = MeVo.instance.mapId;
            uint gold = MeVo.instance.gold;
            MeVo.instance.mapId = 10000;
            MeVo.instance.gold = 5000;
            // the role stands in the city; five purify stones (goods 100402) in the bag
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 51); proto_util.writeUInt(ms, 100402); proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 10);
                proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
            });
            // three attack elixirs (goods 100400) in the bag; the attack elixir at Lv.2 with 30 exp, the life one at Lv.1
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 50); proto_util.writeUInt(ms, 100400); proto_util.writeUShort(ms, 3); proto_util.writeUByte(ms, 9);
                proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
            });
            // Type 1, the attack elixir, at Lv.2 with 30 exp; type 3, the life elixir, at Lv.1.
            Elixirs(1200, 1, 2, 30, 3, 1, 0);
            UIGuideConst.openByUIGuideID(177);
            Player.Run(3);
            Transform hub = Singleton<ConstellationMainView>.Instance.gameObject.transform;
            Player.Click(hub.Find("function/ckb_Medicine").gameObject);
            Player.Run(2);
            // Cell 1 of the left grid is the attack elixir's row; its checks below are against the
            // values pushed by Elixirs.
            Transform attack = hub.Find("Medicine/left/content/grid").GetChild(1);
            Assert.StartsWith("Attack Pill    Lv. 2/", Text(attack, "lable_name"));
            Assert.Equal("30/300", Text(attack, "progress/Label"));
            Assert.Equal("Attack Pill", Text(hub.Find("Medicine/right/content/grid").GetChild(1), "name"));

            Player.Click(hub.Find("Medicine/right/btn_absorb").gameObject);
            // The absorb request has no body; the server answers with the new fight point and the
            // elixir list.
            Assert.Equal(new byte[] { 39, 3 }, socket.frames[socket.frames.Count - 1]);
            // The absorb answer sets the fight point to 1500 and the attack elixir to Lv.3 with 50
            // exp.
            Receive(39, 3, ms =>
            {
                proto_util.writeUInt(ms, 1500); proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 50); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0);
            });
            // the eaten elixirs leave the bag: the tab then shows none to absorb
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 50); });
            // Ten frames pass before the new level, exp and fight point are checked.
            Player.Run(10);
            Assert.StartsWith("Attack Pill    Lv. 3/", Text(attack, "lable_name"));
            Assert.Equal("50/400", Text(attack, "progress/Label"));
            Assert.EndsWith("1500", Text(hub, "Medicine/right/txt1"));
            Assert.True(hub.Find("Medicine/right/noneTip").gameObject.activeSelf);

            // the purify panel: the attack elixir not yet purified, stage 1 costs a stone and 1000 gold
            Player.Click(hub.Find("Medicine/right/btn_purification").gameObject);
            Player.Run(2);
            Transform pur = hub.Find("Medicine/MedicinePurificationView");
            Assert.Equal("Attack Pill: Unpurified", Text(pur, "right/name"));
            Assert.Equal("Stage 1", Text(pur, "right/NeedHideFull/Next/NextStage/Label"));
            // The stone line reads held over needed: the 5 stones pushed against the 1 that stage
            // 1 takes.
            Assert.Equal("5/1", Text(pur, "right/NeedHideFull/consume/item/Label"));
            Assert.Equal("1000", Text(pur, "right/NeedHideFull/consume/gold/Label"));
            Assert.Equal("0/100", Text(pur, "right/NeedHideFull/progress/Label"));
            Player.Click(pur.Find("right/NeedHideFull/btn_one").gameObject);
            Assert.Equal(new byte[] { 39, 4, 1, 1, 0 }, socket.frames[socket.frames.Count - 1]);
            // the answer: purify exp 0 -> 60; the gain shows as a rising message
            Receive(39, 4, ms =>
            {
                proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 1560); proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 50); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 60);
            });
            Player.Run(2);
            Assert.Equal("60/100", Text(pur, "right/NeedHideFull/progress/Label"));
            // Child 1 of the message pool holds the rising message with the gain.
            Assert.Contains("60", Text(pur.Find("right/MessagePool").GetChild(1), "MessageInfo"));
            // without the stage's gold nothing is sent
            int sent = socket.frames.Count;
            // With gold at 999, one below the 1000 the stage costs, the purify button sends
            // nothing.
            MeVo.instance.gold = 999;
            Player.Click(pur.Find("right/NeedHideFull/btn_one").gameObject);
            Assert.Equal(sent, socket.frames.Count);
            Player.Click(pur.Find("btn_close").gameObject);

            Singleton<ConstellationMainView>.Instance.CloseView();
            // GetItemView is closed as well, so no item popup is left open for later tests.
            Singleton<GetItemView>.Instance.CloseView();
            // The closing removal takes the stones (goods id 51) out of repos 1, and Elixirs(0)
            // sends a zero fight point and an empty elixir list.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 51); });
            Elixirs(0);
            MeVo.instance.gold = gold;
            MeVo.instance.mapId = map;
            AppNet.gameNet = net;
        }

        [Fact]
        public void TheRoleScreensRebornButtonOpensItsGoToTipsWithTheNextSetTier()
        {
            // the property tab's reborn button: no slot reborn yet, so no tier now; tier 1's attributes next (SysEquipTransTargetVo 1)
            WeaponSlot();
            Singleton<RoleView>.Instance.OpenProView();
            Player.Run(2);
            Transform role = Singleton<RoleView>.Instance.gameObject.transform;
            Player.Click(role.Find("Property/EquipList/Background/btns/btn_5").gameObject);
            Player.Run(2);
            // The reborn tips are found under the TopUILabyer layer's transform, not under the
            // role view.
            Transform tips = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("GotoTips_RebornView");
            // With nothing reborn, the current-tier line shows this text and the next-tier line
            // lists tier 1's attributes.
            Assert.Equal("Highest tier reached", Text(tips, "panel/Table/attnow"));
            string next = Text(tips, "panel/Table/attnext");
            Assert.StartsWith("[0ea4cf]", next);
            Assert.Contains("HP:200", next);
            Assert.Contains("MP:50", next);

            Player.Click(tips.Find("btn_close").gameObject);
            // The property view's state is cleared before the role view closes, so the next
            // opening starts from nothing.
            Singleton<RolePropView>.Instance.Clear();
            Singleton<RoleView>.Instance.CloseView();
        }

        /// <summary>
        /// Pushes one goods entry (5/1) into repository repos with id and goodsId and a count of 1.
        /// Unlike the other goods pushes, it ends with a list of one default PEquip instead of an
        /// empty list.
        /// </summary>
        private static void Piece(byte repos, uint id, uint goodsId)
        {
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, repos); proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, id); proto_util.writeUInt(ms, goodsId); proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                PCustomDataType.PEquip.writeLoop(ms, new List<PCustomDataType.PEquip> { new PCustomDataType.PEquip() });
            });
        }

        [Fact]
        public void AStarStoneFromTheConstellationsBagIsInlaidIntoTheFirstOpenStar()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // The map, job and level are saved and set to the city, job 1 and 30, and each is
            // restored at the end.
            uint map = MeVo.instance.mapId;
            byte job = MeVo.instance.job;
            int level = MeVo.instance.Level;
            MeVo.instance.mapId = 10000;
            MeVo.instance.job = 1;
            MeVo.instance.Level = 30;
            // the worn sword (its tips compare the stone with it) and the star stone 23001 in the bag
            Piece(2, 61, 21001);
            Piece(1, 60, 23001);
            // the strengthen bubble's constellation row opens guide id 142
            UIGuideConst.openByUIGuideID(142);
            Player.Run(3);
            Transform view = ConstellationView.Instance.gameObject.transform;
            Assert.Equal("Aries", Text(view, "svGrid/grid/0/0/name"));
            // The bag icon's sprite name is the goods id of the stone it shows.
            Assert.Equal("23001", view.Find("SimpleBag/equipList/0/icon").GetComponent<UISprite>().spriteName);

            Player.Click(view.Find("SimpleBag/equipList/0").gameObject);
            Player.Run(2);
            // The tips' action button is made at run time, hence its "(Clone)" name.
            Player.Click(Player.Find("UIRoot/TopUILabyer/EquiptTipsView/right_background/btnGrid/btn_temp(Clone)"));
            Assert.Equal(new byte[] { 5, 20, 1, 0, 0, 0, 60, 1 }, socket.frames[socket.frames.Count - 1]);
            // a refused inlay leaves the star empty; an inlaid stone sits in it and adds its power
            Receive(5, 20, ms => proto_util.writeUShort(ms, 1));
            Assert.Equal("", view.Find("svGrid/grid/0/0/icon").GetComponent<UISprite>().spriteName);
            // An inlay that succeeds comes in three pushes: stone 60 leaves repos 1, arrives in
            // repos 9, and then the result code 0 follows.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 60); });
            Piece(9, 60, 23001);
            Receive(5, 20, ms => proto_util.writeUShort(ms, 0));
            Player.Run(2);
            Assert.Equal("23001", view.Find("svGrid/grid/0/0/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("60", Text(view, "fightpower/fightTitle/fightpowertxt"));
            // the star soul tips count the inlaid stones toward the first set bonus
            Player.Click(view.Find("starhun").gameObject);
            Player.Run(2);
            string next = Text(Singleton<StarhunView>.Instance.gameObject.transform, "panel/Table/attnext");
            // The set bonus line counts one inlaid stone out of 12.
            Assert.Contains("1[-]/12)", next);
            Assert.Contains("0-500", next);
            Singleton<StarhunView>.Instance.CloseView();

            ConstellationView.Instance.CloseView();
            Singleton<GetItemView>.Instance.CloseView();
            // The closing removals take stone 60 out of repos 9 and the sword out of repos 2.
            // RoleMode.DeleteEquip also drops the sword (id 61) from the role's equipment.
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 9); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 60); });
            Receive(5, 2, ms => { proto_util.writeUByte(ms, 2); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 61); });
            Singleton<RoleMode>.Instance.DeleteEquip(new List<uint> { 61 });
            MeVo.instance.mapId = map;
            MeVo.instance.job = job;
            MeVo.instance.Level = level;
            AppNet.gameNet = net;
        }

        /// <summary>
        /// Pushes the VIP state (32/1): the level, the exp and an empty list.
        /// </summary>
        private static void VipInfo(byte vip, uint exp)
        {
            Receive(32, 1, ms => { proto_util.writeUByte(ms, vip); proto_util.writeUInt(ms, exp); proto_util.writeShort(ms, 0); });
        }

        /// <summary>
        /// Pushes a buy answer (15/1): the result code, shop page 3, offer 303, a count of 1 and
        /// false. Offer 303 is level 3's offer in the page the VIP test pushes.
        /// </summary>
        private static void Bought(ushort code)
        {
            Receive(15, 1, ms =>
            {
                proto_util.writeUShort(ms, code); proto_util.writeUByte(ms, 3); proto_util.writeUInt(ms, 303); proto_util.writeUInt(ms, 1);
                proto_util.writeBool(ms, false);
            });
        }

        [Fact]
        public void TheVipScreenShowsTheLevelsProgressAndOfferAndABoughtOfferIsSoldOut()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // The VIP level and exp are saved and pushed back through VipInfo at the end; the job
            // is set to 1 because the gift's items depend on the job.
            uint vip = VIPModel.Instance.vipLevel, exp = VIPModel.Instance.exp;
            // the level's gift lists its items by job
            byte job = MeVo.instance.job;
            MeVo.instance.job = 1;
            VipInfo(3, 1500);
            // the VIP shop page: one offer a level (ids 301-304, level 3's: 88 for 388, 1 left of 1)
            Receive(15, 2, ms =>
            {
                proto_util.writeUByte(ms, 3);
                proto_util.writeShort(ms, 0);
                proto_util.writeShort(ms, 4);
                for (byte level = 1; level <= 4; level++)
                {
                    proto_util.writeUInt(ms, 300u + level); proto_util.writeString(ms, "VIP" + level); proto_util.writeString(ms, "");
                    proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 100010); proto_util.writeUInt(ms, 1); proto_util.writeUByte(ms, 0);
                    proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, level == 3 ? 88u : 50u); proto_util.writeUInt(ms, level == 3 ? 388u : 200u);
                    proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUByte(ms, level); proto_util.writeUInt(ms, 0);
                    proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0); proto_util.writeUShort(ms, level); proto_util.writeUByte(ms, 0);
                    proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0);
                }
            });

            UIGuideConst.openByUIGuideID(10);
            Player.Run(3);
            Transform view = VIPView.Instance.gameObject.transform;
            // The exp line pairs the 1500 pushed with level 3's total, and the price is level 3's
            // offer of 88.
            Assert.Equal("1500/3000", Text(view, "vip_exp_panel/exp_progress_bar/progress_value"));
            Assert.Equal("Sweeps +3", Text(view, "right/bg/bg_desc"));
            Assert.Equal("88", Text(view, "right/price/cur_price"));
            Assert.Equal("100001", view.Find("right/items/item1/icon").GetComponent<UISprite>().spriteName);

            Player.Click(view.Find("right/btn_pay").gameObject);
            // The pay click sends the buy request for level 3's offer on page 3.
            Assert.Equal(new byte[] { 15, 1, 3, 0, 0, 1, 47, 0, 0, 0, 1 }, socket.frames[socket.frames.Count - 1]);
            // a refused buy leaves the offer on sale; a bought one is sold out
            Bought(1);
            Assert.True(view.Find("right/btn_pay").gameObject.activeSelf);
            Bought(0);
            Assert.False(view.Find("right/btn_pay").gameObject.activeSelf);
            Assert.True(view.Find("right/buy").gameObject.activeSelf);

            // level 4's offer is above the player's level: its button shows, but a click sends nothing
            Player.Click(view.Find("btn_right_arrow").gameObject);
            Assert.Equal("200", Text(view, "right/price/old_price"));
            int sent = socket.frames.Count;
            Player.Click(view.Find("right/btn_pay").gameObject);
            Assert.Equal(sent, socket.frames.Count);

            // the tabs are one group: the privileges tab turns the rewards tab off and back
            Player.Click(view.Find("right/2").gameObject);
            Assert.False(view.Find("right/1").GetComponent<UIToggle>().value);
            Assert.False(view.Find("right/items").gameObject.activeSelf);
            Player.Click(view.Find("right/1").gameObject);
            Assert.False(view.Find("right/2").GetComponent<UIToggle>().value);
            Assert.True(view.Find("right/items").gameObject.activeSelf);

            VIPView.Instance.CloseView();
            // The purchase record under key 3 is dropped, so the next run sees level 3's offer on
            // sale again.
            MallMode.Instance.limit.Remove(3);
            VipInfo((byte)vip, exp);
            MeVo.instance.job = job;
            AppNet.gameNet = net;
        }

        // life seals I (goods 220101) in the bag, the contract tab's sign
        private static void LifeSeals(ushort count)
        {
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 52); proto_util.writeUInt(ms, 220101); proto_util.writeUShort(ms, count); proto_util.writeUByte(ms, 11);
                proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
            });
        }

        [Fact]
        public void TheMoreMenusSpiritIconOpensThePracticeScreenWhoseUpgradeLightsANodeAndTheContractIconReopensItOnTheContractTabWhichSignsWithASeal()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // Entering map 10000 builds the main screen, whose top-right icons open the more menu.
            EnterMap(10000);
            Transform icons = Singleton<MainView>.Instance.gameObject.transform.Find("topright/icons");
            Player.Click(icons.Find("btn_more").gameObject);
            Player.Click(icons.Find("popMenu/6").gameObject);
            Player.Run(2);
            // Opening the practice screen requests the spirit state (41/1), so the frame can be
            // anywhere in the list.
            Assert.Contains(new byte[] { 41, 1 }, socket.frames);
            // spirit 10007 (six of step 1's seven nodes lit), 1500 points
            Receive(41, 1, ms => proto_util.writeUInt(ms, 10007));
            Receive(41, 3, ms => proto_util.writeUInt(ms, 1500));
            Transform practice = Singleton<PracticeMainView>.Instance.gameObject.transform;
            Transform spirit = practice.Find("PrimordialSpirit");
            Assert.Equal("6/64", Text(spirit, "slider/num"));
            Assert.False(practice.Find("tab/ckb_power").gameObject.activeSelf);
            Assert.Equal("1500", Text(spirit, "lingshi/spirit_point_value"));

            // The frames are cleared so the upgrade request is frame 0.
            socket.frames.Clear();
            Player.Click(spirit.Find("btn_upgrade").gameObject);
            Assert.Equal(new byte[] { 41, 2 }, socket.frames[0]);
            // The upgrade answer gives result code 0 and the new spirit id 10008, which lights
            // node 7 with HP + 200.
            Receive(41, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10008); });
            Assert.Equal("[1aba00]HP + 200[-]", Text(spirit, "points/7/label"));
            // the next step needs an advance pill: with none in the bag no upgrade is asked
            Assert.Equal("Advance", Text(spirit, "btn_upgrade/label"));
            // With no advance pill in the bag, the Advance click sends nothing at all.
            socket.frames.Clear();
            Player.Click(spirit.Find("btn_upgrade").gameObject);
            Assert.Empty(socket.frames);
            // the advance to step 2 (10009) shows its seven nodes unlit and the next node's need;
            // its first node then lights
            Receive(41, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10009); });
            Assert.Equal("8/64", Text(spirit, "slider/num"));
            Assert.Equal("Upgrade", Text(spirit, "btn_upgrade/label"));
            Assert.Equal("Needs level 10 and 200 spirit points", Text(spirit, "required_content"));
            Receive(41, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10010); });
            Assert.Equal("9/64", Text(spirit, "slider/num"));
            Assert.Equal("[1aba00]HP + 200[-]", Text(spirit, "points/1/label"));

            // closed and opened again by the contract icon, on its contract tab
            LifeSeals(3);
            Singleton<PracticeMainView>.Instance.CloseView();
            Player.Click(icons.Find("btn_more").gameObject);
            Player.Click(icons.Find("popMenu/186").gameObject);
            Player.Run(2);
            practice = Singleton<PracticeMainView>.Instance.gameObject.transform;
            Assert.True(practice.Find("tab/ckb_contract").GetComponent<UIToggle>().value);
            Assert.Contains(new byte[] { 86, 1 }, socket.frames);
            // life I with one seal signed: its second slot takes a seal from the bag
            Receive(86, 1, ms => { proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 1); });
            Transform life = practice.Find("ContractView/panel/list").GetChild(1);
            Assert.Equal("HP+50", Text(life, "lab_attr"));
            Player.Click(life.Find("boxGrid").GetChild(2).gameObject);
            Player.Click(Singleton<com.game.module.Contract.ContractTipsView>.Instance.gameObject.transform.Find("btnMenu/btn_sign").gameObject);
            Assert.Equal(new byte[] { 86, 2, 1, 1, 1 }, socket.frames[socket.frames.Count - 1]);
            // The sign answer gives code 0 and 2 seals, and the row reads HP+100, or 50 per seal.
            Receive(86, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 2); });
            Assert.Equal("HP+100", Text(life, "lab_attr"));

            // the spell ward tab shows its one level, without life's second row; merging its seal
            // with too little gold shows where gold comes from
            Player.Click(practice.Find("ContractView/AttrGrid/ckb_defM").gameObject);
            Transform list = practice.Find("ContractView/panel/list");
            // The list's rows start at child 1. Only the active rows are counted, and the only one
            // is "Spell Seal I".
            Assert.Equal(new[] { "Spell Seal I" }, Enumerable.Range(1, list.childCount - 1).Select(i => list.GetChild(i)).Where(row => row.gameObject.activeSelf).Select(row => Text(row, "lab_name")));
            uint gold = MeVo.instance.gold;
            // With gold at 300, signing the spell seal opens the guide to gold sources instead of
            // sending a request. The guide's rows are its active "showMsg(Clone)" children.
            MeVo.instance.gold = 300;
            Player.Click(list.GetChild(1).Find("boxGrid").GetChild(1).gameObject);
            Player.Click(Singleton<com.game.module.Contract.ContractTipsView>.Instance.gameObject.transform.Find("btnMenu/btn_sign").gameObject);
            Transform guide = Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.gameObject.transform;
            Assert.Equal(new[] { "Gold dungeon", "Dungeon drops" }, Enumerable.Range(0, guide.Find("main").childCount).Select(i => guide.Find("main").GetChild(i)).Where(row => row.gameObject.activeSelf && row.name == "showMsg(Clone)").Select(row => Text(row, "name")));
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.CloseView();
            MeVo.instance.gold = gold;

            Singleton<PracticeMainView>.Instance.CloseView();
            Singleton<MainView>.Instance.CloseView();
            // The closing pushes set the seals to 0 and send an empty contract list, and the real
            // net is put back.
            LifeSeals(0);
            Receive(86, 1, ms => proto_util.writeShort(ms, 0));
            AppNet.gameNet = net;
        }

        [Fact]
        public void ThePracticeScreenOpenedOnThePowerTypeStillOpensAndItsTabsSwitch()
        {
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // the star map's full power bag sends the player here; the power tab has no panel
            Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Power);
            Player.Run(2);
            Assert.True(Singleton<PracticeMainView>.Instance.IsOpened);
            Transform practice = Singleton<PracticeMainView>.Instance.gameObject.transform;
            Player.Click(practice.Find("tab/ckb_primordial").gameObject);
            Assert.Equal("Spirit", Text(practice, "diban/title_bg/label"));
            Singleton<PracticeMainView>.Instance.CloseView();
            // The socket was only swapped so that requests made while opening go to it; the real
            // net is put back here.
            AppNet.gameNet = net;
        }
    }
}
