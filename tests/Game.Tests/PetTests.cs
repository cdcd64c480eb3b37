/*
 * Drives the companion screens end to end by feeding server messages through Receive, opening
 * screens by guide id or by clicks, and stepping the engine loop with Frames. It then checks
 * widget text and sprites, and the raw frames that the SentFrames socket captures. The constructor
 * routes AppNet.gameNet to a fresh SentFrames and snapshots TrumpMode's companion list. Dispose
 * replays that snapshot as a full list and gives the socket back to the fixture, so tests that
 * push their own companions leave the shared singletons as they found them. Tests that change
 * MeVo's level or gold, mark state or static data rows restore them before they end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.Contract;
using com.game.module.test;
using com.game.module.Trump;
using com.game.vo;
using Com.Game.Module.Trump;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Companion equipment, rebirth and contracts: the companion screen opened as the
    /// main screen's icon opens it, the owl shown, its equipment panel or rebirth window opened by
    /// their buttons; a click and the request frame out; the server's reply in and the widgets.
    /// </summary>
    [Collection("Game")]
    public class PetTests : IDisposable
    {
        /// <summary>
        /// Kept only so Dispose can hand AppNet.gameNet back to the fixture's own socket.
        /// </summary>
        private readonly GameFixture fixture;
        /// <summary>
        /// Collects every frame the client sends while a test runs; tests clear it right before the
        /// click they check, so frames[0] is that click's request.
        /// </summary>
        private readonly SentFrames socket = new SentFrames();
        /// <summary>
        /// Companion records as they stood when this test class instance was built; Dispose sends
        /// them back as the full list.
        /// </summary>
        private readonly List<PTrump> companions;

        public PetTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // Must run before any click, or requests would go to the fixture's socket and
            // socket.frames would stay empty.
            AppNet.gameNet = socket;
            // ToList evaluates the deferred Select now; without it Dispose would read AllTrumps
            // after the tests had replaced the list.
            companions = Singleton<TrumpMode>.Instance.AllTrumps.Select(vo => vo.pTrump).ToList();
        }

        /// <summary>
        /// Runs after every test, so a test that fails part way still restores the companion list
        /// and the socket.
        /// </summary>
        public void Dispose()
        {
            // the companions as the test found them
            Receive(38, 1, ms =>
            {
                // False here, as in ReceiveCompanions, which sends the whole list;
                // ReceiveOwlUpdate and the Drake message send true with a single record.
                proto_util.writeBool(ms, false);
                // The record count comes before the records; an empty snapshot writes 0 and no
                // records.
                proto_util.writeShort(ms, (short)companions.Count);
                foreach (PTrump t in companions)
                {
                    // equips is a list, so ToArray turns it into the params array that
                    // WriteCompanion expects.
                    WriteCompanion(ms, t.id, t.trumpId, t.name, t.level, t.quality, t.evolution, t.fightPoint, t.equips.ToArray());
                }
            });
            // Restored after the replay, so later test classes send through the fixture's socket
            // again.
            AppNet.gameNet = fixture.Socket;
        }

        /// <summary>
        /// Steps the engine loop count times at a fixed 1/30 s. Tests run two frames after opening
        /// a screen before they read its widgets and one frame after closing, so the next test
        /// starts with nothing pending.
        /// </summary>
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame(1f / 30f);
            }
        }

        /// <summary>
        /// Writes one companion record in a fixed field order: id, kind, name, level, quality,
        /// evolution and fight point, then two shorts always written as 0, then the equipment count
        /// and ids. A reply whose fields are out of this order would be read wrongly by the client.
        /// </summary>
        private static void WriteCompanion(System.IO.MemoryStream ms, uint id, uint kind, string name, ushort level, ushort quality, byte evolution, ulong fightPoint, params uint[] equips)
        {
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, kind);
            proto_util.writeString(ms, name);
            proto_util.writeUShort(ms, level);
            proto_util.writeUShort(ms, quality);
            proto_util.writeUByte(ms, evolution);
            proto_util.writeULong(ms, fightPoint);
            // Both shorts are fixed at 0 for every record these tests send.
            proto_util.writeShort(ms, 0);
            proto_util.writeShort(ms, 0);
            // With no equipment given, the count is 0 and no ids follow.
            proto_util.writeShort(ms, (short)equips.Length);
            foreach (uint e in equips)
            {
                proto_util.writeUInt(ms, e);
            }
        }

        /// <summary>Foxy (level 12) and the owl Hooty (id 502, kind 1002) at the given level, wearing the given equipment.</summary>
        private static void ReceiveCompanions(ushort owlLevel, params uint[] owlEquips)
        {
            // Foxy is fixed at level 12, quality 1, evolution 2 and power 3456. The pick list
            // later shows that power as "Power: 3456".
            Receive(38, 1, ms =>
            {
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 2);
                // The fox wears nothing: the empty params array writes a count of 0.
                WriteCompanion(ms, 501, 1001, "Foxy", 12, 1, 2, 3456);
                // The owl's quality 15 and evolution 2 are what give the "Hooty+2" title that
                // OpenOnTheOwl checks.
                WriteCompanion(ms, 502, 1002, "Hooty", owlLevel, 15, 2, 9000, owlEquips);
            });
        }

        /// <summary>
        /// Sends only the owl, flagged true, with fight point 9300 in place of 9000. Tests send it
        /// before the success reply of a request, so the screen redraws from the new record.
        /// </summary>
        private static void ReceiveOwlUpdate(ushort level, params uint[] equips)
        {
            Receive(38, 1, ms =>
            {
                proto_util.writeBool(ms, true);
                proto_util.writeShort(ms, 1);
                WriteCompanion(ms, 502, 1002, "Hooty", level, 15, 2, 9300, equips);
            });
        }

        /// <summary>The companion equipment bag (repos 11): one line of the given count.</summary>
        private static void ReceiveEquipmentBag(uint id, uint goodsId, ushort count)
        {
            // Bag message: a ubyte repository number, a line count of 1, then the line's id, goods
            // id and count, followed by fixed fields.
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 11);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, id);
                proto_util.writeUInt(ms, goodsId);
                // A count of 0 leaves the line in the message, but the panel then stops counting
                // it: the capacity reads 0/50 and the cell is empty.
                proto_util.writeUShort(ms, count);
                // These trailing fields are the same for every bag line these tests send.
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            });
        }

        /// <summary>The companion screen on the owl.</summary>
        private static Transform OpenOnTheOwl()
        {
            // Guide id 4 opens the companion screen as the main screen's icon does; its widgets
            // are only read after two frames.
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            // Selecting the all tab first lists the owl's row whatever tab the screen showed last.
            Player.Click(view.Find("trumplist/panel/tab/btn_all").gameObject);
            // Grid rows are named by companion kind, so 1002 is the owl's row.
            Player.Click(view.Find("trumplist/panel/right/container/grid/1002").gameObject);
            Frames(2);
            // This check stops the calling test early if the selection did not land on the owl.
            Assert.Equal("[0ea4cf]Hooty+2[-]", Text(view, "trumplist/panel/left_1/top/name"));
            return view;
        }

        private static string Sprite(Transform root, string path)
        {
            // Tests use this to read an icon by its sprite name, which is the goods id or the
            // companion kind.
            return root.Find(path).GetComponent<UISprite>().spriteName;
        }

        [Fact]
        public void TheOwlsEquipmentPanelWearsTheChosenPieceFromTheCompanionBag()
        {
            // The owl at level 150 wears 720001 in its first slot, while the bag holds one 720002
            // under line id 11.
            ReceiveCompanions(150, 720001);
            ReceiveEquipmentBag(11, 720002, 1);
            Transform view = OpenOnTheOwl();
            // The equipment button opens the owl's equipment panel inside the companion screen.
            Player.Click(view.Find("trumplist/panel/left_1/top/btn_Equip").gameObject);
            Frames(2);
            Transform equip = view.Find("trumplist/equip");
            Assert.True(equip.gameObject.activeSelf);
            Assert.Equal("[8b7560]Level: [-][5e4641]150[-]", Text(equip, "left/topleft/dengji"));
            Assert.Equal("720001", Sprite(equip, "left/1/icon"));
            // StartsWith, since this text gains more lines once a second piece is worn.
            Assert.StartsWith("HP：+300", Text(equip, "left/att/attDesc1"));
            // the charm in the bag fits the empty second slot
            Assert.True(equip.Find("left/2/add").gameObject.activeSelf);
            // The bag piece sits in the first cell of the first page; "1/50" counts that single
            // line.
            Assert.Equal("720002", Sprite(equip, "right/content/PageView/0/0/icon"));
            Assert.Equal("1/50", Text(equip, "right/lab_capacity"));

            // Cleared so the wear request is frames[0].
            socket.frames.Clear();
            // Clicking the empty slot the bag piece fits sends the wear request at once, with no
            // tip in between.
            Player.Click(equip.Find("left/2").gameObject);
            // The request goes out before any reply; the slot still shows nothing until the server
            // answers.
            Assert.Equal(new byte[] { 38, 35, 0, 0, 1, 246, 0, 0, 0, 11 }, socket.frames[0]);

            // a refusal leaves the slot empty
            Receive(38, 35, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 502); });
            // Ten frames let any deferred redraw run before the checks.
            Frames(10);
            Assert.Equal("", Sprite(equip, "left/2/icon"));
            Assert.Equal("1/50", Text(equip, "right/lab_capacity"));

            // The success path order: first the owl's record with both pieces, then the bag line
            // at count 0, then the code 0 reply. The panel redraws from the records it already
            // holds.
            ReceiveOwlUpdate(150, 720001, 720002);
            ReceiveEquipmentBag(11, 720002, 0);
            Receive(38, 35, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 502); });
            Frames(10);
            Assert.Equal("720002", Sprite(equip, "left/2/icon"));
            // The text now lists both pieces' bonuses, one per line.
            Assert.Equal("HP：+300\nPhysical defence：+30\n", Text(equip, "left/att/attDesc1"));
            Assert.Equal("0/50", Text(equip, "right/lab_capacity"));
            // The bag line at count 0 no longer fills the first cell.
            Assert.Equal("", Sprite(equip, "right/content/PageView/0/0/icon"));

            // a worn piece's tip takes it off; the wear-all button asks for the one-key wear
            Player.Click(equip.Find("left/1").gameObject);
            // The tip is its own singleton view, not a child of the companion screen.
            Transform tip = Singleton<PetEquipTipsView>.Instance.gameObject.transform;
            Assert.True(tip.Find("btnGrid/btn_remove").gameObject.activeSelf);
            // On a worn piece the tip offers removal only.
            Assert.False(tip.Find("btnGrid/btn_equip").gameObject.activeSelf);
            socket.frames.Clear();
            Player.Click(tip.Find("btnGrid/btn_remove").gameObject);
            // The frames are not cleared again after this check, so the next request lands at
            // index 1.
            Assert.Equal(new byte[] { 38, 36, 0, 0, 1, 246, 0, 10, 252, 129 }, socket.frames[0]);
            // The tip closes on the remove click without waiting for a reply.
            Assert.False(Singleton<PetEquipTipsView>.Instance.IsOpened);
            Player.Click(equip.Find("right/btn_WearAll").gameObject);
            // The wear-all request follows the remove request in the same capture, hence
            // frames[1].
            Assert.Equal(new byte[] { 38, 37, 0, 0, 1, 246, 1 }, socket.frames[1]);

            // Both views are closed and a frame is run, so the next test opens a fresh companion
            // screen.
            Singleton<GetItemView>.Instance.CloseView();
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void TheOwlsEquipmentPanelShowsTheOwlAndTheBagAgainWhenTheCompanionScreenIsReopened()
        {
            // The data is sent once. The loop then opens the screen twice and expects the
            // equipment panel to show the same owl level and bag piece on the second opening as on
            // the first.
            ReceiveCompanions(150, 720001);
            ReceiveEquipmentBag(11, 720002, 1);
            for (int i = 0; i < 2; i++)
            {
                Transform view = OpenOnTheOwl();
                Player.Click(view.Find("trumplist/panel/left_1/top/btn_Equip").gameObject);
                Frames(2);
                Transform equip = view.Find("trumplist/equip");
                Assert.Equal("[8b7560]Level: [-][5e4641]150[-]", Text(equip, "left/topleft/dengji"));
                Assert.Equal("720002", Sprite(equip, "right/content/PageView/0/0/icon"));
                // Closing between rounds, with a frame after it, makes the second round reopen the
                // view rather than find it open.
                Singleton<TrumpView>.Instance.CloseView();
                Frames(1);
            }
        }

        [Fact]
        public void TheOwlAtLevel150IsRebornAndTheWindowMovesOnToTheNextStage()
        {
            // Level 150 with no equipment; this is the level at which the rebirth block shows.
            ReceiveCompanions(150);
            Transform view = OpenOnTheOwl();
            // at level 150 the rebirth block stands in for the level-up block
            Assert.True(view.Find("trumplist/panel/attr/bottom/reborn").gameObject.activeSelf);
            Assert.False(view.Find("trumplist/panel/attr/bottom/upgrade").gameObject.activeSelf);
            // The rebirth button opens TrumpRebornView with the current stage (0) and the next one
            // (1).
            Player.Click(view.Find("trumplist/panel/attr/bottom/reborn/btn_Reborn").gameObject);
            Transform reborn = Singleton<TrumpRebornView>.Instance.gameObject.transform;
            Assert.Equal("0 rebirth", Text(reborn, "rebornCur"));
            Assert.Equal("[1aba00]1 rebirth[-]", Text(reborn, "rebornNext"));
            // These figures are for stage 0 to 1; after a rebirth they become 20000, 3 and 1000.
            Assert.Equal("10000", Text(reborn, "cost"));
            Assert.Equal("2", Text(reborn, "needEvoLv"));
            Assert.EndsWith("[1aba00]500[-]", Text(reborn, "attrsReborn/0"));

            // Cleared so the rebirth request is frames[0].
            socket.frames.Clear();
            Player.Click(reborn.Find("btnReborn").gameObject);
            Assert.Equal(new byte[] { 38, 40, 0, 0, 1, 246 }, socket.frames[0]);

            // a refusal keeps the stage
            Receive(38, 40, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 502); proto_util.writeUShort(ms, 150); });
            Assert.Equal("0 rebirth", Text(reborn, "rebornCur"));

            // The owl's record at level 151 arrives before the code 0 reply, so the window redraws
            // from the new record when the reply comes.
            ReceiveOwlUpdate(151);
            Receive(38, 40, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 502); proto_util.writeUShort(ms, 151); });
            // Stage 1 now: cost doubles from 10000 to 20000, the needed evolution goes from 2 to
            // 3, and the next bonus goes from 500 to 1000.
            Assert.Equal("1 rebirth", Text(reborn, "rebornCur"));
            Assert.Equal("[ee0001]2 rebirth[-]", Text(reborn, "rebornNext"));
            Assert.Equal("20000", Text(reborn, "cost"));
            Assert.Equal("3", Text(reborn, "needEvoLv"));
            Assert.EndsWith("[1aba00]1000[-]", Text(reborn, "attrsReborn/0"));
            // The current attributes now show stage 1's HP 500, the bonus that was offered as
            // "next" before.
            Assert.Equal("[8b7560]HP:[-][5e4641]500[-]", Text(reborn, "attrsCur/0"));

            Singleton<TrumpRebornView>.Instance.CloseView();
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void TheEvolutionTipOfTheFoxAtEvolution0ShowsItsFirstStageAfterTheFullyEvolvedOwl()
        {
            // The fox is at evolution 0 and the owl at evolution 6; the test name calls the owl
            // fully evolved.
            Receive(38, 1, ms =>
            {
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 2);
                WriteCompanion(ms, 501, 1001, "Foxy", 12, 1, 0, 3456);
                WriteCompanion(ms, 502, 1002, "Hooty", 150, 15, 6, 9000);
            });
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            // Selecting the owl first draws the tip's state for a fully evolved companion before
            // the fox is chosen.
            Player.Click(view.Find("trumplist/panel/right/container/grid/1002/head/icon").gameObject);
            Player.Click(view.Find("trumplist/panel/right/container/grid/1001/head/icon").gameObject);
            // The Detailed button shows the tip for the companion selected now, the fox.
            Player.Click(view.Find("trumplist/panel/attr/Detailed").gameObject);
            Transform tip = view.Find("trumplist/panel/attr/DetailedTip/evlove");
            // The fox's tip must show its own first stage, "+10", and keep txt4 hidden, with
            // nothing left over from the owl's state.
            Assert.True(tip.Find("txt2").gameObject.activeSelf);
            Assert.Equal("+10\n", Text(tip, "txt3"));
            Assert.False(tip.Find("txt4").gameObject.activeSelf);
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void AFreeAssistSlotOfTheOwlTakesTheCompanionChosenInThePickList()
        {
            ReceiveCompanions(150);
            Transform view = OpenOnTheOwl();
            // the owl at evolution 2 has two open assist slots, both empty (named 0)
            Player.Click(view.Find("trumplist/panel/Team/ScrollView/Grid/0").gameObject);
            Transform choose = Singleton<ChooseTrumpView>.Instance.gameObject.transform;
            // Rows are named by companion id (501) and show the fox's fight point and its kind as
            // the icon.
            Assert.Equal("Power: 3456", Text(choose, "ScrollView/Grid/501/name"));
            Assert.Equal("1001", Sprite(choose, "ScrollView/Grid/501/icon"));
            // closed and opened again, it lists the fox again
            Player.Click(choose.Find("btn_close").gameObject);
            Player.Click(view.Find("trumplist/panel/Team/ScrollView/Grid/0").gameObject);
            choose = Singleton<ChooseTrumpView>.Instance.gameObject.transform;
            Assert.Equal("Power: 3456", Text(choose, "ScrollView/Grid/501/name"));

            socket.frames.Clear();
            // Picking the fox sends the assist request and closes the pick list at once.
            Player.Click(choose.Find("ScrollView/Grid/501").gameObject);
            Assert.Equal(new byte[] { 38, 7, 0, 0, 1, 246, 0, 1, 0, 0, 1, 245 }, socket.frames[0]);
            Assert.False(Singleton<ChooseTrumpView>.Instance.IsOpened);

            // Code 0, owl id, count 1, then 501: the model's assist list for the owl becomes
            // exactly {501}.
            Receive(38, 7, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 502); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 501); });
            Assert.Equal(new uint[] { 501 }, Singleton<TrumpMode>.Instance.GetTrumpById(502).assist);
            // The first slot is renamed to the assigned id and shows the fox's kind as its icon.
            Transform slot = view.Find("trumplist/panel/Team/ScrollView/Grid").GetChild(0);
            Assert.Equal("501", slot.name);
            Assert.Equal("1001", Sprite(slot, "icon"));

            // the reply's list is the team, whatever its code
            Receive(38, 7, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 502); proto_util.writeShort(ms, 0); });
            Assert.Empty(Singleton<TrumpMode>.Instance.GetTrumpById(502).assist);
            Assert.Equal("0", slot.name);

            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void TheOwlsMarkTabShowsTheServersMarkPowerAndSummonStateAndRedrawsOnASummon()
        {
            // The mark state, the role's level and, through ReceiveCompanions, the companion list
            // are changed here; the first three are saved so the end of the test can restore them.
            TrumpMarkMode marks = Singleton<TrumpMarkMode>.Instance;
            uint power = marks.wakan;
            ushort left = marks.remainTime, price = marks.price;
            var level = MeVo.instance.Level;
            // Level 20 sets which holes open: hole 4 is open, holes 5 and 6 stay locked.
            MeVo.instance.Level = 20;
            ReceiveCompanions(150);
            // Mark power 1200, shown as "Mark power: 1200".
            Receive(38, 32, ms => proto_util.writeUInt(ms, 1200));
            // Summon state: 1 left at price 0, shown as "Free" and "Free summons left: 1".
            Receive(38, 27, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUShort(ms, 0); });
            Transform view = OpenOnTheOwl();
            // The details button opens TrumpOperationView, whose mark entry shows the hhhd marker
            // while a free summon is left.
            Player.Click(view.Find("trumplist/panel/left_1/btn_details").gameObject);
            Frames(2);
            Transform detail = Singleton<TrumpOperationView>.Instance.gameObject.transform;
            Assert.True(detail.Find("trumpOperation/function/mark/hhhd").gameObject.activeSelf);
            // The mark entry switches the operation view to its Mark panel.
            Player.Click(detail.Find("trumpOperation/function/mark").gameObject);
            Transform mark = detail.Find("trumpOperation/Mark");
            Assert.True(mark.gameObject.activeSelf);
            Assert.Equal("Mark power: 1200", Text(mark, "left/linli"));
            Assert.Equal("[1aba00]Free", Text(mark, "left/summon/useDiam/num"));
            Assert.Equal("Free summons left: 1", Text(mark, "left/summon/useDiam/desc"));
            // holes open by the role's level 20 (hole 4 at 15, hole 5 at 25)
            Assert.Equal("[1aba00]Empty[-]", Text(mark, "right/marks/4/status"));
            Assert.Equal("[7c7c7c]Opens at level 25[-]", Text(mark, "right/marks/5/status"));
            Assert.Equal("[7c7c7c]Opens at level 35[-]", Text(mark, "right/marks/6/status"));
            // an open empty hole's add button sets a mark into it
            socket.frames.Clear();
            // An open, empty hole's button sends the set-mark request straight away.
            Player.Click(mark.Find("right/marks/4/btn_change").gameObject);
            Assert.Equal(new byte[] { 38, 30, 0, 0, 1, 246, 4 }, socket.frames[0]);

            socket.frames.Clear();
            // Held as a Button so its isEnabled can be read after clicks and replies.
            Button summon = mark.Find("left/summon/btn_summon").GetComponent<Button>();
            Player.Click(summon.gameObject);
            Assert.Equal(new byte[] { 38, 28, 0, 0, 1, 246 }, socket.frames[0]);
            // The button is disabled as soon as the request goes out, until a reply comes.
            Assert.False(summon.isEnabled);

            // a refusal gives the button back and redraws nothing, though the summon state moved on
            Receive(38, 27, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUShort(ms, 20); });
            Receive(38, 28, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 502); proto_util.writeUShort(ms, 3001); });
            Assert.True(summon.isEnabled);
            Assert.Equal("[1aba00]Free", Text(mark, "left/summon/useDiam/num"));

            // No frames clear here; the later checks read only the panel.
            Player.Click(summon.gameObject);
            // On code 0 the panel redraws from the stored state of 5 and 20, so it shows "20" and
            // "Summons left: 5".
            Receive(38, 28, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 502); proto_util.writeUShort(ms, 3001); });
            Assert.True(summon.isEnabled);
            Assert.Equal("20", Text(mark, "left/summon/useDiam/num"));
            Assert.Equal("Summons left: 5", Text(mark, "left/summon/useDiam/desc"));
            // With the state at 5 left and price 20, the mark entry's hhhd marker is off.
            Assert.False(detail.Find("trumpOperation/function/mark/hhhd").gameObject.activeSelf);
            // A mark power message alone redraws the label, with no summon reply.
            Receive(38, 32, ms => proto_util.writeUInt(ms, 1500));
            Assert.Equal("Mark power: 1500", Text(mark, "left/linli"));

            // Puts back the saved power, summon state and level before closing, so later tests see
            // the mark state as it was.
            Receive(38, 32, ms => proto_util.writeUInt(ms, power));
            Receive(38, 27, ms => { proto_util.writeUShort(ms, left); proto_util.writeUShort(ms, price); });
            MeVo.instance.Level = level;
            Singleton<TrumpOperationView>.Instance.CloseView();
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void TheServersContractListReplacesTheOldOneAndASigningRaisesOneLine()
        {
            // ContractMode.dic is keyed by ContractType, then by the second byte of each line;
            // each entry holds the count n.
            ContractMode mode = Singleton<ContractMode>.Instance;
            // Each line is a type byte, a second byte and a ushort count. Here type 1 becomes
            // TYPE_HP and type 2 becomes TYPE_ATK, both under key 1.
            Receive(86, 1, ms =>
            {
                proto_util.writeShort(ms, 2);
                proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 1);
                proto_util.writeUByte(ms, 2); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 3);
            });
            Assert.Equal(1, mode.dic[ContractType.TYPE_HP][1].n);
            Assert.Equal(3, mode.dic[ContractType.TYPE_ATK][1].n);

            socket.frames.Clear();
            // The request is sent straight from the control, with no screen involved.
            Singleton<ContractControl>.Instance.ReqContractDo(true, 1, 1);
            Assert.Equal(new byte[] { 86, 2, 1, 1, 1 }, socket.frames[0]);

            // a refusal changes nothing; a signing sets the line's count
            Receive(86, 2, ms => { proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 2); });
            Assert.Equal(1, mode.dic[ContractType.TYPE_HP][1].n);
            Receive(86, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 2); });
            Assert.Equal(2, mode.dic[ContractType.TYPE_HP][1].n);
            // A reply for one line leaves the other lines as they were.
            Assert.Equal(3, mode.dic[ContractType.TYPE_ATK][1].n);

            // a new list drops the lines it no longer holds
            Receive(86, 1, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 4); proto_util.writeUByte(ms, 2); proto_util.writeUShort(ms, 1);
            });
            Assert.Equal(new[] { ContractType.TYPE_DEF_P }, mode.dic.Keys.ToArray());

            // A count of 0 clears the dictionary completely.
            Receive(86, 1, ms => proto_util.writeShort(ms, 0));
            Assert.Empty(mode.dic);
        }

        [Fact]
        public void ThePetsIconOpensTheFilledListOnItsAllTabAndTheMountTabHidesIt()
        {
            // The role's level and gold are saved here and restored at the end of the test.
            int level = MeVo.instance.Level;
            uint gold = MeVo.instance.gold;
            MeVo.instance.Level = 10;
            MeVo.instance.gold = 50000;
            // a role with no companion (and no lineup lead): the lineup tab's first frame finds none, and the list offers them to summon
            Receive(38, 1, ms => { proto_util.writeBool(ms, false); proto_util.writeShort(ms, 0); });
            // One lineup, numbered 1, with leader 0 and a helper count of 0, so there is no lead
            // to show.
            Receive(38, 8, ms => { proto_util.writeShort(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0); });
            // Console.Error is redirected only while the screen opens and runs its first two
            // frames; the finally block restores it even if opening throws.
            System.IO.TextWriter console = Console.Error;
            System.IO.StringWriter errors = new System.IO.StringWriter();
            Console.SetError(errors);
            try { UIGuideConst.openByUIGuideID(4); Frames(2); } finally { Console.SetError(console); }
            // Any exception text written to Console.Error in those frames fails the test.
            Assert.DoesNotContain("Exception", errors.ToString());
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            // The owl is unowned, so its row shows its stone count against what it needs: 0 of 30.
            Assert.Equal("0/30", Text(view, "trumplist/panel/right/container/grid/1002/stone/num"));
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);

            // The owl at level 35 and the fox at level 12.
            ReceiveCompanions(35);
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            view = Singleton<TrumpView>.Instance.gameObject.transform;
            // The pets icon path opens on the all tab.
            Assert.True(view.Find("trumplist/panel/tab/btn_all").GetComponent<UIToggle>().value);
            Assert.True(view.Find("trumplist/panel/right/container/grid/1002").gameObject.activeSelf);
            // the owl at level 35 levels up for its level's gold, its red dot on as the next level's row is there
            Assert.Equal("[FFFFFF]3500[-]", Text(view, "trumplist/panel/attr/bottom/upgrade/cost"));
            Assert.True(view.Find("trumplist/panel/attr/bottom/upgrade/btn_allUp/hhhd").gameObject.activeSelf);
            // The physic tab button is hidden on this screen.
            Assert.False(view.Find("trumplist/panel/tab/btn_physic").gameObject.activeSelf);
            // the divine beasts' tab lists the dragon (title 5)
            Player.Click(view.Find("trumplist/panel/tab/btn_shenshou").gameObject);
            Assert.False(view.Find("trumplist/panel/tab/btn_all").GetComponent<UIToggle>().value);
            Assert.True(view.Find("trumplist/panel/right/container/grid/1003").gameObject.activeSelf);

            // The preview menu hides the companion list.
            Player.Click(view.Find("function/menu_preview").gameObject);
            Assert.False(view.Find("trumplist").gameObject.activeSelf);
            // The pet button brings the list back and hides MountView.
            Player.Click(view.Find("function/pet").gameObject);
            Assert.True(view.Find("trumplist").gameObject.activeSelf);
            Assert.False(view.Find("MountView").gameObject.activeSelf);

            // The level and gold are restored after the close, then a frame is run.
            Singleton<TrumpView>.Instance.CloseView();
            MeVo.instance.Level = level;
            MeVo.instance.gold = gold;
            Frames(1);
        }

        [Fact]
        public void ThePetsListPutsTheOwlsHigherTitleBeforeTheStrongerFox()
        {
            // The fox has the higher level (150) and fight point (20000); the owl has quality 15
            // against the fox's 1.
            Receive(38, 1, ms =>
            {
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 2);
                WriteCompanion(ms, 501, 1001, "Foxy", 150, 1, 2, 20000);
                WriteCompanion(ms, 502, 1002, "Hooty", 12, 15, 2, 9000);
            });
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            Transform grid = Singleton<TrumpView>.Instance.gameObject.transform.Find("trumplist/panel/right/container/grid");
            // The owl's row is still first, so the list does not order by fight point first.
            Assert.Equal("1002", grid.GetChild(0).name);
            Assert.Equal("1001", grid.GetChild(1).name);
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void LevelUpOnTheFoxAndOnTheOwlPastLevel30SendsTheOneKeyLevelUpAndWithTooLittleGoldSendsNothing()
        {
            int level = MeVo.instance.Level;
            uint gold = MeVo.instance.gold;
            MeVo.instance.Level = 10;
            MeVo.instance.gold = 50000;
            ReceiveCompanions(35);
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            // Selecting the fox by its head icon shows the fox's cost.
            Player.Click(view.Find("trumplist/panel/right/container/grid/1001/head/icon").gameObject);
            // Fox level 12: 1200.
            Assert.Equal("[FFFFFF]1200[-]", Text(view, "trumplist/panel/attr/bottom/upgrade/cost"));
            socket.frames.Clear();
            Player.Click(view.Find("trumplist/panel/attr/bottom/upgrade/btn_allUp").gameObject);
            // The one-key level-up request for the fox goes out with 50000 gold against a 1200
            // cost.
            Assert.Equal(new byte[] { 38, 39, 0, 0, 1, 245 }, socket.frames[0]);

            // past level 30 the quality has grown with every tenth level (fox 37 at quality 3, owl 46 at quality 4)
            Receive(38, 1, ms =>
            {
                proto_util.writeBool(ms, false);
                proto_util.writeShort(ms, 2);
                WriteCompanion(ms, 501, 1001, "Foxy", 37, 3, 2, 3456);
                WriteCompanion(ms, 502, 1002, "Hooty", 46, 4, 2, 9000);
            });
            // The fox, still selected, now costs 3700 at level 37.
            Assert.Equal("[FFFFFF]3700[-]", Text(view, "trumplist/panel/attr/bottom/upgrade/cost"));
            socket.frames.Clear();
            Player.Click(view.Find("trumplist/panel/attr/bottom/upgrade/btn_allUp").gameObject);
            Assert.Equal(new byte[] { 38, 39, 0, 0, 1, 245 }, socket.frames[0]);
            // Switching to the owl shows its cost of 4600 at level 46, and the next request
            // differs from the fox's in its last byte.
            Player.Click(view.Find("trumplist/panel/right/container/grid/1002/head/icon").gameObject);
            Assert.Equal("[FFFFFF]4600[-]", Text(view, "trumplist/panel/attr/bottom/upgrade/cost"));
            socket.frames.Clear();
            Player.Click(view.Find("trumplist/panel/attr/bottom/upgrade/btn_allUp").gameObject);
            Assert.Equal(new byte[] { 38, 39, 0, 0, 1, 246 }, socket.frames[0]);

            // with less gold than the level's cost nothing goes out and the screen gives way to the gold panel (140)
            MeVo.instance.gold = 1000;
            socket.frames.Clear();
            Player.Click(view.Find("trumplist/panel/attr/bottom/upgrade/btn_allUp").gameObject);
            Assert.Empty(socket.frames);
            Assert.False(Singleton<TrumpView>.Instance.IsOpened);

            // Level and gold are restored at the end of the test.
            MeVo.instance.Level = level;
            MeVo.instance.gold = gold;
            Frames(1);
        }

        [Fact]
        public void TheDragonsBreakthroughOpensTheBreakthroughWindowWhoseButtonSendsIt()
        {
            // The test enters map 10000 first; EnterMap is the shared fixture helper.
            EnterMap(10000);
            ReceiveCompanions(150);
            // Drake (id 503, kind 1003) at level 20, quality 1: due a breakthrough of two materials
            Receive(38, 1, ms => { proto_util.writeBool(ms, true); proto_util.writeShort(ms, 1); WriteCompanion(ms, 503, 1003, "Drake", 20, 1, 2, 5000); });
            // Repository 1 gets two lines. Each line's id is the goods id minus 100000, its count
            // is 10, and its ubyte is the goods id mod 10: 100002 gives id 2 and 2, and 100021
            // gives id 21 and 1.
            Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 2);
                foreach (uint goods in new uint[] { 100002, 100021 })
                {
                    proto_util.writeUInt(ms, goods - 100000); proto_util.writeUInt(ms, goods); proto_util.writeUShort(ms, 10);
                    proto_util.writeUByte(ms, (byte)(goods % 10)); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0);
                    proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeShort(ms, 0);
                }
            });
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            // The divine beasts' tab selects the dragon, whose level-up button then opens the
            // breakthrough window instead of sending a request.
            Player.Click(view.Find("trumplist/panel/tab/btn_shenshou").gameObject);
            Player.Click(view.Find("trumplist/panel/attr/bottom/upgrade/btn_allUp").gameObject);
            Transform tupo = Singleton<Assets.Scripts.com.game.module.Trump.TrumpTuPoView>.Instance.gameObject.transform;
            Assert.Equal("[1aba00]HP +200\nPhysical defence +20\n[-]", Text(tupo, "left/lbl_property"));
            // The second material row shows the 10 held against the 5 needed.
            Assert.Equal("[1aba00]10/5[-]", Text(tupo.Find("right/grid").GetChild(1), "count"));

            socket.frames.Clear();
            // The breakthrough button sends the request and closes its window at once.
            Player.Click(tupo.Find("btn_Tupo").gameObject);
            Assert.Equal(new byte[] { 38, 4, 0, 0, 1, 247 }, socket.frames[0]);
            Assert.False(Singleton<Assets.Scripts.com.game.module.Trump.TrumpTuPoView>.Instance.IsOpened);
            // The dragon's record at quality 2 arrives before the code 0 reply, so the button goes
            // back to "Level up".
            Receive(38, 1, ms => { proto_util.writeBool(ms, true); proto_util.writeShort(ms, 1); WriteCompanion(ms, 503, 1003, "Drake", 20, 2, 2, 5600); });
            Receive(38, 4, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 503); proto_util.writeUShort(ms, 2); });
            Assert.Equal("Level up", Text(view, "trumplist/panel/attr/bottom/upgrade/btn_allUp/label"));

            // Both GetItemView and TrumpView are closed, then a frame is run.
            Singleton<GetItemView>.Instance.CloseView();
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        [Fact]
        public void TheOwlsSoulStoneSourceWindowOpensTheGrocerWhichAsksForItsGoods()
        {
            ReceiveCompanions(150);
            Transform view = OpenOnTheOwl();
            // The add button on the evolve cost item opens the source window for the owl's soul
            // stone, 200102.
            Player.Click(view.Find("trumplist/panel/attr/bottom/evolve/cost/item/add").gameObject);
            Transform source = Singleton<TrumpSourceView>.Instance.gameObject.transform;
            Assert.Equal("200102", Sprite(source, "info/top/item/icon"));
            Assert.Equal("Hooty", Text(source, "info/top/name"));

            // closed and opened again, the window lists its sources as the first time
            Player.Click(source.Find("btn_close").gameObject);
            Assert.False(Singleton<TrumpSourceView>.Instance.IsOpened);
            Player.Click(view.Find("trumplist/panel/attr/bottom/evolve/cost/item/add").gameObject);
            source = Singleton<TrumpSourceView>.Instance.gameObject.transform;
            Assert.True(source.Find("info/fb/ScrollView/Grid/155").gameObject.activeSelf);

            socket.frames.Clear();
            // A source row closes the companion screen and sends the shop request.
            Player.Click(source.Find("info/fb/ScrollView/Grid/155").gameObject);
            Assert.False(Singleton<TrumpView>.Instance.IsOpened);
            Assert.Equal(new byte[] { 5, 18, 1 }, socket.frames[0]);
            // The shop's goods reply: one good, 200102, priced 100, which the shop view shows in
            // its first grid cell.
            Receive(5, 18, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 200102); proto_util.writeUByte(ms, 3); proto_util.writeUInt(ms, 100);
            });
            Transform shop = Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.gameObject.transform;
            Assert.Equal("100", Text(shop, "duihuan/StoreView/mainView/right/goodsListContainer/grid/0/price"));

            Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.CloseView();
            Frames(1);
        }

        /// <summary>
        /// The owl's source window with a compose row (2000): the row composes the soul stone the
        /// window shows, so with none of its material in the bag a click says which one is missing.
        /// </summary>
        [Fact]
        public void TheOwlsSourceWindowsComposeRowNamesTheSoulStonesMissingMaterial()
        {
            // SysGuideProduct and SysItemVo rows for 200102 are edited in place. They are shared
            // static data, so the originals are saved and restored in finally for later tests.
            com.game.data.SysGuideProduct sources = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysGuideProduct>(200102);
            com.game.data.SysItemVo stone = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(200102);
            string guideTo = sources.guide_to;
            string formula = stone.formula;
            // Two source rows, 155 and 2000; the second, named "1" in the grid, is the compose
            // row.
            sources.guide_to = "[[155],[2000]]";
            // The stone's formula needs 10 of 200103, and the bag holds none.
            stone.formula = "[200103,10]";
            try
            {
                ReceiveCompanions(150);
                Transform view = OpenOnTheOwl();
                Player.Click(view.Find("trumplist/panel/attr/bottom/evolve/cost/item/add").gameObject);
                Transform row = Singleton<TrumpSourceView>.Instance.gameObject.transform.Find("info/fb/ScrollView/Grid/1");
                Assert.Equal("Compose", Text(row, "name"));
                Player.Click(row.gameObject);
                // The message is looked up on the top UI layer; with ?. a missing message fails
                // the check instead of throwing.
                Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
                Assert.Equal("You have no Dragon soul stone", message?.GetComponent<UILabel>().text);
            }
            finally
            {
                sources.guide_to = guideTo;
                stone.formula = formula;
                // One frame runs after the rows are restored, so the message and window settle
                // before the next test.
                Frames(1);
            }
        }

        [Fact]
        public void TheHeadMenusMountButtonOpensTheCompanionScreenOnItsMountTabWhichAsksForTheMounts()
        {
            // Enters map 10000 so the main view's head menu can be used.
            EnterMap(10000);
            // mounts open at level 10 (guide limit row 125)
            int level = MeVo.instance.Level;
            // The role is set to level 10 for the mount button; the saved level is restored at the
            // end.
            MeVo.instance.Level = 10;
            Transform head = Singleton<com.game.module.main.MainView>.Instance.gameObject.transform.Find("topleft");
            // Clicking the head opens the menu holding the mount button.
            Player.Click(head.Find("head").gameObject);
            socket.frames.Clear();
            Player.Click(head.Find("juese/btn_mount").gameObject);
            Frames(2);
            // Contains rather than an index, because the two frames may send other requests; a
            // three-byte frame starting 66, 1 must be among them.
            Assert.Contains(socket.frames, f => f.Length == 3 && f[0] == 66 && f[1] == 1);
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            Assert.True(view.Find("function/menu_preview").GetComponent<UIToggle>().value);
            Assert.True(view.Find("MountView").gameObject.activeSelf);

            // the pets icon opens the screen on its list again, not on the tab it last showed
            Singleton<TrumpView>.Instance.CloseView();
            // The pets icon on the main view's bottom-right bar reopens the screen.
            Player.Click(head.parent.Find("bottomright/icons/4").gameObject);
            Frames(2);
            // The screen opens on the all-pets toggle, not on the mount tab it showed when it was
            // closed.
            Assert.True(Singleton<TrumpView>.Instance.btnAllPet.value);
            Singleton<TrumpView>.Instance.CloseView();
            Singleton<com.game.module.main.MainView>.Instance.CloseView();
            MeVo.instance.Level = level;
            Frames(1);
        }

        /// <summary>
        /// The pets screen's bond tab shows the bonds (SysTrumpFetter): the dragon's with the fox and
        /// the owl and what each raises; a partner opens the bond window, whose rows read the partners'
        /// evolution from the companion list (38_1: Foxy at evolution 2 reaches the fox's first tier of
        /// three); a row's arrow shows its next tier; the pets tab hides the bonds again.
        /// </summary>
        [Fact]
        public void TheBondTabListsTheBondsAndAPartnerOpensTheBondWindowWithItsEvolutionTiers()
        {
            ReceiveCompanions(150);
            UIGuideConst.openByUIGuideID(4);
            Frames(2);
            Transform view = Singleton<TrumpView>.Instance.gameObject.transform;
            // The bond tab takes one frame to fill its grid; child 1 is the dragon's bond.
            Player.Click(view.Find("function/jiban").gameObject);
            Frames(1);
            Transform bond = view.Find("trumplist/panel/fetter/panel/grid").GetChild(1);
            Assert.True(bond.gameObject.activeInHierarchy);
            Assert.Equal("[f96900]Dragon[-]", Text(bond, "trump/lab_name"));
            // Children 1 and 2 of the bond's grid are the partners, each naming the attribute its
            // bond raises.
            Assert.Equal("[ffffff]HP[-]", Text(bond.Find("grid").GetChild(1), "lab_prop"));
            Assert.Equal("[ffffff]Crit[-]", Text(bond.Find("grid").GetChild(2), "lab_prop"));

            // Clicking the first partner opens FetterView, whose rows read evolution from the
            // companion list.
            Player.Click(bond.Find("grid").GetChild(1).gameObject);
            Transform fetter = Singleton<FetterView>.Instance.gameObject.transform;
            Transform fox = fetter.Find("panel/grid").GetChild(1);
            Assert.EndsWith("[1aba00]Fox+1[-] evolution: 2/5[-]", Text(fox, "lab_desc"));
            Assert.Equal("Evolution 1: HP +100 (active)", Text(fox, "lab_attr"));
            // The slider is the evolution reached over the highest shown: 2 of 5 is 0.4.
            Assert.Equal(0.4f, fox.Find("slider").GetComponent<UISlider>().value, 3);
            // The right arrow moves the row to its next tier, evolution 3, which is not active.
            Player.Click(fox.Find("btn_right").gameObject);
            Assert.Equal("Evolution 3: HP +200 ", Text(fox, "lab_attr"));
            Player.Click(fetter.Find("btn_close").gameObject);
            Assert.False(Singleton<FetterView>.Instance.IsOpened);

            // The pet tab hides the bond panel again.
            Player.Click(view.Find("function/pet").gameObject);
            Assert.False(view.Find("trumplist/panel/fetter").gameObject.activeSelf);
            Singleton<TrumpView>.Instance.CloseView();
            Frames(1);
        }

        /// <summary>
        /// The lineups: the duel screen's set-pet button opens the companion screen on the lineups'
        /// panel (left_2) on lineup 1, as the server's lineups (38_8) give it: Hooty leads, Foxy helps;
        /// its helpers' button opens the set bonus window on the level the helpers reach (one at
        /// evolution 2: level 1) beside the next.
        /// </summary>
        [Fact]
        public void TheDuelsSetPetButtonShowsTheLineupsWhoseHelpersButtonOpensTheSetBonus()
        {
            ReceiveCompanions(150);
            // Lineups message: one lineup, numbered 1, led by 502, with a helper count of 1
            // followed by two uints, 1 and 501.
            Receive(38, 8, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 502);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 1);
                proto_util.writeUInt(ms, 501);
            });
            // Opens the duel screen through experience item 61; its set-pet button then opens the
            // companion screen on the lineups panel.
            Singleton<com.game.module.Experience.ExperienceMode>.Instance.OpenExperieItem(61);
            Player.Click(Singleton<Com.Game.Module.PvpDuel.PVPDuelView>.Instance.gameObject.transform.Find("right/btn_setpet").gameObject);
            Frames(2);
            Transform lineups = Singleton<TrumpView>.Instance.gameObject.transform.Find("trumplist/panel/left_2");
            Assert.True(lineups.gameObject.activeInHierarchy);
            Assert.True(lineups.Find("tab/1").GetComponent<UIToggle>().value);
            Assert.Equal("1002", Sprite(lineups, "leader/pet/head/icon"));
            Assert.Equal("150 lvl", Text(lineups, "leader/pet/level/label"));
            // Foxy, the only helper, fills the first helper item.
            Assert.Equal("1001", Sprite(lineups, "assist/items/item1/head/icon"));

            // The helpers' button opens TrumpSetPrivity at the level the helpers reach: one helper
            // at evolution 2 gives level 1, shown beside level 2.
            Player.Click(lineups.Find("assist/assistLevel/btnAssist").gameObject);
            Transform bonus = Singleton<TrumpSetPrivity>.Instance.gameObject.transform;
            Assert.Equal("Level 1", Text(bonus, "item1/level/value"));
            Assert.Equal("Needs 1 helpers at level 1", Text(bonus, "item1/condition/value"));
            Assert.Equal("HP：50\n", Text(bonus, "item1/attr1/value"));
            Assert.Equal("Level 2", Text(bonus, "item2/level/value"));
            Player.Click(bonus.Find("btn_close").gameObject);
            Assert.False(Singleton<TrumpSetPrivity>.Instance.IsOpened);
            // Each window this test opened is closed in turn, the duel screen last, then a frame
            // is run.
            Singleton<TrumpView>.Instance.CloseView();
            Singleton<Com.Game.Module.PvpDuel.PVPDuelView>.Instance.CloseView();
            Frames(1);
        }
    }
}
