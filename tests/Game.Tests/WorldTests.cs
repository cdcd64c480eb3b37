/*
 * Drives the game in-process through the world side of play: a test feeds server frames into Main
 * with Receive, advances frames with Player.Run or RunUntil, clicks UI objects, and checks views,
 * figures and the map. EnterCity is the shared start, putting the role in city 10000 with a wolf,
 * an NPC and the first main task. Tests that read the client's outgoing frames swap AppNet.gameNet
 * for a SentFrames recorder and put the saved socket back in a finally block, as they do with
 * task, level and revive state they change. The A* tests leave the game aside and build tile grids
 * directly with Grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.com.game.module.SystemSetting;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.game;
using com.game.autoroad;
using com.game.module.Guide;
using com.game.module.hud;
using com.game.module.main;
using com.game.module.map;
using com.game.module.NpcDialog;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.Public.Revive;
using com.game.vo;
using Com.Game.Module.Story;
using com.net.interfaces;
using Com.Game.Module.Build;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Map, movement, characters, NPCs, tasks, story and guide: entering the city with
    /// its figures, a walk, the task row walking to its NPC whose talk takes and hands in the task;
    /// then the rules auto-walk rests on (path finding on a map's tiles) and the widgets over the
    /// figures.
    /// </summary>
    [Collection("Game")]
    public class WorldTests
    {
        /// <summary>
        /// xUnit hands in the shared fixture of the Game collection; the tests here reach it only
        /// through GameFixture's static members, brought in by the using static directive.
        /// </summary>
        public WorldTests(GameFixture fixture)
        {
        }

        /// <summary>
        /// A frame from the server as Main receives it: module and sub, then the fields.
        /// </summary>

        private static void RunUntil(Func<bool> done, int frames = 300)
        {
            // Advances one frame at a time and stops as soon as done holds; with the default 300,
            // a condition met after 3 frames costs 3 frames.
            for (int i = 0; i < frames && !done(); i++)
            {
                Player.Run(1);
            }
            // Fails the test when the frames run out first, instead of letting it go on in the
            // wrong state.
            Assert.True(done());
        }

        /// <summary>
        /// As after entering the game: the role's attributes (1_6), the city (4_1) at (24, 20),
        /// a wolf at (40, 30) (4_8) and the first main task to take (6_1).
        /// </summary>
        private static void EnterCity()
        {
            // no first-entry welcome; one opened before goes now (its first close sends the
            // player to the main task, which the test's own walk then replaces)
            LocalVarManager.SetBool("WelcomeView", true);
            if (Singleton<WelcomeView>.Instance.IsOpened)
            {
                Singleton<WelcomeView>.Instance.CloseView();
                Player.Run(15);
            }
            // The role's fields are set directly; Id 1001 matches the id the revive replies below
            // carry.
            MeVo me = MeVo.instance;
            me.Id = 1001;
            me.Name = "Hero";
            me.job = 1;
            me.Level = 1;
            // Full HP 1000 with 1000 left, so the role enters alive.
            Attributes(1000);
            // 4_1 enters map 10000; the last two fields are the spot, divided by 100 onto x and z,
            // so 2400, 2000 puts the role at (24, 0, 20).
            Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 10000); proto_util.writeUInt(ms, 1); proto_util.writeUShort(ms, 2400); proto_util.writeUShort(ms, 2000); });
            // 4_8 puts one monster, 501, on the map; 4000, 3000 becomes (40, 0, 30) by the same
            // division by 100.
            Receive(4, 8, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 501); proto_util.writeUInt(ms, 30001); proto_util.writeUShort(ms, 4000); proto_util.writeUShort(ms, 3000); });
            // 6_1 is the task snapshot: result 0, main task 100001, then two counted lists left
            // empty; later 6_1 frames fill the first with a task under way and the second with a
            // task to take.
            Receive(6, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 100001); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0); });
            // Waits for the main view, the role's figure with its controller, and the end of the
            // scene change, since the next line dereferences the controller.
            RunUntil(() => Singleton<MainView>.Instance.IsOpened && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && !Singleton<MapMode>.Instance.IsChangingScene);
            (AppMap.Instance.me.Controller as ActionControler).StopWalk(false);
            // A dialog left open by an earlier test or by the welcome's walk is shut, so tests
            // waiting for NpcDialogView to open see a fresh opening.
            Singleton<NpcDialogView>.Instance.CloseView();
        }

        [Fact]
        public void EnteringTheCityPlacesTheRoleAndAMonsterAndAWalkEndsOnItsSpot()
        {
            EnterCity();
            BaseDisplay me = AppMap.Instance.me;
            // (24, 0, 20) is the 4_1 spot 2400, 2000 divided by 100, with y at 0.
            Assert.Equal(new Vector3(24, 0, 20), me.GoBase.transform.position);
            Assert.Equal(new Vector3(40, 0, 30), AppMap.Instance.GetMonster("501").GoBase.transform.position);
            // NPC 10001 comes with the city itself, not from any frame EnterCity sends.
            Assert.NotNull(AppMap.Instance.GetNpcDisplay(10001).GoBase);

            bool arrived = false;
            // The callback lets the test wait on arrival itself rather than on the figure's
            // position.
            AutoRoad.intance.moveTo(me.Controller as ActionControler, new Vector3(22, 0, 18), 0, o => arrived = true);
            RunUntil(() => arrived);
            // The last argument is the precision: x and z must match 22 and 18 to two decimal
            // places.
            Assert.Equal(22f, me.GoBase.transform.position.x, 2);
            Assert.Equal(18f, me.GoBase.transform.position.z, 2);
        }

        [Fact]
        public void TheTaskRowWalksToItsNpcWhoseTalkTakesAndHandsInTheTask()
        {
            EnterCity();
            // The live socket is saved and replaced by SentFrames so the frames the clicks send
            // can be read back from socket.frames.
            ISocket saved = AppNet.gameNet;
            SentFrames socket = new SentFrames();
            AppNet.gameNet = socket;
            try
            {
                // Grid/1 is the row that shows main task 100001, titled Into the city.
                Transform row = Singleton<MainView>.Instance.gameObject.transform.Find("left/panel/task/ScrollView/Grid/1");
                // The row fills in from the snapshot some frames after entering, so its title is
                // polled.
                RunUntil(() => row.Find("tips/tips").GetComponent<UILabel>().text == "Into the city");

                // the row walks the player to the village head, whose talk offers the task
                Player.Click(row.Find("btn_renwu").gameObject);
                // The walk to the NPC takes frames; the dialog opening marks arrival.
                RunUntil(() => Singleton<NpcDialogView>.Instance.IsOpened);
                Transform dialog = Singleton<NpcDialogView>.Instance.gameObject.transform;
                Assert.Equal("Village Chief", dialog.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("Into the city", dialog.Find("btn_task/label").GetComponent<UILabel>().text);
                Player.Click(dialog.Find("btn_task").gameObject);
                // Module 6, sub 2, then task 100001 as 0x000186A1 and NPC 10001 as 0x00002711,
                // both big-endian 32-bit numbers.
                Assert.Equal(new byte[] { 6, 2, 0, 1, 0x86, 0xA1, 0, 0, 0x27, 0x11 }, socket.frames.Last());

                // 6_2 taken, and done at once (state 1): the row tells to go back
                Receive(6, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 100001); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); });
                // Result 0 with state 1 makes the main task committable at once, read from the
                // model right after Receive returns.
                Assert.True(Singleton<TaskModel>.Instance.CurrentMainTaskVo.CanCommit);
                // Taking the task closes the dialog and rewrites the row's tips to the hand-in
                // text; both are waited for together.
                RunUntil(() => !Singleton<NpcDialogView>.Instance.IsOpened && row.Find("tips").GetComponent<UILabel>().text.StartsWith("Well done."));

                // handing it in: 6_4 names the next main task, which the row shows
                Player.Click(row.Find("btn_renwu").gameObject);
                RunUntil(() => Singleton<NpcDialogView>.Instance.IsOpened);
                Player.Click(dialog.Find("btn_task").gameObject);
                // Same task and NPC ids as the 6_2 request; only the sub differs.
                Assert.Equal(new byte[] { 6, 4, 0, 1, 0x86, 0xA1, 0, 0, 0x27, 0x11 }, socket.frames.Last());
                // The reply's third field, 100002, is the next main task, whose title Supplies the
                // wait below looks for.
                Receive(6, 4, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 100001); proto_util.writeUInt(ms, 100002); proto_util.writeUShort(ms, 0); });
                RunUntil(() => row.Find("tips/tips").GetComponent<UILabel>().text == "Supplies");
            }
            finally
            {
                // Closing the dialog here keeps a failed assertion from leaving it open for the
                // next test.
                Singleton<NpcDialogView>.Instance.CloseView();
                AppNet.gameNet = saved;
            }
        }

        [Fact]
        public void ReachingTheGrocersSpotPlaysTheCitysStoryLineByLine()
        {
            EnterCity();
            BaseDisplay me = AppMap.Instance.me;
            // No callback: arrival at (28, 17) shows only as the story view opening.
            AutoRoad.intance.moveTo(me.Controller as ActionControler, new Vector3(28, 0, 17));
            // Both the view and its talk panel are waited for, since the lines are read from talk.
            RunUntil(() => Singleton<StoryView>.Instance.IsOpened && Singleton<StoryView>.Instance.gameObject.transform.Find("talk").gameObject.activeSelf);
            Transform story = Singleton<StoryView>.Instance.gameObject.transform;
            Assert.Equal("Grocer", story.Find("talk/name").GetComponent<UILabel>().text);
            Assert.Equal("Hero, over here! The wolves outside the city are causing trouble again.", story.Find("talk/text").GetComponent<UILabel>().text);

            // a click goes on to the player's answer, the next ends the story
            Player.Click(story.Find("talk").gameObject);
            // Two frames let the next line replace name and text before they are read.
            Player.Run(2);
            Assert.Equal("Hero", story.Find("talk/name").GetComponent<UILabel>().text);
            Player.Click(story.Find("talk").gameObject);
            // The end is judged by the mode's IsPlaying flag, not by the view.
            RunUntil(() => !Singleton<StoryMode>.Instance.IsPlaying);
        }

        [Fact]
        public void AGuideTaskRowStartsItsScriptWhichPointsWithItsWordsAndClosesAfterItsAutoTime()
        {
            EnterCity();
            TaskModel tasks = Singleton<TaskModel>.Instance;
            // Type and id are saved because the branch snapshot below replaces them; finally
            // writes them back.
            TaskType type = tasks.CurTaskType;
            uint taskId = tasks.CurTaskId;
            try
            {
                // 6_1 with the branch task 300001 under way, whose trace "gd.42" names guide script 42
                Receive(6, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 100001); proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 300001); proto_util.writeUByte(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); });
                Transform grid = Singleton<MainView>.Instance.gameObject.transform.Find("left/panel/task/ScrollView/Grid");
                // Row 9 exists only once the snapshot is processed, so its presence is checked
                // before its title is read.
                RunUntil(() => grid.Find("9") != null && grid.Find("9/tips/tips").GetComponent<UILabel>().text == "How to level up");
                Transform row = grid.Find("9");

                // clicking its row starts the script at once: wait 0.3 s, then say
                Player.Click(row.Find("btn_renwu").gameObject);
                RunUntil(() => Singleton<GuideView>.Instance.IsOpened);
                Assert.Equal("Daily quests and dungeons give plenty of exp.", Singleton<GuideView>.Instance.gameObject.transform.Find("arrow/tip").GetComponent<UILabel>().text);
                // The guide manager reports a guide in progress while the pointer shows.
                Assert.True(GuideScriptManager.Instance.IsInGuide());
                // auto="5": the pointer goes after five seconds
                RunUntil(() => !Singleton<GuideView>.Instance.IsOpened, 200);
            }
            finally
            {
                // A plain snapshot drops the branch task so later tests see only main task 100001,
                // with the saved type and id set on top of it.
                Receive(6, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 100001); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0); });
                tasks.CurTaskType = type;
                tasks.CurTaskId = taskId;
            }
        }

        [Fact]
        public void ASnapshotPastTheLastMainTaskStillListsTheTaskThatCanBeTaken()
        {
            TaskModel tasks = Singleton<TaskModel>.Instance;
            TaskType type = tasks.CurTaskType;
            uint taskId = tasks.CurTaskId;
            try
            {
                // 6_1 whose next main task 199999 has no row (the story is done), with the branch task 300001 to take
                Receive(6, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 199999); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 300001); });
                // The view opens on the canTake tab, where the test looks for branch task 300001
                // from the snapshot's second list while main task 199999 has no row.
                Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.canTake);
                Player.Run(2);
                // Row 9 is the branch task's row, the same name the main view's grid uses for it
                // in the guide test.
                Transform row = Singleton<TaskView>.Instance.gameObject.transform.Find("window/left/body/ScrollView/Grid/9");
                Assert.True(row != null && row.gameObject.activeSelf);
            }
            finally
            {
                Singleton<TaskView>.Instance.CloseView();
                Receive(6, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 100001); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0); });
                tasks.CurTaskType = type;
                tasks.CurTaskId = taskId;
            }
        }

        [Fact]
        public void ARefusedTaskStaysUntakenAndAFigureWithNoHpFalls()
        {
            EnterCity();
            // Result 1 refuses the take; the state 1 that follows does not make the task
            // committable, as the next line checks.
            Receive(6, 2, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUInt(ms, 100001); proto_util.writeUByte(ms, 1); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 0); });
            Assert.False(Singleton<TaskModel>.Instance.CurrentMainTaskVo.CanCommit);

            // the role's HP runs out: its figure falls and walks no more, until it lives again
            PlayerDisplay me = AppMap.Instance.me;
            // CurHp is set on the model directly; two frames let the figure play its death clip.
            MeVo.instance.CurHp = 0;
            Player.Run(2);
            Assert.Equal(ActionState.NAME_DEATH, me.Controller.ACTControler.CurClipName);
            Assert.False((me.Controller as ActionControler).isCanMove());
            // HP comes back before Relive is called; two frames later the controller accepts
            // movement again.
            MeVo.instance.CurHp = 1000;
            me.Relive();
            Player.Run(2);
            Assert.True((me.Controller as ActionControler).isCanMove());
        }

        /// <summary>
        /// The role's attributes (1_6): HP 1000 in full, hpCur left now.
        /// </summary>
        private static void Attributes(ulong hpCur)
        {
            // The 1_6 layout the StartTests attribute test also writes: 25 uint attributes with
            // full HP first, then current HP as a ulong, current MP as a uint and fight points as
            // a ulong.
            Receive(1, 6, ms =>
            {
                for (int i = 0; i < 25; i++)
                {
                    proto_util.writeUInt(ms, i == 0 ? 1000u : 0u);
                }
                // hpCur 0 makes the hero fall in the revive test; 1000 brings it back to full.
                proto_util.writeULong(ms, hpCur);
                proto_util.writeUInt(ms, 0);
                proto_util.writeULong(ms, 0);
            });
        }

        [Fact]
        public void DyingOnTheWildBossMapOpensTheReviveScreenWhoseButtonAsksTheReviveAndItsReplyStandsTheHeroUp()
        {
            EnterCity();
            // the city's NPC figures go with it, their controllers still updating to the frame's end
            TextWriter console = Console.Error;
            // Errors logged while the city's NPC figures are torn down go to Console.Error; it is
            // captured for the map change and restored in finally before the check.
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try { EnterMap(10001); } finally { Console.SetError(console); }
            // Any logged text containing Exception fails the test.
            Assert.DoesNotContain("Exception", errors.ToString());
            Assert.True(MapParser.Instance.IsWildBoss);
            // The revive count is saved and written back, since the revive below may change it.
            int reviveNum = Singleton<MapMode>.Instance.reviveNum;
            ISocket saved = AppNet.gameNet;
            SentFrames socket = new SentFrames();
            AppNet.gameNet = socket;
            try
            {
                // no HP left: the hero falls, and the fall's end opens the revive screen, free here
                Attributes(0);
                // The fall and its end take frames, so the revive view opening is polled.
                RunUntil(() => Singleton<ReviveView>.Instance.IsOpened);
                Transform view = Singleton<ReviveView>.Instance.gameObject.transform;
                // btn_queding2 is the button shown on this map, where reviving is free.
                Assert.True(view.Find("btn_queding2").gameObject.activeSelf);
                Player.Click(view.Find("btn_queding2").gameObject);
                // The ask is 3_20 with one payload byte of 1, the last frame the click sent.
                Assert.Equal(new byte[] { 3, 20, 1 }, socket.frames[socket.frames.Count - 1]);

                // a refused revive leaves the screen; the granted one closes it and stands the
                // hero up where the reply puts it
                Receive(3, 20, ms => { proto_util.writeUShort(ms, 1); proto_util.writeUByte(ms, 1); proto_util.writeULong(ms, 1001); proto_util.writeUShort(ms, 2800); proto_util.writeUShort(ms, 2200); });
                Assert.True(Singleton<ReviveView>.Instance.IsOpened);
                // HP is refilled before the granted reply, so the stood-up hero is alive when
                // checked.
                Attributes(1000);
                Receive(3, 20, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUByte(ms, 1); proto_util.writeULong(ms, 1001); proto_util.writeUShort(ms, 2800); proto_util.writeUShort(ms, 2200); });
                Player.Run(2);
                Assert.False(Singleton<ReviveView>.Instance.IsOpened);
                // The reply's 2800, 2200 divided by 100 give (28, 0, 22).
                Assert.Equal(new Vector3(28, 0, 22), AppMap.Instance.me.GoBase.transform.position);
                Assert.True((AppMap.Instance.me.Controller as ActionControler).isCanMove());
                // the main screen the revive screen hid comes back
                Assert.True(Singleton<MainView>.Instance.IsOpened && Singleton<MainView>.Instance.gameObject.activeSelf);
            }
            finally
            {
                AppNet.gameNet = saved;
                Singleton<MapMode>.Instance.reviveNum = reviveNum;
            }
            // Puts the role back into the city, since the map change above left it on map 10001.
            EnterCity();
        }
        /// <summary>
        /// The main screen's map button opens the map on the current map's page; the world page
        /// shows each map's levels, red above the role's, and pressing a map flies there (4_1). The
        /// server's refusal (code 2, level too low) shows its error and leaves the role in the city.
        /// </summary>
        [Fact]
        public void TheMapButtonOpensTheWorldMapWhoseMapFliesThereAndALevelRefusalShowsItsError()
        {
            EnterCity();
            // Level 12 lies inside entry 2's range and below entry 3's 20, which the level texts
            // below depend on.
            MeVo.instance.Level = 12;
            ISocket saved = AppNet.gameNet;
            SentFrames socket = new SentFrames();
            AppNet.gameNet = socket;
            try
            {
                Player.Click(Singleton<MainView>.Instance.gameObject.transform.Find("topright/btn_map").gameObject);
                Player.Run(2);
                Transform map = Player.Find("UIRoot/MiddleLayer/MapView").transform;
                Assert.Equal("Main City", Text(map, "curMap/titlebg/title"));
                // The map opens on the current map's page with the world page hidden.
                Assert.False(map.Find("worldMap").gameObject.activeSelf);

                Player.Click(map.Find("toggleWorld").gameObject);
                Assert.False(map.Find("curMap").gameObject.activeSelf);
                // Entry 2 spans 10 to 25, which includes level 12, so its text is plain; entry 3
                // starts at 20, above 12, so it is wrapped in the red [ff3d3d] tags.
                Assert.Equal("10 lvl - 25 lvl", Text(map, "worldMap/2/lvl"));
                Assert.Equal("[ff3d3d]20 lvl[-]", Text(map, "worldMap/3/lvl"));
                Player.Click(map.Find("worldMap/3").gameObject);
                // Pressing entry 3 sends a 4_1 fly request, read back as the last recorded frame.
                Assert.Equal(new byte[] { 4, 1, 0, 0, 0x27, 0x12, 0, 0, 0, 0 }, socket.frames.Last());

                // The refusal carries code 2 with zero fields after it.
                Receive(4, 1, ms => { proto_util.writeUShort(ms, 2); proto_util.writeUInt(ms, 0); proto_util.writeUInt(ms, 0); proto_util.writeUShort(ms, 0); proto_util.writeUShort(ms, 0); });
                Assert.Equal("Level too low", Text(ViewTree.GetLayer(ViewLayer.TopUILabyer).transform, "Message"));
                // No scene change is under way and the map id stays at the city's 10000.
                Assert.False(Singleton<MapMode>.Instance.IsChangingScene);
                Assert.Equal(10000u, MapParser.Instance.MapId);
            }
            finally
            {
                AppNet.gameNet = saved;
                MeVo.instance.Level = 1;
            }
        }

        /// <summary>
        /// At level 40 the map's line button opens the list of the map's lines (4_32); pressing it
        /// again closes the list, and a third press shows the list again.
        /// </summary>
        [Fact]
        public void TheMapsLineButtonPressedAgainClosesTheLineListAndAThirdPressShowsTheListAgain()
        {
            EnterCity();
            // Level 40 lets the map view offer its line button.
            MeVo.instance.Level = 40;
            ISocket saved = AppNet.gameNet;
            AppNet.gameNet = new SentFrames();
            try
            {
                Player.Click(Singleton<MainView>.Instance.gameObject.transform.Find("topright/btn_map").gameObject);
                Player.Run(2);
                // 4_32 lists three lines, 1, 2 and 3, sent after the map opens so the list has
                // lines to show.
                Receive(4, 32, ms => { proto_util.writeUInt(ms, 2); proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); proto_util.writeUInt(ms, 3); });
                GameObject button = Player.Find("UIRoot/MiddleLayer/MapView/fenxianButton");
                Player.Click(button);
                Assert.True(Singleton<FenXianView>.Instance.gameObject.activeSelf);
                Player.Click(button);
                // The assert passes if the view is closed or its object inactive.
                Assert.False(Singleton<FenXianView>.Instance.IsOpened && Singleton<FenXianView>.Instance.gameObject.activeSelf);
                Player.Click(button);
                Assert.True(Singleton<FenXianView>.Instance.IsOpened && Singleton<FenXianView>.Instance.gameObject.activeSelf);
                // Entries are named by zero-padded index, so 002 is the third line, labelled 3
                // line.
                Assert.Equal("3 line", Text(Singleton<FenXianView>.Instance.gameObject.transform, "fenxian/scrollview/grid/002/label"));
            }
            finally
            {
                Singleton<Assets.Scripts.com.game.module.MapView.MapView>.Instance.CloseView();
                AppNet.gameNet = saved;
                MeVo.instance.Level = 1;
            }
        }

        /// <summary>
        /// The role's figure shows its name over its head, and a title worn (42_2) over it until it
        /// is taken off (42_3); another player put on the map shows his name and worn title, and the
        /// settings' other-players switch hides his name and shows it again.
        /// </summary>
        [Fact]
        public void RoleFiguresShowTheirNamesAndWornTitlesAndTheSettingsSwitchHidesOtherPlayersNames()
        {
            EnterCity();
            PlayerDisplay me = AppMap.Instance.me;
            // The label comes from the name Hero set in EnterCity.
            Assert.Equal("Hero", me.Controller.GoName.GetComponent<UILabel>().text);
            // 42_2 with result 0 and title 1001 puts its sprite, named by the id, in slot 0 over
            // the head.
            Receive(42, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 1001); });
            Assert.Equal("1001", me.GoTitle.transform.Find("0/image").GetComponent<UISprite>().spriteName);
            Receive(42, 3, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, 1001); });
            // 42_3 for the same title hides slot 0 rather than removing it.
            Assert.False(me.GoTitle.transform.Find("0").gameObject.activeSelf);

            PlayerVo other = new PlayerVo { Id = 2002, Name = "Brannoc", job = 1, X = 26, Y = 20 };
            // The other player wears title 2001 from the start, through titleList.
            other.titleList.Add(2001);
            PlayerMgr.instance.addPlayer(other);
            PlayerDisplay figure = AppMap.Instance.GetPlayer("2002");
            // The figure's controller appears some frames after addPlayer, so it is waited for
            // before its name label is read.
            RunUntil(() => figure.Controller != null);
            GameObject name = figure.Controller.GoName;
            Assert.Equal("Brannoc", name.GetComponent<UILabel>().text);
            Assert.Equal("2001", figure.GoTitle.transform.Find("0/image").GetComponent<UISprite>().spriteName);
            ISocket saved = AppNet.gameNet;
            AppNet.gameNet = new SentFrames();
            try
            {
                Transform main = Singleton<MainView>.Instance.gameObject.transform;
                Player.Click(main.Find("topright/gongneng").gameObject);
                Player.Click(main.Find("topright/gongneng/function/nodes/grid/btn_setting").gameObject);
                Player.Run(2);
                GameObject hide = Player.Find("UIRoot/MiddleLayer/SystemSettingNewView/window/window/chkPlayer");
                Player.Click(hide);
                // chkPlayer hides other players' names: the first click hides the label, the
                // second shows the same object again.
                Assert.False(name.activeSelf);
                Player.Click(hide);
                Assert.True(name.activeSelf);
            }
            finally
            {
                Singleton<Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance.CloseView();
                // The extra player is removed so later tests see only the role and the city's
                // figures.
                PlayerMgr.instance.removePlayer(2002);
                AppNet.gameNet = saved;
            }
        }

        // 1 = walkable (bit 1), 0 = blocked; rows are y, columns x.
        private static AStar Grid(params string[] rows)
        {
            // Rows give the first dimension, so tiles[y, x] holds column x of row y; row lengths
            // are taken from the first row.
            byte[,] tiles = new byte[rows.Length, rows[0].Length];
            for (int y = 0; y < rows.Length; y++)
            {
                for (int x = 0; x < rows[y].Length; x++)
                {
                    // A '1' becomes 9, whose low bit is the walkable bit; any other character
                    // becomes 0, blocked.
                    tiles[y, x] = (byte)(rows[y][x] == '1' ? 9 : 0);
                }
            }
            return new AStar(tiles);
        }

        [Fact]
        public void PathGoesAroundAWallAndEndsOnTheTarget()
        {
            // Start (2, 2) has a wall above it at (2, 1), so its free neighbours lie in the bottom
            // row and the path must go round by a side column to reach (2, 0).
            AStar astar = Grid(
                "11111",
                "10001",
                "10101",
                "11111");
            List<Vector2> path = astar.FindPath(new Vector2(2, 2), new Vector2(2, 0));

            // The last step is the target itself.
            Assert.Equal(new Vector2(2, 0), path[path.Count - 1]);
            foreach (Vector2 step in path)
            {
                // getTileWalkable takes x then y, the order the steps store them in.
                Assert.True(astar.getTileWalkable((int)step.x, (int)step.y));
            }
            // The start tile is not part of the returned path.
            Assert.DoesNotContain(new Vector2(2, 2), path);
        }

        [Fact]
        public void NoPathToABlockedOrWalledOffTile()
        {
            AStar astar = Grid(
                "110",
                "100",
                "001");

            // (2, 2) is walkable but touches only blocked tiles, (2, 0) is blocked itself, and (9,
            // 9) lies outside the 3x3 grid; each gives an empty list, not null.
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(2, 2)));
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(2, 0)));
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(9, 9)));
        }

        [Fact]
        public void ABarrierClosesTheWayAndOpeningItGivesItBack()
        {
            // (1, 1) is the only walkable tile linking the top row to the bottom row.
            AStar astar = Grid(
                "111",
                "010",
                "111");

            // Blocking (1, 1) at runtime cuts that link, so (0, 0) has no path to (0, 2).
            astar.setTileWalkable(1, 1, false);
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(0, 2)));
            Assert.False(astar.checkCanGo(0, 0, 0, 2 / 1.6070609f));

            astar.setTileWalkable(1, 1, true);
            // Unblocking the same tile gives the path back without rebuilding the grid.
            Assert.NotEmpty(astar.FindPath(new Vector2(0, 0), new Vector2(0, 2)));
        }

        [Fact]
        public void NoCornerCuttingBetweenTwoBlockedTiles()
        {
            AStar astar = Grid(
                "10",
                "01");

            // (0, 0) and (1, 1) are walkable diagonal neighbours, but both tiles beside the
            // diagonal are blocked, so no path comes back.
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(1, 1)));
        }

        [Fact]
        public void ANearbyFreeTileIsFoundForAFigureOnABlockedOne()
        {
            AStar astar = Grid(
                "000",
                "000",
                "001");

            // The only free tile, (2, 2), is two tiles away on each axis from (0, 0), so range 2
            // finds it and range 1 returns null.
            Node node = astar.checkNode(new Vector2(0, 0), 2);
            Assert.Equal(2, node.x);
            Assert.Equal(2, node.y);
            Assert.Null(astar.checkNode(new Vector2(0, 0), 1));
            // A one-tile grid whose tile is blocked has nothing free around it, giving null.
            Assert.Null(Grid("0").getArround(0, 0));
        }

        [Fact]
        public void HudKindsAreClonedFromTheHudLayoutAndFollowTheirFigure()
        {
            // The figure is a bare GameObject at (3, 0, 4); the HUD items only need its transform.
            GameObject figure = new GameObject("400_1");
            figure.transform.position = new Vector3(3, 0, 4);

            GameObject bubble = HudView.Instance.AddItem("msg", figure.transform, HudView.Type.Monster, 18, new Vector3(0, 2, 0));
            GameObject name = HudView.Instance.AddItem("Wolf", figure.transform, HudView.Type.Npc, 18);
            // One 0.02 s engine frame moves the items onto their figure before positions are read.
            EngineLoop.RunFrame(0.02f);

            Assert.NotNull(bubble.transform.Find("msg").GetComponent<UILabel>());
            Assert.NotNull(bubble.transform.Find("gantanhao"));
            // (3, 0, 4) plus the offset (0, 2, 0) gives (3, 2, 4).
            Assert.Equal(new Vector3(3, 2, 4), bubble.transform.position);
            Assert.Equal("Wolf", name.GetComponent<UILabel>().text);
            // The Npc item, added with no offset, sits on the figure itself.
            Assert.Equal(figure.transform.position, name.transform.position);
        }
    }
}
