/*
 * Hosts the mall window, which holds a row of tab toggles and two embedded sub-views, MallView and
 * ConversionView, each bound to a child object of this view. Callers pick an OpenType and optional
 * extras through one of the OpenView overloads, which store them and open the base view.
 * HandleAfterOpenView then turns on the matching toggle, and the toggle handlers decide which
 * sub-view is shown. In TW_CHECK function mode every entry point forces the Item tab and most tabs
 * are hidden. Red-dot sprites follow flags on the MallMode singleton through its dataUpdated
 * event.
 */
namespace com.game.module.Mall
{
    using com.game.consts;
    using com.game.module.test;
    using System;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class MallShopView : BaseView<MallShopView>
    {
        private UISprite bind_hhhd;
        public UIToggle btn_item;
        public UIToggle btn_limit;
        public UIToggle btn_bind;
        public UIToggle btn_dh;
        public UIToggle btn_vip;
        /// <summary>
        /// Tab to select on the next open; every OpenView overload writes it before base.OpenView.
        /// </summary>
        private OpenType openType = OpenType.Item;
        private UISprite hhhd_item;
        /// <summary>
        /// Store type handed to ConversionView when the exchange tab is switched on.
        /// </summary>
        private StoreShopConst.StoreType ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
        /// <summary>
        /// Sub-tab passed to MallMode on the next tab switch; onToggleChange resets it to 1 after
        /// each use, so only the first switch after an open uses a caller's value.
        /// </summary>
        private byte subType = 1;
        /// <summary>
        /// One-shot flag set by OpenPushGoods and cleared in HandleAfterOpenView before the goods
        /// lookup.
        /// </summary>
        public bool isPushGoods;
        public OpenShopViewCallBack openShopViewcallback;

        protected override void GC()
        {
            base.GC();
            // Runs after base.GC and unbinds the main texture from the material of the "kuang"
            // sprite's atlas.
            FindInChild<UISprite>("kuang").atlas.spriteMaterial.SetTexture("_MainTex", null);
        }

        protected override void Init()
        {
            gameObject.FindInChild<Button>("bg/btn_close").onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.btn_item = base.gameObject.FindInChild<UIToggle>("bg/function/grid/0btn_menu_item");
            this.btn_limit = base.gameObject.FindInChild<UIToggle>("bg/function/grid/1btn_menu_limit");
            this.hhhd_item = this.btn_limit.gameObject.FindInChild<UISprite>("hhhd");
            this.btn_bind = base.gameObject.FindInChild<UIToggle>("bg/function/grid/2btn_menu_bind");
            this.bind_hhhd = base.FindInChild<UISprite>("bg/function/grid/2btn_menu_bind/hhhd");
            this.bind_hhhd.SetActive(false);
            FindChild("bg/function/LowSprite").transform.localPosition = new Vector3(0f, -304.6f, 0f);
            this.btn_dh = base.gameObject.FindInChild<UIToggle>("bg/function/grid/3btn_menu_duihuan");
            this.btn_vip = base.gameObject.FindInChild<UIToggle>("bg/function/grid/4btn_menu_vip");
            // The two sub-views take over child objects of this view, so their visibility is
            // driven from here rather than from their own asset loads.
            Singleton<MallView>.Instance.gameObject = base.gameObject.FindChild("mall");
            Singleton<MallView>.Instance.CloseView();
            Singleton<ConversionView>.Instance.gameObject = base.gameObject.FindChild("duihuan");
            Singleton<ConversionView>.Instance.CloseView();
            // Four tabs share one handler, which uses UIToggle.current to tell which one fired;
            // the exchange tab gets its own handler.
            this.btn_bind.onStateChange = this.btn_item.onStateChange = this.btn_limit.onStateChange = this.btn_vip.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
            this.btn_dh.onStateChange = new UIToggle.OnStateChange(this.onConversionChage);
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.btn_item.transform.localPosition = new Vector3(0f, 0f, 0f);
                this.FindInChild<UISprite>("bg/function/LowSprite").transform.localPosition = new Vector3(-2f, -60f, 0f);
                this.btn_limit.SetActive(false);
                this.btn_bind.SetActive(false);
                this.btn_dh.SetActive(false);
            }
            // The new VIP tab is hidden in every function mode, so OpenType.Vip_new only takes
            // effect through code that sets btn_vip.value.
            this.btn_vip.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MallMode>.Instance.IsChangeList = false;
            // Setting a toggle's value fires its onStateChange handler, which opens the sub-view.
            // OpenType.VIP selects the bind tab, and BindDiamond has no branch here, so it selects
            // no toggle.
            if (this.openType == OpenType.Item)
            {
                this.btn_item.value = true;
            }
            else if (this.openType == OpenType.Limit)
            {
                this.btn_limit.value = true;
            }
            else if (this.openType == OpenType.VIP)
            {
                this.btn_bind.value = true;
            }
            else if (this.openType == OpenType.Conversion)
            {
                this.btn_dh.value = true;
            }
            else if (this.openType == OpenType.Vip_new)
            {
                this.btn_vip.value = true;
            }
            if (this.isPushGoods)
            {
                this.isPushGoods = false;
                // The page doubles as the tab to open, so the buy dialog opens over the tab that
                // was just selected; when no goods match the page and ID, nothing extra opens.
                PCustomDataType.PLimitGoods goods = Singleton<MallMode>.Instance.GetLimitGoods(Singleton<MallMode>.Instance.PushGoodsPage, Singleton<MallMode>.Instance.PushGoodsID);
                if (goods != null)
                {
                    Singleton<MallView>.Instance.buyView.OpenView(goods, Singleton<MallMode>.Instance.PushGoodsPage);
                }
            }
            this.hhhd_item.SetActive(Singleton<MallMode>.Instance.isShowShopRedTips);
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler; removal matches a fresh delegate of the same method
            // on the same instance.
            Singleton<MallMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // The two codes are tested separately; the VIP code drives the bind tab's dot, and the
            // shop-tips code drives the limit tab's dot.
            if (code == Singleton<MallMode>.Instance.UPDATE_VIP_RED_POINT_UPDATE)
            {
                this.bind_hhhd.SetActive(Singleton<MallMode>.Instance.VipRedPoint);
            }
            if (code == Singleton<MallMode>.Instance.UPDATE_VIP_SHOP_RED_TIPS)
            {
                this.hhhd_item.SetActive(Singleton<MallMode>.Instance.isShowShopRedTips);
            }
        }

