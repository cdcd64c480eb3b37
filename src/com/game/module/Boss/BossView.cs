/*
 * Drives the world boss entry panel. It shows remaining attempts and the inspiration bonus,
 * enables the start and inspire buttons, and counts down to the boss's return when it is dead.
 * Init binds the panel's "topList" child to the `BossTopListView` singleton. Opening and closing
 * this view then opens, closes and clears that list. Both views listen to `BossMode.dataUpdated`.
 * Here `UPDATE_START` reruns Init and `UPDATE_BOSS_GUWU` refreshes the bonus text.
 */
namespace Com.Game.Module.Boss
{
    using Com.Game.Module.Manager;

    using com.game.Public.Message;

    using MessageManager = com.game.Public.Message.MessageManager;
    using com.game.module.test;
    using com.game.data;
    using com.game.consts;
    using UnityEngine;


    public class BossView : BaseView<BossView>
    {
        private UILabel leftNum;

        private Button btngw;

        private Button btnStart;

        private UILabel bossTime;

        private UILabel GuwuCount;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override int panelID
        {
            get
            {
                // This id is also the key that opens the rules window for this panel.
                return 45;
            }
        }

        protected override void Init()
        {
           

            FindInChild<Button>("bg/rule").onPress = delegate (GameObject go, bool state)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
            GameObject open = FindChild("open");
            open.SetActive(true);


            //剩余挑战次数
            leftNum = FindInChild<UILabel>("open/leftTime");

            //已经鼓舞的次数
            GuwuCount = FindInChild<UILabel>("open/GuwuTips");

            //鼓舞按钮
            btngw = FindInChild<Button>("open/btn_guwu");
            //开始挑战按钮
            btnStart = FindInChild<Button>("open/btn_start");



            //boss出现倒计时
            bossTime = FindInChild<UILabel>("open/bossTime");
            NGUITools.SetActive(bossTime, false);

            // The button state is set first, and the countdown starts only when the boss is dead,
            // using the remaining seconds from BossMode.
            UpdateBossSate();
            if (Singleton<BossMode>.Instance.isDie)
            {
                time_end = Singleton<BossMode>.Instance.countdownTime;
                NGUITools.SetActive(bossTime, true);
                UpdateBossTime();
            }

            // The ranking view has no prefab of its own, so it borrows this child once and keeps
            // it hidden until ranking data arrives.
            if (Singleton<BossTopListView>.Instance.gameObject == null)
            {
                Singleton<BossTopListView>.Instance.gameObject = FindChild("topList");
                Singleton<BossTopListView>.Instance.gameObject.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {

            // Requests fresh boss info before opening the ranking, which in turn requests the rank
            // list.
            Singleton<BossMode>.Instance.GetInfo();
            Singleton<BossTopListView>.Instance.OpenView();

            if (Singleton<ExperienceView>.Instance.IsOpened)
            {
                Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
            }

            // Each inspiration adds 10 percent, so 3 inspirations display "30%".
            GuwuCount.text = LanguageManager.GetWord("BossView_900") + Singleton<BossMode>.Instance.AllAddTimes * 10 + "%[-]";
        }

        protected override void HandleBeforeCloseView()
        {
            // The ranking lives inside this panel, so it closes together with it.
            Singleton<BossTopListView>.Instance.CloseView();
        }


        /// <summary>
        /// 析构
        /// </summary>
        public override void Destroy()
        {
            Singleton<BossTopListView>.Instance.Clear();
        }
        /// <summary>
        /// 界面打开时
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
        }

        private void SetGuwu()
        {

            // The inspire button is enabled only while attempts remain.
            if (Singleton<BossMode>.Instance.RestTimes > 0)
            {
                btngw.isEnabled = true;
            }
            else
            {
                btngw.isEnabled = false;
            }
        }

        static UIWidgetContainer.VoidDelegate cat;
        private void onGuWuClick(GameObject go)
        {
            // Inspiration is blocked once the combined count equals the diamond cap plus the gold
            // cap.
            if (Singleton<BossMode>.Instance.AllAddTimes == BossMode.MaxdiamCount + BossMode.MaxgoldCount)
            {
                MessageManager.Show(LanguageManager.GetWord("BossView_1000"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            Singleton<WorldBossCopyGuwuView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_START)
            {
                // Rerunning Init re-reads BossMode, resets the buttons and restarts the countdown
                // if the boss is dead.
                Init();
            }
            else if (code == Singleton<BossMode>.Instance.UPDATE_BOSS_GUWU)
            {
                GuwuCount.text = LanguageManager.GetWord("BossView_1100") + Singleton<BossMode>.Instance.AllAddTimes * 10 + "%[-]";
            }
        }

        private void UpdateBossSate()
        {
            // Starting requires attempts left, a living boss and no remaining cooldown. Click
            // handlers are assigned only in this branch.
            if (Singleton<BossMode>.Instance.RestTimes > 0 && !Singleton<BossMode>.Instance.isDie && Singleton<BossMode>.Instance.RestTimeLeft <= 0)
            {

                btnStart.isEnabled = true;
                leftNum.text = ColorConst.Color4Text(LanguageManager.GetWord("BossView_100")) + ColorConst.Color1Text(Singleton<BossMode>.Instance.RestTimes.ToString());
                btnStart.onClick = delegate (GameObject obj)
                {
                    Singleton<BossControl>.Instance.EnterBossScene();
                };
                btngw.onClick = onGuWuClick;
            }
            else
            {
                btnStart.isEnabled = false;
                if (Singleton<BossMode>.Instance.RestTimes <= 0)
                {
                    leftNum.text = ColorConst.Color4Text(LanguageManager.GetWord("BossView_700"));
                }
                else
                {
                    leftNum.text = ColorConst.Color4Text(LanguageManager.GetWord("BossView_100")) + ColorConst.Color1Text(Singleton<BossMode>.Instance.RestTimes.ToString());
                }
            }

            SetGuwu();
        }

        /// <summary>
        /// Seconds left until the boss returns, counted down once per second.
        /// </summary>
        private uint time_end;

        private void UpdateBossTime()
        {
            if (time_end > 0)
            {
                // The value is decremented before display, so 125 becomes 124 and shows "02:04". A
                // value of 1 shows "00:00" and hides the label on the next tick.
                time_end--;
                uint minute = time_end / 60;
                uint second = time_end % 60;
                bossTime.text = ColorConst.Color4Text(LanguageManager.GetWord("BossView_800")) + ColorConst.GreenText(string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second));
                //---计时器---
                vp_Timer.CancelAll("UpdateBossTime");
                // Pending ticks for this method are cleared before the next one is scheduled, so a
                // countdown restarted by Init does not run twice.
                vp_Timer.In(1f, UpdateBossTime, null);
            }
            else
            {
                // When the countdown ends, the label hides and the button state is recomputed so
                // that starting can become available.
                NGUITools.SetActive(bossTime, false);
                UpdateBossSate();
            }

        }


    }

}
