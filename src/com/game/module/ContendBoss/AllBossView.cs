/*
 * Hosts four boss sub-views (wild, random, world and contend) in one window, switched by a column
 * of toggles. Init binds each singleton sub-view to a child object of this window and routes every
 * toggle to OnStateChange. OnStateChange records the chosen BossViewType and calls ShowWinByType.
 * ShowWinByType runs CheckLevel to fall back to a type that passes its checks, opens the matching
 * sub-view, syncs its toggle and title, stores the type in lastViewType and closes the other
 * three. Update shows or hides each toggle's "hhhd" child every frame from the modes' ShowTips
 * flags.
 */
namespace com.game.module.ContendBoss
{
    using com.game.data;
    using com.game.manager;
    using Com.Game.Module.Boss;
    using Com.Game.Module.SummonBoss;
    using com.game.module.test;
    using com.game.module.WildBoss;
    using com.game.vo;
    using UnityEngine;

    internal class AllBossView : BaseView<AllBossView>
    {
        private GameObject template;
        private global::UIGrid grid;
        private global::UIScrollView scrollView;
        private global::UIToggle ckb_wild;
        private global::UIToggle ckb_random;
        private global::UIToggle ckb_world;
        private global::UIToggle ckb_contend;
        private ContendBossView contendBoss;
        private BossView worldBoss;
        private BossRandomView randomBoss;
        private WildBossView wildBoss;
        private GameObject wildTip;
        private GameObject randomTip;
        private GameObject worldTip;
        private GameObject contendTip;
        /// <summary>
        /// Page to show next. OpenView, OnStateChange and CheckLevel's fallback set it, and NONE
        /// makes ShowWinByType assign a default.
        /// </summary>
        private BossViewType viewType;
        private global::UILabel title;
        /// <summary>
        /// Last page actually shown. CheckLevel returns to it when the requested page is locked, so
        /// a click on a locked toggle leaves the window on the previous page.
        /// </summary>
        private BossViewType lastViewType;

        public override string url {
            get {
                return "UI/ContendBoss/AllBossView.assetbundle";
            }
        }

        public override bool IsShowMoney {
            get {
                return true;
            }
        }

