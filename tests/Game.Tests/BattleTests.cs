using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.com.game.module.BossBook;
using com.elrinia.bases.display.character;
using com.game;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SkillViewNew;
using com.game.module.test;
using com.game.ui;
using com.game.vo;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Battle, skills, buffs and effects: the wolf den entered through the map frames,
    /// a skill tap and the cast frame out, the server's hit, kill streak and buff frames in and the
    /// main screen's widgets; the skill screen's list and upgrade request; then the timed parts the
    /// battle screens rest on, run through the frame loop — a health bar sliding to its new value,
    /// and effects that go when their time is up unless they loop.
    /// </summary>
    [Collection("Game")]
    public class BattleTests : IDisposable
    {
        private readonly GameFixture fixture;
        private readonly SentFrames socket = new SentFrames();

        public BattleTests(GameFixture fixture)
        {
            this.fixture = fixture;
            AppNet.gameNet = socket;
        }

        public void Dispose()
        {
            AppNet.gameNet = fixture.Socket;
        }

        private static void Skills(params uint[] ids)
        {
            Receive(13, 6, ms =>
            {
                proto_util.writeUShort(ms, 0);
                proto_util.writeShort(ms, (short)ids.Length);
                foreach (uint id in ids)
                {
                    proto_util.writeUInt(ms, id);
                }
            });
        }

        private static void HpLost(ulong id, byte type, ulong hp)
        {
            Receive(13, 13, ms =>
            {
                proto_util.writeULong(ms, id);
                proto_util.writeUByte(ms, type);
                proto_util.writeUInt(ms, 0);
                proto_util.writeULong(ms, hp);
                proto_util.writeUByte(ms, 2);
                proto_util.writeULong(ms, 1001);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUByte(ms, 0);
            });
        }

        /// <summary>
        /// The battle: in the wolf den the learned skill sits on its button; a tap sends the cast
        /// (13_1: skill, where the role stands); a hit (13_13) takes the role's HP down to nothing
        /// at most; a kill streak (13_30) shows on the main screen with the streak buff's damage
        /// bonus (3_2). Back in the city the function icons show again.
        /// </summary>
        [Fact]
        public void InTheWolfDenASkillTapCastsItAndTheHitAndTheKillStreakShow()
        {
            MeVo me = MeVo.instance;
            int level = me.Level;
            byte job = me.job;
            me.Level = 5;
            me.job = 1;
            Skills(1101, 1102);
            // the role's figure is made anew on entering, as after logging in: its skills show once its model is there
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.Dispose();
                AppMap.Instance.me = null;
            }
            EnterMap(20001, 501);
            Transform main = Singleton<MainView>.Instance.gameObject.transform;
            Transform button = main.Find("skill/container/jineng/btn_jineng1");
            Assert.True(main.Find("skill").gameObject.activeSelf);
            Assert.Equal("1102", button.Find("icon").GetComponent<UISprite>().spriteName);
            Assert.False(button.Find("lock").gameObject.activeSelf);

            socket.frames.Clear();
            Player.Click(button.gameObject);
            Assert.Equal(new byte[] { 13, 1, 0, 0, 4, 0x4E }, socket.frames[0][..6]);
            // the wolf came at its table's 300 HP, and the cast's hit takes 120 of it
            HpLost(501, 1, 120);
            Assert.Equal(180ul, AppMap.Instance.GetMonster("501").GetMeVoByType<BaseRoleVo>().CurHp);

            // A wolf's bite takes the role's HP, never below nothing.
            ulong curHp = me.CurHp;
            me.CurHp = 1000;
            HpLost(me.Id, 2, 50);
            Assert.Equal(950ul, me.CurHp);
            HpLost(me.Id, 2, 5000);
            Assert.Equal(0ul, me.CurHp);
            me.CurHp = curHp;

            Receive(3, 2, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 100091);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 2);
                proto_util.writeUInt(ms, 10);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0);
            });
            Receive(13, 30, ms => { proto_util.writeUShort(ms, 3); proto_util.writeUInt(ms, 8000); });
            Player.Run(3);
            Assert.True(main.Find("seqkill").gameObject.activeSelf);
            Assert.Equal("3", main.Find("seqkill/seq").GetComponent<UILabel>().text);
            Assert.Equal("5%", main.Find("seqkill/des").GetComponent<UILabel>().text);

            EnterMap(10000);
            Assert.True(main.Find("bottomright").gameObject.activeSelf);
            Singleton<MainView>.Instance.CloseView();
            Singleton<SkillMode>.Instance.SeqKill = null;
            me.Buffer = new List<BuffData>();
            me.Level = level;
            me.job = job;
        }

        /// <summary>
        /// The main screen's PK mode: in the wolf den (its choice_pk: peace, guild, all) the label
        /// shows the role's mode (3_14) and opens the list of the map's modes; a pick sends 3_14
        /// and the label follows the answer, the mode in force. The city, with none, hides it.
        /// </summary>
        [Fact]
        public void ThePkLabelListsTheMapsModesAndFollowsTheAnswerToThePick()
        {
            EnterMap(20001);
            Transform pk = Singleton<MainView>.Instance.gameObject.transform.Find("pkmode");
            Receive(3, 14, ms => proto_util.writeUByte(ms, 3));
            Assert.Equal("Guild", Text(pk, "mode"));

            Player.Click(pk.Find("mode").gameObject);
            Assert.Equal(new[] { true, false, true, false, true, false }, Enumerable.Range(1, 6).Select(i => pk.Find("tips/grid/" + i).gameObject.activeSelf));
            Player.Click(pk.Find("tips/grid/5").gameObject);
            Assert.Equal(new byte[] { 3, 14, 5 }, socket.frames[socket.frames.Count - 1]);
            Assert.False(pk.Find("tips").gameObject.activeSelf);
            Receive(3, 14, ms => proto_util.writeUByte(ms, 1));
            Assert.Equal("Peace", Text(pk, "mode"));

            EnterMap(10000);
            Assert.False(pk.Find("mode").gameObject.activeSelf);
        }

        /// <summary>
        /// A hit (13_13) queues its number, and the next frame shows it over the one hit.
        /// </summary>
        [Fact]
        public void AHitShowsItsNumberOverTheOneHitInTheNextFrame()
        {
            EnterMap(20001, 501);
            MeVo me = MeVo.instance;
            ulong curHp = me.CurHp;
            me.CurHp = 1000;
            HpLost(me.Id, 2, 120);
            Player.Run(1);
            Transform number = Player.Find("HeadInfoItems/headInfo").transform;
            Assert.Equal("1_11_21_0", number.GetComponent<UILabel>().text);
            Assert.Equal(AppMap.Instance.me.Controller.transform.position.x, number.position.x);
            me.CurHp = curHp;
            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
        }

        /// <summary>
        /// A wolf stood in the wolf den; on the next map a wolf (4_8) gets its model and shows the
        /// server's hit on it (13_13), though the den's wolf went with the den's scene.
        /// </summary>
        [Fact]
        public void AMonsterOfAKindThatStoodOnTheMapLeftLoadsItsModelAndShowsItsHitOnTheNextMap()
        {
            EnterMap(20001, 501);
            EnterMap(10000, 502);
            MonsterDisplay wolf = AppMap.Instance.GetMonster("502");
            Assert.True(wolf.GoCloth != null);
            // its controllers come over the next frames, the hit's shower last
            Player.Run(10);
            HpLost(502, 1, 120);
            Player.Run(1);
            Transform number = Player.Find("HeadInfoItems/headInfo").transform;
            Assert.Equal("1_11_21_0", number.GetComponent<UILabel>().text);
            Assert.Equal(wolf.Controller.transform.position.x, number.position.x);
            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
        }

        /// <summary>
        /// The main screen ticks its skill bar each frame: the auto-fight button shows that auto
        /// fight is off.
        /// </summary>
        [Fact]
        public void TheSkillBarsAutoFightButtonFollowsTheAutoFightStateFrameByFrame()
        {
            EnterMap(20001, 501);
            Player.Run(1);
            Transform auto = Singleton<MainView>.Instance.gameObject.transform.Find("skill/container/btn_daguai");
            Assert.Equal("btn_guaji_1", auto.Find("background").GetComponent<UISprite>().spriteName);
            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
        }

        /// <summary>
        /// Outside awakening the rage (108_2) rises by one a second up to the full 300; the awaken
        /// button then asks the server to awaken (108_3).
        /// </summary>
        [Fact]
        public void RageRisesToFullAndTheAwakenButtonThenAsksToAwaken()
        {
            EnterMap(20001);
            Receive(108, 2, ms => proto_util.writeUInt(ms, 297));
            Player.Run(150);
            socket.frames.Clear();
            Player.Click(Singleton<MainView>.Instance.gameObject.transform.Find("skill/container/jineng/btn_fa").gameObject);
            Player.Run(30);
            Assert.Contains(new byte[] { 108, 3, 1 }, socket.frames);
            Receive(108, 3, ms => { proto_util.writeUShort(ms, 1); proto_util.writeULong(ms, 0); proto_util.writeShort(ms, 0); });
            Receive(108, 2, ms => proto_util.writeUInt(ms, 0));
            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
        }

        /// <summary>
        /// A skill that is not open yet at the role's level stays locked on the bar and a tap
        /// sends nothing; in the city (a safe map) no skill is cast either.
        /// </summary>
        [Fact]
        public void ALockedSkillButtonSendsNothing()
        {
            MeVo me = MeVo.instance;
            int level = me.Level;
            byte job = me.job;
            me.Level = 1;
            me.job = 1;
            Skills(1101, 1102);
            EnterMap(20001);
            Transform button = Singleton<MainView>.Instance.gameObject.transform.Find("skill/container/jineng/btn_jineng1");
            Assert.True(button.Find("lock").gameObject.activeSelf);
            Assert.Equal("Lv.5", button.Find("lock/Label").GetComponent<UILabel>().text);

            socket.frames.Clear();
            Player.Click(button.gameObject);
            Assert.DoesNotContain(socket.frames, f => f[0] == 13 && f[1] == 1);

            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
            me.Level = level;
            me.job = job;
        }

        /// <summary>
        /// The skill screen, opened from the skill bar's "become strong" bubble: the learned skills are listed by position; upgrading the chosen one
        /// asks 13_4 for it, and the learned list that answers shows its new level. Without the
        /// gold the next level costs, nothing is asked.
        /// </summary>
        [Fact]
        public void TheSkillScreenListsTheSkillsAndAnUpgradeAsksForTheChosenOne()
        {
            MeVo me = MeVo.instance;
            int level = me.Level;
            uint gold = me.gold;
            me.Level = 20;
            me.gold = 5000;
            Skills(1101, 1102);
            // from level 20 a skill that can go up lights "become strong" on the skill bar; its
            // bubble leads to the skill screen
            EnterMap(20001, 501);
            Transform main = Singleton<MainView>.Instance.gameObject.transform;
            Player.Click(main.Find("skill/container/jineng/btn_Strong").gameObject);
            Player.Run(2);
            Player.Click(Singleton<MainBubbleView>.Instance.gameObject.transform.Find("ScrollView/Grid/Go_NormalSkill").gameObject);
            Player.Run(3);
            Transform view = Singleton<SkillNewView>.Instance.gameObject.transform;
            List<string> names = new List<string>();
            foreach (SkillViewListItem item in view.Find("rightBG/panel/gr_skillList").GetComponentsInChildren<SkillViewListItem>())
            {
                names.Add(item.transform.Find("gr_nameContainer/lab_skillName").GetComponent<UILabel>().text + " " + item.transform.Find("gr_nameContainer/lab_skillLV").GetComponent<UILabel>().text);
            }
            Assert.True(names.Count == 2, "skills " + MeVo.instance.skills.Count + ", rows " + view.Find("rightBG/panel/gr_skillList").childCount + ", open " + Singleton<SkillNewView>.Instance.IsOpened);
            Assert.Equal(new List<string> { "Slash LV.1", "Whirlwind LV.1" }, names);
            // the tabs are one group: the pet tab turns the normal tab off, and back
            Player.Click(view.Find("function/chb_petSkill").gameObject);
            Assert.False(view.Find("function/chb_normalSkill").GetComponent<UIToggle>().value);
            Player.Click(view.Find("function/chb_normalSkill").gameObject);
            Assert.False(view.Find("function/chb_petSkill").GetComponent<UIToggle>().value);

            socket.frames.Clear();
            Player.Click(view.Find("btnGrid/btn_upgrade").gameObject);
            Assert.Equal(new byte[] { 13, 4, 0, 0, 4, 0x4D }, socket.frames[0]);
            Skills(11012, 1102);
            Player.Run(3);
            Assert.Contains(view.Find("rightBG/panel/gr_skillList").GetComponentsInChildren<SkillViewListItem>(),
                item => item.transform.Find("gr_nameContainer/lab_skillLV").GetComponent<UILabel>().text == "LV.2");

            Skills(1101, 1102);
            me.gold = 0;
            socket.frames.Clear();
            Singleton<SkillNewView>.Instance.CloseView();
            Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Normal);
            Player.Run(3);
            view = Singleton<SkillNewView>.Instance.gameObject.transform;
            Player.Click(view.Find("btnGrid/btn_upgrade").gameObject);
            Assert.Empty(socket.frames);

            Singleton<SkillNewView>.Instance.CloseView();
            EnterMap(10000);
            Singleton<MainView>.Instance.CloseView();
            me.Level = level;
            me.gold = gold;
        }

        /// <summary>
        /// The boss handbook's upgrade: with card 1's fragments in the bag its button asks 87_2 for
        /// card 1, and the answer (level 2, 2 fragments) opens the upgrade result window with what
        /// rose, the fragments of the next level and the life gained; it closes by itself after 4 s.
        /// </summary>
        [Fact]
        public void TheBossHandbooksUpgradeAsksForTheCardWhoseAnswerShowsTheResultWindow()
        {
            Action<ushort> fragments = count => Receive(5, 1, ms =>
            {
                proto_util.writeUByte(ms, 1);
                proto_util.writeShort(ms, 1);
                proto_util.writeUInt(ms, 1);
                proto_util.writeUInt(ms, 100001);
                proto_util.writeUShort(ms, count);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUByte(ms, 1);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUShort(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0);
            });
            EnterMap(10000);
            Singleton<BossBookView>.Instance.OpenView();
            Receive(87, 1, ms => { proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); });
            fragments(3);
            Singleton<GetItemView>.Instance.CloseView();

            socket.frames.Clear();
            Player.Click(Singleton<BossBookView>.Instance.gameObject.transform.Find("btn_submit").gameObject);
            Assert.Equal(new byte[] { 87, 2, 0, 0, 0, 1 }, socket.frames[0]);
            Receive(87, 2, ms => { proto_util.writeUShort(ms, 0); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); proto_util.writeUInt(ms, 2); });
            Transform result = Singleton<BossBookUpgraView>.Instance.gameObject.transform;
            Assert.EndsWith(LanguageManager.GetWord("BossBookUpgraView_100"), Text(result, "Show/ScrollView/Grid/0/desc"));
            Assert.Equal("Fragments: 2/6", Text(result, "Show/ScrollView/Grid/0/num"));
            Assert.Equal("Gain: HP+200", Text(result, "Show/ScrollView/Grid/0/attr"));
            Assert.False(result.Find("Show/ScrollView/Grid/1").gameObject.activeSelf);
            Player.Run(150);
            Assert.False(Singleton<BossBookUpgraView>.Instance.IsOpened);
            Singleton<BossBookView>.Instance.CloseView();
            fragments(0);
        }

        [Fact]
        public void AHealthBarSlidesToItsNewValueOverTheTweenTime()
        {
            GameObject go = new GameObject("hp_bar");
            UISlider bar = go.AddComponent<UISlider>();
            bar.value = 1f;

            TweenSlider.Begin(go, 0.5f, 0.25f);
            EngineLoop.RunFrame(0.02f);
            EngineLoop.RunFrame(0.2f);
            float midway = bar.value;
            for (int i = 0; i < 10; i++)
            {
                EngineLoop.RunFrame(0.1f);
            }

            Assert.InRange(midway, 0.26f, 0.99f);
            Assert.Equal(0.25f, bar.value, 3);
            Object.Destroy(go);
            EngineLoop.RunFrame(0.02f);
        }

        [Fact]
        public void AnEffectHidesWhenItsTimeIsUpUnlessItLoops()
        {
            GameObject once = new GameObject("once");
            once.AddComponent<EffectTime>().time = 1f;
            GameObject looping = new GameObject("looping");
            EffectTime loop = looping.AddComponent<EffectTime>();
            loop.time = 1f;
            loop.loop = true;

            EngineLoop.RunFrame(0.5f);
            Assert.True(once.activeSelf);
            for (int i = 0; i < 6; i++)
            {
                EngineLoop.RunFrame(0.2f);
            }

            Assert.False(once.activeSelf);
            Assert.True(looping.activeSelf);
            Object.Destroy(once);
            Object.Destroy(looping);
            EngineLoop.RunFrame(0.02f);
        }
    }
}
