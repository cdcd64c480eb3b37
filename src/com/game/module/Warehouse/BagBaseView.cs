/*
 * Lays out a bag's slots as horizontal pages cloned from a hidden "grid" template, and builds each
 * page's slots only when that page or the one before it is shown. Each slot gets a 1-based
 * position across all pages and is locked when that position is past Capacity. Subclasses supply
 * the page sizes, the goods map keyed by position, the capacity and the click and per-slot hooks.
 * posDic links positions to slot views, and UpdateGoodsInfo and UpdateLockState use it to refresh
 * goods and lock icons. An extend button is moved onto the first locked slot.
 */
using System.Collections.Generic;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.module.Bag;
using com.game.module.test;
using com.elrinia.bases.display.character;
using UnityEngine;
using Com.Game.Module.Role;
using PCustomDataType;

namespace com.game.module.Warehouse
{
    public abstract class BagBaseView<T> : BaseView<T> where T : new()
    {

        /// <summary>
        /// Index of the page currently selected, 0-based.
        /// </summary>
        private int _pageIndex = 0;

        protected abstract int PageItemNum { get; }

        protected abstract int PageNumMax { get; }

        private GameObject gridGOTemplete;

        /// <summary>
        /// Item creator for each page, keyed by 0-based page index.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();

        /// <summary>
        /// Slot views keyed by their 1-based bag position; a slot is added only once its page is
        /// built.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();

        private UIGrid pageViewGrid;

        private UICenterOnChild centerOnChild;

        private UIScrollView scrollView;

        /// <summary>
        /// Marks pages whose slots have been requested, so no page is built twice and no position
        /// is added to posDic twice.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        protected abstract Dictionary<int, PGoods> GoodsDic { get; }

        private GameObject btn_extend;

        private UILabel lab_capacity;

        protected abstract int Capacity { get; }

        /// <summary>
        /// The slot at Capacity + 1, which is the first locked one, or null if that slot has not
        /// been built yet.
        /// </summary>
        private BagItemView firstLockItem;

        #region Unknow

        protected BagBaseView()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        #endregion

        #region Unknow

        protected override void Init()
        {
            scrollView = this.FindInChild<UIScrollView>("content");
            btn_extend = FindChild("content/extend");
            btn_extend.SetActive(false);

            lab_capacity = this.FindInChild<UILabel>("lab_capacity");

            pageViewGrid = this.FindInChild<UIGrid>("content/PageView");
            // The page grid is turned off because InitPage places each page itself at i *
            // cellWidth.
            pageViewGrid.enabled = false;
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            centerOnChild.onCenterFinish = OnCenterFinish;

            gridGOTemplete = FindChild("content/PageView/grid");
            gridGOTemplete.SetActive(false);

            InitPage();

            //添加页码点击事件
            for (int i = 0; i < PageNumMax; ++i)
            {
                var btn = this.FindInChild<Button>("pageBar/" + (i + 1));
                // Page buttons are named from 1, while the pages themselves count from 0.
                btn.onClick = OnPageBtnClick;
            }
        }
        #endregion

        protected override void HandleAfterOpenView()
        {            
            UpdateCapacity();
        }

        protected void UpdateCapacity()
        {
            // Shows the number of goods held against capacity, for example "12/25".
            lab_capacity.text = GoodsDic.Count + "/" + Capacity;
        }

        /// <summary>
        /// 排序道具列表
        /// </summary>
        /// <param name="go"></param>
        private void OnSortBtnClick(GameObject go)
        {
            Singleton<GoodsControl>.Instance.ReqSort(0);
        }

        /// <summary>
        /// 初始化页
        /// </summary>
        private void InitPage()
        {
            // Also clears the slot, page and built-page maps, which outlive the destroyed window,
            // so a later opening adds each page and position again without a duplicate key.
            posDic.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();
            for (int i = 0; i < PageNumMax; i++)
            {
                GameObject mPage = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                mPage.SetActive(true);
                mPage.name = i + "";
                mPage.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);

                ItemAsynCreater itemAsynCreater = mPage.AddComponent<ItemAsynCreater>();
                itemAsynCreater.itemTemplete = NGUITools.FindChild(mPage, "item");
                pageViewDic.Add(i, itemAsynCreater);
                itemAsynCreater.grid.enabled = false;
            }