        public override void Destroy()
        {
            Singleton<ConversionView>.Instance.Clear();
            Singleton<MallView>.Instance.Clear();
            // Sub-views and MallMode's left list are cleared before the base teardown, since
            // isDestroy is true and the view is rebuilt on the next open.
            Singleton<MallMode>.Instance.list_leftItem.Clear();
            base.Destroy();
        }

        protected override void HandleBeforeCloseView()
        {
            // Embedded sub-views are closed first so none stays visible once this view closes.
            Singleton<ConversionView>.Instance.CloseView();
            Singleton<MallView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        private void onToggleChange(bool state)
        {
            // Toggles also fire when switched off; only the newly selected tab acts.
            if (state)
            {
                Singleton<MallMode>.Instance.subType = this.subType;
                // The shop tips flag ends up true only while the limit tab is selected.
                Singleton<MallMode>.Instance.isShowShopRedTips = UIToggle.current == this.btn_limit;
                // After OpenLimitView(3), the first tab switch sends 3 to MallMode and later
                // switches send 1.
                this.subType = 1;
                Singleton<ConversionView>.Instance.CloseView();
                if (UIToggle.current == this.btn_item)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Item);
                }
                else if (UIToggle.current == this.btn_limit)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Limit);
                }
                else if (UIToggle.current == this.btn_bind)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.BindDiamond);
                }
                else if (UIToggle.current == this.btn_vip)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Vip_new);
                    // Only the new VIP tab turns on MallView's tab strip here.
                    Singleton<MallView>.Instance.TabObj.SetActive(true);
                }
            }
        }

        private void onConversionChage(bool state)
        {
            if (state)
            {
                // Closes the mall sub-view first so the exchange view replaces it.
                Singleton<MallView>.Instance.CloseView();
                Singleton<ConversionView>.Instance.OpenView(this.ConversionViewOpenType);
            }
        }

        public void OpenLimitView(byte subType)
        {
            // The same flow as the overloads below, but it also fixes the exchange store type to
            // PVP duel.
            this.openType = OpenType.Limit;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            this.subType = subType;
            this.ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
            base.OpenView();
        }

        public void OpenView(OpenType openType, byte subType, OpenShopViewCallBack callback = null)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            this.subType = subType;
            this.ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
            base.OpenView();
            // The callback is stored only after base.OpenView returns.
            this.openShopViewcallback = callback;
        }

        public void OpenPushGoods()
        {
            this.isPushGoods = true;
            // PushGoodsPage is cast straight to OpenType, so page 2 opens the Limit tab; this
            // relies on the enum's explicit values.
            this.OpenView((OpenType)Singleton<MallMode>.Instance.PushGoodsPage, (StoreShopConst.StoreType)6);
        }

        /// <summary>
        /// Leaves subType unchanged, so a tab switch after this open sends whatever subType
        /// currently holds, which is 1 unless OpenLimitView or the subType overload set it and no
        /// tab switch has used it yet.
        /// </summary>
        public void OpenView(OpenType openType, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            this.ConversionViewOpenType = _conversionViewOpenType;
            base.OpenView();
        }

        /// <summary>
        /// The same as the overload above, but it also stores the callback after opening.
        /// </summary>
        public void OpenView(OpenType openType, OpenShopViewCallBack callback, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            this.ConversionViewOpenType = _conversionViewOpenType;
            base.OpenView();
            this.openShopViewcallback = callback;
        }

        public override string url =>
            "UI/Mall/MallShopView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.TopLayer;

        public override bool IsShowMoney =>
            true;

        /// <summary>
        /// The view object is destroyed on close, which is why Destroy clears the shared sub-view
        /// state.
        /// </summary>
        public override bool isDestroy =>
            true;

        protected override bool IsNeedGC =>
            true;

        /// <summary>
        /// The numbers are fixed because OpenPushGoods casts a page number into this type.
        /// </summary>
        public enum OpenType
        {
            Item = 1,
            Limit = 2,
            VIP = 3,
            Conversion = 4,
            BindDiamond = 5,
            Vip_new = 6
        }
    }
}
