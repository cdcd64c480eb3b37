/*
 * Collects reward entries into a pending batch, queues each finished batch, and shows queued
 * batches in a popup of at most eight slots. Callers add goods with the add/set methods,
 * optionally set titles, countdown and effect, then call addComplete, which either opens the view
 * or marks it to wait for the trump reward effect. Once open, each ShowGoods call lays out one
 * page. After a short delay it installs one UICamera global click handler: show the rest of the
 * current batch, move to the next queued batch, or close. Closing runs the guide callback, clears
 * all queued data and timers, and restores default titles and effect settings.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.GetTrumpEffectView;
using com.game.module.map;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Trump;
using UnityEngine;

namespace Com.Game.Module.CommonNewItemsAlert
{
    public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
    {
        /// <summary>
        /// Matches the eight slot children "grid/1" to "grid/8" built in Init; the click handlers
        /// page through a batch eight entries at a time.
        /// </summary>
        public const int ITEM_MAX = 8;

        private UILabel lblTitle;
        private UILabel lblTitle1;
        private UILabel lblBottom;
        private UISprite spTitle;
        private string _strTitle;
        private string _strTitle1;
        /// <summary>
        /// Decides whether the background effect is shown when no main title is set; ShowEffect
        /// sets it and closing resets it to true.
        /// </summary>
        private bool isShowEffect = true;

        private List<ItemContainer> itemContainerList;
        private List<UILabel> itemNameList;
        /// <summary>
        /// Entries added since the last addComplete; addComplete moves this list into the queue as
        /// one batch.
        /// </summary>
        private List<PCustomDataType.PGoodsSimple> tempItemDataList;
        /// <summary>
        /// The batch on screen; while _needReShow is set it still holds the entries of the
        /// following pages.
        /// </summary>
        private List<PCustomDataType.PGoodsSimple> needLoadItemDataList;
        /// <summary>
        /// Finished batches waiting to be shown, in the order addComplete received them.
        /// </summary>
        private Queue<List<PCustomDataType.PGoodsSimple>> needLoadItemQueue;

        /// <summary>
        /// Stays set from the first unowned trump entry until addComplete consumes it, so further
        /// entries skip the lookup.
        /// </summary>
        private bool _hasTrumpItem = false;
        /// <summary>
        /// Set when the current batch had more than ITEM_MAX entries, so the next ShowGoods keeps
        /// paging it rather than dequeuing.
        /// </summary>
        private bool _needReShow = false;

        public CommonNewItemsAlertView()
        {
            _strTitle = string.Empty;
            _strTitle1 = string.Empty;
            itemContainerList = new List<ItemContainer>();
            itemNameList = new List<UILabel>();
            tempItemDataList = new List<PCustomDataType.PGoodsSimple>();
            needLoadItemDataList = new List<PCustomDataType.PGoodsSimple>();
            needLoadItemQueue = new Queue<List<PCustomDataType.PGoodsSimple>>();
        }

        /// <summary>
        /// 加載UI資源的url
        /// </summary>
        public override string url
        {
            get { return "UI/CommonNewItemsAlert/CommonNewItemsAlertView.assetbundle"; }
        }

        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private GameObject effect;

        /// <summary>
        /// 是否在加载完cb奖励奖励特效完毕之后再展示此界面
        /// </summary>
        public bool ShowAfterTrumpEffect { get; private set; }

        private int closeTime = 0;
        /// <summary>
        /// autoCloseS counts down once a second in ChangeTime; closeTime keeps the starting value
        /// so a request of zero never closes the view.
        /// </summary>
        private int autoCloseS = 0;

        private UILabel baoji;
        private UIGrid GridNew;

        /// <summary>
        /// Looks up the fixed widgets and builds the eight slots in grid order; every slot and its
        /// name label start hidden or empty until ShowGoods fills them.
        /// </summary>
        protected override void Init()
        {
            baoji = FindInChild<UILabel>("baoji");
            lblTitle = FindInChild<UILabel>("win/title");
            lblTitle1 = FindInChild<UILabel>("win/title1");
            spTitle = FindInChild<UISprite>("win/win_diban");
            lblBottom = FindInChild<UILabel>("down/hh");
            GridNew = FindInChild<UIGrid>("grid");
            itemContainerList.Clear();
            itemNameList.Clear();
            for (int i = 0; i < ITEM_MAX; i++)
            {
                UILabel itemName = FindInChild<UILabel>("grid/" + (i + 1) + "/item_name_" + (i + 1));
                this.itemNameList.Add(itemName);
                itemName.text = string.Empty;
                // AddMissingComponent reuses an ItemContainer already on the slot, so running Init
                // again adds no second one.
                var itemContainer = this.FindInChild<Transform>("grid/" + (i + 1)).gameObject.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                this.itemContainerList.Add(itemContainer);
            }

            FindInChild<UIWidgetContainer>("mask").onClick = go =>
            {
            }; //遮罩判断
        }
        
        /// <summary>
        /// Each wrapper puts one of the three click handlers in place; ShowGoods calls them through
        /// 0.2 s timers so only the matching step is active.
        /// </summary>
        void SetUICrmeraCommonNew()
        {           
            UICamera.SetUIGlobalClickHandler(GlobalHandler, false);
        }
        
        void SetUICrmeraCommonNew1()
        {
            UICamera.SetUIGlobalClickHandler(GlobalHandler1, false);
        }
        
        void SetUICrmeraCommonNew2()
        {
            UICamera.SetUIGlobalClickHandler(GlobalHandler2, false);
        }
        
        /// <summary>
        /// Used only while _needReShow is set, so the batch holds more than eight entries and
        /// dropping the first eight always succeeds, leaving the next page at the front.
        /// </summary>
        void GlobalHandler(GameObject target)
        {
            if (!IsOpened)
            {
                return;
            }

            if (isShowTween != ShowTweenType.NONE)
            {
                showTween.PlayForward();  
            }
            
            this.needLoadItemDataList.RemoveRange(0, 8);
            this.ShowGoods();    
        }
        
        /// <summary>
        /// Drops the last page of the current batch; the count is clamped because this page may
        /// hold fewer than eight. With an empty list, ShowGoods dequeues the next batch or closes.
        /// </summary>
        void GlobalHandler1(GameObject target)
        {
            if (!IsOpened)
            {
                return;
            }

            if (isShowTween != ShowTweenType.NONE)
            {
                showTween.PlayForward();  
            }
            
            this.needLoadItemDataList.RemoveRange(0, needLoadItemDataList.Count > 8 ? 8 : needLoadItemDataList.Count);
            this.ShowGoods();    
        }
        
        /// <summary>
        /// Final click: closes the view, then runs updateCallback once and clears it so a later
        /// close cannot repeat it.
        /// </summary>
        void GlobalHandler2(GameObject target)
        {
            if (!IsOpened)
            {
                return;
            }

            CloseView();

            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private Action guideCallBack;
        
        /// <summary>
        /// Only one guide callback is kept; a new call replaces it, and the default null removes
        /// it.
        /// </summary>
        public void AddGuideCallBack(Action callBack = null)
        {
            guideCallBack = callBack;
        }

        /// <summary>
        /// While the scene is changing the pending goods are dropped and the view does not open.
        /// </summary>
        public override void OpenView()
        {
            if (MapMode.Instance.IsChangingScene)
            {
                resetGoods();
                return;
            }
            base.OpenView();
        }

        private void BgEffectCreatedCallback(GameObject obj)
        {
            // The effect loads asynchronously, so it is discarded if the view was closed or
            // destroyed before the load finished.
            if (!gameObject || !IsOpened || obj == null)
            {
                return;
            }
            
            var effect = NGUITools.AddChild(gameObject, obj);

            CommonEffectControler.DoGameObject(effect, UrlUtils.GetUIEffectUrl("30017"));
            
            effect.transform.localPosition = new Vector3(-12.5f, 199.8f);

            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));

            this.effect = effect;
        }

        private uint CountDown = 0;
        private uint countDownStart = 0;

        /// <summary>
        /// Lays out one page of at most ITEM_MAX entries from the current batch and picks the click
        /// handler for the next step.
        /// </summary>
        private void ShowGoods()
        {
            // A new batch is taken from the queue only when the previous one has no more pages.
            if (!_needReShow)
            {
                if (this.needLoadItemQueue.Count > 0)
                {
                    this.needLoadItemDataList = this.needLoadItemQueue.Dequeue();
                }
            }

            // An empty batch with an empty queue means nothing is left to show.
            if (this.needLoadItemDataList.Count == 0)
            {
                this.CloseView();
                return;
            }

            NGUITools.SetLayer(this.FindChild("mask"), LayerMask.NameToLayer("Viewport"));
            NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Viewport"));

            NGUITools.SetLayer(this.FindChild("win"), LayerMask.NameToLayer("TopUI"));
            
            this.ShowAfterTrumpEffect = false;

            if (!StringUtils.isEmpty(this._strTitle1))
            {
                lblTitle1.text = _strTitle1;
            }

            // A main title replaces the background effect; the effect is loaded once per open,
            // then only reactivated on later pages.
            if (!StringUtils.isEmpty(this._strTitle))
            {
                lblTitle.text = _strTitle;
            }
            else if (isShowEffect)
            {
                if (!isAddEffet)
                {
                    isAddEffet = true;

                    AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"),
                        BgEffectCreatedCallback);
                }
                else if (effect != null)
                {
                    effect.SetActive(true);
                    NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                }
            }
            else if (effect != null)
            {
                effect.SetActive(false);
            }

            NGUITools.SetActive(lblTitle, !StringUtils.isEmpty(_strTitle));
            NGUITools.SetActive(lblTitle1, !StringUtils.isEmpty(_strTitle1));
            // The title background sprite stands in when the main title label is hidden.
            NGUITools.SetActive(spTitle, !lblTitle.gameObject.activeSelf);
            
            var lenght = this.needLoadItemDataList.Count;
            
            // Example: 11 entries show 8 now with _needReShow set; the next click leaves 3, which
            // show with _needReShow cleared.
            if (lenght > ITEM_MAX)
            {
                lenght = ITEM_MAX;
                this._needReShow = true;
            }
            else
            {
                this._needReShow = false;
            }

            for (int i = 0; i < itemContainerList.Count; i++)
            {
                itemContainerList[i].SetActive(false);
                NGUITools.SetActive(this.itemNameList[i], false);
            }

            // Slots are centred on x = 0 at 110 units apart; for 3 entries ss starts at -110,
            // placing them at -110, 0 and 110.
            var ss = -(lenght - 1) * 55;
            for (int i = 0; i < lenght; i++)
            {
                itemContainerList[i].setGoods(this.needLoadItemDataList[i].id,0,true);   
                itemContainerList[i].SetBind(this.needLoadItemDataList[i].bind);
                itemContainerList[i].updateGoodsSprite(true);
                itemContainerList[i].setItemCount(needLoadItemDataList[i].count);
                itemContainerList[i].transform.localPosition = new Vector3(ss, 0, 0);
                itemContainerList[i].SetActive(true);
                itemContainerList[i].FindChild("diwen").SetActive(true);
                // Equipment takes its name and colour from EquipVo, other goods from ItemVo; when
                // neither applies the name label stays hidden.
                if (itemContainerList[i].IsEquip)
                {
                    this.itemNameList[i].text = itemContainerList[i].EquipVo.name;
                    this.itemNameList[i].color = GoodsConst.ConvertColor(itemContainerList[i].EquipVo.color);
                    NGUITools.SetActive(this.itemNameList[i], true);
                }
                else if (itemContainerList[i].ItemVo != null)
                {
                    this.itemNameList[i].text = itemContainerList[i].ItemVo.name;
                    this.itemNameList[i].color = GoodsConst.ConvertColor(itemContainerList[i].ItemVo.color);
                    NGUITools.SetActive(this.itemNameList[i], true);
                }
                ss += 110;
            }

            // Only a page of exactly two entries sharing the id 900003 hides both slot backgrounds
            // and names and shows the baoji label; every other page hides it.
            if (lenght == 2)
            {
                if (needLoadItemDataList[0].id == needLoadItemDataList[1].id)
                {
                    if (needLoadItemDataList[0].id == 900003)
                    {
                        itemContainerList[0].FindChild("diwen").SetActive(false);
                        NGUITools.SetActive(this.itemNameList[0], false);
                        itemContainerList[1].FindChild("diwen").SetActive(false);
                        NGUITools.SetActive(this.itemNameList[1], false);
                        NGUITools.SetActive(this.baoji,true);
                    }
                    else
                    {
                        NGUITools.SetActive(this.baoji,false);
                    }
                }
                else
                {
                    NGUITools.SetActive(this.baoji,false);
                }
            }
            else
            {
                NGUITools.SetActive(this.baoji,false);
            }

            // The countdown restarts from countDownStart on every page, and cancelling first keeps
            // a single timer running.
            vp_Timer.CancelAll("CountDownFunc");
            CountDown = countDownStart;
            if (CountDown > 0)
            {
                vp_Timer.In(0.1f,CountDownFunc,(int)this.CountDown,1f);
            }
            
            showBottomLabel();
            
            SoundMgr.Instance.PlayUIAudio("3006"); //後 新物品彈出

            // Deactivating and reactivating the root triggers the enable handling of its children
            // again for the new page.
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
            // Pending handler registrations from an earlier page are cancelled so only the one
            // picked below takes effect.
            vp_Timer.CancelAll("SetUICrmeraCommonNew");
            vp_Timer.CancelAll("SetUICrmeraCommonNew1");
            vp_Timer.CancelAll("SetUICrmeraCommonNew2");

            // Priority: more pages of this batch, then another queued batch, otherwise close on
            // the next click.
            if (_needReShow)
            {
                vp_Timer.In(0.2f,SetUICrmeraCommonNew);   
            }
            else if (needLoadItemQueue.Count > 0)
            {
                vp_Timer.In(0.2f,SetUICrmeraCommonNew1);  
            }
            else
            {
                vp_Timer.In(0.2f,SetUICrmeraCommonNew2);
                
            }

            this.GridNew.Reposition();
        }


        protected override void HandleAfterOpenView()
        {
            this.ShowGoods();
        }

        /// <summary>
        /// The guide callback is cleared before it is invoked, so it runs once even if it leads
        /// back into closing.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if(guideCallBack != null)
            {
                Action callback = guideCallBack;
                guideCallBack = null;
                callback();
            }
            this.resetGoods();
            vp_Timer.CancelAll("CountDownFunc");
            vp_Timer.CancelAll("ChangeTime");
            CountDown = 0;
            countDownStart = 0;
            _strTitle = string.Empty;
            _strTitle1 = string.Empty;
            isAddEffet = false;
            isShowEffect = true;
        }

        /// <summary>
        /// Drops the current batch, the queue and the paging and trump flags, but keeps entries not
        /// yet passed to addComplete.
        /// </summary>
        public void resetGoods()
        {
            this._hasTrumpItem = false;
            this._needReShow = false;
            needLoadItemDataList.Clear();
            needLoadItemQueue.Clear();
        }

        public void setTitle(string title = "")
        {
            this._strTitle = title;
        }
        
        public void setTitle1(string title = "")
        {
            this._strTitle1 = title;
        }
        
        /// <summary>
        /// The value is stored twice because CountDown is decremented by CountDownFunc and reset
        /// from countDownStart at each page.
        /// </summary>
        public void SetCountDownClose(uint second = 2)
        {
            this.CountDown = second;
            this.countDownStart = second;
        }
        
        public void ShowEffect(bool value = true)
        {
            isShowEffect = value;
        }

        /// <summary>
        /// Example: with 2 seconds the first tick leaves 1 and the label shows it; the next tick
        /// reaches 0 and closes the view.
        /// </summary>
        void CountDownFunc()
        {
            CountDown--;
            if (CountDown > 0)
            {
                showBottomLabel();
            }
            else
            {
                CloseView();
            }
        }

        void showBottomLabel()
        {
            if(lblBottom == null)
            {
                return;
            }
            if (CountDown > 0)
            {
                lblBottom.text = string.Format(LanguageManager.GetWord("CommonNewItemsAlertView_200"),CountDown);
            }
            else
            {
                lblBottom.text = LanguageManager.GetWord("CommonNewItemsAlertView_300");
            }
        }

        public void setGoodsList(List<ItemContainer> goodsList)
        {
            foreach (var item in goodsList)
            {
                var p = new PCustomDataType.PGoodsSimple
                {
                    id = item.GoodsId,
                    count = item.itemCount(),
                    bind = item.isBind
                };
                this.tempItemDataList.Add(p);

                this.judgeHasTrumpItem(p);
            }
        }

        /// <summary>
        /// Each count is multiplied by rate before the entry is added, e.g. count 5 with rate 2
        /// adds 10.
        /// </summary>
        public void addPKeyValueList(List<PCustomDataType.PGoodsSimple> goods, uint rate = 1)
        {
            foreach (var i in goods)
            {
                this.addOneGoods(i.id, i.count * rate, i.bind);
            }
        }

        /// <summary>
        /// Each inner array is read as id at index 0 and count at index 1; every entry gets the
        /// same bind value.
        /// </summary>
        public void addAllGoods(uint[][] sv, byte tbind = 0)
        {
            foreach (var item in sv)
            {
                var p = new PCustomDataType.PGoodsSimple
                {
                    id = item[0],
                    count = item[1],
                    bind = tbind
                };
                this.tempItemDataList.Add(p);
                this.judgeHasTrumpItem(p);
            }


        }

        public void addOneGoods(uint tgoodsId, uint tcount, byte tbind = 0)
        {
            var p = new PCustomDataType.PGoodsSimple
            {
                id = tgoodsId,
                count = tcount,
                bind = tbind
            };
            this.tempItemDataList.Add(p);

            this.judgeHasTrumpItem(p);
        }

        /// <summary>
        /// 广告砸完后调用
        /// </summary>
        /// <param name="autoCloseS"></param>
        public void addComplete(int autoCloseS = 0)
        {
            // Example: addComplete(3) runs ChangeTime at once and then every second; after three
            // ticks autoCloseS is 0 and, since closeTime is 3, the view closes.
            this.autoCloseS = autoCloseS;
            closeTime = autoCloseS;
            if(autoCloseS > 0){
                ChangeTime();
            }
            /// hack: BUG: 这里不用queue 放list会丢内容
            this.needLoadItemQueue.Enqueue(tempItemDataList);
            // A fresh list is made, not the old one cleared, because the queue keeps a reference
            // to the list it was given.
            this.tempItemDataList = new List<PCustomDataType.PGoodsSimple>();
            
            // An unowned trump entry or an open treasure view delays display: the batch stays
            // queued and ShowAfterTrumpEffect is set instead of opening.
            if (_hasTrumpItem || CommonGetTreasureView.Instance.IsOpened)
            {
                this.ShowAfterTrumpEffect = true;
                this._hasTrumpItem = false;
            }
            else
            {
                // If the view is open and not paging, the pending close handler is cancelled and
                // the next-batch handler installed, so the next click shows the new batch.
                if(!IsOpened){
                   OpenView();
                }
                else if (!_needReShow)
                {
                    vp_Timer.CancelAll("SetUICrmeraCommonNew2");
                    SetUICrmeraCommonNew1();
                }
            }
            vp_Timer.CancelAll("CommonNewItemsAutoClose");
            // In star war mode the popup closes itself three seconds after each addComplete; the
            // earlier timer is cancelled first so only the last one counts.
            if(MapParser.Instance.isStarWar)
            {
                vp_Timer.In(3f,CommonNewItemsAutoClose);
            }
        }

        /// <summary>
        /// 主城巡逻所遇到的遭遇战在系统奖励结束后自动退出
        /// </summary>
        private void CommonNewItemsAutoClose()
        {
            if(MapParser.Instance.isStarWar)
            {
                if (this.IsOpened)
                {
                    CloseView();
                }
            }
        }


        /// <summary>
        /// Flags the entry when its colour types match the checked pair; the trump id is the first
        /// integer parsed from the item's other field, and the flag is set only if that trump is
        /// not owned.
        /// </summary>
        private void judgeHasTrumpItem(PCustomDataType.PGoodsSimple p)
        {
            if (this._hasTrumpItem)
            {
                return;
            }
            var tframeTypeArr = GoodsConst.GetGoodsOrEquipColorTypes((int) p.id);
            if (tframeTypeArr[1] == 5)
            {
                if (tframeTypeArr[2] == 6)
                {
                    var m = BaseDataMgr.instance.GetDataById<SysItemVo>(p.id);
                    var trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>((uint) StringUtils.GetStringToInt(m.other)[0]);
                    if (!TrumpLogic.IsOwn(trump))
                    {
                        _hasTrumpItem = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reschedules itself every second while autoCloseS is positive, then closes the view only
        /// if a non-zero auto-close was requested.
        /// </summary>
        void ChangeTime()
        {
            if (this.autoCloseS > 0)
            {
                this.autoCloseS--;
                vp_Timer.In(1, ChangeTime);
            }
            else if (this.closeTime > 0 )
            {
                this.CloseView();
            }

        }

        /// <summary>
        /// Cancels any pending click-handler registration and runs CallBack on every close;
        /// CallBack is not cleared, so it fires again on later closes.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            vp_Timer.CancelAll("SetUICrmeraCommonNew");
            vp_Timer.CancelAll("SetUICrmeraCommonNew1");
            vp_Timer.CancelAll("SetUICrmeraCommonNew2");
            if (CallBack != null)
            {
                CallBack();
            }
        }

        private bool isAddEffet;
        private uint[] GetGoods;

        /// <summary>
        /// Invoked after each CloseView; it stays set for later closes until the caller replaces
        /// it.
        /// </summary>
        public Action CallBack;
    }
}
