/*
 * A shop window that shows up to twenty goods slots for the store type held in StoreMode, the
 * player's balance in that store's currency, the next auto-refresh time and a paid manual refresh.
 * OpenView stores the type in StoreMode and asks it to check and fetch items before the base view
 * opens. HandleAfterOpenView then sets up the purchase alert, the balance (which also redraws the
 * goods), the refresh text and the title, and for two store types requests the currency from its
 * module. Data-update events from StoreMode and the currency modules re-run the balance and goods
 * drawing, so price colours follow the balance. Clicking a slot maps it to a 1-based position and
 * hands that item to StoreShopAlertView.
 */
namespace com.game.module.Store
{
    using com.game.module.test;
    using UnityEngine;
    using System.Collections.Generic;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using com.game.consts;
    using com.game.data;
    using System;
    using com.game.manager;
    using Com.Game.Module.PvpDuel;
    using com.game.sound;
    using Com.Game.Module.ClimbTower;
    using Com.Game.Module.Guild;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using com.game.module.Experience;
    using com.game.module.CrossTeamDuel;
    using LitJson;

    public class StoreShopView : BaseView<StoreShopView>
    {
        private Button btn_refresh;
        private Button btn_npcHead;
        /// <summary>
        /// Slot transforms: the template slot "01" at index 0 plus the clones added in initClick,
        /// twenty in all. Index i shows goods[i], and the position passed on for buying is i + 1.
        /// </summary>
        private List<Transform> commonGoodsList;
        private UIScrollView commonGoodsListScrollView;
        private UIGrid commonGoodsGrid;
        private GameObject shopItem;
        private UILabel refreshLabel;
        private UILabel moneyValueLabel;
        private UISprite moneyIcon;
        private UILabel titleLabel;
        private UISprite npcSayLabel;
        private UILabel lab_source;
        /// <summary>
        /// Guards StoreShopAlertView.Init so that it runs on the first open only; nothing here
        /// resets it.
        /// </summary>
        private bool isInstantiationAlertView;
        private List<PShopItem> storeItems;
        /// <summary>
        /// When true, the next showRightGoods skips the grid reposition once and then clears the
        /// flag; it is also cleared on close.
        /// </summary>
        public bool isClickBuy;
        /// <summary>
        /// Balance in the current store's currency, set by updateMoneyInfo. It colours prices and
        /// is passed to the alert view.
        /// </summary>
        private long myMoney;
        /// <summary>
        /// Template divider that UpdateGunzi clones into gunziGrid when more dividers are needed.
        /// </summary>
        private GameObject gunzi;
        private UIGrid gunziGrid;
        private bool bMove;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        /// <summary>
        /// Order matters: initView must run first, because initClick clones shopItem into
        /// commonGoodsList and assigns btn_refresh, both found there.
        /// </summary>
        protected override void Init()
        {
            this.initView();
            this.initClick();
            this.initTextLanguage();
        }

        /// <summary> 初始化页面 </summary>
        private void initView()
        {
            gunziGrid = NGUITools.FindInChild<UIGrid>(this.gameObject, "mainView/right/goodsListContainer/gunziGrid");
            gunzi = NGUITools.FindChild(this.gameObject, "mainView/right/goodsListContainer/gunziGrid/gunzi");
            this.btn_refresh = FindInChild<Button>("mainView/btn_refresh");
            this.refreshLabel = FindInChild<UILabel>("mainView/txt_refresh");
            this.npcSayLabel = FindInChild<UISprite>("mainView/npctalk");
            this.moneyIcon = FindInChild<UISprite>("mainView/jb");
            this.moneyValueLabel = FindInChild<UILabel>("mainView/moneyValue");

            this.commonGoodsListScrollView = FindInChild<UIScrollView>("mainView/right/goodsListContainer");
            this.commonGoodsGrid = FindInChild<UIGrid>("mainView/right/goodsListContainer/grid");
            this.shopItem = FindChild("mainView/right/goodsListContainer/grid/01");
            this.commonGoodsList = new List<Transform>();
            // The template itself becomes slot 0, so the list starts with one entry and initClick
            // adds nineteen clones.
            this.commonGoodsList.Add(this.shopItem.GetComponent<Transform>());
            this.shopItem.SetActive(true);
            // Every grid reposition also resets the scroll view, so a full redraw returns the list
            // to its start.
            this.commonGoodsGrid.onReposition += this.commonGoodsListScrollView.ResetPosition;
            this.lab_source = this.FindInChild<UILabel>("mainView/lab_source");
        }

