/*
 * Shows the in-battle overlay for the world boss map: the player's rank and damage, the top three
 * damage rows, exp and the encouragement bonus, all refreshed from BossMode update codes. Update
 * polls two timers. One is a revive countdown started by Revive that ends in RoleMode.ReLife. The
 * other is a quit delay set by Over that opens BossRewardView with BossMode's stored reward
 * message. TryOpen opens the view only on map 40001 and closes it elsewhere. BossMode.IsOver is
 * shared state: Over sets it, HandleAfterOpenView clears it, and Revive refuses to start while it
 * is set.
 */
namespace Com.Game.Module.Boss {
    using com.game;
    using com.game.module.battle;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using Com.Game.Module.Role;
    using Proto;
    using System;
    using UnityEngine;
    using XLua;

    [XLua.Hotfix]
    public class BossTipsView : BaseView<Com.Game.Module.Boss.BossTipsView>, BattleViewNode {
        private UILabel labMyTop;
        private UILabel labMyDamage;
        private UILabel labRevive;
        private UILabel labOver;
        private UILabel labGuwu;
        private UILabel[] labTopList;
        private UILabel[] labDamageList;
        private UILabel exeLabel;
        private Button guwuBtn;
        /// <summary>
        /// Time at which the next countdown tick may run.
        /// </summary>
        private float reviveTime;
        /// <summary>
        /// Zero means no quit is pending; otherwise it holds the time at which the reward view
        /// opens.
        /// </summary>
        private float quitTime;
        /// <summary>
        /// Seconds left on the revive countdown; the countdown runs only while this is above zero.
        /// </summary>
        private int time;

        public BossTipsView() : base() {
        }

        protected override void Init() {
            this.labRevive = base.FindInChild<UILabel>("revive");
            this.labMyTop = base.FindInChild<UILabel>("my/rank");
            this.labMyDamage = base.FindInChild<UILabel>("my/num");
            this.labOver = base.FindInChild<UILabel>("over");
            this.labMyTop.text = LanguageManager.GetWord("BossTipsView_100");
            this.labMyDamage.text = "0";
            // The arrays hold exactly three rows, matching the children list/1 to list/3.
            this.labTopList = new UILabel[3];
            this.labDamageList = new UILabel[3];
            this.guwuBtn = base.FindInChild<Button>("guwuTips/btn_guwu");
            this.exeLabel = base.FindInChild<UILabel>("guwuTips/expLabel/exp");
            this.labGuwu = base.FindInChild<UILabel>("guwuTips/GuwuLabel");
            this.guwuBtn.onClick = new UIWidgetContainer.VoidDelegate(this.onGuWuClick);
            for (int i = 0; i < 3; i++)
            {
                this.labTopList[i] = base.FindInChild<UILabel>("list/" + (i + 1) + "/name");
                // Rows start empty until the first UPDATE_TIPS fills them.
                this.labTopList[i].text = null;
                this.labDamageList[i] = base.FindInChild<UILabel>("list/" + (i + 1) + "/num");
                this.labDamageList[i].text = null;
            }
        }

