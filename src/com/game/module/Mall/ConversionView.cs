/*
 * Hosts a row of tab toggles for several exchange stores and hands the store contents to the
 * StoreShopView singleton, whose gameObject Init binds to this view's StoreView child. OpenView
 * records the store type to show. HandleAfterOpenView then turns on the matching toggle and calls
 * setTabView, which opens StoreShopView for the first toggle that is on and enabled. Closing,
 * clearing and destroying this view pass on to StoreShopView.
 */
using com.game.consts;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.module.Store;
using UnityEngine;
using com.game.sound;

namespace com.game.module.Mall
{
    class ConversionView : BaseView<ConversionView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy { get { return false; } }

        public UIToggle toggle1;
        public UIToggle toggle2;
        public UIToggle toggle3;
        public UIToggle toggle4;
        public UIToggle toggle6;
        public UIToggle toggle7;

        /// <summary>
        /// The store tab to select on open; OpenView overwrites this default.
        /// </summary>
        public StoreShopConst.StoreType openType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
        protected override void Init()
        {
            toggle1 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle1");
            toggle2 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle2");
            toggle3 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle3");
            toggle4 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle4");
            toggle6 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle6");
            toggle7 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle7");
            toggle1.onStateChange = onToggleChange;
            toggle2.onStateChange = onToggleChange;
            toggle3.onStateChange = onToggleChange;
            toggle4.onStateChange = onToggleChange;
            toggle6.onStateChange = onToggleChange;
            toggle7.onStateChange = onToggleChange;
            // Starting with every toggle off means that turning one on in HandleAfterOpenView is a
            // real state change.
            toggle1.value = toggle2.value = toggle3.value = toggle4.value = toggle6.value =toggle7.value= false;
            // StoreShopView is drawn inside this view's hierarchy rather than from its own asset.
            Singleton<StoreShopView>.Instance.gameObject = FindChild("StoreView");
        }

        public void OpenView(StoreShopConst.StoreType shopType)
        {
            openType = shopType;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Tab 7 is shown only when GameConfig.isFuncOpen(219) holds.
            toggle7.SetActive(GameConfig.isFuncOpen(219));
            // A store type not listed here leaves the toggles as they are, and setTabView then
            // opens whichever tab is already on, if any.
            switch (openType)
            {
                case StoreShopConst.StoreType.SHOPTYPE_ARENA:
                    toggle1.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_PVPDUEL:
                    toggle2.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI:
                    toggle3.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_YUANZHENG:
                    toggle4.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_LIVENESS:
                    toggle6.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_CTD:
                    toggle7.value = true;
                    break;
            }
            // Also covers the case where the chosen toggle was already on, so no state-change
            // callback ran.
            setTabView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<StoreShopView>.Instance.CloseView();
        }

        /// <summary>
        /// Reacts only to a toggle turning on, so a tab switch that turns one toggle off and
        /// another on opens the store once.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                setTabView();
            }
        }

        /// <summary>
        /// Checks toggles in order from 1 to 7 and the first one that is on and enabled wins; a
        /// disabled toggle component is skipped even if it is on.
        /// </summary>
        private void setTabView()
        {
            if (toggle1.value && toggle1.enabled)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_ARENA);
            }
            else if (toggle2.value && toggle2.enabled)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_PVPDUEL);
            }
            else if (toggle3.value && toggle3.enabled)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
            }
            else if (toggle4.value && toggle4.enabled)
            {
				Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_YUANZHENG);
            }
            else if (toggle6.value && toggle6.enabled)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_LIVENESS);
            }
            else if (toggle7.value && toggle7.enabled)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_CTD);
            }
        }

       
        /// <summary>
        /// Clears the embedded store view before this view's own clear.
        /// </summary>
        public override void Clear()
        {
            Singleton<StoreShopView>.Instance.Clear();
            base.Clear();
        }

        /// <summary>
        /// Clears the embedded store view before this view is destroyed.
        /// </summary>
        public override void Destroy()
        {
            Singleton<StoreShopView>.Instance.Clear();
            base.Destroy();
        }

    }
}
