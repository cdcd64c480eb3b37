/*
 * Runs the bag window. It builds six pages of 25 slots and fills each page's grid only when that
 * page or its neighbour is first shown, taking the goods of the current category from GoodsMode.
 * Each slot comes back through OnAddComplete, which places it, sets its lock state from the bag
 * capacity and records it in posDic by bag position. Later refreshes (UpdateGoodsInfo, UpdateCD,
 * UpdateLockState) walk posDic. Equipment ids met while filling or refreshing are batched into a
 * fight-power request, deferred 0.3 seconds while GoodsControl.canUpdateCal is false; the reply
 * arrives as a dataUpdated code that redraws the collected slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.Public.Message;
using com.game;
using com.game.module.Bag;
using Com.Game.Module.Bag;
using com.game.module.effect;
using com.game.data;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.utils;
using com.game.autoroad;
using Com.Game.Module.Tips;
using com.game.Public.core;
using com.game.sound;
using Com.Game.Module.Role.Equip;
using com.game.module.main;
using com.game.module.Mall;
using Assets.Scripts.com.game.consts;
using com.game.module.Warehouse;
using com.game.module.Guide;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.Identify;
using Com.Game.Module.Exchange;
using System;
using Com.Game.Module.Equip;
using Assets.Scripts.com.game.module.Boss.Fst;
namespace Com.Game.Module.Role
{
    using com.game.Public.core;
    /// <summary>
    /// Bag positions start at 1: slot i (0-based) on page p holds position p * 25 + i + 1, so the
    /// first slot of page 2 is position 51 and the last slot of page 5 is 150.
    /// </summary>
    public class GoodsView : BaseView<GoodsView>
    {
        /// <summary>
        /// Slots per page. Together with PageNumMax this gives 150 positions, and OnAddComplete
        /// lays them out five to a row.
        /// </summary>
        private const int PageItemNum = 25;
        /// <summary>
        /// Number of pages InitPage builds and page buttons Init wires. Pages are named "0" to "5"
        /// and buttons "1" to "6", and OnCenterFinish and OnPageBtnClick parse those names back
        /// into an index.
        /// </summary>
        private const int PageNumMax = 6;

        /// <summary>
        /// Goods id a guide asks the player to use. When OnAddComplete creates the slot that holds
        /// it, the id goes back to 0, GuideButton gets that slot's button and GuideCallback runs
        /// once scrolling stops. ChangeBagCategory also uses it to open the page holding the item
        /// when GuideCategory matches.
        /// </summary>
        public uint GuideGoodsId;
        public GoodsMode.BagCategory GuideCategory;
        /// <summary>
        /// Set to null after CheckMoveToCenter invokes it, so each guide callback fires at most
        /// once.
        /// </summary>
        public EventDelegate.Callback GuideCallback;
        public Button GuideButton;

        /// <summary>
        /// Zero-based index of the selected page, set by ChangePage and read by itemGrid and
        /// UpdateCD. curPage holds the same page counted from 1.
        /// </summary>
        private int _pageIndex;
        public PCustomDataType.PGoods currentGoods;
        /// <summary>
        /// Category whose goods fill the slots. Toggle index i selects category (BagCategory)i in
        /// onToggleChangedHandler.
        /// </summary>
        private GoodsMode.BagCategory currentShowedCategory;
        public ResetPositionDelegate ResetPositionDelegate;
        public UIToggle[] bagToggles;
        public Button closeButton;
        /// <summary>
        /// Page index to the creator that builds that page's slot views. InitPage fills it and
        /// clears it again on rebuild.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        /// <summary>
        /// Bag position to slot view. Only positions on pages already built are present, so every
        /// lookup checks ContainsKey first.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
       
        private GameObject gridGOTemplete;
        private UIGrid pageViewGrid;
        private UICenterOnChild centerOnChild;
        private UIScrollView scrollView;
        private Vector3 scale;

        private GameObject btn_extend;
        private UILabel time;
        public UISprite hhhd_compose;
        public UISprite bluecase;
        public Button btn_sort;
        public Button btn_forge;
        public Button btn_compose;
        private GameObject debrisTipsGo;
        public UISprite disable;
        private UILabel lab_capacity;
        private GameObject ConfirmViewStore;
        private Button ConfirmViewStoreClose;
        private Button ConfirmViewCanel;
        private Button ConfirmViewSure;
        private Button ConfirmViewFind;
        /// <summary>
        /// Time at which UpdateCD may next run. Update pushes it 0.2 seconds ahead each time it
        /// fires.
        /// </summary>
        private float f_CDUpdate = 0f;

        public GameObject _effectGo;
        /// <summary>
        /// Held false while the extend effect is loading, so Update does not start another load
        /// every frame until the loaded effect has been placed.
        /// </summary>
        private bool iseffectGonull = true;

        /// <summary>
        /// Set when the player sorts. While true, OnAddComplete does not start the new-item blink
        /// on slots it creates.
        /// </summary>
        public bool isSort;
        /// <summary>
        /// Pages whose slots have been requested. InitPageGrid skips any page present here, so each
        /// page is filled once per InitPage.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();
        /// <summary>
        /// Goods ids waiting for the next fight-power request. It is cleared after each send in
        /// InitPageGrid, UpdateGoodsInfo and updateBagCalFightEvent.
        /// </summary>
        private List<uint> finalPowerList = new List<uint>();
        /// <summary>
        /// Slots redrawn by UpdateBagItemList when the fight-power reply arrives. The list is
        /// emptied after that redraw.
        /// </summary>
        private List<BagItemView> bagItemList = new List<BagItemView>();
        /// <summary>
        /// Slot at position capacity + 1, over which the extend button is placed.
        /// </summary>
        private BagItemView firstLockItem;//第一个锁定位置
        /// <summary>
        /// One-based page number, equal to _pageIndex + 1 after ChangePage. UpdateGoodsInfo and
        /// UpdateEquipNewNyPowerFinal use it to limit power requests to the current page.
        /// </summary>
        private int curPage = 1;
        private Button currPageBtn;
        //当前打开的背包类型toggle
        private UIToggle currToggle;
        vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        #region BaseView<GoodsView>

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get { return "UI/Bag/BagView.assetbundle"; }
        }

        public override bool IsShowMoney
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
                return 1;
            }
        }

        /// <summary>
        /// Creator of the selected page, or null when _pageIndex has no entry in pageViewDic.
        /// </summary>
        private ItemAsynCreater itemGrid
        {
            get
            {
                if (pageViewDic.ContainsKey(this._pageIndex))
                {
                    return pageViewDic[this._pageIndex];
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Opens EquipList in bag mode as a child of this view, and only while this view is active
        /// in the hierarchy. Clear later detaches it if it is still parented here.
        /// </summary>
        public void showRolePropEquipList()
        {
            if (gameObject != null && gameObject.activeInHierarchy)
            {
                Singleton<EquipList>.Instance.setParent(this.transform, EquipList.OpenMode.BagMode);
                ViewManager.UnRegister(Singleton<EquipList>.Instance);
                Singleton<EquipList>.Instance.OpenView();
            }
        }

        /// <summary>
        /// Slot creation depends on this order of steps: the confirm panel and the page template
        /// are found and hidden, the template's item scale is read, and only then does InitPage
        /// clone the template six times. Page buttons, category toggles and their handlers are
        /// wired after that.
        /// </summary>
        protected override void Init()
        {
            // Hooks GoodsMode.dataUpdated so goods, capacity and power-reply codes reach
            // UpdateGoodsHandler.
            Singleton<GoodsView>.Instance.RegisterUpdateHandler();
            Singleton<GoodsDetailView>.Instance.RegisterUpdateHandler();

            this.closeButton = this.FindInChild<Button>("btn_close");
            this.closeButton.onClick = (e) =>
            {
                CloseView();
            };

            this.ConfirmViewStore = FindChild("ConfirmViewStore");
            this.ConfirmViewStore.SetActive(false);
            this.ConfirmViewStoreClose = this.FindInChild<Button>("ConfirmViewStore/tanchuang1/btn_close");
            this.ConfirmViewCanel = this.FindInChild<Button>("ConfirmViewStore/tanchuang1/btn_quxiao");
            this.ConfirmViewSure = this.FindInChild<Button>("ConfirmViewStore/tanchuang1/btn_queding");
            this.ConfirmViewFind = this.FindInChild<Button>("ConfirmViewStore/tanchuang1/btn_find");
            // The close and cancel buttons only hide the confirm panel. The bag itself stays open.
            ConfirmViewStoreClose.onClick = ConfirmViewCanel.onClick = (o) =>
            {
                this.ConfirmViewStore.SetActive(false);
            };
            this.ConfirmViewSure.onClick = (p) =>
            {
                Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
                this.ConfirmViewStore.SetActive(false);
                this.CloseView();
            };
            // Does nothing unless the current map type is 4. On that map it turns half AI off if
            // it is on, starts mAutoRoad, hides the panel and closes the bag.
            this.ConfirmViewFind.onClick = (e) =>
            {
                if (MapParser.Instance.MapVo.type == 4)
                {
                    if (AppMap.Instance.me.Controller.AiController.isHalfAi)
                    {
                        AppMap.Instance.me.Controller.AiController.SetHalfAi(false);
                    }
                    CoroutineManager.StartCoroutine(mAutoRoad());
                    this.ConfirmViewStore.SetActive(false);
                    this.CloseView();
                }
            };

            scrollView = this.FindInChild<UIScrollView>("content");

            btn_extend = FindChild("content/extend");
            time = this.FindInChild<UILabel>("content/extend/time");
            time.text = string.Empty;
            bluecase = this.FindInChild<UISprite>("content/extend/Sprite");
            lab_capacity = this.FindInChild<UILabel>("lab_capacity/lab_capacity");

            btn_sort = this.FindInChild<Button>("btn_sort");
            disable = this.FindInChild<UISprite>("btn_sort/disable");
            btn_forge = this.FindInChild<Button>("btn_forge");
            btn_compose = this.FindInChild<Button>("btn_compose");
            hhhd_compose = btn_compose.gameObject.FindInChild<UISprite>("hhhd");

            pageViewGrid = this.FindInChild<UIGrid>("content/PageView");
            // InitPage places each page itself at i * cellWidth, so the page grid component is
            // kept off.
            pageViewGrid.enabled = false;
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            // Called when a drag or CenterOn settles on a page, so the page index follows the
            // scroll position.
            centerOnChild.onCenterFinish = OnCenterFinish;
            gridGOTemplete = FindChild("content/PageView/grid");
            gridGOTemplete.SetActive(false);
            // A page's slots stand in rows of five, as its layout sets the grid.
            gridGOTemplete.GetComponent<UIGrid>().maxPerLine = 5;

            // Scale of the template slot, copied onto every created slot in OnAddComplete.
            scale = NGUITools.FindChild(gridGOTemplete, "item").transform.localScale;
            InitPage();

            // Button i + 1 shows page i; OnPageBtnClick subtracts 1 from the button's name.
            for (int i = 0; i < PageNumMax; i++)
            {
                this.FindInChild<Button>("pageBar/" + (i + 1)).onClick = OnPageBtnClick;
            }

            this.btn_sort.onClick = OnSortBtnClick;
            this.btn_compose.onClick = (e) =>
            {
                // Below the level in guide-limit row 176, the button opens the exchange page if
                // panel 97 passes its open check. Otherwise it runs the check for 176 with true as
                // the second argument. At or above that level it opens the identify page in its
                // again mode.
                SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(176);
                if (MeVo.instance.Level < vo.lvl)
                {
                    if (OpenLevelLimitManager.CheckOpenState(97, true))
                    {
                        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.exchange, 0);
                    }
                    else
                    {
                        OpenLevelLimitManager.CheckOpenState(176, true);
                    }
                }
                else
                {
                    Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.again, 0);
                }
            };
            this.btn_forge.onClick = (e) =>
            {
                Singleton<EquipDestroyView>.Instance.OpenView();
            };

            // Sized by BagCategory.MaxFlag, but only indexes 0 to 2 are filled. The loop below
            // skips null entries, and onToggleChangedHandler casts these indexes to categories.
            bagToggles = new UIToggle[Convert.ToInt32(GoodsMode.BagCategory.MaxFlag)];
            bagToggles[0] = this.FindInChild<UIToggle>("function/ckb_item");
            bagToggles[1] = this.FindInChild<UIToggle>("function/ckb_debris");
            bagToggles[2] = this.FindInChild<UIToggle>("function/ckb_store");

            // In TW_CHECK mode the warehouse toggle is hidden and a background sprite is moved.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                bagToggles[2].SetActive(false);

                //背包界面 灰调好难看 随便加个皮肤盖过去好了
                FindInChild<UISprite>("bg/zhuangshi").gameObject.transform.localPosition = new Vector3(533.8f, 2.6f, 0);
            }
            for (uint i = 0; i < bagToggles.Length; i++)
            {
                if (bagToggles[i] != null)
                {
                    EventDelegate.Add(bagToggles[i].onChange, new EventDelegate.Callback(onToggleChangedHandler));
                }
            }
            // Red dot on the debris toggle. Update sets it from GoodsMode.ShowDebrisTips every
            // frame.
            debrisTipsGo = NGUITools.FindChild(bagToggles[1].gameObject, "hhhd");
            debrisTipsGo.SetActive(false);
        }

        /// <summary>
        /// Opens another panel only if it passes its level check, closing the bag first unless
        /// closeSlefView is false.
        /// </summary>
        private void openOtherView(int panelId, bool closeSlefView = true)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                if (closeSlefView)
                {
                    Singleton<GoodsView>.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID(panelId);
            }
        }

        //自动寻路至水母处
        private IEnumerator mAutoRoad()
        {
            // The one second wait happens after the bag has closed and before the route starts.
            yield return new WaitForSeconds(1);
            AutoRoad.intance.MoveToNpc(100020);
        }

        /// <summary>
        /// Runs every frame. It refreshes the debris dot and the compose dot, throttles slot
        /// cooldowns to every 0.2 seconds, and switches the extend button between its countdown
        /// text and its effect.
        /// </summary>
        public override void Update()
        {
            debrisTipsGo.SetActive(Singleton<GoodsMode>.Instance.ShowDebrisTips());
            if (f_CDUpdate < Time.time)
            {
                f_CDUpdate = Time.time + 0.2f;
                this.UpdateCD();
            }
            hhhd_compose.SetActive(Singleton<IdentifyMode>.Instance.ShowTips || (Singleton<IdentifyMode>.Instance.ShowTips2 && OpenLevelLimitManager.CheckOpenState(176, false)) || Singleton<ExchangeMode>.Instance.IsShowHHHD && Singleton<ExchangeMode>.Instance.isFirstShow);

            // Seconds left on the bag cooldown, clamped at 0. For example, bagCd 1000 at timestamp
            // 940 shows 60 seconds in red.
            int timeShow = Math.Max((int)Singleton<GoodsMode>.Instance.bagCd - ServerTime.Instance.Timestamp, 0);
            if (timeShow > 0)
            {
                time.text = ColorConst.RedText(TimeUtil.GetTimeHhmmOrmmss(timeShow));
                btn_extend.GetComponent<UILabel>().text = string.Empty;
                bluecase.SetActive(false);
                // Once destroyed, _effectGo compares equal to null in Unity, so the else branch
                // loads the effect again after the countdown ends.
                if (this._effectGo != null)
                {
                    GameObject.Destroy(_effectGo);
                }
            }
            else
            {
                time.text = string.Empty;
                btn_extend.GetComponent<UILabel>().text = LanguageManager.GetWord("GoodsView_extend_2");
                if (this._effectGo == null && iseffectGonull)
                {
                    iseffectGonull = false;
                    // The load is asynchronous and can finish after the view has closed, so the
                    // callback places the effect only while IsOpened is true.
                    AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30039"), (prefab) =>
                    {
                        if (IsOpened && prefab != null)
                        {

                            this._effectGo = GameObject.Instantiate(prefab);
                            CommonEffectControler.DoGameObject(_effectGo, this.url);
                            _effectGo.SetActive(false);
                            Vector3 effect_scale = _effectGo.transform.localScale;
                            _effectGo.transform.parent = btn_extend.transform;
                            _effectGo.transform.localPosition = Vector3.zero;
                            _effectGo.transform.localScale = new Vector3(0.73f, 0.73f, 1);
                            _effectGo.transform.localEulerAngles = Vector3.zero;
                            _effectGo.SetActive(true);
                            iseffectGonull = true;
                        }
                    }, null, true, true);
                }
                bluecase.SetActive(true);

            }
        }

        /// <summary>
        /// Sets cooldown fills only for the Item category and only once the selected page is built.
        /// Page 1 covers positions 26 to 50, and empty slots are reset to 0.
        /// </summary>
        private void UpdateCD()
        {
            if (currentShowedCategory != GoodsMode.BagCategory.Item || !gridInitedDic.ContainsKey(this._pageIndex))
            {
                return;
            }
            for (int i = _pageIndex * PageItemNum + 1; i <= (_pageIndex + 1) * PageItemNum; ++i)
            {
                if (posDic.ContainsKey(i))
                {
                    if (posDic[i].pGoods == null)
                    {
                        posDic[i].item.SetCD(0f);
                    }
                    else
                    {
                        posDic[i].item.SetCD(Singleton<SkillMode>.Instance.GetUseEatCDRateByGoodsID(posDic[i].item.GoodsId));
                    }
                }
            }
        }

        /// <summary>
        /// Selecting the first toggle goes through onToggleChangedHandler. The merge id and the
        /// sort-after-open flag are reset, the capacity label is drawn, money items may be offered
        /// for use, and the equipment list is attached.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            bagToggles[0].value = true;
            Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
            Singleton<GoodsMode>.Instance.isSortAfterOpenView = false;
            this.UpdateCapacity();
            checkNeedUseMoneyItem();
            showRolePropEquipList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        /// <summary>
        /// Besides closing the child tip and detail views, it cancels any deferred power request
        /// and clears the guide goods id, so neither carries over to the next opening.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (this._effectGo != null)
            {
                GameObject.Destroy(_effectGo);
            }
            Singleton<GoodsMode>.Instance.SetYouRedTips();
            Singleton<BagTipsView>.Instance.CloseView();
            Singleton<GoodsDetailView>.Instance.CloseView();
            Singleton<GoodsSellView>.Instance.CloseView();
            Singleton<GoodsMode>.Instance.CheckCanChangeEquipRedTips();

            vp_Timer.CancelAll("updateBagCalFightEvent");
            this.GuideGoodsId = 0;
        }

        /// <summary>
        /// Goods changes redraw the slots and the label. Bag size changes redraw the label and lock
        /// state. A power reply clears isShowBagFinalTips so a later refresh may request again,
        /// then redraws the waiting slots.
        /// </summary>
        private void UpdateGoodsHandler(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                this.UpdateGoodsInfo();
                this.UpdateCapacity();
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
            {
                this.UpdateCapacity();
                this.UpdateLockState();
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_FINALPOWER_BY_BAG)
            {
                Singleton<GoodsMode>.Instance.isShowBagFinalTips = false;
                this.UpdateBagItemList();
            }
        }

        /// <summary>
        /// Used positions over capacity, for example "37/75" for 37 occupied positions in a 75-slot
        /// bag.
        /// </summary>
        private void UpdateCapacity()
        {
            lab_capacity.text = Singleton<GoodsMode>.Instance.goodsPosDic.Count + "/" + Singleton<GoodsMode>.Instance.capacity;
        }

        /// <summary>
        /// Both flags stop new-item blinking while the sort request is handled, and the current
        /// blink marks are hidden.
        /// </summary>
        private void OnSortBtnClick(GameObject go)
        {
            this.isSort = true;
            Singleton<GoodsMode>.Instance.isSort = true;
            Singleton<GoodsControl>.Instance.ReqSort();
            CloseXinTip();
        }

        /// <summary>
        /// Rebuilds all six pages from the template and empties every position and page record.
        /// Page 0 is filled at once so the first page shows immediately, and page 1 is requested
        /// asynchronously as its neighbour.
        /// </summary>
        private void InitPage()
        {
            this.posDic.Clear();
            // A reopened bag builds its pages anew.
            this.pageViewDic.Clear();
            this.gridInitedDic.Clear();
            for (int i = 0; i < PageNumMax; i++)
            {
                GameObject page = NGUITools.AddChild(pageViewGrid.gameObject, this.gridGOTemplete);
                page.SetActive(true);
                page.name = i.ToString();
                // Pages sit side by side one cellWidth apart, which is the spacing UICenterOnChild
                // scrolls between.
                page.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);
                ItemAsynCreater creater = page.AddComponent<ItemAsynCreater>();
                creater.itemTemplete = NGUITools.FindChild(page, "item");
                this.pageViewDic.Add(i, creater);
                // Each page's own grid stays off because OnAddComplete computes every slot
                // position itself.
                creater.grid.enabled = false;
            }
            this.InitPageGrid(0, false);
            this.InitPageGrid(1);
        }

        //遍历引导提示
        public void CloseXinTip()
        {
            foreach (BagItemView posCard in posDic.Values)
            {
                posCard.SetXinVisible(false);
            }
        }

        /// <summary>
        /// Requests the 25 slot views of one page once. A page outside 0 to 5 is ignored, which
        /// happens when ChangePage(5) also asks for page 6.
        /// </summary>
        private void InitPageGrid(int page, bool isAsyn = true)
        {
            if (page < 0 || page >= PageNumMax)
            {
                return;
            }
            if (gridInitedDic.ContainsKey(page))
            {
                return;
            }
            //临时处理
            Singleton<GoodsMode>.Instance.isUpdateFirstBag = false;

            gridInitedDic.Add(page, true);
            ItemAsynCreater creater = pageViewDic[page];
            // The goods dictionary is captured now and travels in each slot's tuple, so
            // asynchronous slots show the goods as they were at request time.
            Dictionary<int, PCustomDataType.PGoods> pos_goodsDic = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(currentShowedCategory);
            for (int i = 0; i < PageItemNum; i++)
            {
                // Tuple fields: item1 page grid, item2 slot index 0 to 24, item3 page index, item4
                // goods by position, item5 category. OnAddComplete unpacks them the same way.
                Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory> data =
                    new Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory>(creater.grid, i, page, pos_goodsDic, currentShowedCategory);
                // For page 1 and slot 3 this gives position 1 * 25 + 3 + 1 = 29.
                int pos = data.item3 * PageItemNum + data.item2 + 1;
                PCustomDataType.PGoods item = null;
                if (data.item5 == currentShowedCategory)
                {
                    if (data.item4.ContainsKey(pos))
                    {
                        item = data.item4[pos];
                    }
                }
                // Equipment whose equip pos is not 14 is queued for the power request sent after
                // the loop.
                if (item != null && GoodsConst.IsEquip(item.goodsId))
                {
                    SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                    if (equip.pos != 14)
                    {
                        this.finalPowerList.Add(item.id);
                    }
                }
                if (isAsyn)
                {
                    creater.AddAsyn<BagItemView>(OnAddComplete, data);
                }
                else
                {
                    creater.Add<BagItemView>(OnAddComplete, data);
                }
            }
            // Sends the queued ids now if GoodsControl allows calculation. Otherwise it defers 0.3
            // seconds and cancels any pending timer first, so several calls in a row end in one
            // request.
            if (this.finalPowerList.Count > 0)
            {
                if (!Singleton<GoodsControl>.Instance.canUpdateCal)
                {
                    vp_Timer.CancelAll("updateBagCalFightEvent");
                    vp_Timer.In(0.3f, updateBagCalFightEvent);
                }
                else
                {
                    Singleton<GoodsControl>.Instance.RequestCalcFight(1, this.finalPowerList);
                    Singleton<GoodsMode>.Instance.isShowBagFinalTips = true;
                    this.finalPowerList.Clear();
                }
            }
        }

        /// <summary>
        /// Deferred send: it sends everything queued by then, marks a reply as awaited and empties
        /// the queue.
        /// </summary>
        private void updateBagCalFightEvent()
        {
            Singleton<GoodsControl>.Instance.RequestCalcFight(1, this.finalPowerList);
            Singleton<GoodsMode>.Instance.isShowBagFinalTips = true;
            this.finalPowerList.Clear();
        }

        /// <summary>
        /// Hides each waiting slot's up arrow and redraws it with its new power data.
        /// </summary>
        private void UpdateBagItemList()
        {
            foreach (BagItemView itemCell in bagItemList)
            {
                NGUITools.SetActive(itemCell.uptips, false);
                itemCell.UpdateInfo();
            }
            this.bagItemList.Clear();
        }

        /// <summary>
        /// Places a new slot and fills it. With 5 per line, slot 7 is in column 2 and row 1, so x =
        /// 2w - 5w / 2.5 = 0 and y = -h; the five columns run from -2w to 2w.
        /// </summary>
        private void OnAddComplete(BagItemView itemView, object parm)
        {
            Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory> data =
    (Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory>)parm;
            int maxPerLine = data.item1.maxPerLine;
            float x = data.item2 % data.item1.maxPerLine * data.item1.cellWidth - data.item1.cellWidth * maxPerLine / 2.5f;
            itemView.transform.localPosition = new Vector3(x, data.item2 / data.item1.maxPerLine * -data.item1.cellHeight, 0);
            itemView.transform.localScale = scale;
            itemView.name = data.item2.ToString();
            itemView.OnClickHandler = ShowRightTips;
            // The divider dot shows on every slot except those in the last column or the last row.
            // Slot 4 (column end) and slot 20 (row 5) have none; slot 6 has one.
            NGUITools.FindChild(itemView.gameObject, "dian").SetActive((data.item2 + 1) % data.item1.maxPerLine != 0 && data.item2 + 1 <= PageItemNum - data.item1.maxPerLine);
            int pos = data.item3 * PageItemNum + data.item2 + 1;
            itemView.pos = pos;
            // Outside Debris, positions above capacity are locked and drawn with a 30x32 lock icon
            // instead of the 60x60 goods icon.
            if (IsShowLock)
            {
                itemView.isLock = itemView.pos > Singleton<GoodsMode>.Instance.capacity;
            }
            else
            {
                itemView.isLock = false;
            }
            if (itemView.isLock)
            {
                NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(30, 32);
            }
            else
            {
                NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(60, 60);
            }

            PCustomDataType.PGoods item = null;
            if (data.item5 == currentShowedCategory)
            {
                if (data.item4.ContainsKey(pos))
                {
                    item = data.item4[pos];
                }
            }
            itemView.SetInfo(item);
            // Equipment slots wait in bagItemList for the power reply and their ids join
            // finalPowerList for the next request.
            if (item != null && GoodsConst.IsEquip(item.goodsId))
            {
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                this.bagItemList.Add(itemView);
                this.finalPowerList.Add(item.id);
            }

            //当有新道具时 显示引导闪烁效果
            if (item != null)
            {
                // Goods not yet in GoodsControl.HasGoodsInfo blink as new unless a sort is in
                // progress.
                if (!Singleton<GoodsControl>.Instance.HasGoodsInfo.Contains(item))
                {
                    if (!Singleton<GoodsView>.Instance.isSort)
                    {
                        itemView.SetXinVisible(true);
                    }
                }
            }
            //道具使用指引
            if (item != null && item.goodsId == GuideGoodsId && GuideCallback != null)
            {
                GuideGoodsId = 0;
                GuideButton = itemView.item;
                CoroutineManager.StartCoroutine(CheckMoveToCenter());
            }
            // After the slot is recorded, UpdateUnLockText can place the extend button once the
            // slot at capacity + 1 exists.
            this.posDic.Add(itemView.pos, itemView);
            this.UpdateUnLockText();
        }

        // 检查是否可以点击
        private IEnumerator CheckMoveToCenter()
        {
            while (scrollView.panel.cachedGameObject.GetComponent<SpringPanel>().enabled)
            {
                yield return new WaitForSeconds(0.2f);
            }
            GuideCallback();
            GuideCallback = null;

        }

        /// <summary>
        /// Redraws every built slot with the current category's goods and lock state. When power
        /// updates are enabled and no reply is pending, it queues the equipment of the current
        /// page. With curPage 2 the position test admits positions 25 through 50.
        /// </summary>
        public void UpdateGoodsInfo()
        {
            Dictionary<int, PCustomDataType.PGoods> pos_goodsDic = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(currentShowedCategory);
            this.guideButton = null;
            this.finalPowerList.Clear();
            foreach (BagItemView itemView in posDic.Values)
            {
                PCustomDataType.PGoods item = null;
                if (pos_goodsDic.ContainsKey(itemView.pos))
                {
                    item = pos_goodsDic[itemView.pos];
                }
                if (IsShowLock)
                {
                    itemView.isLock = itemView.pos > Singleton<GoodsMode>.Instance.capacity;
                }
                else
                {
                    itemView.isLock = false;
                }
                if (itemView.isLock)
                {
                    NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(30, 32);
                }
                else
                {
                    NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(60, 60);
                }

                if (item != null && guideButton == null)
                {
                    guideButton = itemView.item;
                }
                // This check reads the goods the slot showed before SetInfo below replaces them.
                // The later check reads the new goods.
                if (item != null && GoodsConst.IsEquip(item.goodsId) && !Singleton<GoodsMode>.Instance.isShowBagFinalTips && Singleton<GoodsMode>.Instance.isUpdateEquipNewByPowerFin)
                {
                    if (itemView.pGoods != null && itemView.pGoods.pos <= curPage * PageItemNum && itemView.pGoods.pos >= (curPage - 1) * PageItemNum)
                    {
                        this.finalPowerList.Add(item.id);
                    }
                }
                itemView.setcdview((int)currentShowedCategory);
                itemView.SetInfo(item);
                if (item != null && GoodsConst.IsEquip(item.goodsId) && !Singleton<GoodsMode>.Instance.isShowBagFinalTips && Singleton<GoodsMode>.Instance.isUpdateEquipNewByPowerFin)
                {
                    if (item.pos <= curPage * PageItemNum && item.pos >= (curPage - 1) * PageItemNum)
                    {
                        this.bagItemList.Add(itemView);
                    }
                }
            }

            // Debris slots are never locked, so the extend button is hidden there.
            if (IsShowLock)
            {
                UpdateLockState();
            }
            else
            {
                btn_extend.SetActive(false);
            }

            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
            //who碰撞 背包出现两次网络请求
            if (this.finalPowerList.Count > 0 && !Singleton<GoodsMode>.Instance.isShowBagFinalTips)
            {
                if (Singleton<GoodsMode>.Instance.isUpdateEquipNewByPowerFin)
                {
                    Singleton<GoodsMode>.Instance.isUpdateEquipNewByPowerFin = false;
                }

                if (!Singleton<GoodsControl>.Instance.canUpdateCal)
                {
                    vp_Timer.CancelAll("updateBagCalFightEvent");
                    vp_Timer.In(0.3f, updateBagCalFightEvent);
                }
                else
                {
                    Singleton<GoodsControl>.Instance.RequestCalcFight(1, this.finalPowerList);
                    Singleton<GoodsMode>.Instance.isShowBagFinalTips = true;
                    this.finalPowerList.Clear();
                }
            }
        }

        /// <summary>
        /// Returns true when CurItem's first equip entry has an appraise attribute type that item's
        /// first entry lacks, and false when CurItem has no appraise attributes.
        /// </summary>
        private bool checkappraiseAttr(PCustomDataType.PGoods CurItem, PCustomDataType.PGoods item)
        {
            if (CurItem.equip[0].appraiseAttr == null)
            {
                return false;
            }
            for (int i = 0; i < CurItem.equip[0].appraiseAttr.Count; i++)
            {
                if (item.equip[0].appraiseAttr.Find(o => o.type == CurItem.equip[0].appraiseAttr[i].type) == null)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Redraws every built slot, queues current-page equipment while no reply is pending, and
        /// sends the request at once without the canUpdateCal deferral.
        /// </summary>
        private void UpdateEquipNewNyPowerFinal()
        {
            Dictionary<int, PCustomDataType.PGoods> pos_goodsDic = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(currentShowedCategory);
            foreach (BagItemView itemView in posDic.Values)
            {
                PCustomDataType.PGoods item = null;
                if (pos_goodsDic.ContainsKey(itemView.pos))
                {
                    item = pos_goodsDic[itemView.pos];
                }
                itemView.setcdview((int)currentShowedCategory);
                itemView.SetInfo(item);
                if (item != null && GoodsConst.IsEquip(item.goodsId) && !Singleton<GoodsMode>.Instance.isShowBagFinalTips)
                {
                    if (item.pos <= curPage * PageItemNum && item.pos >= (curPage - 1) * PageItemNum)
                    {
                        this.finalPowerList.Add(item.id);
                        this.bagItemList.Add(itemView);
                    }
                }
            }
            if (this.finalPowerList.Count > 0 && !Singleton<GoodsMode>.Instance.isShowBagFinalTips)
            {
                Singleton<GoodsControl>.Instance.RequestCalcFight(1, this.finalPowerList);
                Singleton<GoodsMode>.Instance.isShowBagFinalTips = true;
            }
        }
        /// <summary>
        /// Every category except Debris limits usable positions by capacity.
        /// </summary>
        private bool IsShowLock
        {
            get
            {
                return currentShowedCategory != GoodsMode.BagCategory.Debris;
            }
        }

        /// <summary>
        /// If the cached first locked slot is still at capacity + 1, only the extend button is
        /// shown. Otherwise it re-evaluates locks from that slot up to capacity + 1. For example,
        /// capacity rising from 50 to 55 with the cached slot at 51 unlocks 51 to 55 and keeps 56
        /// locked, and UpdateUnLockText then caches slot 56 if its page is built.
        /// </summary>
        private void UpdateLockState()
        {
            int pos = 0;
            if (firstLockItem != null)
            {
                pos = firstLockItem.pos;
                if (firstLockItem.pos == Singleton<GoodsMode>.Instance.capacity + 1)
                {
                    btn_extend.SetActive(true);
                    return;
                }
            }
            // Cleared so UpdateUnLockText looks up the new first locked slot.
            firstLockItem = null;
            for (int p = pos; p <= Singleton<GoodsMode>.Instance.capacity + 1; p++)
            {
                if (posDic.ContainsKey(p))
                {
                    BagItemView itemView = posDic[p];
                    itemView.isLock = itemView.pos > Singleton<GoodsMode>.Instance.capacity;
                }

            }

            UpdateUnLockText();
            btn_extend.SetActive(firstLockItem != null);
        }

        /// <summary>
        /// Caches the slot at capacity + 1 and moves the extend button over it. This happens only
        /// when that slot's page has been built.
        /// </summary>
        private void UpdateUnLockText()
        {
            if (!IsShowLock)
            {
                return;
            }
            if (firstLockItem == null)
            {
                if (posDic.ContainsKey(Singleton<GoodsMode>.Instance.capacity + 1))
                {
                    BagItemView itemView = posDic[Singleton<GoodsMode>.Instance.capacity + 1];
                    firstLockItem = itemView;
                    btn_extend.transform.position = firstLockItem.transform.position;
                    btn_extend.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Marks the page button, builds this page and the next, and scrolls to the page unless it
        /// is already centred, which keeps the OnCenterFinish call from recentring again. Before
        /// the view's GameObject exists it retries every 0.5 seconds.
        /// </summary>
        public void ChangePage(int page)
        {
            this._pageIndex = page;
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, true);
                NGUITools.SetActive(currPageBtn.highLight, false);
            }

            if (this.gameObject)
            {
                currPageBtn = FindInChild<Button>("pageBar/" + (page + 1));
                if (currPageBtn != null)
                {
                    NGUITools.SetActive(currPageBtn.background, false);
                    NGUITools.SetActive(currPageBtn.highLight, true);
                }
                InitPageGrid(page);
                InitPageGrid(page + 1);
                curPage = page + 1;
                if (this.centerOnChild.centeredObject != pageViewDic[page].gameObject)
                {
                    this.centerOnChild.CenterOn(pageViewDic[page].transform);
                }
            }
            else
            {
                vp_Timer.In(0.5f, () =>
                {
                    this.ChangePage(page);
                });
            }
        }

        /// <summary>
        /// Reads the centred page from its name ("0" to "5"). Inactive centred objects are ignored,
        /// and a name that does not parse is only logged.
        /// </summary>
        void OnCenterFinish()
        {
            if (!centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            try
            {
                int page = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(page);
            }
            catch (Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        /// <summary>
        /// With a matching guide, the page holding the guided goods opens; position 51 gives (51 -
        /// 1) / 25 = page 2. Otherwise page 0 opens. The slots are then redrawn with the new
        /// category.
        /// </summary>
        public void ChangeBagCategory(GoodsMode.BagCategory type)
        {
            currentShowedCategory = type;
            if (GuideCategory == type && GuideGoodsId > 0)
            {
                PCustomDataType.PGoods item = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(GuideGoodsId);
                Debug.LogWarning("pos:" + item.pos);
                this.ChangePage((item.pos - 1) / PageItemNum);
            }
            else
            {
                this.ChangePage(0);
            }
            UpdateGoodsInfo();
        }

        void OnPageBtnClick(GameObject go)
        {
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }

        /// <summary>
        /// Remembers the last non-warehouse toggle. The warehouse toggle acts like a button: it
        /// restores its normal look, reselects the remembered toggle, and opens the warehouse at
        /// vip 3 or above or shows the confirm panel otherwise. The other toggles switch category
        /// by their index.
        /// </summary>
        void onToggleChangedHandler()
        {
            UIToggle toggle = UIToggle.current;
            if (!toggle.Equals(bagToggles[2]))
            {
                currToggle = UIToggle.current;
            }
            if (toggle.value)
            {
                Singleton<GoodsDetailView>.Instance.CloseView();
                if (toggle.Equals(bagToggles[2]))
                {
                    bagToggles[2].FindChild("hightlight").gameObject.SetActive(false);
                    bagToggles[2].FindChild("background").gameObject.SetActive(true);
                    UIToggle.current = this.currToggle;
                    UIToggle.current.value = true;
                    if (MeVo.instance.vip >= 3)
                    {
                        Singleton<WarehouseView>.Instance.OpenView();
                        CloseXinTip();
                    }
                    else
                    {
                        bagToggles[(int)currentShowedCategory].value = false;
                        if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 1 || BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 4)
                        {
                            this.ConfirmViewStore.SetActive(true);
                        }
                        else
                        {
                            this.ConfirmViewStore.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Toggles 0 to 2 map by index to the category with that value.
                    for (uint i = 0; i < 3; i++)
                    {
                        if (toggle.Equals(bagToggles[i]))
                        {
                            ChangeBagCategory((GoodsMode.BagCategory)i);
                            break;
                        }
                    }
                }

                if (toggle.Equals(bagToggles[1]))
                {
                    CloseXinTip();
                }
                Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
            }
        }

        /// <summary>
        /// On map types 1 and 4 it closes the bag and routes to the NPC linked to panel "[175]",
        /// unless the team-follow check returns true. On other maps it shows a message.
        /// </summary>
        void OnSureClick()
        {
            if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 1 || BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 4)
            {
                if (MeVo.instance.CheckTeamFollowState(true))
                {
                    return;
                }
                Singleton<GoodsView>.Instance.CloseView();
                Singleton<MainBottomView>.Instance.ShowAutoRole(10000, 95, 129, true, true);//水晶
                SysNpcVo vo = BaseDataMgr.instance.GetSysNpcVoFromPanelId("[175]");
                AutoRoad.intance.MoveToNpc((uint)vo.npcId);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsView_500"));
            }
        }

        /// <summary>
        /// Opens the tip for a clicked slot that holds goods, closing any open equipment tip first.
        /// Equipment opens the compare tip when an item is already worn in the same equip slot of
        /// the current set, and the plain tip otherwise. Other goods open the detail view only when
        /// their id is above GoodsMode.GoodsId, after being stored in currentGoods.
        /// </summary>
        private void ShowRightTips(BagItemView cell)
        {
            ItemContainer item = cell.item;
            if (item.GoodsId != 0)
            {
                if (Singleton<EquiptTipsCompareView>.Instance.IsOpened
                    && Singleton<EquiptTipsCompareView>.Instance.gameObject.activeInHierarchy)
                {
                    Singleton<EquiptTipsCompareView>.Instance.CloseView();
                }
                if (Singleton<EquiptTipsView>.Instance.IsOpened
                     && Singleton<EquiptTipsView>.Instance.gameObject.activeInHierarchy)
                {
                    Singleton<EquiptTipsView>.Instance.CloseView();
                }
                if (item.EquipVo != null)
                {
                    Singleton<GoodsDetailView>.Instance.CloseView();

                    if (Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(cell.pGoods).pos, MeVo.instance.EquipSet) != null)
                    {
                        Singleton<EquiptTipsCompareView>.Instance.OpenView(cell.pGoods, MeVo.instance.EquipSet);
                    }
                    else
                    {
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(cell.pGoods, EquiptTipsState.BagShow, PopupRule.B_ManualRule, null, 0);
                    }
                }
                else
                {
                    string quickUseString = null;
                    string useBtnName = null;

                    currentGoods = cell.pGoods;
                    if (currentGoods.goodsId > Singleton<GoodsMode>.Instance.GoodsId)
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoods.goodsId);

                        if (itemVo.can_use == true)
                        {
                            quickUseString = LanguageManager.GetWord("Goods.QuickUse");
                            useBtnName = LanguageManager.GetWord("Goods.Use");
                        }
                        Singleton<GoodsDetailView>.Instance.OpenView();
                        Singleton<GoodsDetailMode>.Instance.UpdateGoodsDetail();
                    }
                }
            }
        }

        /// <summary>
        /// Skipped during guide types 1002 and 1003. It keeps the consumables of item subtype 2 or
        /// 4 and offers them through AutoUseMoneyItem if any remain.
        /// </summary>
        private void checkNeedUseMoneyItem()
        {
            if (GuideScriptManager.Instance.curGuideType == 1003 || GuideScriptManager.Instance
                .curGuideType == 1002)
            {
                return;
            }
            List<PCustomDataType.PGoods> itemList = Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Consumable);
            // Walks backward so RemoveAt does not shift entries that have not been checked yet.
            for (int i = itemList.Count - 1; i >= 0; i--)
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(itemList[i].goodsId);
                if (item.subtype != 2 && item.subtype != 4)
                {
                    itemList.RemoveAt(i);
                }
            }
            if (itemList.Count > 0)
            {
                Singleton<AutoUseMoneyItem>.Instance.OpenView(itemList);
            }
        }

        /// <summary>
        /// Searches only the selected page's slots. Goods 110002 is returned at once; otherwise it
        /// returns the first 110000 slot, or null when neither is found.
        /// </summary>
        public Button GetGuideItem()//能量晶石
        {
            Button guide = null;
            for (int i = 0; i < this.itemGrid.itemList.Count; i++)
            {
                BagItemView itemView = this.itemGrid.itemList[i].GetComponent<BagItemView>();
                if (itemView.pGoods != null)
                {
                    if (itemView.pGoods.goodsId == 110002)
                    {
                        return itemView.item;
                    }
                    else if (itemView.pGoods.goodsId == 110000 && guide == null)//+50%金币
                    {
                        guide = itemView.item;
                    }
                }
            }
            return guide;
        }

        /// <summary>
        /// Takes EquipList out of this view's hierarchy and closes it when it is still parented
        /// here, then runs the base clear.
        /// </summary>
        public override void Clear()
        {
            if (Singleton<EquipList>.Instance.gameObject != null && Singleton<EquipList>.Instance.gameObject.transform.parent.gameObject == this.gameObject)
            {
                Singleton<EquipList>.Instance.gameObject.transform.parent = null;
                Singleton<EquipList>.Instance.CloseView();
            }
            base.Clear();
        }

        /// <summary>
        /// Returns the first unlocked equipment slot whose identify marker is active, in posDic's
        /// enumeration order, or null.
        /// </summary>
        public BagItemView GetFirstCanInheritEquip()
        {
            foreach (BagItemView posCard in posDic.Values)
            {
                if (!posCard.isLock && posCard.item != null && posCard.item.IsEquip && posCard.identify.gameObject.activeInHierarchy)
                {
                    return posCard;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first unlocked slot showing the given goods id, in posDic's enumeration
        /// order, or null when no built page holds it.
        /// </summary>
        public BagItemView GetGoods(uint goodsId)
        {
            foreach (BagItemView posCard in posDic.Values)
            {
                if (!posCard.isLock && posCard.item != null && posCard.item.GoodsId == goodsId)
                {
                    return posCard;
                }
                else
                {
                    continue;
                }
            }
            return null;
        }
    }

}
