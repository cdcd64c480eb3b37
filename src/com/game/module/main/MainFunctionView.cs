/*
 * Drives the main screen's collapsible function menu. A toggle button shows or hides a grid of
 * mail, red packet, setting and flower buttons, and most of those close other views before opening
 * their own. Update polls the mail, red packet and flower models once per second to light red-dot
 * sprites. Opening the menu shows the top-right mask and registers a global click handler that
 * closes it on an outside click.
 */
using com.game.module.test;
using UnityEngine;
using com.game.module.Mail;
using Assets.Scripts.com.game.module.RedPacket;
using Com.Game.Module.SystemSetting;
using com.game.Module.Title;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.BossBook;

namespace com.game.module.main
{
    class MainFunctionView : BaseView<MainFunctionView>
    {
        private bool gnIsOpen = false;
        private Button btnGongNeng;
        private Button btnMail;
        private Button btnHongBao;
        private Button btnTitle;
        private Button btnSetting;
        private Button btnFlower;

        private UISprite hhd_gongneng;
        private UISprite hhhd_Mail;
        private UISprite hhhd_HongBao;
        private UISprite hhhd_flower;

        private GameObject gnObj;
        public UIGrid grid;

        private float nextShowTipsTime = 0;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        protected override void Init()
        {
            gnIsOpen = false;
            gnObj = FindChild("function/nodes");
            grid = this.FindInChild<UIGrid>("function/nodes/grid");
            var v = gnObj.transform.localPosition;
            gnObj.transform.localPosition = v;
            btnGongNeng = gameObject.GetComponent<Button>();
            btnMail = this.FindInChild<Button>("function/nodes/grid/btn_youjian");
            btnHongBao = this.FindInChild<Button>("function/nodes/grid/btn_hongbao");
            btnSetting = this.FindInChild<Button>("function/nodes/grid/btn_setting");
            btnFlower = this.FindInChild<Button>("function/nodes/grid/btn_flower");

            // Each button has a child sprite named "hhhd" that acts as its notification dot; all
            // of them start hidden until Update's first poll.
            hhd_gongneng = btnGongNeng.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_Mail = btnMail.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_HongBao = btnHongBao.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_flower = btnFlower.gameObject.FindInChild<UISprite>("hhhd");

            hhd_gongneng.SetActive(false);
            hhhd_Mail.SetActive(false);
            hhhd_HongBao.SetActive(false);
            hhhd_flower.SetActive(false);

            btnGongNeng.onClick = (go) =>
            {
                ToggleMenuSwitch();
            };
            btnMail.onPress = MailOnClick;
            btnHongBao.onPress = HongBaoOnClick;
            btnSetting.onPress = SettingOnClick;
            btnFlower.onPress = FlowerOnClick;

            // The red packet button is hidden under the TW_CHECK function mode and when IS_BANSHU
            // is set. This must happen before ReSizeGrid, which counts only active children.
            btnHongBao.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            if (GameConfig.IS_BANSHU)
            {
                btnHongBao.SetActive(false);
            }
            ReSizeGrid();
        }

        /// <summary>
        /// Fits the grid and its backing sprite to the number of active buttons. Each active button
        /// adds 56 to the sprite width and moves the grid 56 further left of -62. For example, with
        /// 4 active: son = 392 - 224 = 168, x = -454 + 168 = -286, width 224. With 7 active: son =
        /// 0, x = -454, width 392.
        /// </summary>
        private void ReSizeGrid()
        {
            int count = grid.transform.childCount;
            int activeCount = 0;
            for (int i = 0; i < count; i++)
            {
                if (grid.transform.GetChild(i).gameObject.activeSelf)
                {
                    activeCount++;
                }
            }
            int son = 392 - 56 * activeCount;
            grid.transform.localPosition = new Vector3(-454 + son, 0);
            UISprite sprite = this.FindInChild<UISprite>("function/nodes/Sprite");

            sprite.SetDimensions(56 * activeCount, 82);
            grid.Reposition();
        }

        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                // The toggle's own dot sums up the three child dots, so it lights when any of
                // mail, red packet or flower has something to show.
                hhd_gongneng.SetActive(Singleton<MailMode>.Instance.ShowTips || Singleton<RedPacketMode>.Instance.isShowRedPacket||Singleton<FlowerMode>.Instance.isShowLogRed);
                hhhd_Mail.SetActive(Singleton<MailMode>.Instance.ShowTips);
                hhhd_HongBao.SetActive(Singleton<RedPacketMode>.Instance.isShowRedPacket);
                hhhd_flower.SetActive(Singleton<FlowerMode>.Instance.isShowLogRed);
            }
        }

        /// <summary>
        /// After opening, the view hides itself and forces the menu closed, so it always starts
        /// collapsed whatever state it had before.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            gameObject.SetActive(false);
            FunctionMenuSwitch(false);
        }

        private void ToggleMenuSwitch()
        {
            FunctionMenuSwitch(!gnIsOpen);
        }

        private void FunctionMenuSwitch(bool open)
        {
            gnIsOpen = open;
            gnObj.SetActive(open);
            MainTopRightView.Instance.SetMaskVisible(gnIsOpen);
            if (gnIsOpen)
            {
                // The global click handler is registered only on the opening branch.
                UICamera.SetUIGlobalClickHandler(globalHandler, false);
            }
        }

        /// <summary>
        /// Any click while the menu is open closes it, except a click on the toggle button itself.
        /// That button's own onClick already toggles, and running both would reopen the menu
        /// straight after closing it.
        /// </summary>
        void globalHandler(GameObject target)
        {
            if (gnIsOpen && target != btnGongNeng.gameObject)
            {
                ToggleMenuSwitch();
            }
        }

        /// <summary>
        /// These handlers are bound to onPress. The state check makes them act on press-down (state
        /// true) and ignore the release.
        /// </summary>
        private void MailOnClick(GameObject go, bool state)
        {
            if (!state)
            {
                return;
            }
            ViewManager.CloseAllView(false);
            Singleton<MailView>.Instance.OpenView();
        }
        private void HongBaoOnClick(GameObject go, bool state)
        {
            if (!state)
            {
                return;
            }
            ViewManager.CloseAllView(false);
            Singleton<RedPacketView>.Instance.OpenView();
        }

        private void SettingOnClick(GameObject go, bool state)
        {
            if (!state)
            {
                return;
            }
            // The setting view opens only if feature 9 passes the open-level check. The two
            // request8 calls run whether the check passes or not.
            if (OpenLevelLimitManager.CheckOpenState(9, true))
            {
                ViewManager.CloseAllView(false);
                Singleton<SystemSettingNewView>.Instance.OpenView();
            }
            Singleton<RedPacketControl>.Instance.request8(1, 1);
            Singleton<RedPacketControl>.Instance.request8(2, 1);
        }
        private void TitleOnClick(GameObject go, bool state)
        {
            if (!state)
            {
                return;
            }
            if (OpenLevelLimitManager.CheckOpenState(66, true))
            {
                ViewManager.CloseAllView(false);
                Singleton<TitleView>.Instance.OpenView();
            }
        }

        private void FlowerOnClick(GameObject go, bool state)
        {
            if (!state)
            {
                return;
            }
            ViewManager.CloseAllView(false);
            Singleton<FlowerLogView>.Instance.OpenView();
        }

        private void BosstjOnClick(GameObject go, bool state)
        {
            if (!state)
            {
                return;
            }
            // Unlike the other handlers, this one opens its view without closing the others first.
            Singleton<BossBookView>.Instance.OpenView();
        }

    }
}