            // Page 0 is built at once so the first view is filled. Page 1 is built asynchronously
            // ahead of the first swipe.
            InitPageGrid(0, false);
            InitPageGrid(1, true);
            ChangePage(0);
        }

        private void InitPageGrid(int page, bool isAsyn = true)
        {
            // Out-of-range pages are ignored, so ChangePage can ask for page + 1 on the last page.
            if (page < 0 || page >= PageNumMax)
            {
                return;
            }
            if (gridInitedDic.ContainsKey(page))
            {
                return;
            }
            gridInitedDic.Add(page,true);

            ItemAsynCreater itemAsynCreater = pageViewDic[page];
            Dictionary<int, PGoods> goodsDic = GoodsDic;
            for (int i = 0; i < PageItemNum; ++i)
            {
                // The tuple carries the page's grid, the slot index within the page, the page
                // index and the goods map to OnAddComplete.
                Tuple<UIGrid, int, int, Dictionary<int, PGoods>> ret = new Tuple<UIGrid, int, int, Dictionary<int, PGoods>>(itemAsynCreater.grid, i, page, goodsDic);
                if (isAsyn)
                {
                    itemAsynCreater.AddAsyn<BagItemView>(OnAddComplete, ret);
                }
                else
                {
                    itemAsynCreater.Add<BagItemView>(OnAddComplete, ret);
                }
            }

        }

        private void OnAddComplete(BagItemView itemView, object parm)
        {
            var ret = parm as Tuple<UIGrid, int, int, Dictionary<int, PGoods>>;
            // This places slots row by row, centred on the grid. With maxPerLine 5, cellWidth 80
            // and index 7, the column is 2, so x = 160 - 80 * 4 / 2 = 0 and the slot sits in row 1
            // at y = -cellHeight.
            var x = (ret.item2) % (ret.item1.maxPerLine) * ret.item1.cellWidth - ret.item1.cellWidth * (ret.item1.maxPerLine - 1) / 2.0f;
            itemView.transform.localPosition = new Vector3(x, ret.item2 / ret.item1.maxPerLine * -ret.item1.cellHeight, 0);
            itemView.gameObject.name = ret.item2 + "";
            itemView.onClick = (o) =>
            {
                OnItemClick(itemView);
            };
            // Positions run across pages from 1. With PageItemNum 25, index 3 on page 1 is
            // position 29.
            var pos = ret.item3 * PageItemNum + ret.item2 + 1;
            itemView.pos = pos;
            itemView.isLock = itemView.pos > Capacity;
            if (itemView.isLock)
            {
                // Locked slots get a small 30x32 icon, and unlocked slots the full 60x60 size.
                NGUITools.FindChild(itemView.gameObject,"icon").GetComponent<UISprite>().SetDimensions(30, 32);
            }
            else
            {
                NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(60, 60);
            }
            PGoods param = null;
            if (ret.item4.ContainsKey(pos))
            {
                param = ret.item4[pos];

            }
            itemView.SetInfo(param);
            // Each new slot is registered and the extend button is checked again, since the slot
            // at Capacity + 1 may only now exist.
            posDic.Add(itemView.pos, itemView);
            UpdateUnLockText();
            OnAddCompleteEx(itemView);
        }

        protected abstract void OnAddCompleteEx(BagItemView itemView);

        protected abstract void OnItemClick(BagItemView cell);

