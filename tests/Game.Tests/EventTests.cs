/*
 * Drives the game's activity modules end to end under xUnit. Each test feeds server replies
 * through GameFixture's Receive, clicks views with Player, advances frames with Player.Run, and
 * then checks the modes' state, the views' labels and toggles, and the raw frames the client sent.
 * Sent frames land in the static SentFrames recorder that the static constructor installs as
 * AppNet.gameNet. The two hex bytes given to Receive match the first two bytes of sent frames, so
 * 0x7B01 and {123, 1, ...} name the same message and 0x0D0D matches Receive(13, 13, ...).
 * Singletons, MeVo and the current map carry over from one test to the next, so tests that change
 * the role's level, job, vip or guild put the old value back.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.CommonNewItemsAlert;
using Assets.Scripts.com.game.module.ZiFu;
using com.elrinia.bases.display.character;
using com.game;
using com.game.module.Convoy;
using com.game.module.Experience;
using com.game.module.InvestPlan;
using com.game.module.IWantStrong;
using com.game.module.Quiz;
using com.game.module.ResourceFight;
using com.game.Public.View;
using Com.Game.Module.Adventure;
using Com.Game.Module.BloodMoon;
using Com.Game.Module.OffHook;
using Com.Game.Module.Trump;
using com.game.module.ResourceDomain;
using com.game.Public.Confirm;
using com.game.module.ShenMoDian;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Activities: the rune (zifu) info reply fills ZiFuMode and a log request goes out
    /// as 123_12; an error reply changes nothing; the challenge-god floor reply reaches its mode.
    /// </summary>
    [Collection("Game")]
    public class EventTests
    {
        /// <summary>
        /// One recorder for the whole class. Being static, it keeps frames from earlier tests until
        /// someone clears its list, which is why tests clear socket.frames right before the action
        /// whose request they check and then read frames[0].
        /// </summary>
        private static readonly SentFrames socket = new SentFrames();

        /// <summary>
        /// Runs once, before the class is first used. It makes sure a Main component exists and
        /// points the game's net at the recorder, so sent frames are captured instead of going
        /// anywhere.
        /// </summary>
        static EventTests()
        {
            // A Main made earlier in the run is kept; only a missing one is created on a new
            // GameObject.
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = socket;
        }

        /// <summary>
        /// Builds the rune info reply (0x7B01, that is 123_1). A result code comes first, and the
        /// state byte that tests read back as zifuInfo.state sits after a fixed 3 and 120. After
        /// that come fixed fields, one slot and one good with id 100021. Callers vary only the code
        /// and the state. A non-zero code is the error case: AnErrorReplyLeavesTheRuneStateAsItWas
        /// passes 5 and expects the previous state to survive.
        /// </summary>
        private static MemoryStream ZifuInfo(ushort code, byte state)
        {
            MemoryStream s = new MemoryStream();
            s.writeUShort(code); s.writeUShort(3); s.writeUInt(120); s.writeUByte(state);
            s.writeUInt(500); s.writeUInt(800); s.writeUByte(1); s.writeUByte(3); s.writeUByte(0); s.writeUByte(5);
            s.writeUShort(20);
            s.writeUShort(1); s.writeUByte(1); s.writeUByte(0);          // one slot, common, empty state
            // The single good, whose id 100021 the first test reads back through
            // posList[0].data[0].id.
            s.writeUShort(1); s.writeUInt(100021); s.writeUInt(2); s.writeUByte(1);
            return s;
        }

        /// <summary>
        /// Reply state 2 shows up as zifuInfo.state 2 and turns ShowTips on. requestLog(attack, 1)
        /// must then produce exactly 123, 12, 2, 1. The third byte carries the log kind: attack
        /// goes out as 2, while the record button's defence log goes out as 1 in the next test.
        /// </summary>
        [Fact]
        public void RuneInfoReplyFillsTheModeAndALogRequestGoesOut()
        {
            // The call only creates the control's singleton before the reply is received; its
            // string is not used.
            Singleton<ZiFuControl>.Instance.ToString();
            Receive(0x7B01, ZifuInfo(0, 2));
            ZiFuMode mode = Singleton<ZiFuMode>.Instance;
            Assert.Equal(2, mode.zifuInfo.state);
            Assert.True(mode.ShowTips);
            Assert.Equal(100021u, mode.zifuInfo.posList[0].data[0].id);

            // Cleared so that frames[0] is the log request and not a frame left by the reply or by
            // an earlier test.
            socket.frames.Clear();
            Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.attack, 1);
            Assert.Equal(new byte[] { 123, 12, 2, 1 }, socket.frames[0]);
        }

        /// <summary>The rune screen, opened with Cinder, a level 12 fox, among the role's pets (38_1).</summary>
        private static void OpenRunesWithCinder()
        {
            // Same rune info as the first test but with state 0, followed by the pet list that the
            // team window reads.
            Singleton<ZiFuControl>.Instance.ToString();
            Receive(0x7B01, ZifuInfo(0, 0));
            MemoryStream pets = new MemoryStream();
            pets.writeBool(true); pets.writeUShort(1);
            // The pet has id 521 and kind 1001. The team window later shows the kind as the icon's
            // sprite name "1001", and 521 is the id that the defence team reply and AttackList
            // refer to.
            pets.writeUInt(521); pets.writeUInt(1001); pets.writeString("Cinder"); pets.writeUShort(12); pets.writeUShort(1);
            pets.writeUByte(2); pets.writeULong(4100); pets.writeUShort(0); pets.writeUShort(0); pets.writeUShort(0);
            Receive(0x2601, pets);
            // Opened only after both replies, so the view is built with the rune info and the pet
            // already in the modes.
            Singleton<ZiFuView>.Instance.OpenView();
        }

        /// <summary>
        /// The rune log (the rune screen's record button) asks the defense log (123_12 with 1) and
        /// lists its lines; closed and opened again, it asks again and lists them again. Its raid tab
        /// and its lineup's two kinds are groups: a click turns the other off and shows its own.
        /// </summary>
        [Fact]
        public void TheRuneLogListsTheDefenseLinesAgainWhenOpenedASecondTime()
        {
            OpenRunesWithCinder();
            // Two passes. The second proves that the log and its team window, once closed and
            // reopened, ask again and list again rather than keeping the first pass's rows.
            for (int i = 0; i < 2; i++)
            {
                socket.frames.Clear();
                Player.Click(Singleton<ZiFuView>.Instance.gameObject.transform.Find("right/record").gameObject);
                // The frame lets the click's effects settle. Contains rather than Equal means
                // other frames sent while the log opens do not fail the check.
                Player.Run(1);
                Assert.Contains(new byte[] { 123, 12, 1, 1 }, socket.frames);
                MemoryStream log = new MemoryStream();
                // Log reply 0x7B0C (123_12) with one line. Its string "Rival" is what the first
                // row's name label must show.
                log.writeUByte(1); log.writeUByte(1); log.writeUByte(1); log.writeUShort(1);
                log.writeUByte(3); log.writeUInt(1700000000); log.writeULong(2001); log.writeString("Rival"); log.writeUByte(2); log.writeUShort(30); log.writeUShort(2); log.writeString("");
                log.writeUShort(0); log.writeUShort(0); log.writeUShort(0);
                Receive(0x7B0C, log);
                Transform row = Singleton<ZiFuLogView>.Instance.gameObject.transform.Find("window/right/ScrollView/Grid/0");
                Assert.True(row.gameObject.activeInHierarchy);
                Assert.Equal("Rival", Text(row, "name"));

                // the lineup's two kinds are one group: each click turns the other off and lists its own kind
                Player.Click(Singleton<ZiFuLogView>.Instance.gameObject.transform.Find("window/btn_set_pet").gameObject);
                Player.Run(1);
                Transform team = Singleton<ZiFuTeamSetView>.Instance.gameObject.transform.Find("window");
                // the defence team (38_23 type 2) fills the first slot and puts its pet first in the list, each opening
                MemoryStream defense = new MemoryStream();
                // Defence team reply 0x2617 (38_23): type 2 with one pet id, 521. Because 521 is
                // Cinder from OpenRunesWithCinder, slot 1 resolves to kind 1001 and the list's
                // first entry reads as the fox.
                defense.writeUByte(2); defense.writeUShort(1); defense.writeUInt(521);
                Receive(0x2617, defense);
                Assert.Equal("1001", team.Find("TrumpSet/1/icon").GetComponent<UISprite>().spriteName);
                Assert.Contains("Fox", Text(team, "TrumpList/ScrollView/Grid/0/Name"));
                Player.Click(team.Find("function/ckb_God").gameObject);
                Assert.False(team.Find("function/ckb_Normal").GetComponent<UIToggle>().value);
                Assert.False(team.Find("NoneNormal").gameObject.activeSelf);
                Player.Click(team.Find("function/ckb_Normal").gameObject);
                Assert.True(team.Find("function/ckb_Normal").GetComponent<UIToggle>().value);
                Assert.False(team.Find("function/ckb_God").GetComponent<UIToggle>().value);
                Assert.False(team.Find("NoneShenShou").gameObject.activeSelf);
                Player.Click(team.Find("btn_close").gameObject);

                // so are the log's tabs: the raid tab turns the defence tab off and asks the raid log
                Transform menu = Singleton<ZiFuLogView>.Instance.gameObject.transform.Find("window/menu");
                // Cleared so that the single-element list compared below proves the raid tab sends
                // exactly one frame, the attack log request 123, 12, 2, 1.
                socket.frames.Clear();
                Player.Click(menu.Find("ckb_attack").gameObject);
                Assert.False(menu.Find("ckb_defense").GetComponent<UIToggle>().value);
                Assert.Equal(new List<byte[]> { new byte[] { 123, 12, 2, 1 } }, socket.frames);
                Assert.Equal("Raid log", Text(menu.parent, "bg/title"));
                Player.Click(Singleton<ZiFuLogView>.Instance.gameObject.transform.Find("window/btn_close").gameObject);
            }
            // Closing the rune screen leaves no rune view open for the next test.
            Singleton<ZiFuView>.Instance.CloseView();
        }

        /// <summary>
        /// A pet put in the rune defence team stays out of the saved team (what start sends) until
        /// the team is saved: closed unsaved, the saved team is still empty. A pet already picked
        /// is not picked again for the next slot.
        /// </summary>
        [Fact]
        public void ARuneDefencePetPutInButNotSavedStaysOutOfTheSavedTeam()
        {
            OpenRunesWithCinder();
            // The start button opens the team window. Run(1) lets it finish opening before the
            // defence reply arrives.
            Player.Click(Singleton<ZiFuView>.Instance.gameObject.transform.Find("left/btn_start").gameObject);
            Player.Run(1);
            MemoryStream defense = new MemoryStream();
            // An empty defence team (type 2, count 0), so both slots start empty.
            defense.writeUByte(2); defense.writeUShort(0);
            Receive(0x2617, defense);
            Transform team = Singleton<ZiFuTeamSetView>.Instance.gameObject.transform.Find("window");
            // The same row is clicked twice. The first click fills slot 1; the second must not put
            // the same pet into slot 2, whose icon keeps a null atlas.
            Player.Click(team.Find("TrumpList/ScrollView/Grid/0").gameObject);
            Player.Click(team.Find("TrumpList/ScrollView/Grid/0").gameObject);
            Assert.Equal("1001", team.Find("TrumpSet/1/icon").GetComponent<UISprite>().spriteName);
            Assert.Null(team.Find("TrumpSet/2/icon").GetComponent<UISprite>().atlas);
            Player.Click(team.Find("btn_close").gameObject);
            // Closing without saving leaves DefenseList, what start sends, empty.
            Assert.Empty(Singleton<ZiFuMode>.Instance.DefenseList);
            Singleton<ZiFuView>.Instance.CloseView();
        }

        /// <summary>
        /// In a rune (zifu) fight under way, the frame that finds the enemy's pets down sends the
        /// win (123_11 with 1), once.
        /// </summary>
        [Fact]
        public void InARuneFightTheFrameThatFindsTheEnemyPetsDownSendsTheWin()
        {
            // The city map, entered first so the fight check runs on a loaded map.
            EnterMap(10000);
            MapParser.Instance.IsZiFuFight = true;
            // A fresh PlayerVo with no pets set is the enemy the check looks at.
            Singleton<ZiFuMode>.Instance.enemyPlayerVo = new PlayerVo();
            ZiFuFightHelpClass.Instance.setStartCheck(true);
            socket.frames.Clear();
            // Two frames, yet exactly one win frame 123, 11, 1: the first frame sends it and the
            // second must not send it again.
            Player.Run(2);
            Assert.Equal(new List<byte[]> { new byte[] { 123, 11, 1 } }, socket.frames);
            // Turned off again so later maps entered in the run are not treated as a rune fight.
            MapParser.Instance.IsZiFuFight = false;
        }

        /// <summary>
        /// A rune fight as the program joins it: the attack reply (123_10) names the enemy and its
        /// pet, the server puts the role on the fight map 96102, whose entering starts the fight
        /// (the enemy's pet stands once its figure is made) and runs through to the map's monsters;
        /// the server's hit that takes that pet down makes the next frame send the win (123_11 with
        /// 1). Leaving the map ends the fight.
        /// </summary>
        [Fact]
        public void EnteringTheRuneFightMapStartsTheFightAndTheHitThatDownsTheEnemyPetSendsTheWin()
        {
            // Re-pointed at the recorder so frames sent in this test land in socket.frames
            // whatever the net was set to before.
            AppNet.gameNet = socket;
            Singleton<ZiFuControl>.Instance.ToString();
            EnterMap(10000);
            MemoryStream pets = new MemoryStream();
            pets.writeBool(true); pets.writeUShort(1);
            pets.writeUInt(521); pets.writeUInt(1001); pets.writeString("Cinder"); pets.writeUShort(12); pets.writeUShort(1);
            pets.writeUByte(2); pets.writeULong(4100); pets.writeUShort(0); pets.writeUShort(0); pets.writeUShort(0);
            Receive(0x2601, pets);
            // Cinder's HP before the fight, compared after leaving the fight map to show the
            // fight's bonus did not stick.
            ulong hp = Singleton<TrumpMode>.Instance.GetTrumpById(521).Hp;
            // Cinder (521) is the role's attack team for this fight.
            Singleton<ZiFuMode>.Instance.AttackList = new List<uint> { 521 };
            // Attack reply 0x7B0A (123_10). It names the enemy "Raider" and one pet with id 2201,
            // kind 1002 and name "Bramble"; GetPet("2201") later finds that pet on the fight map.
            MemoryStream attack = new MemoryStream();
            attack.writeUShort(0); attack.writeString("Raider"); attack.writeUByte(2); attack.writeUShort(30);
            attack.writeUShort(1300); attack.writeUShort(1500); attack.writeUShort(0); attack.writeUShort(1);
            attack.writeUByte(1); attack.writeUInt(2201); attack.writeUInt(1002); attack.writeString("Bramble"); attack.writeUShort(14);
            attack.writeUShort(1); attack.writeUByte(2); attack.writeULong(3900); attack.writeUShort(0); attack.writeULong(300);
            for (int i = 0; i < 25; i++)
            {
                attack.writeUInt(0);
            }
            attack.writeULong(300); attack.writeUInt(0); attack.writeULong(3900);
            Receive(0x7B0A, attack);
            // Entering the fight map starts the fight. GetMonster("601") then finds the monster
            // this entering put on the map.
            EnterMap(96102, 601);
            Assert.NotNull(AppMap.Instance.GetPet("2201"));
            Assert.NotNull(AppMap.Instance.GetMonster("601"));

            socket.frames.Clear();
            // Hit 0x0D0D (13_13) aimed at the enemy pet 2201, with a damage value of 99999999, the
            // same value used for the downing hit in the adventure test.
            MemoryStream hit = new MemoryStream();
            hit.writeULong(0); hit.writeUByte(3); hit.writeUInt(2201); hit.writeULong(99999999);
            hit.writeUByte(3); hit.writeULong(1001); hit.writeUInt(521); hit.writeUByte(0);
            Receive(0x0D0D, hit);
            // One frame after the hit, exactly one win frame must have been sent.
            Player.Run(1);
            Assert.Equal(new List<byte[]> { new byte[] { 123, 11, 1 } }, socket.frames);
            // Leaving for the city ends the fight, and the role's fight pet list must then be
            // empty.
            EnterMap(10000);
            Assert.Empty(MeVo.instance.lingBaoList);
            // the fight's HP bonus leaves the pet with the fight
            Assert.Equal(hp, Singleton<TrumpMode>.Instance.GetTrumpById(521).Hp);
            // The role's figure is switched back on so later tests find it active.
            AppMap.Instance.me.Controller.gameObject.SetActive(true);
        }

        [Fact]
        public void AnErrorReplyLeavesTheRuneStateAsItWas()
        {
            Singleton<ZiFuControl>.Instance.ToString();
            // State 1 is stored first so the error reply below has something to leave alone.
            Receive(0x7B01, ZifuInfo(0, 1));
            // Code 5 with state 2. The state must stay 1, so the error reply's body is not
            // applied.
            Receive(0x7B01, ZifuInfo(5, 2));
            Assert.Equal(1, Singleton<ZiFuMode>.Instance.zifuInfo.state);
        }

        /// <summary>
        /// The rune fight's result (123_11) opens its tip with the win mark and the robbed goods,
        /// one slot a good, the slots beyond them hidden.
        /// </summary>
        [Fact]
        public void TheRuneFightResultShowsTheWinAndTheRobbedGoods()
        {
            Singleton<ZiFuControl>.Instance.ToString();
            MemoryStream result = new MemoryStream();
            // Result 0x7B0B (123_11). The leading 1 makes the win mark show and the lose mark
            // hide, followed by one good, 100021, whose icon and count "2" fill slot 1.
            result.writeUByte(1); result.writeUShort(1); result.writeUInt(100021); result.writeUInt(2); result.writeUByte(1);
            Receive(0x7B0B, result);
            Transform view = Singleton<ZiFuCopyTipsView>.Instance.gameObject.transform;
            Assert.True(view.Find("win").gameObject.activeSelf);
            Assert.False(view.Find("lose").gameObject.activeSelf);
            Assert.Equal("100021", view.Find("items/1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("2", Text(view, "items/1/num"));
            // Slot 2 is hidden because the result carries a single good.
            Assert.False(view.Find("items/2").gameObject.activeSelf);
            Singleton<ZiFuCopyTipsView>.Instance.CloseView();
        }

        /// <summary>
        /// The activity screen's left tabs are one group: the second one turns the first off; so are
        /// its activity categories, each listing its own activities.
        /// </summary>
        [Fact]
        public void TheActivityScreensSecondLeftTabTurnsTheFirstOff()
        {
            // Liveness is received before opening because the screen's activity lists read
            // ExperienceMode.
            Receive(0x3501, Liveness(40));
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            Player.Run(1);
            // the activity categories too: each click turns the one before off and lists its own activities (none in category 2)
            Transform categories = Singleton<ExperienceView>.Instance.gameObject.transform.Find("activitys/btnparent/leftScrollview/grid");
            Transform rows = Singleton<ExperienceView>.Instance.gameObject.transform.Find("activitys/right/Grid");
            // Category 2 holds no activities, so row 0 is hidden and the "none" label shows;
            // category 1 brings the rows back and hides "none".
            Player.Click(categories.Find("2").gameObject);
            Assert.False(categories.Find("0").GetComponent<UIToggle>().value);
            Assert.False(rows.Find("0").gameObject.activeSelf);
            Assert.True(rows.parent.parent.Find("none").gameObject.activeSelf);
            Player.Click(categories.Find("1").gameObject);
            Assert.True(categories.Find("1").GetComponent<UIToggle>().value);
            Assert.False(categories.Find("2").GetComponent<UIToggle>().value);
            Assert.True(rows.Find("0").gameObject.activeSelf);
            Assert.False(rows.parent.parent.Find("none").gameObject.activeSelf);

            Transform left = Singleton<ExperienceView>.Instance.gameObject.transform.Find("left");
            // Clicking the second left tab must turn the first (ckb_rchd) off.
            Player.Click(left.Find("ckb_jjkq").gameObject);
            Assert.True(left.Find("ckb_jjkq").GetComponent<UIToggle>().value);
            Assert.False(left.Find("ckb_rchd").GetComponent<UIToggle>().value);
            Singleton<ExperienceView>.Instance.CloseView();
        }

        [Fact]
        public void ChallengeGodFloorReplyReachesItsModeAndBuyingATrySendsIt()
        {
            // Created before the hall opens so the floor reply below reaches ShenMoDianMode.
            Singleton<ShenMoDianControl>.Instance.ToString();
            int code = 0;
            // The handler records the last update code; it stays attached after the test and
            // writes only this local.
            Singleton<ShenMoDianMode>.Instance.dataUpdated += (sender, c) => code = c;
            // the hall (activity 121) opened, closed and opened again asks for its floor again
            UIGuideConst.openByUIGuideID(121);
            Singleton<ShenMoDianView>.Instance.CloseView();
            Player.Run(1);
            socket.frames.Clear();
            UIGuideConst.openByUIGuideID(121);
            // The second opening's request is 64, 1, 0, 0, where 64 is 0x40, the same high byte as
            // the floor reply 0x4001.
            Assert.Equal(new byte[] { 64, 1, 0, 0 }, socket.frames[0]);
            MemoryStream s = new MemoryStream();
            // Floor reply. The leading 3 is read back as infoMsg.layer and the next 5 as curLayer,
            // and the hall's floor label contains "3".
            s.writeUShort(3); s.writeUInt(5); s.writeUInt(250); s.writeUInt(12); s.writeUByte(1); s.writeUByte(5);
            s.writeUShort(0); s.writeUShort(0);
            Receive(0x4001, s);
            // The update event must fire with UPDATE_INFO, not some other code, for a floor reply.
            Assert.Equal(ShenMoDianMode.UPDATE_INFO, code);
            Assert.Equal(3, Singleton<ShenMoDianMode>.Instance.infoMsg.layer);
            Assert.Equal(5u, Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer);
            Transform hall = Singleton<ShenMoDianView>.Instance.gameObject.transform;
            Assert.Contains("3", Text(hall, "lab_floor"));
            // The hall's close button must actually close it, not just hide a panel.
            Player.Click(hall.Find("btn_close").gameObject);
            Assert.False(Singleton<ShenMoDianView>.Instance.IsOpened);

            socket.frames.Clear();
            // Buying a try sends the two-byte request 64, 3, which has no body.
            Singleton<ShenMoDianMode>.Instance.BuyNum();
            Assert.Equal(new byte[] { 64, 3 }, socket.frames[0]);
        }

        /// <summary>
        /// Builds the liveness reply 0x3501 (53_1): the liveness value, then a count of 2 and two
        /// activity records. Id 20 carries the 1 that the screen test reads back as
        /// Infos[20].count, and id 121 carries 0.
        /// </summary>
        private static MemoryStream Liveness(ushort value)
        {
            MemoryStream s = new MemoryStream();
            s.writeUShort(value);
            s.writeUShort(2);
            s.writeUInt(20); s.writeUShort(1); s.writeUInt(10); s.writeUByte(0);
            s.writeUInt(121); s.writeUShort(0); s.writeUInt(0); s.writeUByte(0);
            s.writeUShort(0);
            return s;
        }

        [Fact]
        public void TheLivenessReplyFillsTheActivityScreenAndABoxAsksForItsTierARefusalTakesNothing()
        {
            AppNet.gameNet = socket;
            // Level saved and then lowered to 1. It is put back at the end.
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 1;
            Receive(0x3501, Liveness(40));
            Assert.Equal(40, Singleton<ExperienceMode>.Instance.CurLivenessValue);
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            Player.Run(1);

            Transform view = Singleton<ExperienceView>.Instance.gameObject.transform;
            // The liveness label ends with 40 of 80, using the screen's colour tags.
            Assert.EndsWith("[4958c5]40[-][5e4641]/80[-]", view.Find("activitys/liveness/active").GetComponent<UILabel>().text);
            Assert.Equal(1, Singleton<ExperienceMode>.Instance.Infos[20].count);

            socket.frames.Clear();
            // Clicking the box named 40 sends 53, 3, 0, 40. Here 53 is 0x35, matching 0x3501 and
            // 0x3503, and the tier 40 follows as a two-byte big-endian number with high byte 0.
            Player.Click(view.Find("activitys/liveness/SliderScrollView/slider/items/40").gameObject);
            Assert.Equal(new byte[] { 53, 3, 0, 40 }, socket.frames[0]);
            MemoryStream refused = new MemoryStream();
            // Refusal 0x3503 with code 5 for tier 40. RewardInfo must not gain key 40, so nothing
            // counts as taken.
            refused.writeUShort(5); refused.writeUShort(40);
            Receive(0x3503, refused);
            Assert.False(Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(40));
            Singleton<ExperienceView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        [Fact]
        public void TheRecoveryPageListsWhatCanBeFoundBackAndARefusedTakeLeavesItToFind()
        {
            AppNet.gameNet = socket;
            // A toggle handler that threw in an earlier test leaves UIToggle.current set, which mutes every later toggle.
            UIToggle.current = null;
            Receive(0x3501, Liveness(40));
            socket.frames.Clear();
            // Opening on the recovery page asks for kind 1 with 116, 1, 1. Here 116 is 0x74, the
            // same high byte as the replies 0x7401 to 0x7403.
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RESOURCERECOVERY);
            Player.Run(1);
            Assert.Contains(new byte[] { 116, 1, 1 }, socket.frames);

            MemoryStream info = new MemoryStream();
            info.writeUShort(0); info.writeUByte(1); info.writeUShort(1);
            // One recoverable entry whose 20 is what the row's price label shows. The 5000 and the
            // false that follow it are not read back by this test.
            info.writeUByte(1); info.writeUInt(2); info.writeUInt(20); info.writeUInt(30); info.writeUInt(5000); info.writeBool(false);
            info.writeUShort(1); info.writeUInt(100021); info.writeUInt(1); info.writeUByte(1);
            Receive(0x7401, info);
            MemoryStream costs = new MemoryStream();
            // Costs reply 0x7403 with three pairs (11, 40), (1, 50) and (2, 8000). The page's
            // bottom price shows "50".
            costs.writeUShort(3); costs.writeUInt(11); costs.writeUInt(40); costs.writeUInt(1); costs.writeUInt(50); costs.writeUInt(2); costs.writeUInt(8000);
            Receive(0x7403, costs);

            Transform page = Singleton<ExperienceView>.Instance.gameObject.transform.Find("ResourceRecoveryView");
            Transform row = page.Find("rightScrollerView/Grid/1");
            Assert.Equal("Daily dungeon", row.Find("nameLabel").GetComponent<UILabel>().text);
            Assert.Equal("20", row.Find("rightBtn/super_price/normal_price_Label").GetComponent<UILabel>().text);
            Assert.Equal("50", page.Find("bottom_super_price/normal_price_Label").GetComponent<UILabel>().text);

            MemoryStream refused = new MemoryStream();
            // Refusal 0x7402 with code 5. The row must stay unbought: its IsBuy mark stays hidden
            // and its button stays visible.
            refused.writeUShort(5); refused.writeUByte(1); refused.writeUShort(0);
            Receive(0x7402, refused);
            Assert.False(row.Find("IsBuy").gameObject.activeSelf);
            Assert.True(row.Find("rightBtn").gameObject.activeSelf);

            // its two kinds are one group: each click turns the other off and asks its own kind
            Transform kinds = page.Find("leftScrollerView");
            socket.frames.Clear();
            // Kind 2 turns kind 1 off and asks 116, 1, 2. Each Equal against a one-element list
            // proves exactly one request per click.
            Player.Click(kinds.Find("2").gameObject);
            Assert.False(kinds.Find("1").GetComponent<UIToggle>().value);
            Assert.Equal(new List<byte[]> { new byte[] { 116, 1, 2 } }, socket.frames);
            socket.frames.Clear();
            Player.Click(kinds.Find("1").gameObject);
            Assert.False(kinds.Find("2").GetComponent<UIToggle>().value);
            Assert.Equal(new List<byte[]> { new byte[] { 116, 1, 1 } }, socket.frames);
            Singleton<ExperienceView>.Instance.CloseView();
        }

        [Fact]
        public void TheDomainShowsItsWorkersAndHiringOneAsksTheServerARefusalKeepsTheCount()
        {
            AppNet.gameNet = socket;
            MemoryStream info = new MemoryStream();
            // Domain info 0x5201 (82_1) with the bytes 1 and 3 and zero towers. The worker label
            // shows them as "1/3".
            info.writeUByte(1); info.writeUByte(3); info.writeUShort(0);
            Receive(0x5201, info);
            UIGuideConst.openByUIGuideID(191);
            Player.Run(1);
            Transform view = Singleton<ResourceDomainView>.Instance.gameObject.transform;
            Assert.Equal("1/3", view.Find("Panel1/left/worker/txt").GetComponent<UILabel>().text);

            socket.frames.Clear();
            Player.Click(view.Find("Panel1/left/worker/add").gameObject);
            // The hire button sends 82, 3, 0, 0, where 82 is 0x52.
            Assert.Equal(new byte[] { 82, 3, 0, 0 }, socket.frames[0]);
            MemoryStream refused = new MemoryStream();
            // A refusal with code 4 carrying 0 and 4. totalWorkerNum must stay 3, so a refused
            // reply's numbers are not taken.
            refused.writeUShort(4); refused.writeUByte(0); refused.writeUByte(4);
            Receive(0x5203, refused);
            Assert.Equal(3, Singleton<ResourceDomainMode>.Instance.totalWorkerNum);
            MemoryStream hired = new MemoryStream();
            // An accepted reply with 0 and 3 turns the label into "0/3", the shape "free/total"
            // the view prints.
            hired.writeUShort(0); hired.writeUByte(0); hired.writeUByte(3);
            Receive(0x5203, hired);
            Assert.Equal("0/3", view.Find("Panel1/left/worker/txt").GetComponent<UILabel>().text);
            Singleton<ResourceDomainView>.Instance.CloseView();
        }

        /// <summary>
        /// Writes one tower for the domain replies: its id, two fixed uints, its state, its rest
        /// time in seconds, and then three tasks typed 1 to 3 with stars 3 to 5. The rest time
        /// prints as hh:mm:ss, so 125 s gives 00:02:05 and 3600 s gives 01:00:00. The three tasks
        /// become the three rows of the detail table.
        /// </summary>
        private static void Tower(MemoryStream s, byte resId, byte state, uint restTime)
        {
            s.writeUByte(resId); s.writeUInt(2); s.writeUInt(40); s.writeUByte(state); s.writeUInt(restTime);
            s.writeUShort(3);
            for (byte i = 1; i <= 3; i++)
            {
                s.writeUByte(i); s.writeUByte((byte)(i + 2));       // task type, stars
            }
        }

        [Fact]
        public void TheTowersShowTheirDomainsAnIdleOnesDetailsStartATaskARefusalKeepsItIdle()
        {
            AppNet.gameNet = socket;
            MemoryStream info = new MemoryStream();
            info.writeUByte(1); info.writeUByte(3); info.writeUShort(2);
            // Tower 1 is idle (state 0, no time) and tower 2 is working (state 1, 125 s left).
            // Only the working tower shows its time and its btn.
            Tower(info, 1, 0, 0);
            Tower(info, 2, 1, 125);
            Receive(0x5201, info);
            UIGuideConst.openByUIGuideID(191);
            Player.Run(1);
            Transform view = Singleton<ResourceDomainView>.Instance.gameObject.transform;
            Assert.Equal("Spirit MineLv.2", Text(view, "Panel1/right/1/name"));
            Assert.False(view.Find("Panel1/right/1/btn").gameObject.activeSelf);
            Assert.Equal("Herb GardenLv.2", Text(view, "Panel1/right/2/name"));
            Assert.Equal("00:02:05", Text(view, "Panel1/right/2/time"));
            Assert.True(view.Find("Panel1/right/2/btn").gameObject.activeSelf);

            // Clicking the idle tower opens Panel2 with its details and three task rows.
            Player.Click(view.Find("Panel1/right/1/tower").gameObject);
            Assert.True(view.Find("Panel2").gameObject.activeSelf);
            Assert.Equal("40/200", Text(view, "Panel2/panelBG/left/slider/num"));
            Assert.Equal("10", Text(view, "Panel2/panelBG/right/refresh/price"));
            Assert.Equal(3, view.Find("Panel2/panelBG/right/Table").childCount);
            socket.frames.Clear();
            // The row named 2 sends 82, 5, 1, 3: tower 1 and task type 3, the third task written
            // by Tower.
            Player.Click(view.Find("Panel2/panelBG/right/Table/2/btn").gameObject);
            Assert.Equal(new byte[] { 82, 5, 1, 3 }, socket.frames[0]);

            MemoryStream refused = new MemoryStream();
            // Refusal 0x5205 with code 5, even though it carries tower 1 as started with 3600 s.
            // Panel2 stays open and tower 1's time stays empty, so the carried tower is not
            // applied.
            refused.writeUShort(5);
            Tower(refused, 1, 1, 3600);
            Receive(0x5205, refused);
            Assert.True(view.Find("Panel2").gameObject.activeSelf);
            Assert.Equal(string.Empty, Text(view, "Panel1/right/1/time"));
            MemoryStream started = new MemoryStream();
            // The same tower data with code 0 closes Panel2 and starts tower 1's clock at
            // 01:00:00.
            started.writeUShort(0);
            Tower(started, 1, 1, 3600);
            Receive(0x5205, started);
            Assert.False(view.Find("Panel2").gameObject.activeSelf);
            Assert.Equal("01:00:00", Text(view, "Panel1/right/1/time"));
            Singleton<ResourceDomainView>.Instance.CloseView();
        }

        /// <summary>
        /// Builds the offline info 0x0339 (3_57). The seconds idled come first, then the seconds
        /// left (36000 by default), the exp gained and a rate of 100 per minute. An optional VIP
        /// bonus entry is written only when vipBonus is non-zero, and the goods count is followed
        /// by that many 100021 entries.
        /// </summary>
        private static MemoryStream OffHookInfo(uint hookTime, uint exp, ushort goods, uint remainTime = 36000, uint vipBonus = 0)
        {
            MemoryStream s = new MemoryStream();
            s.writeUInt(hookTime); s.writeUInt(remainTime); s.writeUInt(exp); s.writeUInt(100);
            s.writeUShort(1); s.writeUShort(0); s.writeUShort(2); s.writeUShort(50);
            s.writeUShort((ushort)(vipBonus > 0 ? 1 : 0));
            if (vipBonus > 0) { s.writeUInt(1); s.writeUInt(vipBonus); }
            s.writeUShort(goods);
            for (int i = 0; i < goods; i++) { s.writeUInt(100021); s.writeUInt(2); }
            return s;
        }

        [Fact]
        public void TheOffLineScreenShowsTheHoursIdledCollectingAsksForTheInfoAgainAndItsBoostWindowCountsTheCards()
        {
            AppNet.gameNet = socket;
            Receive(0x0339, OffHookInfo(7200, 12000, 1));
            Singleton<OffHookView>.Instance.OpenView();
            Player.Run(1);
            Transform view = Singleton<OffHookView>.Instance.gameObject.transform;
            // 7200 s idled shows as "02:00", hours and minutes.
            Assert.Equal("02:00", view.Find("leftBottom/time").GetComponent<UILabel>().text);
            Assert.Equal("12000", view.Find("leftBottom/exp").GetComponent<UILabel>().text);
            Assert.Equal("100/min", view.Find("leftBottom/rate").GetComponent<UILabel>().text);

            socket.frames.Clear();
            // Collecting sends 3, 60. The accepted reply 0x033C (3_60) then makes the client ask
            // for the info again with 3, 57, which is why frames[1] is checked.
            Player.Click(view.Find("btn_get").gameObject);
            Assert.Equal(new byte[] { 3, 60 }, socket.frames[0]);
            MemoryStream got = new MemoryStream();
            got.writeUShort(0);
            Receive(0x033C, got);
            Assert.Equal(new byte[] { 3, 57 }, socket.frames[1]);
            // A fresh info with nothing idled resets the time label to "00:00".
            Receive(0x0339, OffHookInfo(0, 0, 0));
            Assert.Equal("00:00", view.Find("leftBottom/time").GetComponent<UILabel>().text);

            // at VIP 4 with its bonus running the rate takes the VIP 4 bonus (120 ten-thousandths)
            uint vip = MeVo.instance.vip;
            MeVo.instance.vip = 4;
            // With the bonus entry present and VIP 4, the rate becomes 100 × 10120 / 10000 =
            // 101.2, shown as "101/min".
            Receive(0x0339, OffHookInfo(7200, 12000, 1, 36000, 3600));
            Assert.Equal("101/min", view.Find("leftBottom/rate").GetComponent<UILabel>().text);
            MeVo.instance.vip = vip;

            // the award preview lists the goods shown for the role's level and job
            int level = MeVo.instance.Level;
            byte job = MeVo.instance.job;
            // Level 30 and job 1 apply only around the click that builds the preview, and are put
            // back right after it.
            MeVo.instance.Level = 30;
            MeVo.instance.job = 1;
            Player.Click(view.Find("btn_search").gameObject);
            MeVo.instance.Level = level;
            MeVo.instance.job = job;
            Assert.True(view.Find("AwardPreview").gameObject.activeSelf);
            Transform preview = view.Find("AwardPreview/scrollview/grid");
            Assert.Equal("900003", preview.GetChild(0).Find("icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("100003", preview.GetChild(1).Find("icon").GetComponent<UISprite>().spriteName);

            // the boost window: two triple exp cards (100311) in the bag of the role in the city, 10 h left, the VIP bonus's hour running
            MeVo.instance.mapId = 10000;
            // Pushes the bag message 5_1 with one stack of the triple card 100311 in the given
            // count. cards(0) at the end empties the stack so later tests see no cards.
            System.Action<ushort> cards = count => Receive(5, 1, ms =>
            {
                ms.writeUByte(1); ms.writeUShort(1); ms.writeUInt(60); ms.writeUInt(100311); ms.writeUShort(count); ms.writeUByte(20);
                ms.writeUByte(0); ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0); ms.writeUShort(0);
            });
            cards(2);
            Player.Click(view.Find("leftBottom/exp_add").gameObject);
            // Kind 1 has no cards in the bag, so its use count reads "0/0". The third kind counts
            // the two triple cards.
            Assert.Equal("0/0", Text(view, "ExpAddWin/items/1/numSelect/use_count/Label"));
            Assert.Equal("Triple exp offline card：", Text(view, "ExpAddWin/items/3/desc"));
            Assert.Equal("1/2", Text(view, "ExpAddWin/items/3/numSelect/use_count/Label"));
            Player.Click(view.Find("ExpAddWin/btn_close").gameObject);
            cards(0);
            Singleton<OffHookView>.Instance.CloseView();
        }

        [Fact]
        public void WithThreeHoursOrLessLeftTheIdleTimeTipOpensOnceAndItsButtonOpensTheLimitedShop()
        {
            AppNet.gameNet = socket;
            // the tip waits for the first map entered, and auto-hunt (289) opens at level 1
            EnterMap(10000);
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 1;
            // One hour left is within the three-hour limit, so the tip opens. The 100 frames give
            // the first map's wait time to pass.
            Receive(0x0339, OffHookInfo(7200, 12000, 0, 3600));
            Player.Run(100);
            Transform tip = Singleton<offhookTipsNewView>.Instance.gameObject.transform;
            Assert.Equal("[1aba00]Idle time charm[-]", Text(tip, "anchor/name"));
            // The tip's button closes the tip and opens the limited shop in its place.
            Player.Click(tip.Find("anchor/btn_equip").gameObject);
            Assert.False(Singleton<offhookTipsNewView>.Instance.IsOpened);
            Assert.True(Singleton<com.game.module.Mall.MallShopView>.Instance.IsOpened);
            Singleton<com.game.module.Mall.MallShopView>.Instance.CloseView();

            // The same info arriving again must not reopen the tip, because it opens once.
            Receive(0x0339, OffHookInfo(7200, 12000, 0, 3600));
            Player.Run(100);
            Assert.False(Singleton<offhookTipsNewView>.Instance.IsOpened);
            MeVo.instance.Level = level;
        }

        [Fact]
        public void TheConvoyScreenShowsItsFairiesAndARefreshPicksTheFairyTheServerGives()
        {
            EnterMap(10000);
            AppNet.gameNet = socket;
            MemoryStream info = new MemoryStream();
            // Convoy info 0x5501 (85_1). The screen reads its fairies and its tries left, shown as
            // "2", from it.
            info.writeUByte(0); info.writeUInt(0); info.writeUByte(3); info.writeUByte(2); info.writeUByte(4); info.writeUByte(1); info.writeUInt(0);
            Receive(0x5501, info);
            UIGuideConst.openByUIGuideID(181);
            Player.Run(1);
            Transform view = Singleton<ConvoyView>.Instance.gameObject.transform;
            Assert.Equal("Green fairy", view.Find("items/0/name").GetComponent<UILabel>().text);
            Assert.Equal("20000", view.Find("items/3/money").GetComponent<UILabel>().text);
            Assert.Equal("2", view.Find("timesLeft").GetComponent<UILabel>().text);

            socket.frames.Clear();
            // Refresh sends 85, 3, 0, where 85 is 0x55, matching the replies 0x5501 and 0x5503.
            Player.Click(view.Find("btnRefresh").gameObject);
            Assert.Equal(new byte[] { 85, 3, 0 }, socket.frames[0]);
            MemoryStream fairy = new MemoryStream();
            // Accepted refresh with 2 and 2. The fairy in the row named 1 then shows the diban07
            // background.
            fairy.writeUShort(0); fairy.writeUByte(2); fairy.writeUByte(2);
            Receive(0x5503, fairy);
            Assert.Equal("diban07", view.Find("items/1").GetComponent<UISprite>().spriteName);
            Singleton<ConvoyView>.Instance.CloseView();
        }

        /// <summary>
        /// Builds the caravan info 0x4901 (73_1) for the role's own id. It carries a status and
        /// eight boxes, each with one good 100021 needing 3; the first `full` boxes are loaded 3 of
        /// 3 and the rest 0 of 3. Each box also carries a second good, 100022. With full 5,
        /// LoadItemCount1 is 5 and box 6 reads "0/3".
        /// </summary>
        private static MemoryStream Caravan(byte status, int full)
        {
            MemoryStream s = new MemoryStream();
            s.writeULong(MeVo.instance.Id); s.writeUByte(status);
            s.writeUShort(8);
            for (int i = 1; i <= 8; i++)
            {
                s.writeUByte((byte)i); s.writeUInt(100021); s.writeUInt(3); s.writeUInt(i <= full ? 3u : 0u); s.writeUByte(0);
                s.writeUInt(100022); s.writeUInt(1); s.writeUByte(1);
            }
            s.writeUByte(1);
            return s;
        }

        [Fact]
        public void ARunningCaravanOpensItsBoxesAndFiveFullBoxesLetItSetOff()
        {
            AppNet.gameNet = socket;
            Singleton<SilkRoadControl>.Instance.ToString();
            // Running status 2 opens the caravan screen itself, without any click.
            Receive(0x4901, Caravan(2, 5));
            Player.Run(1);
            Assert.True(Singleton<SilkRoadView>.Instance.IsOpened);
            Transform view = Singleton<SilkRoadView>.Instance.gameObject.transform;
            Assert.Equal("sczl_box1-1", view.Find("items/1").GetComponent<UISprite>().spriteName);
            Assert.Equal("0/3", Text(view, "items/6/num"));
            Assert.Equal(5, Singleton<SilkRoadMode>.Instance.LoadItemCount1);

            socket.frames.Clear();
            // Setting off sends 73, 3, where 73 is 0x49. Refusal 0x4903 with code 5 must leave the
            // screen open.
            Player.Click(view.Find("btnGo").gameObject);
            Assert.Equal(new byte[] { 73, 3 }, socket.frames[0]);
            MemoryStream refused = new MemoryStream();
            refused.writeUShort(5);
            Receive(0x4903, refused);
            Assert.True(Singleton<SilkRoadView>.Instance.IsOpened);
            Singleton<SilkRoadView>.Instance.CloseView();
        }

        [Fact]
        public void ACaravanInItsCooldownOpensTheStartScreenWithItsButtonOffAndARefusedStartAsksNothing()
        {
            AppNet.gameNet = socket;
            Singleton<SilkRoadControl>.Instance.ToString();
            // The cooldown status opens the start screen instead, with its OK button disabled.
            Receive(0x4901, Caravan((byte)SilkRoadMode.Status.Cd, 0));
            Player.Run(1);
            Assert.True(Singleton<SilkRoadBeginView>.Instance.IsOpened);
            Transform view = Singleton<SilkRoadBeginView>.Instance.gameObject.transform;
            Assert.False(view.Find("btnOK").GetComponent<Button>().isEnabled);
            Singleton<SilkRoadBeginView>.Instance.CloseView();

            socket.frames.Clear();
            // A refused start (0x4905, code 5) must send nothing in return.
            MemoryStream refused = new MemoryStream();
            refused.writeUShort(5);
            Receive(0x4905, refused);
            Assert.Empty(socket.frames);
        }

        /// <summary>
        /// Builds the dig result 0x4302 (67_2): a result code, the shovel good 100022, and one
        /// prize, 100021 with 2.
        /// </summary>
        private static MemoryStream DigResult(ushort code)
        {
            MemoryStream s = new MemoryStream();
            s.writeUShort(code); s.writeUInt(100022);
            s.writeUShort(1); s.writeUByte(1); s.writeUInt(100021); s.writeUInt(2);
            return s;
        }

        [Fact]
        public void ADigResultSpinsTheWheelOverTheShownPrizesAndClosingItCollectsThePrize()
        {
            AppNet.gameNet = socket;
            Singleton<DiggerControl>.Instance.ToString();
            // Standing on the map's dig site sets the shovel in use (ActionControler).
            Singleton<DiggerModle>.Instance.goodsId = 100022;
            Receive(0x4302, DigResult(0));
            Player.Run(1);
            Assert.True(Singleton<DiggerView>.Instance.IsOpened);
            // The wheel holds 18 prizes even though the reply names only one.
            Assert.Equal(18, Singleton<DiggerModle>.Instance.listDiggerResult.Count);
            Transform grid = Singleton<DiggerView>.Instance.gameObject.transform.Find("content/grid");
            List<string> names = new List<string>();
            // Only active cells count, so the 18 names are the shown prizes and not leftover
            // hidden cells.
            foreach (Transform cell in grid)
            {
                if (cell.gameObject.activeSelf)
                {
                    names.Add(cell.Find("name").GetComponent<UILabel>().text);
                }
            }
            Assert.Equal(18, names.Count);
            Assert.Contains("Feather", names);

            socket.frames.Clear();
            // The get button closes the wheel at once and sends 67, 4, where 67 is 0x43.
            Player.Click(Singleton<DiggerView>.Instance.gameObject.transform.Find("btn_get").gameObject);
            Assert.False(Singleton<DiggerView>.Instance.IsOpened);
            Assert.Equal(new byte[] { 67, 4 }, socket.frames[0]);
            MemoryStream got = new MemoryStream();
            got.writeUShort(0);
            // The accepted collect reply 0x4304 opens the new items alert. resetGoods then clears
            // its goods so later alerts start empty.
            Receive(0x4304, got);
            Player.Run(1);
            Assert.True(Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
            Singleton<CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<CommonNewItemsAlertView>.Instance.resetGoods();

            // A result with code 5 must not open the wheel.
            Receive(0x4302, DigResult(5));
            Player.Run(1);
            Assert.False(Singleton<DiggerView>.Instance.IsOpened);
            // Cleared so later tests do not find a shovel in use.
            Singleton<DiggerModle>.Instance.goodsId = 0;
        }

        [Fact]
        public void TheStrengthGuideListsEachTabsWaysByStarsAGoOpensTheirScreenAPowerWaysGetListsItAndPastTheirLevelsItListsNone()
        {
            AppNet.gameNet = socket;
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 1;
            // Each of these three replies is received only when its list is still null, so the
            // test runs whether or not an earlier test already filled the mounts, the boss cards
            // or the liveness.
            if (MountMode.Instance.MountList == null)
            {
                // the mounts the role owns (none), which the guide's fight points read,
                Receive(66, 1, s => s.writeUShort(0));
            }
            if (Singleton<Assets.Scripts.com.game.module.BossBook.BossBookMode>.Instance.ListBossBooks == null)
            {
                // and the boss cards (none)
                Receive(87, 1, s => s.writeUShort(0));
            }
            if (Singleton<ExperienceMode>.Instance.Infos == null)
            {
                // the liveness pushed on entering, which the activity screen's list reads
                Receive(0x3501, Liveness(40));
            }
            // At level 1, the level tab lists daily activities, the challenge-god hall and rune
            // robbing at the tops of the groups named 5, 4 and 3.
            Singleton<IWantStrongView>.Instance.OpenWin(IWantStrongView.WinType.level);
            Player.Run(1);
            Transform view = Singleton<IWantStrongView>.Instance.gameObject.transform;
            Assert.Equal("Daily activities", Text(view, "strongGO/5/grid/0/name"));
            Assert.Equal("Challenge-god hall", Text(view, "strongGO/4/grid/0/name"));
            Assert.Equal("Rune robbing", Text(view, "strongGO/3/grid/0/name"));
            // the guide's tabs are one group: each click turns the other off and shows its own list
            Player.Click(view.Find("function/chb_1").gameObject);
            Assert.False(view.Find("function/chb_2").GetComponent<UIToggle>().value);
            Assert.Equal("Get stronger", Text(view, "bg/biaoti/txt_label"));
            Player.Click(view.Find("function/chb_2").gameObject);
            Assert.False(view.Find("function/chb_1").GetComponent<UIToggle>().value);
            Assert.Equal("Level up", Text(view, "bg/biaoti/txt_label"));
            Assert.Equal("Daily activities", Text(view, "strongGO/5/grid/0/name"));

            // A way's btn_ok closes the guide and opens that way's screen; here it is the activity
            // screen.
            Player.Click(view.Find("strongGO/5/grid/0/btn_ok").gameObject);
            Player.Run(1);
            Assert.False(Singleton<IWantStrongView>.Instance.IsOpened);
            Assert.True(Singleton<ExperienceView>.Instance.IsOpened);
            Singleton<ExperienceView>.Instance.CloseView();

            // at level 30 the power tab lists the ways to more power, and a way's Get lists its
            // screen in the sources window, whose Go opens it (the mount, the pets screen's tab)
            MeVo.instance.Level = 30;
            // At level 30, the power tab lists strengthen, gems and the mount at the tops of the
            // same groups.
            Singleton<IWantStrongView>.Instance.OpenWin(IWantStrongView.WinType.strong);
            Player.Run(1);
            view = Singleton<IWantStrongView>.Instance.gameObject.transform;
            Assert.Equal("Get stronger", Text(view, "bg/biaoti/txt_label"));
            Assert.Equal("Strengthen", Text(view, "strongGO/5/grid/0/name"));
            Assert.Equal("Gems", Text(view, "strongGO/4/grid/0/name"));
            Assert.Equal("Mount", Text(view, "strongGO/3/grid/0/name"));
            Player.Click(view.Find("strongGO/3/grid/0/btn_ok").gameObject);
            Player.Run(1);
            Transform sources = Singleton<GoodsGuideToGetView>.Instance.gameObject.transform;
            Assert.False(sources.Find("none").gameObject.activeSelf);
            // Child 1 of the sources window's main list is the mount source whose Go is clicked.
            Transform source = sources.Find("main").GetChild(1);
            Assert.Equal("Mount", Text(source, "name"));
            Player.Click(source.Find("btn_go").gameObject);
            // Two frames so the guide closes and the pets screen opens on its preview tab.
            Player.Run(2);
            Assert.False(Singleton<IWantStrongView>.Instance.IsOpened);
            Assert.True(Singleton<TrumpView>.Instance.gameObject.transform.Find("function/menu_preview").GetComponent<UIToggle>().value);
            Singleton<TrumpView>.Instance.CloseView();

            // the gold and diamond tabs list theirs, and a way's Go opens its screen
            Singleton<IWantStrongView>.Instance.OpenWin(IWantStrongView.WinType.gold);
            Player.Run(1);
            view = Singleton<IWantStrongView>.Instance.gameObject.transform;
            Assert.Equal("Gold dungeon", Text(view, "strongGO/5/grid/0/name"));
            Assert.Equal("Gold lucky cat", Text(view, "strongGO/4/grid/0/name"));
            // The diamond tab, clicked from the gold window, replaces both group heads with its
            // own ways.
            Player.Click(view.Find("function/chb_4").gameObject);
            Assert.Equal("Diamond lucky cat", Text(view, "strongGO/5/grid/0/name"));
            Assert.Equal("Growth fund", Text(view, "strongGO/4/grid/0/name"));
            Player.Click(view.Find("strongGO/4/grid/0/btn_ok").gameObject);
            Player.Run(2);
            Assert.False(Singleton<IWantStrongView>.Instance.IsOpened);
            Assert.True(Singleton<InvestPlanViewTouzi>.Instance.IsOpened);
            Singleton<InvestPlanViewTouzi>.Instance.CloseView();

            // At level 250 the level tab's groups 5 and 3 are hidden: no way is left past their
            // levels.
            MeVo.instance.Level = 250;
            Singleton<IWantStrongView>.Instance.OpenWin(IWantStrongView.WinType.level);
            Player.Run(1);
            view = Singleton<IWantStrongView>.Instance.gameObject.transform;
            Assert.False(view.Find("strongGO/5").gameObject.activeSelf);
            Assert.False(view.Find("strongGO/3").gameObject.activeSelf);
            Singleton<IWantStrongView>.Instance.CloseView();
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// A worn piece that comes with no equip record (5_1, bag 2, the sword 21001 as id 12) leaves the
        /// strength guide's power sums whole: the guide opens and lists its ways.
        /// </summary>
        [Fact]
        public void TheStrengthGuideOpensAndListsItsWaysWithAWornPieceThatHasNoEquipRecord()
        {
            AppNet.gameNet = socket;
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 1;
            if (MountMode.Instance.MountList == null)
            {
                Receive(66, 1, s => s.writeUShort(0));
            }
            if (Singleton<Assets.Scripts.com.game.module.BossBook.BossBookMode>.Instance.ListBossBooks == null)
            {
                Receive(87, 1, s => s.writeUShort(0));
            }
            if (Singleton<ExperienceMode>.Instance.Infos == null)
            {
                Receive(0x3501, Liveness(40));
            }
            // Bag 2 receives one worn piece with count 1 and no equip record, before the guide
            // opens and sums its power.
            Receive(5, 1, s => { s.writeUByte(2); s.writeUShort(1); WornWithoutRecord(s, 1); });
            Singleton<IWantStrongView>.Instance.OpenWin(IWantStrongView.WinType.level);
            Player.Run(1);
            Assert.Equal("Daily activities", Text(Singleton<IWantStrongView>.Instance.gameObject.transform, "strongGO/5/grid/0/name"));
            Singleton<IWantStrongView>.Instance.CloseView();
            // The same piece with count 0 takes it out of the bag again for later tests.
            Receive(5, 1, s => { s.writeUByte(2); s.writeUShort(1); WornWithoutRecord(s, 0); });
            MeVo.instance.Level = level;
        }

        /// <summary>
        /// Writes one bag entry: id 12, the sword 21001 and the given count, followed by fixed zero
        /// fields and no equip record.
        /// </summary>
        private static void WornWithoutRecord(MemoryStream s, ushort count)
        {
            s.writeUInt(12); s.writeUInt(21001); s.writeUShort(count); s.writeUByte(1); s.writeUByte(0);
            s.writeUInt(0); s.writeUShort(0); s.writeUInt(0); s.writeUInt(0); s.writeUShort(0);
        }

        [Fact]
        public void TheBloodMoonPanelAsksForItsTaskShowsItsProgressAndClaimsADoneTaskNoTaskClosesIt()
        {
            AppNet.gameNet = socket;
            Singleton<BloodMoonControl>.Instance.ToString();
            byte job = MeVo.instance.job;
            // Job set to 1 for the panel and put back at the end.
            MeVo.instance.job = 1;
            // the main screen's more menu holds its icon, named by its panel id
            EnterMap(10000);
            Transform icons = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform.Find("topright/icons");
            // The more button opens the popup menu that holds the panel's icon.
            Player.Click(icons.Find("btn_more").gameObject);
            socket.frames.Clear();
            Player.Click(icons.Find("popMenu/404").gameObject);
            Player.Run(1);
            Assert.Contains(new byte[] { 29, 73 }, socket.frames);
            // Task reply 29_73 with the bytes 2, 1 and 5. The message ends "(5/5)" and Get shows
            // while Go hides.
            Receive(29, 73, s => { s.writeUByte(2); s.writeUByte(1); s.writeUByte(5); });
            Transform view = Singleton<BloodMoonView>.Instance.gameObject.transform;
            Assert.EndsWith("(5/5)", Text(view, "view/message"));
            Assert.True(view.Find("view/btn_Get").gameObject.activeSelf);
            Assert.False(view.Find("view/btn_Go").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(view.Find("view/btn_Get").gameObject);
            // Claiming sends 29, 74 followed by the 2 that came first in the task reply.
            Assert.Equal(new byte[] { 29, 74, 2 }, socket.frames[0]);
            // A reply with 0, 0 and 0, meaning no task, closes the panel.
            Receive(29, 73, s => { s.writeUByte(0); s.writeUByte(0); s.writeUByte(0); });
            Assert.False(Singleton<BloodMoonView>.Instance.IsOpened);
            Singleton<com.game.module.main.MainView>.Instance.CloseView();

            // a map where kills drop goods (the wolf cave's pk_drop) announces the blood moon in words
            Singleton<BloodMoonMode>.Instance.MapDic.Remove(20001);
            EnterMap(20001);
            Transform notice = Singleton<Com.Game.Module.Chat.XueYueMessageView>.Instance.gameObject.transform;
            Assert.Equal("Blood Moon - kills on this map drop goods", Text(notice, "view/content2"));
            Assert.Equal("Do not remind me again", Text(notice, "notTips/label"));
            Singleton<Com.Game.Module.Chat.XueYueMessageView>.Instance.CloseView();
            EnterMap(10000);
            MeVo.instance.job = job;
        }

        [Fact]
        public void TheQuizGetsReadyStartsCountsTheAnswersTheServerJudgesAndEnds()
        {
            AppNet.gameNet = socket;
            Singleton<QuizControl>.Instance.ToString();
            QuizMode mode = Singleton<QuizMode>.Instance;
            // 46_10 with 30 makes the quiz ready and puts the role in the quiz state. 46_11 with
            // 600 starts it and clears ready.
            Receive(46, 10, s => s.writeUShort(30));
            Assert.True(mode.IsReady);
            Assert.True(mode.IsQuizState());
            Receive(46, 11, s => s.writeUShort(600));
            Assert.False(mode.IsReady);
            Assert.True(mode.IsStart);

            // Question 1 with 20 makes curQuizIndex 1.
            Receive(46, 1, s => { s.writeUByte(1); s.writeUInt(1); s.writeUShort(20); });
            Assert.Equal(1, mode.curQuizIndex);
            // One right answer worth 200 and one wrong answer worth 50 give 1 right, 1 wrong and
            // 250 gold, so gold sums both.
            Receive(46, 2, s => { s.writeBool(true); s.writeUInt(200); });
            Receive(46, 2, s => { s.writeBool(false); s.writeUInt(50); });
            Assert.Equal(1, mode.bingoNum);
            Assert.Equal(1, mode.wrongNum);
            Assert.Equal(250, mode.totalGold);

            socket.frames.Clear();
            // QuizAnswer(2) sends the answer as the third byte: 46, 2, 2.
            Singleton<QuizControl>.Instance.QuizAnswer(2);
            Assert.Equal(new byte[] { 46, 2, 2 }, socket.frames[0]);

            // An empty 46_12 ends the quiz state.
            Receive(46, 12, s => { });
            Assert.False(mode.IsQuizState());
        }

        /// <summary>
        /// The guild quiz (activity 49) is held on the guild land 42000: without a guild its join opens the
        /// guild list, outside the quiz it asks nothing; once the quiz is ready it asks for 42000 at (5, 1.5).
        /// There the start opens QuizFightView, the question shows, and at its time-out the spot the role
        /// stands on (marker 20000 of the map data) goes out as the answer.
        /// </summary>
        [Fact]
        public void TheGuildQuizTakesAMemberToTheGuildLandWhereTheSpotStoodOnAtTheTimeOutIsTheAnswer()
        {
            AppNet.gameNet = socket;
            Singleton<QuizControl>.Instance.ToString();
            uint guild = MeVo.instance.guildId;
            uint map = MapParser.Instance.MapId;
            // guild demons (49) opens at level 1
            int level = MeVo.instance.Level;
            MeVo.instance.Level = 1;
            // Ends any quiz left by another test, so the join clicks below start outside a quiz.
            Receive(46, 12, s => { });
            Receive(0x3501, Liveness(40));
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            Player.Run(1);
            Transform join = null;
            // Finds the row titled "Guild demons". The last active row with that title supplies
            // the join button.
            foreach (Transform row in Singleton<ExperienceView>.Instance.gameObject.transform.Find("activitys/right/Grid"))
            {
                if (row.gameObject.activeSelf && Text(row, "title") == "Guild demons")
                {
                    join = row.Find("join");
                }
            }

            socket.frames.Clear();
            // Without a guild, join opens the guild list instead of sending anything.
            MeVo.instance.guildId = 0;
            Player.Click(join.gameObject);
            Assert.True(Singleton<Com.Game.Module.Guild.GuildJoinView>.Instance.IsOpened);
            Singleton<Com.Game.Module.Guild.GuildJoinView>.Instance.CloseView();
            // In guild 103 but outside the quiz, join must send nothing.
            MeVo.instance.guildId = 103;
            socket.frames.Clear();
            Player.Click(join.gameObject);
            Assert.Empty(socket.frames);

            Receive(46, 10, s => s.writeUShort(30));
            Player.Click(join.gameObject);
            // Map request 4, 1 for 42000 at (5, 1.5). The map goes out as four big-endian bytes 0,
            // 0, 0xA4, 0x10, since 0xA410 is 42000. The coordinates go out as hundredths in two
            // bytes each: 0x01F4 is 500 for 5, and 0x0096 is 150 for 1.5.
            Assert.Equal(new byte[] { 4, 1, 0, 0, 0xA4, 0x10, 0x01, 0xF4, 0x00, 0x96 }, socket.frames[0]);
            EnterMap(42000);
            // On the guild land but before the start, the quiz window stays closed.
            Assert.False(Singleton<QuizFightView>.Instance.IsOpened);
            Receive(46, 11, s => s.writeUShort(600));
            Receive(46, 1, s => { s.writeUByte(1); s.writeUInt(1); s.writeUShort(20); });
            // Two frames so the start and the question open QuizFightView.
            Player.Run(2);
            Assert.True(Singleton<QuizFightView>.Instance.IsOpened);
            Transform view = Singleton<QuizFightView>.Instance.gameObject.transform;
            Assert.Equal("1.1+1=?", Text(view, "question/label/desc"));
            Assert.Equal("2", Text(view, "question/label/a1"));

            socket.frames.Clear();
            // The role is placed on the spot that counts as answer 1, and 510 frames pass the
            // question's time-out.
            AppMap.Instance.me.GoBase.transform.position = new Vector3(16, 0, 20);
            Player.Run(30 * 17);
            Assert.Contains(new byte[] { 46, 2, 1 }, socket.frames);
            Receive(46, 12, s => { });
            Assert.False(Singleton<QuizFightView>.Instance.IsOpened);

            // Guild, level and map put back. A map id of 0 sends the role to the city.
            MeVo.instance.guildId = guild;
            MeVo.instance.Level = level;
            EnterMap(map != 0 ? map : 10000);
        }

        [Fact]
        public void TheDrawInfoOpensTheDrawWindowADrawSpendsOneOfEachResourceARefusalSpendsNothing()
        {
            AppNet.gameNet = socket;
            Singleton<ResourceFightControl>.Instance.ToString();
            // Draw info 80_1 opens the draw window with the count 3 and one needed resource,
            // 100021 with 2, that needResource[0] holds.
            Receive(80, 1, s => { s.writeUShort(1); s.writeUByte(3); s.writeUShort(1); s.writeUInt(100021); s.writeUInt(2); });
            Player.Run(1);
            Assert.True(Singleton<ResourceFightView>.Instance.IsOpened);
            Transform view = Singleton<ResourceFightView>.Instance.gameObject.transform;
            Assert.Equal("3", Text(view, "count"));

            socket.frames.Clear();
            Player.Click(view.Find("btn_resource").gameObject);
            // A draw sends 80, 2, 1, 1.
            Assert.Equal(new byte[] { 80, 2, 1, 1 }, socket.frames[0]);
            // A refusal with code 5 leaves the need at 2.
            Receive(80, 2, s => { s.writeUShort(5); s.writeUShort(0); s.writeUByte(2); });
            Assert.Equal(2u, Singleton<ResourceFightMode>.Instance.InfoVo.needResource[0].num);
            // An accepted draw with one new good lowers the need to 1 and opens the new items
            // alert.
            Receive(80, 2, s => { s.writeUShort(0); s.writeUShort(1); s.writeUInt(100022); s.writeUInt(1); s.writeUByte(1); s.writeUByte(2); });
            Assert.Equal(1u, Singleton<ResourceFightMode>.Instance.InfoVo.needResource[0].num);
            Assert.True(Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
            Singleton<CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<CommonNewItemsAlertView>.Instance.resetGoods();

            socket.frames.Clear();
            // Closing the draw window itself sends 80, 3.
            Singleton<ResourceFightView>.Instance.CloseView();
            Assert.Equal(new byte[] { 80, 3 }, socket.frames[0]);
        }

        /// <summary>
        /// The adventure's stage list 7_1: Brannoc (41, one pet), Isolde (44) and Quill (47), the tries left,
        /// the reset price 30, the carried hp 720 and 5400 s left.
        /// </summary>
        private static void AdventureList(byte tries, byte first, byte chest, byte second)
        {
            // Three stages with ids 1 to 3. Stage 1 takes the given first state and chest and
            // carries one pet of kind 1001; stage 2 takes the given second state. The tries left
            // come at the end, followed by 30, 720 and 5400.
            Receive(7, 1, s =>
            {
                s.writeUShort(3);
                s.writeUInt(1); s.writeUByte(first); s.writeUByte(chest); s.writeString("Brannoc"); s.writeUByte(1); s.writeUByte(2); s.writeUShort(41);
                s.writeString("Herons"); s.writeUShort(1); s.writeUInt(1001); s.writeUShort(14); s.writeUByte(1); s.writeUShort(2); s.writeULong(3900);
                s.writeUInt(2); s.writeUByte(second); s.writeUByte(0); s.writeString("Isolde"); s.writeUByte(2); s.writeUByte(1); s.writeUShort(44); s.writeString(""); s.writeUShort(0);
                s.writeUInt(3); s.writeUByte(1); s.writeUByte(0); s.writeString("Quill"); s.writeUByte(1); s.writeUByte(3); s.writeUShort(47); s.writeString(""); s.writeUShort(0);
                s.writeUByte(tries); s.writeUInt(30); s.writeUInt(720); s.writeUInt(5400);
            });
        }

        /// <summary>
        /// The adventure as the program joins it: the activity list's dzfc opens the stage map, which asks
        /// 7_1 and lists the stages; the first stage's fight asks 7_3, the stage map the server names stands
        /// its opponent with his pet alive, the hit that downs him sends the win (7_4: stage 1, won), and
        /// the next list marks stage 1 beaten with its chest to take (7_5), whose taking opens stage 2.
        /// </summary>
        [Fact]
        public void TheActivityListsAdventureListsItsStagesAndAWonStageFightOpensTheNext()
        {
            AppNet.gameNet = socket;
            Singleton<AdventureControl>.Instance.ToString();
            // the hero stands the fight with his hp (a fall of his that an earlier test left ends first)
            MeVo.instance.Hp = MeVo.instance.CurHp = 1000;
            EnterMap(10000);
            // Thirty frames let the city and the main screen settle before the activity button is
            // clicked.
            Player.Run(30);
            Transform main = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform;
            Player.Click(main.Find("topright/icons/btn_activity").gameObject);
            socket.frames.Clear();
            Player.Click(main.Find("activity/dzfc").gameObject);
            Assert.Equal(new byte[] { 7, 1 }, socket.frames[0]);
            AdventureList(2, 2, 0, 1);
            Transform view = Singleton<AdventureView>.Instance.gameObject.transform;
            // The tries left, 2, end the label after its colour tag.
            Assert.EndsWith("2[-]", Text(view, "main/Background/restTimes"));
            // The carried hp 720 shows out of the role's 1000 set above.
            Assert.Equal("720/1000", Text(view, "main/hp/txt"));
            Player.Click(view.Find("main/copys/grid/1").gameObject);
            Assert.Contains("41Brannoc", Text(view, "info/name"));

            socket.frames.Clear();
            Player.Click(view.Find("info/btn_ks").gameObject);
            // The fight request carries stage 1 as four big-endian bytes: 7, 3, 0, 0, 0, 1.
            Assert.Equal(new byte[] { 7, 3, 0, 0, 0, 1 }, socket.frames[0]);
            Receive(7, 3, s => s.writeUShort(0));
            EnterMap(95001);
            // The opponent stands on the stage map as player "1" named from the list.
            Assert.Equal("Brannoc", AppMap.Instance.GetPlayer("1").GetMeVoByType<PlayerVo>().Name);
            // his pet (kind 1001) stands alive and its figure, made in two frames, has no death head shown
            PetDisplay pet = AppMap.Instance.GetPet("1001");
            Assert.True(pet.GetMeVoByType<TrumpVo>().CurHp > 0);
            Player.Run(2);
            Assert.False(pet.Controller.GoDeath.activeSelf);
            GameObject petName = pet.Controller.GoName;
            // A hit 13_13 with damage 99999999, the same downing value as the rune fight's hit.
            Receive(13, 13, s => { s.writeULong(1); s.writeUByte(2); s.writeUInt(0); s.writeULong(99999999); s.writeUByte(2); s.writeULong(MeVo.instance.Id); s.writeUInt(0); s.writeUByte(0); });
            // Runs up to 150 frames and stops at the first frame that has sent a 7_4.
            for (int i = 0; i < 150 && !socket.frames.Exists(f => f[0] == 7 && f[1] == 4); i++)
            {
                Player.Run(1);
            }
            // Only the first seven bytes are compared: stage 1 and the won flag 1.
            Assert.Equal(new byte[] { 7, 4, 0, 0, 0, 1, 1 }, socket.frames.Find(f => f[0] == 7 && f[1] == 4)[0..7]);
            Receive(7, 4, s => s.writeUShort(0));
            EnterMap(10000);
            // back in the city, his pet's name went with its figure
            Assert.True(petName == null);
            // Stage 1 with state 3 and chest 1 shows a closed box that can be taken.
            AdventureList(2, 3, 1, 2);
            Assert.Equal("boxclose2", view.Find("main/copys/grid/1/chest/background").GetComponent<UISprite>().spriteName);
            socket.frames.Clear();
            Player.Click(view.Find("main/copys/grid/1/chest").gameObject);
            // Taking the chest sends 7, 5 with stage 1.
            Assert.Equal(new byte[] { 7, 5, 0, 0, 0, 1 }, socket.frames[0]);
            // Chest 2 marks the box taken, and stage 2's button becomes enabled.
            AdventureList(2, 3, 2, 2);
            Assert.True(view.Find("main/copys/grid/2").GetComponent<Button>().isEnabled);
            Singleton<AdventureView>.Instance.CloseView();
            // The role's hp goes back to 0.
            MeVo.instance.Hp = MeVo.instance.CurHp = 0;
        }

        /// <summary>
        /// With no tries left a confirmed reset shows its message and asks nothing; a sweep with too few
        /// tickets (100238) first offers to buy them, and the purchase confirmed sends the sweep (7_6, 0).
        /// </summary>
        [Fact]
        public void AResetWithNoTriesLeftAsksNothingAndASweepWithTooFewTicketsOffersTheirPurchase()
        {
            AppNet.gameNet = socket;
            Singleton<AdventureControl>.Instance.ToString();
            Singleton<AdventureView>.Instance.OpenView();
            // No tries left, with stages 1 and 2 already opened.
            AdventureList(0, 3, 2, 2);
            Transform view = Singleton<AdventureView>.Instance.gameObject.transform;
            socket.frames.Clear();
            Player.Click(view.Find("main/btn_cz").gameObject);
            // Confirms the reset in the dialog that the reset button opened.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Player.Run(1);
            Assert.Empty(socket.frames);
            // The refusal shows as a message on the top UI layer, not as a sent frame.
            Assert.Equal("No challenges left today", ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message").GetComponent<UILabel>().text);

            Player.Click(view.Find("main/copys/grid/2").gameObject);
            // Sweeping with too few tickets sends nothing at first and opens the purchase dialog.
            Player.Click(view.Find("info/sweep/btn_sdnow").gameObject);
            Assert.Empty(socket.frames);
            Assert.Contains("Sweep Ticket", Text(Player.Find("UIRoot/ConfirmView(Clone)").transform, "tanchuang1/tip"));
            // Confirming the purchase sends the sweep as 7, 6, 0.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 7, 6, 0 }, socket.frames[0]);
            Singleton<AdventureView>.Instance.CloseView();
        }
    }
}
