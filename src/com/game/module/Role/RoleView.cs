using com.game.Module.Title;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The role screen: a property tab (attributes with the worn equipment), a lucky tab and a
    /// title tab, each a part of this window's layout.
    /// </summary>
    public class RoleView : BaseView<RoleView>
    {
        public enum ToggleType
        {
            NAV_PROPERTY = 1,
            NAV_LUCKY = 2,
            NAV_TITLE = 3,
        }

        public UIToggle ckb_shuxing;
        public UIToggle ckb_Lucky;
        public UIToggle ckb_Title;
        public Button btn_close;

        /// <summary>
        /// Tab selected after opening.
        /// </summary>
        public ToggleType currentClickNavID = ToggleType.NAV_PROPERTY;

        public override string url
        {
            get { return "UI/Role/RoleView.assetbundle"; }
        }

        /// <summary>
        /// The title panel (66) is a tab of this screen, so the panel id opens the screen on it.
        /// </summary>
        public override int panelID
        {
            get { return 66; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (GameObject go) => { CloseView(); };
            ckb_shuxing = FindInChild<UIToggle>("left/ckb_shuxing");
            ckb_Lucky = FindInChild<UIToggle>("left/ckb_Lucky");
            ckb_Title = FindInChild<UIToggle>("left/ckb_Title");
            // The layout, shared with the other player's screen, also has wing, star and spirit
            // tabs, which this screen does not serve.
            FindChild("left/ckb_wing").SetActive(false);
            FindChild("left/ckb_star").SetActive(false);
            FindChild("left/ckb_spirit").SetActive(false);

            // The tab views live in this window's layout rather than loading their own.
            Singleton<RolePropView>.Instance.gameObject = FindChild("Property");
            Singleton<RolePropView>.Instance.gameObject.SetActive(false);
            Singleton<LuckyView>.Instance.gameObject = FindChild("Lucky");
            Singleton<LuckyView>.Instance.gameObject.SetActive(false);
            Singleton<TitleView>.Instance.gameObject = FindChild("Title");
            Singleton<TitleView>.Instance.gameObject.SetActive(false);

            ckb_shuxing.onStateChange = new UIToggle.OnStateChange(onPropertyStateChange);
            ckb_Lucky.onStateChange = new UIToggle.OnStateChange(onLuckyStateChange);
            ckb_Title.onStateChange = new UIToggle.OnStateChange(onTitleStateChange);
        }

        /// <summary>
        /// Opened by its panel id: the title tab.
        /// </summary>
        public override void OpenView()
        {
            currentClickNavID = ToggleType.NAV_TITLE;
            base.OpenView();
        }

        public void OpenProView()
        {
            currentClickNavID = ToggleType.NAV_PROPERTY;
            base.OpenView();
        }

        public void OpenLucky()
        {
            currentClickNavID = ToggleType.NAV_LUCKY;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            UIToggle toggle = ckb_shuxing;
            if (currentClickNavID == ToggleType.NAV_LUCKY)
            {
                toggle = ckb_Lucky;
            }
            else if (currentClickNavID == ToggleType.NAV_TITLE)
            {
                toggle = ckb_Title;
            }
            if (toggle.value)
            {
                // Already on: the toggle raises nothing, so the tab opens here.
                OpenTab(currentClickNavID);
            }
            else
            {
                toggle.value = true;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<RolePropView>.Instance.CloseView();
            Singleton<LuckyView>.Instance.CloseView();
            Singleton<TitleView>.Instance.CloseView();
        }

        /// <summary>
        /// The tabs are not destroyed with the window, so their Clear, which undocks the shared equipment list, runs here.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            Singleton<RolePropView>.Instance.Clear();
            Singleton<LuckyView>.Instance.Clear();
        }

        private void OpenTab(ToggleType type)
        {
            currentClickNavID = type;
            switch (type)
            {
                case ToggleType.NAV_PROPERTY:
                    Singleton<RolePropView>.Instance.OpenView();
                    break;
                case ToggleType.NAV_LUCKY:
                    Singleton<LuckyView>.Instance.OpenView();
                    break;
                case ToggleType.NAV_TITLE:
                    Singleton<TitleView>.Instance.OpenView();
                    break;
            }
        }

        private void onPropertyStateChange(bool state)
        {
            if (state)
            {
                OpenTab(ToggleType.NAV_PROPERTY);
            }
            else
            {
                Singleton<RolePropView>.Instance.CloseView();
            }
        }

        private void onLuckyStateChange(bool state)
        {
            if (state)
            {
                OpenTab(ToggleType.NAV_LUCKY);
            }
            else
            {
                Singleton<LuckyView>.Instance.CloseView();
            }
        }

        private void onTitleStateChange(bool state)
        {
            if (state)
            {
                OpenTab(ToggleType.NAV_TITLE);
            }
            else
            {
                Singleton<TitleView>.Instance.CloseView();
            }
        }
    }
}