        protected void UpdateGoodsInfo()
        {
            Dictionary<int, PGoods> goodsDic = GoodsDic;
            // guideButton ends up as the item of the first slot met that holds goods, or null if
            // none do.
            guideButton = null;
            foreach (BagItemView itemView in posDic.Values)
            {
                PGoods param = null;
                if (goodsDic.ContainsKey(itemView.pos))
                {
                    param = goodsDic[itemView.pos];

                }
                // Capacity may have changed since the slot was built, so each slot's lock state is
                // worked out again.
                itemView.isLock = itemView.pos > Capacity;
                if (null != param && guideButton == null)
                {
                    guideButton = itemView.item;
                }
                itemView.SetInfo(param);
                if (itemView.isLock)
                {
                    NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(30, 32);
                }
                else
                {
                    NGUITools.FindChild(itemView.gameObject, "icon").GetComponent<UISprite>().SetDimensions(60, 60);
                }
                OnAddCompleteEx(itemView);
            }
            UpdateLockState();

            if (null != updateCallback)
            {
                // The update callback runs once and is then cleared.
                updateCallback();
                updateCallback = null;
            }


        }

        protected void UpdateLockState()
        {
            int page = 0;
            bool isUnchanged = false;
            if (firstLockItem != null)
            {
                page = firstLockItem.pos;
                // If the first locked slot is still at Capacity + 1, capacity has not changed and
                // the rescan is skipped.
                if (firstLockItem.pos == Capacity + 1)
                {
                    isUnchanged = true;
                }
            }
            if (!isUnchanged)
            {
                firstLockItem = null;
                // The scan starts at the old first locked position, or at 0 when none is known,
                // and runs to Capacity + 1. If capacity rises from 25 to 30, positions 26 to 31
                // are refreshed and 26 to 30 unlock.
                for (int i = page; i <= (Capacity+1); i++)
                {
                    if (posDic.ContainsKey(i))
                    {
                        var info = posDic[i];
                        //判断物品是否已经应该解锁 
                        info.isLock = info.pos > Capacity;
                        if (info.isLock)
                        {
                            NGUITools.FindChild(info.gameObject, "icon").GetComponent<UISprite>().SetDimensions(30, 32);
                        }
                        else
                        {
                            NGUITools.FindChild(info.gameObject, "icon").GetComponent<UISprite>().SetDimensions(60, 60);

                        }
                    }
                }
                // This finds the new first locked slot. If its page is not built yet, the extend
                // button stays hidden until OnAddComplete adds that slot.
                UpdateUnLockText();
            }

            btn_extend.SetActive(firstLockItem != null);
        }

        private void UpdateUnLockText()
        {
            // Only the slot at position Capacity + 1 is taken, and only while none is recorded.
            if (firstLockItem == null && posDic.ContainsKey(Capacity+1))
            {
                BagItemView firstLockItem = posDic[Capacity+1];
                this.firstLockItem = firstLockItem;

                btn_extend.transform.position = firstLockItem.transform.position;
                btn_extend.SetActive(true);
            }
        }

        #region PageView

        public void ChangePage(int page)
        {
            _pageIndex = page;
            // The previously selected page button goes back to its plain background before the new
            // one is highlighted.
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, true);
                NGUITools.SetActive(currPageBtn.highLight, false);
            }

            currPageBtn = this.FindInChild<Button>("pageBar/" + (page + 1));
            if (currPageBtn != null)
            {
                NGUITools.SetActive(this.currPageBtn.background, false);
                NGUITools.SetActive(this.currPageBtn.highLight, true);
            }

            // Building the next page too means it is usually ready before the user swipes to it.
            InitPageGrid(page);
            InitPageGrid(page+1);
        

            // CenterOn runs only when the target page is not already centred. This stops the loop
            // through OnCenterFinish, which calls ChangePage again.
            if (centerOnChild.centeredObject != pageViewDic[page].gameObject)
            {
                centerOnChild.CenterOn(pageViewDic[page].transform);
            }
        }

        private void OnCenterFinish()
        {
            if (!centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            try
            {
                // Page objects are named with their index in InitPage, so the name gives the page
                // that was centred after a drag. A name that is not a number is only logged.
                int page = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(page);
            }
            catch (System.Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        private Button currPageBtn;

        private void OnPageBtnClick(GameObject go)
        {
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }

        #endregion
    }
}
