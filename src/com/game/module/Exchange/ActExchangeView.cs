/*
 * Shows the ActExchanges offers in a scrolling grid, with three category tabs on the left. Opening
 * the view rebuilds the tabs and draws category 1 from the ExchangeMode cache. It then asks the
 * server for a fresh list. That reply, and each finished exchange, comes back through DataUpdated,
 * which redraws the current tab and the hhhd marks. Rows are pooled in itemList: clones are only
 * ever added, and Destroy trims the pool back to the template row.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using UnityEngine;
using System;
namespace Com.Game.Module.Exchange
{
    class ActExchangeView : BaseView<ActExchangeView>
    {
        private Button btn_close;
      
        public UIToggle btn_pay;
        public UIToggle btn_firstpay;
        public UIToggle btn_otherPay;
        public enum  OpenType
        {
            Pay,
            FirstPay,
        }
        private UILabel labTitle;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Row pool for the grid. Index 0 always wraps the template row itemObj, which Init adds
        /// first and Destroy keeps; every later entry wraps a clone of it.
        /// </summary>
        private List<ActExchangeItem> itemList;
        private GameObject itemObj;
        private GameObject noneObj;
        private List<UIToggle> LeftToggleList = new List<UIToggle>();
        /// <summary>
        /// Category key of the tab now shown, 1 to 3. SortByType reads it, so it must be set before
        /// a list is sorted.
        /// </summary>
        private int curType = 1;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }

      
        }

        public override int panelID
        {
            get
            {
                return 97;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy { get { return false; } }

        /// <summary>
        /// Removes the cloned rows and keeps only the template row; because isDestroy is false the
        /// view object is kept and Init is not rerun to refill it.
        /// </summary>
        public override void Destroy()
        {
            // Every clone is removed and the template row is spared. This needs Init to have run,
            // because itemList[0] is read right after.
            foreach (Transform child in grid.transform)
            {
                if (child.gameObject != itemObj)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            ActExchangeItem templateItem = itemList[0];
            itemList.Clear();
            itemList.Add(templateItem);
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("all/btn_close");
            btn_close.onClick = onCloseClick;

            grid = FindInChild<UIGrid>("all/scrollView/grid");
            scrollView = FindInChild<UIScrollView>("all/scrollView");
            itemObj = FindChild("all/scrollView/grid/item");
            // Each grid.Reposition in UpdateActExchange then resets the scroll view, so switching
            // tabs starts the list from its beginning.
            grid.onReposition = scrollView.ResetPosition;
            noneObj = FindChild("all/none");
            noneObj.SetActive(false);

            itemList = new List<ActExchangeItem>();

            // The template row serves as the first row, so a category with one offer needs no
            // clone.
            ActExchangeItem newItem = new ActExchangeItem();
            newItem.Init(itemObj);
            itemList.Add(newItem);

        }

        public override void Update()
        {
            if (null == itemList) return;
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Update();
            }
        }
        /// <summary>
        /// The cached list is drawn first so the tabs show at once. The request's reply arrives
        /// later through ExchangeControl and SetActExchanges, which raise UPDATE_ACT_EXCHANGE and
        /// make DataUpdated redraw.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateLeftTogglelist();
            Singleton<ExchangeMode>.Instance.RequestActExchange();
            if (Singleton<ExchangeMode>.Instance.IsShowHHHD && Singleton<ExchangeMode>.Instance.isFirstShow)
            {
                Singleton<ExchangeMode>.Instance.isFirstShow = false;
            }
        }

        private void UpdateLeftTogglelist()
        {
            LeftToggleList.Clear();
            for (int i = 0; i < 3; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("function/" + (i+1));
                LeftToggleList.Add(toggle);
            }
            foreach (var toggle in LeftToggleList)
            {
                // The tab key comes from the GameObject name, so each tab name must be a number,
                // or int.Parse throws. The key is copied into a local per tab so each lambda keeps
                // its own value.
                int index = int.Parse(toggle.gameObject.name);
                toggle.onStateChange = (o =>
                {
                    if (o)
                    {
                        UpdateActExchange(index);
                    }
                });
            }
            curType = 1;
            LeftToggleList[0].value = true;
            UpdateActExchange(curType);
            UpdateLeftHHHD();
        }

        /// <summary>
        /// Shows the hhhd sprite on each tab whose category has at least one offer that passes the
        /// cost check. Costs are walked in order, at most six, and the first failing cost stops the
        /// offer. The offer passes only when the passed count reaches costList.Count. Example:
        /// costs need 3 and 10 and the player holds 5 and 10, so the count goes 1, 2 and equals
        /// Count. An offer with no costs, or with more than six, never reaches that count.
        /// </summary>
        private void UpdateLeftHHHD()
        {
            for (int i = 1; i <= 3; i++)
            {
                List<PCustomDataType.PExchange> list = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => (o.classifyList.Find(e => e.key == i) != null));
                bool isShow = false;
                // The mark is cleared first, so a tab whose offers no longer pass loses it.
                LeftToggleList[i-1].FindInChild<UISprite>("hhhd").gameObject.SetActive(false);
                foreach (PCustomDataType.PExchange itemInfo in list)
                {
                    uint tempHhhdCount = 0;
                    for (int t = 0; t < 6; t++)
                    {
                        if (t < itemInfo.costList.Count)
                        { 

                            // Despite its name, id holds the amount owned. It is the bag count,
                            // replaced for cost ids 900001 and 900002 by MeVo's Diam_Bind_First
                            // money, and for 900003 by MeVo's gold.
                            uint id = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemInfo.costList[t].id, -1);
                            int count = (int)itemInfo.costList[t].count;
                            if (itemInfo.costList[t].id == 900001u)
                            {
                                id = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                            }
                            else if (itemInfo.costList[t].id == 900002u)
                            {
                                id = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                            }
                            else if (itemInfo.costList[t].id == 900003u)
                            {
                                id = MeVo.instance.gold;
                            }

                            // A cost fails when too little is owned, or when the offer is limited
                            // (type not LimitType.No) and its remaining count is 0. A failing cost
                            // with id 900002 does not stop the walk and is still counted.
                            if (id < count || (itemInfo.type != (int)ExchangeMode.LimitType.No && itemInfo.count == 0))
                            {
                                if (itemInfo.costList[t].id != 900002u)
                                {
                                    break;
                                }
                            }
                            tempHhhdCount++;

                            if (tempHhhdCount == itemInfo.costList.Count)
                            {
                                isShow = true;
                                break;
                            }
                        }
                    }
                    if (isShow)
                    {
                        LeftToggleList[i-1].FindInChild<UISprite>("hhhd").gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Both update codes cause the same redraw of the current tab and its marks, and only while
        /// the view is active. A hidden view is redrawn on its next open by HandleAfterOpenView.
        /// Other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (ExchangeMode.UPDATE_ACT_EXCHANGE == code)
            {
                if (gameObject != null && gameObject.activeSelf)
                {
                    UpdateActExchange(curType);
                    UpdateLeftHHHD();
                }
            }
            else if (ExchangeMode.UPDATE_DO_ACT_EXCHANGE == code)
            {
                if (gameObject != null && gameObject.activeSelf)
                {
                    UpdateActExchange(curType);
                    UpdateLeftHHHD();
                }
            }
        }

        /// <summary>
        /// Filters the cached offers to category type, sorts them, grows the row pool if it is
        /// short and binds one offer per row. Any surplus row gets null, and the pool never shrinks
        /// here. Example: with 1 row and 4 offers, 3 clones are made. A later tab with 2 offers
        /// then binds rows 0 and 1 and gives rows 2 and 3 null.
        /// </summary>
        private void UpdateActExchange(int type)
        {
            // Set before sorting, because SortByType compares by the entry with key curType.
            curType = type;
            List<PCustomDataType.PExchange> lists = Singleton<ExchangeMode>.Instance.ActExchanges;
            List<PCustomDataType.PExchange> list = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => (o.classifyList.Find(e => e.key == type) != null));
            list.Sort((x, y) =>
            {
                return SortByType(x, y);
            });

            int itemCount = itemList.Count;
            int infoCount = list.Count;

            noneObj.SetActive(infoCount == 0);
            for (int i = 0; i < infoCount - itemCount; i++)
            {
                GameObject clone = GameObject.Instantiate(itemObj);
                ActExchangeItem item = new ActExchangeItem();
                item.Init(clone);

                clone.gameObject.name = itemObj.gameObject.name;
                // Setting transform.parent keeps the world position, so local position, rotation
                // and scale are reset afterwards to match the template under the grid.
                clone.transform.parent = itemObj.transform.parent;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localRotation = Quaternion.identity;
                clone.transform.localScale = Vector3.one;

                NGUITools.SetLayer(clone, LayerMask.NameToLayer("NGUI"));
                itemList.Add(item);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < infoCount)
                {
                    itemList[i].SetExchangeInfo(list[i]);
                }
                else
                {
                    itemList[i].SetExchangeInfo(null);
                }
            }

            grid.Reposition();
        }

        /// <summary>
        /// Orders offers ascending by the val of their classify entry for curType, then by id.
        /// Every offer reaching here was filtered by that key, so Find returns an entry. Example:
        /// vals 2 and 1 put the second offer first; equal vals with ids 10 and 7 put id 7 first.
        /// </summary>
        private int SortByType(PCustomDataType.PExchange x, PCustomDataType.PExchange y)
        {
            int result = x.classifyList.Find(o => o.key == curType).val.CompareTo(y.classifyList.Find(o => o.key == curType).val);
            if (result == 0)
            {
                result = x.id.CompareTo(y.id);
            }
            return result;
        }
        void onCloseClick(GameObject go)
        {
            CloseView();
        }


    }
}
