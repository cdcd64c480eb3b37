/*
 * Builds a tabbed screen whose six toggles share one change handler that opens or closes the
 * shared sub-views and sets the title. If a mount tab is level-locked, the handler selects the
 * creature tab instead. OpenView records the full-UI flag and the starting tab. After the base
 * open, HandleAfterOpenView selects that tab, which runs the handler. Red-dot markers are
 * refreshed on open and whenever MountMode, TrumpMode, TrumpEquipMode or GoodsMode report an
 * update. Closing and destroying the screen cascade to the sub-views.
 */
using Com.Game.Module.Trump;
using Com.Game.Module.Role;
using Proto;
using com.game;
using com.game.module.test;
using com.game.manager;
using UnityEngine;
using com.game.Public.Message;
using System.Linq.Expressions;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Companion-creature screen; its tabs switch between the creature list (TrumpListView), its bonds
    /// (FetterShowView) and the two mount views (MountView), which share this panel's child objects.
    /// </summary>
    class TrumpView : BaseView<TrumpView>
    {
        #region UI

        /// <summary>
        /// Returned by IsFullUI and set only by OpenView, so it holds the argument from the most
        /// recent OpenView call.
        /// </summary>
        private bool _isFullUI;

        /// <summary>
        /// 0 selects the creature tab on open, and any other value selects btn_Mount.
        /// </summary>
        public int m_OpenView;
        public UIToggle btnAllPet;
        public UIToggle btnPet;
        /// <summary>
        /// btn_Mount opens MountView with false and btn_MountD with true, and both pass through the
        /// same level check.
        /// </summary>
        public UIToggle btn_Mount,btn_MountD;
        GameObject goToggle;
        public UIToggle btnFetter;
        public UIToggle btnPetGroup;
        public GameObject tipsPet;
        public GameObject tipsGroup;
        public GameObject tipsAllPet;
        public GameObject tipsMount;
        public UILabel lab_title;
        #endregion

        public EventDelegate.Callback UpdateCallback;

        public TrumpView()
        {


        }
        public override string url
        {
            get { return "UI/Trump/TrumpView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 4; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return _isFullUI; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool waiting
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => { this.CloseView(); };
            lab_title = FindInChild<UILabel>("title/txt");
            // The sub-views are bound to child objects of this panel and closed right away, so
            // each stays hidden until its tab opens it.
            Singleton<MountView>.Instance.gameObject = FindChild("MountView");
            Singleton<MountView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.gameObject = NGUITools.FindChild(gameObject, "trumplist");
            Singleton<TrumpListView>.Instance.tipGo = NGUITools.FindChild(gameObject, "tips/skillTips");
            Singleton<TrumpListView>.Instance.CloseView();
            // The tips container is switched on here, so each tooltip inside it controls its own
            // visibility.
            NGUITools.FindChild(gameObject, "tips").SetActive(true);

            btnAllPet = NGUITools.FindInChild<UIToggle>(gameObject, "function/pet");
            btnPet = NGUITools.FindInChild<UIToggle>(gameObject, "function/trump");
            btnPetGroup = NGUITools.FindInChild<UIToggle>(gameObject, "function/lingbao");
            btnFetter = NGUITools.FindInChild<UIToggle>(gameObject, "function/jiban");
            goToggle = NGUITools.FindChild(gameObject, "function");
            btn_Mount = NGUITools.FindInChild<UIToggle>(gameObject, "function/menu_preview");
            //坐骑 
            btn_MountD = NGUITools.FindInChild<UIToggle>(gameObject, "function/menu_s");
            tipsPet = NGUITools.FindChild(btnPet.gameObject, "tips");
            tipsAllPet = NGUITools.FindChild(btnAllPet.gameObject, "tips");
            tipsGroup = NGUITools.FindChild(btnPetGroup.gameObject, "tips");
            tipsMount = NGUITools.FindChild(btn_Mount.gameObject, "tips");

            // All four markers start hidden; UpdateTips later decides the state of tipsAllPet and
            // tipsMount.
            tipsPet.SetActive(false);
            tipsAllPet.SetActive(false);
            tipsGroup.SetActive(false);
            tipsMount.SetActive(false);
            // The chained assignment gives all six toggles the same handler, which tells them
            // apart through UIToggle.current.
            btn_MountD.onStateChange = btn_Mount.onStateChange = btnPet.onStateChange = 
            btnAllPet.onStateChange = btnPetGroup.onStateChange = btnFetter.onStateChange = OnToggleChange;
        }

        void OnToggleChange(bool state)
        {
            // Calls for a toggle being switched off are ignored; only the toggle turning on does
            // any work.
            if (state)
            {
                if (UIToggle.current == btn_Mount)//坐骑
                {
                    if (!OpenLevelLimitManager.CheckOpenState(Singleton<MountView>.Instance.panelID, true))
                    {
                        // Selecting the creature tab runs this handler again for btnAllPet, so a
                        // locked mount tab falls back to the creature list.
                        btnAllPet.value = true;
                        return;
                    }
                    lab_title.text = LanguageManager.GetWord("TrumpView_100");
                    Singleton<TrumpListView>.Instance.CloseView();
                    Singleton<MountView>.Instance.OpenView(false);
                }
                else if (UIToggle.current == btnAllPet)//幻兽
                {
                    if (!OpenLevelLimitManager.CheckOpenState(Singleton<TrumpListView>.Instance.panelID, true))
                    {
                        // No fallback tab is chosen here, so the views stay as they were.
                        return;
                    }
                    lab_title.text = LanguageManager.GetWord("TrumpView_200");
                    Singleton<TrumpListView>.Instance.OpenView(TrumpSubViewType.Yulan);
                    // The bonds overlay is closed so that only the plain list shows.
                    Singleton<com.game.module.Trump.FetterShowView>.Instance.CloseView();
                    Singleton<MountView>.Instance.CloseView();
                }
                else if (UIToggle.current == btnFetter)//羁绊
                {
                    // The bonds are a part of the creature list (its panel/fetter), so the list opens first.
                    Singleton<TrumpListView>.Instance.OpenView(TrumpSubViewType.Yulan);
                    Singleton<com.game.module.Trump.FetterShowView>.Instance.OpenView();
                    // Unlike the other tabs, no level check runs and the title keeps the text of
                    // the previous tab.
                    Singleton<MountView>.Instance.CloseView();
                }
                else if (UIToggle.current == btn_MountD) //mountD
                {
                    if (!OpenLevelLimitManager.CheckOpenState(Singleton<MountView>.Instance.panelID, true))
                    {
                        btnAllPet.value = true;
                        return;
                    }
                    lab_title.text = LanguageManager.GetWord("TrumpView_300");
                    Singleton<TrumpListView>.Instance.CloseView();
                    Singleton<MountView>.Instance.OpenView(true);
                }
            }
        }

        public void OpenView(bool isFullUI = false,int openview = 0)
        {
            // Both values are stored before base.OpenView, so they are already set when
            // HandleAfterOpenView reads m_OpenView.
            m_OpenView = openview;
            _isFullUI = isFullUI;
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();      
            // Setting value runs OnToggleChange. For example, OpenView(false, 1) selects
            // btn_Mount, and if mounts are still locked the handler moves the selection to
            // btnAllPet.
            if (m_OpenView == 0)
            {
                btnAllPet.value = true;
                
            }else
            {
                btn_Mount.value = true;
            }

            // Update events only reach the view after it opens, so the markers are set once here.
            UpdateTips();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            TrumpSkillTips.Instance.clear();
            Singleton<TrumpListView>.Instance.CloseView();
            Singleton<com.game.module.Trump.FetterShowView>.Instance.CloseView();
            Singleton<TrumpSourceView>.Instance.CloseView();
            Singleton<MountView>.Instance.CloseView();
            // After every sub-view has closed, the two red-point checks are raised on TrumpMode so
            // its other listeners can recompute their markers.
            Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CHECK_TRUMP_RED_POINT);
            Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CHECK_TRUMP_ACTIVE_RED_POINT);

        }
        public override void RegisterUpdateHandler()
        {
            // Each subscription here has a matching removal in CancelUpdateHandler, and the two
            // lists must stay paired. Otherwise the view would go on reacting after it closes, or
            // subscribe twice.
            Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
            Singleton<MountMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            base.RegisterUpdateHandler();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
            Singleton<MountMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            base.CancelUpdateHandler();
        }

        public override void DataUpdated(object sender, int code)
        {
            // Every update code triggers the same full marker refresh.
            UpdateTips();
        }

        private void UpdatedDataWithParam(object sender, int code, object param)
        {
            // The code and param are ignored; only the markers are refreshed.
            UpdateTips();
        }

        public override void Destroy()
        {
            // The base destroy runs first. After that, the sub-views bound to this panel's
            // children are cleared and then destroyed.
            base.Destroy();
            TrumpSkillTips.Instance.clear();
            Singleton<TrumpListView>.Instance.Clear();
            Singleton<TrumpSourceView>.Instance.Clear();
            Singleton<MountView>.Instance.Clear();
            Singleton<TrumpListView>.Instance.Destroy();
            Singleton<TrumpSourceView>.Instance.Destroy();
            Singleton<MountView>.Instance.Destroy();
        }

        void UpdateTips()
        {
            // The creature-tab marker lights when any of the three flags is set. tipsPet and
            // tipsGroup are not touched here, so they stay hidden after Init.
            tipsAllPet.SetActive(Singleton<TrumpMode>.Instance.ShowTips || Singleton<TrumpMode>.Instance.isCanCallTrump
                || Singleton<TrumpEquipMode>.Instance.IsShowHHHD);
            tipsMount.SetActive(Singleton<MountMode>.Instance.isShowMount);//现坐骑排序到幻兽面板
        }

        public static int ModelDisplayYOffset(uint id)
        {
            // Only id 199 gets an offset of -52; every other id gets 0.
            if(id == 199 )
                return -52;
            return 0;
        }
    }
}