        public override ViewLayer layerType {
            get {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        /// <summary>
        /// Only the call with state true acts. UIToggle.current identifies which of the four
        /// toggles fired, since they all share this handler.
        /// </summary>
        private void OnStateChange(bool state) {
            if (state) {
                if (global::UIToggle.current == this.ckb_wild) {
                    this.viewType = BossViewType.WILD_BOSS;
                }
                else if (global::UIToggle.current == this.ckb_random) {
                    this.viewType = BossViewType.RANDOM_BOSS;
                }
                else if (global::UIToggle.current == this.ckb_world) {
                    this.viewType = BossViewType.WORLD_BOSS;
                }
                else if (global::UIToggle.current == this.ckb_contend) {
                    this.viewType = BossViewType.CONTEND_BOSS;
                }
                this.ShowWinByType(true);
            }
        }

        /// <summary>
        /// Stores the page to show before the base class opens the window. HandleAfterOpenView then
        /// shows that page with tips turned off.
        /// </summary>
        public void OpenView(BossViewType type) {
            this.viewType = type;
            base.OpenView();
        }

        /// <summary>
        /// isTips becomes the second argument of every CheckOpenState call in CheckLevel. The
        /// open-time call passes false and toggle clicks pass true.
        /// </summary>
        private void ShowWinByType(bool isTips = true) {
            // Row 0x120 supplies the minimum level for the contend default. The same id is checked
            // for CONTEND_BOSS in CheckLevel.
            SysGuideLimitVo data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(0x120);
            if (this.viewType == BossViewType.NONE) {
                if (Singleton<BossRandomMode>.Instance.ShowTips) {
                    this.viewType = BossViewType.RANDOM_BOSS;
                }
                else if (Singleton<WildBossMode>.Instance.ShowTips) {
                    this.viewType = BossViewType.WILD_BOSS;
                }
                else if ((MeVo.instance.Level >= data.lvl) && ((Singleton<WildBossMode>.Instance.BossRefreshTimepan - SystemData.ServerTime.Instance.Timestamp) <= 0)) {
                    this.viewType = BossViewType.CONTEND_BOSS;
                }
                else {
                    this.viewType = BossViewType.WORLD_BOSS;
                }
                this.viewType = BossViewType.WORLD_BOSS;
            }
            // CheckLevel may change viewType before the switch, so the page opened is the one left
            // after the level checks.
            this.CheckLevel(isTips);
            switch (this.viewType) {
                case BossViewType.WILD_BOSS:
                    // The IsOpened check keeps a sub-view that is already visible from being
                    // opened a second time.
                    if (!Singleton<WildBossView>.Instance.IsOpened) {
                        Singleton<WildBossView>.Instance.OpenView();
                    }
                    if (!this.ckb_wild.value) {
                        this.ckb_wild.value = true;
                    }
                    this.ckb_wild.startsActive = true;
                    this.title.text = global::LanguageManager.GetWord("AllBossView_100");
                    break;
                case BossViewType.RANDOM_BOSS:
                    if (!Singleton<BossRandomView>.Instance.IsOpened) {
                        Singleton<BossRandomView>.Instance.OpenView();
                    }
                    if (!this.ckb_random.value) {
                        this.ckb_random.value = true;
                    }
                    this.ckb_random.startsActive = true;
                    this.title.text = global::LanguageManager.GetWord("AllBossView_200");
                    break;
                case BossViewType.WORLD_BOSS:
                    if (!Singleton<BossView>.Instance.IsOpened) {
                        Singleton<BossView>.Instance.OpenView();
                    }
                    if (!this.ckb_world.value) {
                        this.ckb_world.value = true;
                    }
                    this.ckb_world.startsActive = true;
                    this.title.text = global::LanguageManager.GetWord("AllBossView_300");
                    break;
                case BossViewType.CONTEND_BOSS:
                    if (!Singleton<ContendBossView>.Instance.IsOpened) {
                        Singleton<ContendBossView>.Instance.OpenView();
                    }
                    if (!this.ckb_contend.value) {
                        this.ckb_contend.value = true;
                    }
                    this.ckb_contend.startsActive = true;
                    this.title.text = global::LanguageManager.GetWord("AllBossView_400");
                    break;
            }
            // This is recorded after CheckLevel's fallback, so the next locked click has a page to
            // return to.
            this.lastViewType = this.viewType;
            // Closes the three other sub-views; the chosen one was opened in the switch above.
            this.HideAllView(this.viewType);
        }

        /// <summary>
        /// Each page maps to a panel id for OpenLevelLimitManager. A locked wild, random or world
        /// page falls back to lastViewType, or to CONTEND_BOSS when nothing has been shown yet. A
        /// contend page that fails its own check then becomes WILD_BOSS. Example: on first open
        /// with WORLD_BOSS and contend both locked, the page ends as WILD_BOSS.
        /// </summary>
        private void CheckLevel(bool isTips = true) {
            bool isLocked = false;
            switch (this.viewType) {
                case BossViewType.WILD_BOSS:
                    if (!OpenLevelLimitManager.CheckOpenState(0x75, isTips)) {
                        isLocked = true;
                    }
                    break;
                case BossViewType.RANDOM_BOSS:
                    if (!OpenLevelLimitManager.CheckOpenState(0x4a, isTips)) {
                        isLocked = true;
                    }
                    break;
                case BossViewType.WORLD_BOSS:
                    if (!OpenLevelLimitManager.CheckOpenState(0x2d, isTips)) {
                        isLocked = true;
                    }
                    break;
            }
            if (isLocked) {
                if (this.lastViewType != BossViewType.NONE) {
                    this.viewType = this.lastViewType;
                }
                else {
                    this.viewType = BossViewType.CONTEND_BOSS;
                }
            }
            if ((this.viewType == BossViewType.CONTEND_BOSS) && !OpenLevelLimitManager.CheckOpenState(0x120, isTips)) {
                this.viewType = BossViewType.WILD_BOSS;
            }
        }

        /// <summary>
        /// Each of the four sub-view singletons is given a child object of this window, so each
        /// renders inside it. HideAllView(NONE) then starts with all four closed.
        /// </summary>
        protected override void Init() {
            this.ckb_wild = this.FindInChild<global::UIToggle>("left/ckb_wild");
            this.ckb_random = this.FindInChild<global::UIToggle>("left/ckb_random");
            this.ckb_world = this.FindInChild<global::UIToggle>("left/ckb_world");
            this.ckb_contend = this.FindInChild<global::UIToggle>("left/ckb_contend");
            this.wildTip = this.ckb_wild.FindChild("hhhd");
            this.randomTip = this.ckb_random.FindChild("hhhd");
            this.worldTip = this.ckb_world.FindChild("hhhd");
            this.contendTip = this.ckb_contend.FindChild("hhhd");
            this.ckb_wild.onStateChange = this.ckb_random.onStateChange = this.ckb_world.onStateChange = this.ckb_contend.onStateChange = this.OnStateChange;
            Singleton<ContendBossView>.Instance.gameObject = this.FindChild("ContendBoss");
            Singleton<BossView>.Instance.gameObject = this.FindChild("WorldBoss");
            Singleton<BossRandomView>.Instance.gameObject = this.FindChild("RandomBoss");
            Singleton<WildBossView>.Instance.gameObject = this.FindChild("WildBoss");
            this.HideAllView(BossViewType.NONE);
            this.FindInChild<global::Button>("btn_close").onClick = delegate (GameObject o) {
                this.CloseView();
            };
            this.title = this.FindInChild<global::UILabel>("bg/title_bg/title");
        }

        /// <summary>
        /// Runs every frame, keeping each toggle's "hhhd" child in step with its mode's ShowTips
        /// flag. The contend child is always hidden.
        /// </summary>
        public override void Update() {
            this.wildTip.SetActive(Singleton<WildBossMode>.Instance.ShowTips);
            this.randomTip.SetActive(Singleton<BossRandomMode>.Instance.ShowTips);
            this.worldTip.SetActive(Singleton<BossMode>.Instance.ShowTips);
            this.contendTip.SetActive(false);
        }

        /// <summary>
        /// Closes every sub-view except the one for type; NONE closes all four.
        /// </summary>
        private void HideAllView(BossViewType type) {
            if (type != BossViewType.CONTEND_BOSS) {
                Singleton<ContendBossView>.Instance.CloseView();
            }
            if (type != BossViewType.WORLD_BOSS) {
                Singleton<BossView>.Instance.CloseView();
            }
            if (type != BossViewType.RANDOM_BOSS) {
                Singleton<BossRandomView>.Instance.CloseView();
            }
            if (type != BossViewType.WILD_BOSS) {
                Singleton<WildBossView>.Instance.CloseView();
            }
        }

        private void OnCloseClick(GameObject obj) {
            this.CloseView();
        }

        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();
            this.ShowWinByType(false);
        }

        /// <summary>
        /// Closes all four sub-views, which live on this window's child objects, so none stays open
        /// after the window closes.
        /// </summary>
        protected override void HandleBeforeCloseView() {
            base.HandleBeforeCloseView();
            this.HideAllView(BossViewType.NONE);
        }

        /// <summary>
        /// NONE means no page has been chosen yet. It triggers the default selection in
        /// ShowWinByType and the CONTEND_BOSS fallback in CheckLevel.
        /// </summary>
        public enum BossViewType : int
        {
            NONE = 0,
            WILD_BOSS = 1,
            RANDOM_BOSS = 2,
            WORLD_BOSS = 3,
            CONTEND_BOSS = 4
        }
    }
}
