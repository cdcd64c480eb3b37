/*
 * Hosts a tabbed window whose toggles switch between the appraisal, advanced appraisal, zhuanxi,
 * zhuanzhi, exchange and reborn panels. Each panel is a singleton view bound to a child object in
 * Init. OpenIdentifyView maps a requested view type to a tab, and OpenView notes whether the bag
 * was open. HandleAfterOpenView then turns on the chosen toggle one frame later, so that tab's
 * state handler opens the panel and sets the title. A locked tab switches back to the previously
 * opened one. Update refreshes the tab tip sprites once per second, and closing shuts every panel
 * and reopens the bag if it was closed on entry.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.module.Task;
using com.game.consts;
using game.module.Alchemy.Reborn;
using System.Collections.Generic;
using System.Collections;
using Com.Game.Module.Role;
using Com.Game.Module.Exchange;
using Com.Game.Module.Equip;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyMainView : BaseView<IdentifyMainView>
    {
        public enum NAVIGATION_TYPE
        {
            NAV_IDENTIFY = 1,   // 鉴定
            NAV_GAOJI_IDENTIFY,// 高级鉴定
            NAV_ZHUANXI,   //转铸
            NAV_ZHUANZHI, //转职
            NAV_COMPOSE,// 合成
            NAV_REBORN,//重生
            NAV_EXCHANGE,//兑换
        }
        /// <summary>
        /// Picks which toggle HandleAfterOpenView turns on; it starts at reborn and is overwritten
        /// by OpenIdentifyView and by each tab handler that opens a panel.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_REBORN;
        private UILabel txtTitle;
        public UIToggle chkIdentify = null;
        public UIToggle chkGaojiIdentify = null;
        public UIToggle chkZhuanxi = null;
        public UIToggle chkZhuanzhi = null;
        public UIToggle chkDuihuan;

        /// <summary>
        /// The tab last opened successfully; a locked tab sets this toggle back on instead.
        /// </summary>
        UIToggle curTab;
        public UIToggle chkReborn = null;
        public UISprite hhhd_Reborn = null;
        public UISprite hhhd_Duihuan = null;

        /// <summary>
        /// Item id handed from OpenIdentifyView to the appraisal panel. Either appraisal tab resets
        /// it to 0 after use, so later tab switches open with no preset item.
        /// </summary>
        uint openId;

        /// <summary>
        /// Set when opening this window closed the bag view, so closing the window reopens it.
        /// </summary>
        bool fromBag = false;

        private UISprite hhhd_Identify;
        private UISprite hhhd_GaojiIdenfity;

        public override string url
        {
            get
            {
                return "UI/Identify/Identify.assetbundle";
            }
        }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { this.CloseView(); };
            txtTitle = FindInChild<UILabel>("bg/title");

            chkIdentify = FindInChild<UIToggle>("function/chb_menu_identify");
            chkGaojiIdentify = FindInChild<UIToggle>("function/chb_menu_gaoji_identify");
            chkZhuanxi = FindInChild<UIToggle>("function/chb_menu_zhuanxi");
            chkZhuanzhi = FindInChild<UIToggle>("function/chb_menu_zhuanzhi");
            chkDuihuan = FindInChild<UIToggle>("function/chb_menu_exchange");
            chkReborn =  FindInChild<UIToggle>("function/chb_menu_reborn");

            // Each tip sprite is the "hhhd" child of its tab's toggle; Update shows or hides it.
            hhhd_Identify = this.chkIdentify.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_GaojiIdenfity = this.chkGaojiIdentify.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_Duihuan = this.chkDuihuan.gameObject.FindInChild<UISprite>("hhhd");

            // Every panel singleton is bound to its child object and hidden here; only the tab
            // handlers show them.
            Singleton<IdentifyView>.Instance.gameObject = this.FindChild("identify");
            Singleton<IdentifyView>.Instance.gameObject.SetActive(false);

            Singleton<EquipZhuanXiView>.Instance.gameObject = this.FindChild("changejob");
            Singleton<EquipZhuanXiView>.Instance.gameObject.SetActive(false);

            Singleton<EquipZhuanZhiView>.Instance.gameObject = this.FindChild("changezhi");
            Singleton<EquipZhuanZhiView>.Instance.gameObject.SetActive(false);

            Singleton<ActExchangeView>.Instance.gameObject = this.FindChild("ActExchangeView");
            Singleton<ActExchangeView>.Instance.gameObject.SetActive(false);

            Singleton<RebornView>.Instance.gameObject = this.FindChild("Reborn");
            Singleton<RebornView>.Instance.gameObject.SetActive(false);

            chkIdentify.value = false;
            hhhd_Reborn= this.chkReborn.gameObject.FindInChild<UISprite>("hhhd");

            chkIdentify.onStateChange = onIdentifyStateChange;
            chkGaojiIdentify.onStateChange = onGaojiIdentifyStateChange;
            chkZhuanxi.onStateChange = onZhanxiStateChange;
            chkZhuanzhi.onStateChange = onZhanzhiStateChange;
            chkDuihuan.onStateChange = onDuihuanStateChange;
            chkReborn.onStateChange = onRebornStateChange;
        }
        public override void OpenView()
        {
            // A non-null bag view object is taken to mean the bag is open; it is closed and
            // remembered for reopening.
            if (Singleton<GoodsView>.Instance.gameObject != null)
            {
                Singleton<GoodsView>.Instance.CloseView();
                fromBag = true;
            }
            base.OpenView();
        }

        /// <summary>
        /// Types first, compose, reborn, zhuanzhi and exchange map to their tabs; again and any
        /// other type map to advanced appraisal. For example OpenIdentifyView(first, 5) sets
        /// NAV_IDENTIFY and openId 5, so the appraisal panel opens on item 5.
        /// </summary>
        public void OpenIdentifyView(IdentifyView.IdentifyViewType type = IdentifyView.IdentifyViewType.again, uint id = 0)
        {
            openId = id;
            if (type == IdentifyView.IdentifyViewType.first)  // 鉴定
                this.currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;
            else if (type == IdentifyView.IdentifyViewType.compose)   // 合成
                this.currentClickNavID = NAVIGATION_TYPE.NAV_COMPOSE;
            else if (type == IdentifyView.IdentifyViewType.reborn)   // 重生
                this.currentClickNavID = NAVIGATION_TYPE.NAV_REBORN;
            else if (type == IdentifyView.IdentifyViewType.zhuanzhi)   //转职
                this.currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANZHI;
            else if (type == IdentifyView.IdentifyViewType.exchange)   // 兑换
                this.currentClickNavID = NAVIGATION_TYPE.NAV_EXCHANGE;
            else
                this.currentClickNavID = NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY;

            OpenView();

        }

        /// <summary>
        /// Game time before which Update skips the tip refresh.
        /// </summary>
        private float nextShowTipsTime = 0;

        public override void Update()
        {
            // Throttles the refresh to once a second: a check at Time.time 10.2 sets the next one
            // after 11.2.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;

                // Each tip needs its mode's flag and, except the appraisal tip, an unlock check
                // called with false. The exchange tip also needs isFirstShow.
                NGUITools.SetActive(this.hhhd_Reborn, Singleton<RebornMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(126, false));
                NGUITools.SetActive(this.hhhd_Identify, Singleton<IdentifyMode>.Instance.ShowTips);
                NGUITools.SetActive(this.hhhd_GaojiIdenfity, Singleton<IdentifyMode>.Instance.ShowTips2 && OpenLevelLimitManager.CheckOpenState(176, false));
                NGUITools.SetActive(this.hhhd_Duihuan,Singleton<ExchangeMode>.Instance.IsShowHHHD && OpenLevelLimitManager.CheckOpenState(97, false)&& Singleton<ExchangeMode>.Instance.isFirstShow);
            }
        }

        /*
         * 鉴定
         *
         * **/
        private void onIdentifyStateChange(bool state)
        {
            if (state)
            {
                // UIToggle.current is the toggle whose change fired this handler.
                this.curTab = UIToggle.current;
                this.currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;
                Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.first, openId);
                txtTitle.text = LanguageManager.GetWord("IdentifyMainView_100");
                // Cleared so that later switches to this tab do not reuse the item.
                openId = 0;
            }
            else
            {
                Singleton<IdentifyView>.Instance.CloseView();
            }
        }

        /*
         * 重生
         *
         * **/
        private void onRebornStateChange(bool state)
        {
            if (state)
            {
                this.curTab = UIToggle.current;
                this.currentClickNavID = NAVIGATION_TYPE.NAV_REBORN;
                Singleton<RebornView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("IdentifyMainView_500");
            }
            else
            {
                Singleton<RebornView>.Instance.CloseView();
            }
        }


        /*
         * 高级鉴定
         *
         * **/
        private void onGaojiIdentifyStateChange(bool state)
        {
            if (state)
            {
                // The unlock check here passes true, unlike those in Update. On failure the
                // previous tab is turned back on, or chkIdentify if none has been opened yet.
                if (OpenLevelLimitManager.CheckOpenState(176, true))
                {
                    this.curTab = UIToggle.current;
                    this.currentClickNavID = NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY;
                    Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.again, openId);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_200");
                    openId = 0;
                }
                else
                {
                    if (curTab == null)
                        curTab = chkIdentify;
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<IdentifyView>.Instance.CloseView();
            }
        }


        /*
         * 转铸
         *
         * **/
        private void onZhanxiStateChange(bool state)
        {
            if (state)
            {
                // When the feature is locked, the previously opened tab is turned back on, which
                // also hides this tab's selection.
                if (OpenLevelLimitManager.CheckOpenState(187, true))
                {
                    this.curTab = UIToggle.current;
                    this.currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANXI;
                    Singleton<EquipZhuanXiView>.Instance.OpenView(0);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_300");
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<EquipZhuanXiView>.Instance.CloseView();
            }
        }

        //装备转职
        private void onZhanzhiStateChange(bool state)
        {
            if (state)
            {
                // Same lock handling as the zhuanxi tab, with unlock check 224.
                if(OpenLevelLimitManager.CheckOpenState(224,true))
                {
                    this.curTab = UIToggle.current;
                    this.currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANZHI;
                    Singleton<EquipZhuanZhiView>.Instance.OpenView(0);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_600");
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<EquipZhuanZhiView>.Instance.CloseView();
            }
        }
        /*
         * 兑换
         *
         * **/
        private void onDuihuanStateChange(bool state)
        {
            if (state)
            {
                // Uses the same unlock check 97 that gates the exchange tip in Update.
                if(OpenLevelLimitManager.CheckOpenState(97,true))
                {
                    this.curTab = UIToggle.current;
                    this.currentClickNavID = NAVIGATION_TYPE.NAV_EXCHANGE;
                    Singleton<ActExchangeView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_700");
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<ActExchangeView>.Instance.CloseView();
            }
        }


        /// <summary>
        /// Waits one frame with yield return 0, then sets startsActive and turns the toggle on,
        /// which fires its state handler.
        /// </summary>
        IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Closes all five panels whatever tab was active, then reopens the bag only if this window
        /// closed it on entry.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<IdentifyView>.Instance.CloseView();
            Singleton<EquipZhuanXiView>.Instance.CloseView();
            Singleton<EquipZhuanZhiView>.Instance.CloseView();
            Singleton<RebornView>.Instance.CloseView();
            Singleton<ActExchangeView>.Instance.CloseView();

            if (fromBag)
            {
                Singleton<GoodsView>.Instance.OpenView();
                fromBag = false;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Turning the stored tab's toggle on fires that tab's state handler, which opens the
            // matching panel and sets the title. A type with no tab here (compose) opens the reborn
            // tab, the window's default.
            switch (currentClickNavID)
            {
                case IdentifyMainView.NAVIGATION_TYPE.NAV_IDENTIFY:
                    chkIdentify.StartCoroutine(delayToChangeToggle(chkIdentify));
                    break;
                case IdentifyMainView.NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY:
                    chkGaojiIdentify.StartCoroutine(delayToChangeToggle(chkGaojiIdentify));
                    break;
                case IdentifyMainView.NAVIGATION_TYPE.NAV_ZHUANXI:
                    // The coroutine is hosted on chkReborn's object; the toggle passed as the
                    // argument decides which tab turns on.
                    chkReborn.StartCoroutine(delayToChangeToggle(chkZhuanxi));
                    break;
                case IdentifyMainView.NAVIGATION_TYPE.NAV_ZHUANZHI:
                    chkReborn.StartCoroutine(delayToChangeToggle(chkZhuanzhi));
                    break;
                case IdentifyMainView.NAVIGATION_TYPE.NAV_EXCHANGE:
                    chkDuihuan.StartCoroutine(delayToChangeToggle(chkDuihuan));
                    break;
                case IdentifyMainView.NAVIGATION_TYPE.NAV_REBORN:
                default:
                    chkReborn.StartCoroutine(delayToChangeToggle(chkReborn));
                    break;
            }
        }

    }
}
