/*
 * Shows the NPC shop's goods in a fixed grid of 20 slots. OpenView selects the NPC shop type in
 * StoreMode and asks it for items before the base open. Init clones the template slot into the
 * grid and wires the click handlers. After the view opens, it prepares the purchase alert view
 * once, shows the diamond balance, and fills the slots and the auto-refresh label. While
 * subscribed, StoreMode and RoleMode updates redraw the goods and the balance. Clicking a slot
 * passes its 1-based position and item data to StoreShopAlertView. The refresh button asks for
 * confirmation first, then sends a refresh request through StoreControl.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using com.game.Public.Message;
using com.game.consts;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.data;

namespace com.game.module.Store
{
    public class NPCShopView : BaseView<NPCShopView>
    {
        private Button btn_refresh;
        private Button btn_npcHead;
        /// <summary>
        /// Slot transforms in grid order; slot i shows storeItems[i].
        /// </summary>
        private List<Transform> commonGoodsList;
        private UIScrollView commonGoodsListScrollView;
        private UIGrid commonGoodsGrid;
        private GameObject shopItem;
        private UILabel refreshLabel;
        private UILabel moneyValueLabel;
        /// <summary>
        /// Ensures StoreShopAlertView.Init runs only once for this view instance.
        /// </summary>
        private bool isInstantiationAlertView = false;
        private List<PCustomDataType.PShopItem> storeItems;
        /// <summary>
        /// When true, the next showRightGoods skips the grid reposition (keeping the scroll
        /// position) and then clears the flag.
        /// </summary>
        public bool isClickBuy = false;
        private long myMoney;
        public override string url
        {
            get
            {
                return "UI/Mall/NPCShopView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                return 85;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Order matters: initView creates commonGoodsList and the template slot, which
            // initClick then clones.
            initView();
            initClick();
            initTextLanguage();
        }
        private void initView()
        {
            btn_refresh = this.FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_refresh");
            
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                CloseView();
            };
            refreshLabel = this.FindInChild<UILabel>("duihuan/StoreView/mainView/temp/txt_refresh");
            moneyValueLabel = this.FindInChild<UILabel>("duihuan/StoreView/mainView/temp/moneyValue");
            commonGoodsListScrollView = this.FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
            commonGoodsGrid = this.FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            // The template slot "01" stays visible and becomes the first of the 20 slots.
            shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");

            commonGoodsList = new List<Transform>();
            commonGoodsList.Add(shopItem.GetComponent<Transform>());
            shopItem.SetActive(true);

            // After every reposition, the scroll view snaps back to its start position.
            commonGoodsGrid.onReposition += commonGoodsListScrollView.ResetPosition;
        }
        private void initClick()
        {
            // The list already holds the template, so 19 clones are added; AddChild parents each
            // clone under the grid.
            while (commonGoodsList.Count < 20)
            {
                GameObject itemObj = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
                Transform objTransfrom = itemObj.GetComponent<Transform>();
                commonGoodsList.Add(objTransfrom);
            }
            //设置商品item按钮
            foreach (Transform item in commonGoodsList)
            {
                Button itemBtn = item.gameObject.GetComponent<Button>();
                // Every slot shares one handler, which works out which slot was clicked from the
                // GameObject it receives.
                itemBtn.onClick = commonItemOnClick;
            }
            this.btn_refresh.onClick = refreshOnClick;
        }
        private void initTextLanguage()
        {
            this.btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }

        // 点击关闭按钮
        private void closeOnClick(GameObject go)
        {
            this.CloseView();
        }
        private void refreshOnClick(GameObject go)
        {
            RefreshVo refreshInfo = Singleton<StoreMode>.Instance.GetRefreshInfo(StoreShopConst.StoreType.SHOPTYPE_NPCSHOP);
            // A missing record or a money type of 0 is treated as no refresh available, so only a
            // message is shown.
            if (refreshInfo == null || refreshInfo.moneyType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), MessageManager.ShowType.NORMAL);
                return;
            }
            // The prompt joins localized fragments with the refresh cost, the currency name and
            // refreshInfo.num.
            string confirmText = LanguageManager.GetWord("StoreShopView.refreshTip1") + refreshInfo.money + VoUtils.GetMoneyType(refreshInfo.moneyType) + LanguageManager.GetWord("StoreShopView.refreshTip21") + refreshInfo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");
            // OK calls refreshSureOnClick; cancel has no callback, so the dialog simply closes.
            ConfirmMgr.Instance.ShowCommonAlert(confirmText, "STROE_REFRESH", refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }
        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType shopType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            // Nothing is redrawn here; the slots change only when StoreMode raises dataUpdated.
            Singleton<StoreControl>.Instance.RefreshStore((byte)shopType);
        }
        private void refreshCancelOnClick(GameObject go)
        {
            DateTime nowTime = TimeUtil.GetServerDateTime();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            StoreShopConst.StoreType shopType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            // The alert view is prepared before any slot can be clicked.
            instanticationAlertView();
            updateMoneyInfo();
            showRightGoods();
            updateOtherInfo();
        }
        public override void OpenView()
        {
            // The shop type must be set before CheckAndGetStoreItems, and showRightGoods and
            // commonItemOnClick later read the same storeMode.shopType.
            Singleton<StoreMode>.Instance.shopType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            base.OpenView();
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Resetting the flag means the next open repositions the grid normally.
            isClickBuy = false;
        }
        public override void Clear()
        {
            if (commonGoodsList != null)
            {
                commonGoodsList.Clear();
            }
            base.Clear();
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public override void Update()
        {
            base.Update();
        }
        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler, so the two lists must
            // stay in step.
            Singleton<StoreMode>.Instance.dataUpdated += updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated += updateRoleMoneyInfoHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= updateRoleMoneyInfoHandler;
        }
        private void updateMoneyInfo()
        {
            // Only the diamond balance is shown in the label.
            myMoney = MeVo.instance.diamond;
            moneyValueLabel.text = myMoney.ToString();
            // Goods are redrawn so that price colours follow the new balance.
            showRightGoods();
        }
        private bool bMove = false;
        private void updateRoleMoneyInfoHandler(object sender, int code)
        {
            // Other RoleMode updates are ignored; only fortune changes refresh the balance.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }
        private void updateOtherInfo()
        {
            // NGUI colour markup wraps the label text and the time text; each [-] closes the
            // colour opened before it.
            refreshLabel.text = "[8b7560]" + LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + "[-][5e4641]" + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr() + "[-]";
        }
        private void updateCommonGoodsHandler(object sender, int code)
        {
            updateOtherInfo();
            showRightGoods();
        }
        private void showRightGoods()
        {
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PCustomDataType.PShopItem> storeItems = storeMode.GetStoreItems(storeMode.shopType);
            // With no item list, the slots keep whatever they last showed.
            if (storeItems == null)
            {
                return;
            }
            int gridNum = storeMode.GetGridNum();
            for (int i = 0; i < commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                // Each slot is switched on first, then hidden if there is no item for it; with 12
                // items, slots 0 to 11 are filled and 12 to 19 are hidden.
                item.gameObject.SetActive(true);
                if (i < storeItems.Count)
                {
                    updateCommonGoods(item, storeItems[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            if (!isClickBuy)
            {
                commonGoodsGrid.Reposition();
            }
            isClickBuy = false;
        }
        private void updateCommonGoods(Transform item, PCustomDataType.PShopItem shopInfo)
        {
            string goodsName = string.Empty;
            // AddMissingComponent reuses an existing container, so redrawing does not stack
            // components.
            ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
            itemContainer.setGoods(shopInfo.goodsId, 0, true);
            itemContainer.updateGoodsSprite(true);
            UISprite icon = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
            // A count of 0 greys the icon and, below, shows the sellout sprite.
            NGUITools.SetSpriteGray(icon, shopInfo.count == 0);

            //售罄,限购
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);
            UILabel allNum = NGUITools.FindInChild<UILabel>(item.gameObject, "allNum");
            allNum.text = LanguageManager.GetWord("NPCShopView_100") + "[1aba00]" + shopInfo.count + "/" + shopInfo.countLimit;
            // The count/limit label shows only for type 2 items that still have stock.
            NGUITools.SetActive(allNum, (shopInfo.type == 2 && shopInfo.count > 0));


            //物品属性
            UILabel name = item.Find("mz").GetComponent<UILabel>();
            Color goodsNameColor;
            // The name and colour are returned through out parameters.
            GoodsConst.GetNameColor(shopInfo.goodsId, out goodsName, out goodsNameColor);
            name.text = goodsName + "×" + shopInfo.num;
            name.color = goodsNameColor;

            //物品价格
            UILabel price = item.Find("price").GetComponent<UILabel>();
            price.text = string.Empty + shopInfo.price;
            // For example, a type-2 price of 100 with 80 gold shows in red, and with 120 gold in
            // green.
            price.color = GetMyMoneyByType(shopInfo.priceType) >= shopInfo.price ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
            setGoodsCostIcon(item, shopInfo);
        }
        /// <summary>
        /// Type 2 reads gold and type 1 reads diamonds; any other type returns 0, so any positive
        /// price in that type shows as unaffordable.
        /// </summary>
        private long GetMyMoneyByType(byte moneyType)
        {
            if (moneyType == 2)
            {
                return MeVo.instance.gold;
            }
            else if (moneyType == 1)
            {
                return MeVo.instance.diamond;
            }
            else
            {
                return 0;
            }
        }
        private void setGoodsCostIcon(Transform item, PCustomDataType.PShopItem shopInfo)
        {
            UIAtlas commAtlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            var sp = item.Find("jb").GetComponent<UISprite>();
            // The common atlas is assigned before the sprite name, so the name is looked up in
            // that atlas.
            item.Find("jb").GetComponent<UISprite>().atlas = commAtlas;
            sp.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
        }

        private void commonItemOnClick(GameObject go)
        {
            // 100 marks "not found"; positions are 1-based, so clicking the third slot gives 3 and
            // reads storeItems[2].
            byte nowIndex = 100;
            ItemContainer item = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
            for (byte i = 0; i < commonGoodsList.Count; i++)
            {
                if (commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == item)
                {
                    nowIndex = (byte)(i + 1);
                    break;
                }
            }
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PCustomDataType.PShopItem> storeItems = storeMode.GetStoreItems(storeMode.shopType);
            // A click outside the slot list, or with no item data, does nothing.
            if (nowIndex == 100 || storeItems == null)
            {
                return;
            }
            PCustomDataType.PShopItem buyItem = storeItems[nowIndex - 1];
            // Sold-out items do not open the purchase alert.
            if (buyItem.count == 0)
            {
                return;
            }
            clickOpenTips(item.GoodsId, nowIndex, buyItem);
        }
        private void clickOpenTips(uint GoodsId, byte pos, PCustomDataType.PShopItem shopItem)
        {
            ///装备
            SysEquipVo equipVo = null;
            ///道具
            SysItemVo itemVo = null;
            // Exactly one of equipVo and itemVo is looked up; the other stays null.
            if (GoodsConst.IsEquip(GoodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            // The balance passed in is the one in the item's own price currency.
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, itemVo, equipVo, GetMyMoneyByType(shopItem.priceType));
        }
        private void instanticationAlertView()
        {
            if (!isInstantiationAlertView)
            {
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(this.gameObject, "duihuan/StoreView/alertView"));
            }
            isInstantiationAlertView = true;
        }

        private void fta(GameObject obj)
        {
            CloseView();
        }
    }
}