        /// <summary> 初始化响应 </summary>
        private void initClick()
        {
            // Fills the list to a fixed twenty slots. showRightGoods loops over this list, so a
            // store with more than twenty items shows only its first twenty.
            while (this.commonGoodsList.Count < 20)
            {
                GameObject go = NGUITools.AddChild(this.commonGoodsGrid.gameObject, this.shopItem.gameObject);
                Transform item = go.GetComponent<Transform>();
                this.commonGoodsList.Add(item);
            }

            foreach (var item in this.commonGoodsList)
            {
                GameObject go = item.gameObject;
                Button btn = go.GetComponent<Button>();
                // Assigns rather than adds the handler, so each slot has only this click handler;
                // the clicked GameObject is mapped back to its index in commonGoodsList.
                btn.onClick = this.commonItemOnClick;
            }
            
            this.btn_refresh.onClick = this.refreshOnClick;
        }

        // 初始化字面内容
        private void initTextLanguage()
        {
            btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }


        // 关闭
        private void closeOnClick(GameObject go)
        {
            this.CloseView();
        }

        private void refreshOnClick(GameObject go)
        {

            // A null info or a moneyType of 0 means no paid refresh is left: show a message and
            // stop without asking.
            RefreshVo vo = Singleton<StoreMode>.Instance.GetRefreshInfo();
            if (vo == null || vo.moneyType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"));
                return;
            }

            // Builds the prompt from pieces: the tip prefix, the cost amount with the currency
            // name for moneyType, then the remaining refresh count num between the two tail texts.
            string content = LanguageManager.GetWord("StoreShopView.refreshTip1") +
                    vo.money + VoUtils.GetMoneyType(vo.moneyType) +
                    LanguageManager.GetWord("StoreShopView.refreshTip21")
                    + vo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");

            // Only the OK button has a callback (refreshSureOnClick); cancelling just closes the
            // prompt.
            ConfirmMgr.Instance.ShowCommonAlert(content, "STROE_REFRESH", this.refreshSureOnClick,
                LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // The store type is cast to byte for the request; the new goods come back through
            // StoreMode.dataUpdated into updateCommonGoodsHandler.
            Singleton<StoreControl>.Instance.RefreshStore((byte)shopType);
        }

        private void refreshCancelOnClick(GameObject go)
        {
            DateTime time = TimeUtil.GetServerDateTime();            
        }

        protected override void HandleAfterOpenView()
        {
            // The alert view is set up before any slot can be clicked. updateMoneyInfo sets
            // myMoney and already redraws the goods, so price colours use the current balance.
            base.HandleAfterOpenView();
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            instanticationAlertView();
            updateMoneyInfo();

            showRightGoods();
            updateOtherInfo();
            setTitle(shopType);
            // Spirit soul and guild contribution are held by their own modules and are requested
            // here. Their replies arrive through the dataUpdated handlers, which run
            // updateMoneyInfo again.
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                Singleton<ClimbTowerMode>.Instance.RequestSpiritSoul();
            }else if(shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                Singleton<GuildMode>.Instance.RequestGuildContribution();
            }
        }
        private void setTitle(StoreShopConst.StoreType shopType)
        {
            UIAtlas commonAtlas = Singleton<AtlasManager>.Instance.GetAtlas("common");

            this.moneyIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            string shopTypeName = string.Empty;
            // The general and guild store types have no case here, so shopTypeName stays empty and
            // the label shows only the "StoreShopView_800" prefix.
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                shopTypeName = LanguageManager.GetWord("StoreShopView_300");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                shopTypeName = LanguageManager.GetWord("StoreShopView_400");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                shopTypeName = LanguageManager.GetWord("StoreShopView_500");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                shopTypeName = LanguageManager.GetWord("StoreShopView_600");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                shopTypeName = LanguageManager.GetWord("StoreShopView_700");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                shopTypeName = LanguageManager.GetWord("StoreShopView_900");
            }
            this.lab_source.text = LanguageManager.GetWord("StoreShopView_800") + shopTypeName;

         

            // The header icon depends on the store type, drawn from the CommonIcon atlas set
            // above.
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByStoreType(shopType);
        }