        private void onGuWuClick(GameObject go)
        {
            // When the total encouragement count equals the combined diamond and gold maximum, a
            // message is shown instead of opening WorldBossCopyGuwuView.
            if (Singleton<BossMode>.Instance.AllAddTimes == (BossMode.MaxdiamCount + BossMode.MaxgoldCount))
            {
                MessageManager.Show(LanguageManager.GetWord("BossTipsView_500"));
            }
            else
            {
                Singleton<WorldBossCopyGuwuView>.Instance.OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(this.labRevive, false);
            NGUITools.SetActive(this.labOver, false);
            // Clearing IsOver lets Revive work again for a new fight. The timers are zeroed so a
            // countdown or quit left over from an earlier open cannot fire.
            Singleton<BossMode>.Instance.IsOver = false;
            this.reviveTime = 0f;
            this.time = 0;
            this.quitTime = 0f;
            this.exeLabel.text = Singleton<BossMode>.Instance.exp.ToString();
            // The bonus is AllAddTimes times ten, so 3 shows 30. The trailing "[-]" is the NGUI
            // tag that ends a colour run.
            this.labGuwu.text = LanguageManager.GetWord("BossTipsView_1100") + (Singleton<BossMode>.Instance.AllAddTimes * 10) + "%[-]";
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateBossHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateBossHandler);
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_TIPS)
            {
                // A rank of zero or below shows the BossTipsView_600 text instead of a number.
                this.labMyTop.text = (Singleton<BossMode>.Instance.MyRank <= 0) ? LanguageManager.GetWord("BossTipsView_600") : Singleton<BossMode>.Instance.MyRank.ToString();
                this.labMyDamage.text = StringUtils.formatCurrency(Singleton<BossMode>.Instance.MyTotalDamge);
                for (int i = 0; i < 3; i++)
                {
                    // Rows past the end of RankList are cleared, so a shorter list leaves no stale
                    // names.
                    if (i < Singleton<BossMode>.Instance.RankList.Count)
                    {
                        PCustomDataType.PDamageRankRole role = Singleton<BossMode>.Instance.RankList[i];
                        this.labTopList[i].text = role.name;
                        this.labDamageList[i].text = StringUtils.formatCurrency(role.totalDamage);
                    }
                    else
                    {
                        this.labTopList[i].text = null;
                        this.labDamageList[i].text = null;
                    }
                }
                this.exeLabel.text = Singleton<BossMode>.Instance.exp.ToString();
            }
            else if (code == Singleton<BossMode>.Instance.UPDATE_BOSS_GUWU)
            {
                // Uses the same percent formula as on open, with a different prefix word.
                this.labGuwu.text = LanguageManager.GetWord("BossTipsView_1200") + (Singleton<BossMode>.Instance.AllAddTimes * 10) + "%[-]";
            }
        }

        public override void Update()
        {
            // The first tick runs at once because reviveTime is already in the past. After Revive
            // sets 11, it shows 10 immediately, then 9 down to 0 a second apart, so ReLife comes
            // about ten seconds later.
            if ((this.time > 0) && (Time.time > this.reviveTime))
            {
                this.reviveTime = Time.time + 1f;
                this.ShowReviveTime();
            }
            if ((this.quitTime > 0f) && (Time.time > this.quitTime))
            {
                // Zeroing quitTime first makes the reward view open only once per Over.
                this.quitTime = 0f;
                Singleton<BossMode>.Instance.isGuwu = false;
                Singleton<BossRewardView>.Instance.OpenView(Singleton<BossMode>.Instance.rewardMsg);
            }
        }

        private void ShowReviveTime()
        {
            // The decrement comes before display, so the label starts at one less than the value
            // Revive set.
            this.time--;
            NGUITools.SetActive(this.labRevive, true);
            this.labRevive.text = this.time + LanguageManager.GetWord("BossTipsView_700");
            // At zero the label hides and the role is revived; time stays at zero, so Update stops
            // ticking.
            if (this.time == 0)
            {
                NGUITools.SetActive(this.labRevive, false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        public void Revive()
        {
            if (!Singleton<BossMode>.Instance.IsOver)
            {
                this.time = 11;
            }
        }

        public void Over(byte type)
        {
            // IsOver is set before the type check, so an unknown type still marks the fight over
            // but shows no text and schedules no quit.
            Singleton<BossMode>.Instance.IsOver = true;
            switch (type)
            {
                case 1:
                    this.labOver.text = LanguageManager.GetWord("BossTipsView_800");
                    break;

                case 2:
                    this.labOver.text = LanguageManager.GetWord("BossTipsView_900");
                    break;

                case 3:
                    this.labOver.text = LanguageManager.GetWord("BossTipsView_1000");
                    break;

                default:
                    return;
            }
            NGUITools.SetActive(this.labOver, true);
            // The label pops in at triple size and shrinks to normal scale over 0.2 seconds.
            this.labOver.transform.localScale = new Vector3(3f, 3f, 3f);
            TweenScale.Begin(this.labOver.gameObject, 0.2f, Vector3.one);
            // Update opens the reward view once this moment passes, three seconds from now.
            this.quitTime = Time.time + 3f;
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.MapId == 40001)
            {
                battle.OpenTopView();
                // The view is opened only when it is not already open; the top view is opened in
                // either case.
                if (!base.IsOpened)
                {
                    base.OpenView();
                }
                return true;
            }
            // On any other map the view is closed and false is returned.
            base.CloseView();
            return false;
        }

        public override ViewLayer layerType =>
            ViewLayer.NoneLayer;
    }
}