        // 打开
        public void OpenView(StoreShopConst.StoreType shopType)
        {
            // shopType must be stored before base.OpenView, because HandleAfterOpenView and every
            // handler read it back from StoreMode.
            Singleton<StoreMode>.Instance.shopType =  shopType;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            base.OpenView();
        }

        // 关闭
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            this.isClickBuy = false;
            // Stops pending fade and hide timers so they do not act on the NPC speech sprite after
            // the view is closed.
            vp_Timer.CancelAll("fadeOutSayContent");
            vp_Timer.CancelAll("hideSayContent");
        }

        // 清理
        public override void Clear()
        {
            // Only the list of transforms is emptied; the slot GameObjects stay as children of the
            // grid.
            if (null != this.commonGoodsList)
            {
                this.commonGoodsList.Clear();
            }
            base.Clear();
        }

      

        public override void Destroy()
        {
            base.Destroy();
        }


        public override bool isDestroy
        {
            get { return false; }
        }

        public override void Update()
        {
            base.Update();
           
        }

        #region 事件

        /// <summary>
        /// Each subscription here has a matching unsubscribe in CancelUpdateHandler, so a new
        /// currency source needs an entry in both.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated += this.updateCommonGoodsHandler;  
            Singleton<RoleMode>.Instance.dataUpdated += this.updateRoleMoneyInfoHandler;
            Singleton<ClimbTowerMode>.Instance.dataUpdated += this.updateSpiritPointHandler;
            Singleton<GuildMode>.Instance.dataUpdated += this.updateGuildContribution;
            Singleton<PVPDuelMode>.Instance.dataUpdated += this.updateDragonCard;
            Singleton<ExperienceMode>.Instance.dataUpdated += this.updateLivenessCard;
            Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelMode>.Instance.dataUpdated += this.updateCtdCoin;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= this.updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= this.updateRoleMoneyInfoHandler;
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= this.updateSpiritPointHandler;
            Singleton<GuildMode>.Instance.dataUpdated -= this.updateGuildContribution;
            Singleton<PVPDuelMode>.Instance.dataUpdated -= this.updateDragonCard;
            Singleton<ExperienceMode>.Instance.dataUpdated -= this.updateLivenessCard;
            Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelMode>.Instance.dataUpdated -= this.updateCtdCoin;
        }
        //更新余额
        private void updateMoneyInfo()
        {
            // Maps the store type to its currency. A type not listed keeps the previous myMoney
            // value.
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if(shopType == StoreShopConst.StoreType.SHOPTYPE_GERNAL)
            {
                this.myMoney = MeVo.instance.gold;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                this.myMoney = MeVo.instance.arenaCoin;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                this.myMoney = MeVo.instance.expedition;
            }else if(shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                this.myMoney = Singleton<ClimbTowerMode>.Instance.CurSpiritSoul;
            }
            else if(shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                this.myMoney = Singleton<GuildMode>.Instance.contribution;
            }
            else if(shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                this.myMoney = Singleton<PVPDuelMode>.Instance.DragonCard;   
            }
            else if(shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                this.myMoney = MeVo.instance.livenessCoin; 
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                this.myMoney = MeVo.instance.ctdCoin;
            }
            // Ends by redrawing the goods, so each price turns green when myMoney >= price and red
            // otherwise.
            this.moneyValueLabel.text = myMoney + "";
            this.showRightGoods();
        }

        private void updateRoleMoneyInfoHandler(object sender, int code)
        {
            // No store-type filter here: any fortune change re-reads the balance for whatever
            // store is open.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }

        private void updateSpiritPointHandler(object sender, int code)
        {

            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Acts only when both the update code and the open store type match; other codes from
            // this module are ignored.
            if (Singleton<ClimbTowerMode>.Instance.UPDATE_SPIRIT_SOUL == code && shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                this.updateMoneyInfo();
            }
        }

        private void updateGuildContribution(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if (Singleton<GuildMode>.Instance.UPDATE_CONTRIBUTION == code && shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                this.updateMoneyInfo();
            }
        }


        private void updateCtdCoin(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if (code == (int)CrossTeamDuelMode.MODIFY_DATA_TYPE.CTD_COIN_CHANGE && shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                this.updateMoneyInfo();
            }
        }


        private void updateDragonCard(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if (code == (int)PVPDuelMode.MODIFY_DATA_TYPE.DRAGONCARD && shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                this.updateMoneyInfo();
            }
        }

        /// <summary>
        /// 活跃度更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void updateLivenessCard(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if (code == (int)ExperienceMode.Update_Type.Update_LivenessCard && shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                this.updateMoneyInfo();
            }
        }

        // 更新其他信息
        private void updateOtherInfo()
        {
            // NGUI colour markup: the label part is drawn in one colour and the time string from
            // StoreMode in another, each closed by [-].
            this.refreshLabel.text = "[94643e]" + LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + "[-]" + "[961f23]" + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr() + "[-]";
        }

        // 更新商店数据
        private void updateCommonGoodsHandler(object sender, int code)
        { 
            // The refresh-time text is updated for every StoreMode code. The goods are fully
            // redrawn only on UPDATE_GOODS, while a purchase only marks its slot.
            this.updateOtherInfo();
            if (code == Singleton<StoreMode>.Instance.UPDATE_GOODS)
            {
                this.showRightGoods();
            }
            else if (code == Singleton<StoreMode>.Instance.UPDATE_BUYGOODS)
            {
                // buyPos is 1-based, like the position built in commonItemOnClick.
                this.updateViewAfterBuy(Singleton<StoreMode>.Instance.buyPos);
            }
        }

        /// <summary>
        /// 更新底部固定显示的物品
        /// </summary>
        private void showRightGoods()
        {
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            // With no goods list the slots are left as they were, and the dividers are not
            // updated.
            List<PShopItem> goods = storeMode.GetStoreItems(storeMode.shopType);

            if (null == goods)
            {
                return;
            }

            int storeNum = storeMode.GetGridNum();

            for (int i = 0; i < commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                // Each slot is switched on, then hidden again if it lies past the goods count.
                // With 7 goods, slots 0–6 are filled and 7–19 hidden.
                item.gameObject.SetActive(true);
                if (i < goods.Count)
                {
                    updateCommonGoods(item, goods[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            // Skipping the reposition also skips the scroll reset hooked to onReposition, so the
            // list keeps its place. The flag then clears, so only one redraw is affected.
            if (!this.isClickBuy)
            {
                commonGoodsGrid.Reposition();
            }
            this.isClickBuy = false;
            UpdateGunzi(goods);
        }

        private void UpdateGunzi(List<PShopItem> goods)
        {
            // One divider per two goods plus one, with integer division: 7 goods give 7/2+1 = 4
            // and 8 goods give 5.
            int gunziCount = goods.Count / 2 + 1;
            // Runs up to the larger of the existing divider count and the needed count. Missing
            // dividers are cloned and surplus ones are hidden, never destroyed.
            for (int i = 0; i < gunziGrid.transform.childCount || i < gunziCount;i++ )
            {
                GameObject divider = null;
                if (i < gunziGrid.transform.childCount)
                {
                    divider = gunziGrid.transform.GetChild(i).gameObject;
                }
                else
                {
                    // After parenting, the clone's local position and scale are reset so the grid
                    // alone decides where it sits.
                    divider = GameObject.Instantiate(gunzi);
                    divider.transform.parent = gunziGrid.transform;
                    divider.transform.localPosition = Vector3.zero;
                    divider.transform.localScale = Vector3.one;
                }
                if (i < gunziCount)
                {
                    divider.SetActive(true);
                }
                else
                {
                    divider.SetActive(false);
                }
            }
            gunziGrid.Reposition();
        }

        private void updateCommonGoods(Transform item, PShopItem shopInfo)
        {
            
            string goodsName = string.Empty;

            // AddMissingComponent reuses the container on later redraws instead of adding another.
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();

            ic.setGoods(shopInfo.goodsId, 0, true);
            ic.updateGoodsSprite(true);

            UISprite iconSprite = NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_ICON);
            // A count of 0 marks the item as sold out: the icon is greyed and the "sellout" sprite
            // shown, and commonItemOnClick ignores clicks on it.
            NGUITools.SetSpriteGray(iconSprite, shopInfo.count == 0);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);

            UILabel allNumLabel = NGUITools.FindInChild<UILabel>(item.gameObject, "allNum");
            allNumLabel.text = LanguageManager.GetWord("StoreShopView_200") + "[1aba00]" + shopInfo.count + "/" + shopInfo.countLimit;
            // The stock label shows only for time-limited items with stock left; count 3 and limit
            // 5 read "3/5" after the prefix.
            NGUITools.SetActive(allNumLabel, shopInfo.type == (int)StoreShopConst.GeneralStoreItemType.TimeLimitStoreItem && shopInfo.count > 0);

            Color nameColor;
            GoodsConst.GetNameColor(shopInfo.goodsId, out goodsName, out nameColor);

            UILabel nameLabel = item.Find("mz").GetComponent<UILabel>();

            // The name takes its colour from GoodsConst, followed by the quantity per purchase,
            // e.g. "×10".
            nameLabel.text = goodsName + " ×" + shopInfo.num;
            nameLabel.color = nameColor;

            UILabel priceLabel = item.Find("price").GetComponent<UILabel>();
            priceLabel.text = string.Empty + shopInfo.price;
            // Affordability is judged against myMoney, so it is only as fresh as the last
            // updateMoneyInfo.
            priceLabel.color = this.myMoney >= shopInfo.price  ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

            setGoodsCostIcon(item, shopInfo);
        }

        
        private void setGoodsCostIcon(Transform item, PShopItem shopInfo)
        {
            UISprite moneyLabel = item.Find("jb").GetComponent<UISprite>();
            item.Find("jb").GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // Every slot gets the same fixed sprite name, whereas the header icon depends on the
            // store type.
            moneyLabel.spriteName = "900011";
        }

        private void commonItemOnClick(GameObject go)
        {
            // 100 marks "not found"; real positions run from 1 to 20.
            byte pos = 100;
            ItemContainer itemContainer = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
            // Finds the slot by comparing its ItemContainer with the clicked one; the index i
            // becomes 1-based position i + 1.
            for (byte i = 0; i < commonGoodsList.Count; i++)
            {
                if (commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == itemContainer)
                {
                    pos = (byte)(i + 1);
                    break;
                }
            }

            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PShopItem> goods = storeMode.GetStoreItems(storeMode.shopType);
            // Stops when the clicked object is not one of the slots or the store has no goods
            // list.
            if (pos == 100 || null == goods)
            {
                return;
            }
            PShopItem shopItem = goods[pos - 1];

            // Sold-out items open nothing.
            if (shopItem.count == 0)
            {
                return;
            }

           

            clickOpenTips(itemContainer.GoodsId, pos, shopItem);
        }

        /// <summary>
        /// 打开物品提示
        /// </summary>
        private void clickOpenTips(uint GoodsId, byte pos, PShopItem shopItem)
        {
            SysEquipVo equip = null;
            SysItemVo item = null;

            // Equipment and other items come from different config tables, so exactly one of equip
            // and item is non-null when passed on.
            if (GoodsConst.IsEquip(GoodsId))
            {
                equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                item = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            // The alert gets the 1-based position, the shop entry, the config entry and the
            // current balance.
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, item, equip, myMoney);
        }



        // 实例化点击购买提示弹窗
        private void instanticationAlertView()
        {
            // Sets up the alert with the view's "alertView" child; the flag is set afterwards so
            // later opens skip this.
            if (!this.isInstantiationAlertView)
            {
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(gameObject, "alertView"));
            }
            this.isInstantiationAlertView = true;
        }


        // 淡出
        private void fadeOutSayContent()
        {
            vp_Timer.CancelAll("hideSayContent");
            // Schedules the hide after 2 seconds, the same length as the fade below, so the sprite
            // is switched off once it is transparent.
            vp_Timer.In(2, new vp_Timer.Callback(this.hideSayContent), 1, 1.0f);
            this.changeContentAlpha(2, 1, 0);
        }

        // 修改背景和文字透明度
        private void changeContentAlpha(float time, float fromAlpha, float toAlpha)
        {
            // Removes any running tween first, so the new fade starts from fromAlpha instead of
            // competing with an old one.
            TweenAlpha tweenAlpha = this.npcSayLabel.GetComponent<TweenAlpha>();
            if (null != tweenAlpha)
            {
                UnityEngine.Object.Destroy(tweenAlpha);
            }
            tweenAlpha = npcSayLabel.gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.from = fromAlpha;
            tweenAlpha.to = toAlpha;
            tweenAlpha.style = UITweener.Style.Once;
            tweenAlpha.method = (UITweener.Method)25;
            tweenAlpha.duration = time;
        }

        private void hideSayContent()
        {
            NGUITools.SetActive(this.npcSayLabel, false);
        }

        private void updateViewAfterBuy(byte pos)
        {
            //更新右侧显示
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(commonGoodsList[pos - 1].gameObject, "sellout"), true);
        }

        #endregion
       
    }
}
