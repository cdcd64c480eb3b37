/*
 * Drives a seven-day investment panel that shows either a purchase offer or, once bought, per-day
 * reward claims. On open it hides itself, shows a waiting view and asks the controller for
 * investment info, then rebuilds everything when the model raises UPDATE_INFO through DataUpdated.
 * SeventDayInvestMode.BuyInverst picks the layout: before purchase rightObj2 lists every
 * configured day's item1 rewards with a buy button, and after purchase a left list of day toggles
 * sets CurrDay, which drives two reward rows (item1 as type 1, item2 as type 2) in rightObj1.
 * Claimed rewards are read from SeventInvestList entries whose key is the day and whose val is the
 * type, and Update refreshes a countdown label once per second.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using System;
using System.Collections.Generic;
using UnityEngine;
using SystemData = com.game.module.SystemData;

namespace Com.Game.Module.SeventDayInvest
{
    public class SeventDayInvestView : BaseView<SeventDayInvestView>
    {
        /// <summary>
        /// CurrDay starts at 1 so the post-purchase lookup has a day before any toggle fires, and
        /// leftToggle must exist before InitLeftInfo adds to it.
        /// </summary>
        public SeventDayInvestView()
        {
            CurrDay = 1;
            leftToggle = new List<UIToggle>();
        }

        public override string url
        {
            get
            {
                return "UI/SeventDayInvest/SeventDayInvestView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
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
                return 370;
            }
        }

        private GameObject rightObj1;
        private GameObject rightObj2;
        private Button btn_close;

        private GameObject right2GridGameObject;
        private UIGrid right2Grid;

        /// <summary>
        /// The 1-based day selected in the left list; it is the key for the config lookup, the
        /// claim checks and the GetReward request.
        /// </summary>
        private int CurrDay;

        /// <summary>
        /// Child paths must match the asset bundle hierarchy; each "Grid/1" child is the template
        /// cloned when a grid needs more rows than it already has.
        /// </summary>
        protected override void Init()
        {
            rightObj1 = FindChild("rightObj1");
            rightObj2 = FindChild("rightObj2");
            this.btn_close = this.FindInChild<Button>("btn_close");
            this.btn_close.onClick=(go) => 
            {
                CloseView();
            };
            right2Grid = this.FindInChild<UIGrid>("rightObj2/Grid");
            right2GridGameObject = FindChild("rightObj2/Grid/1");

            // The top grid sits inside rightObj1 and holds the two post-purchase reward rows.
            topScrollView = this.FindInChild<UIScrollView>("rightObj1/TopScrollView");
            topGrid = topScrollView.gameObject.FindInChild<UIGrid>("Grid/");
            topGridGameObject = topScrollView.gameObject.FindChild("Grid/1");

            leftScrollView = this.FindInChild<UIScrollView>("rightObj1/LeftScrollView");
            leftGrid = leftScrollView.gameObject.FindInChild<UIGrid>("Grid/");
            leftGridGameObject = leftScrollView.gameObject.FindChild("Grid/1");

            bottom_btn_get = this.FindInChild<Button>("bottom_btn_get");
            bottom_btn_get.onClick = bottom_btn_getOnClick;

            bottomTipsLabel = this.FindInChild<UILabel>("bottomTipsLabel");
            bottomTipsTimeLabel = this.FindInChild<UILabel>("bottomTipsLabel/bottomTipsTimeLabel");

            iWantPay = this.FindInChild<Button>("rightObj1/Label/iwantPay");

            // Opening the mall also closes this panel, so it is rebuilt from scratch on the next
            // open (isDestroy is true).
            this.iWantPay.onClick=(go) =>
            {
                ///跳到商城页面
                MallMainView.Instance.OpenView();

                this.CloseView();
            };

        }

        /// <summary>
        /// The price comes from the config record with id 1 and is formatted into the localized
        /// confirm text; only the confirm callback sends BuyInvest and opens the waiting view, and
        /// the answer arrives later through DataUpdated.
        /// </summary>
        private void bottom_btn_getOnClick(GameObject go)
        {
            Syssevenday_invest syssevenday_Invest = BaseDataMgr.instance.GetDataById<Syssevenday_invest>(1);
            string tipsLabelString = string.Empty;

            tipsLabelString = string.Format(LanguageManager.GetWord("SeventDayInvestView_100"), syssevenday_Invest.price);

            ConfirmMgr.Instance.ShowCommonAlertAndClose(tipsLabelString, "SeventDayInvest", () =>
             {
                 SeventDayInvestController.Instance.BuyInvest();
                 WaitingView.Instance.OpenView();
             }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private UILabel bottomTipsLabel;
        private UILabel bottomTipsTimeLabel;
        private Button bottom_btn_get;
        private Button iWantPay;

        /// <summary>
        /// The panel stays hidden until DataUpdated handles UPDATE_INFO and reactivates it;
        /// InitLeftInfo runs now on the model's current data and runs again once fresh info
        /// arrives.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            
            WaitingView.Instance.OpenView();
            gameObject.SetActive(false);
            SeventDayInvestController.Instance.GetInvestInfo();
            InitLeftInfo();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Game time at which Update may next rewrite the countdown, limiting it to once per
        /// second.
        /// </summary>
        private float NextTime = 0;

        /// <summary>
        /// Seconds left are measured to 23:59:59 of the current server date, for example 22:00:00
        /// server time gives 7199 seconds before formatting.
        /// </summary>
        public override void Update()
        {
            if (Time.time > NextTime)
            {
                NextTime = Time.time + 1;

                DateTime timecurr = TimeUtil.GetServerDateTime();
                // The short date string is parsed back with the same current culture, so the time
                // of day is replaced and the date kept.
                DateTime dueTimestamp1 = DateTime.Parse(timecurr.ToShortDateString() + " 23:59:59");

                TimeSpan ts = new TimeSpan();
                ts = dueTimestamp1 - timecurr;
                // The text is "0", then 7 minus OpenDay, then a localized word and the formatted
                // time; with OpenDay 3 it starts "04", and the leading zero only yields two digits
                // while 7 minus OpenDay stays between 0 and 9.
                bottomTipsTimeLabel.text = "0" + (7 - (int)SeventDayInvestMode.Instance.OpenDay) + LanguageManager.GetWord("SeventDayInvestView_200") + TimeUtil.GetTimeHhmmss2(Convert.ToInt32(ts.TotalSeconds));
            }

        }

        /// <summary>
        /// 购买前面板
        /// </summary>
        private void UpdateRightObjBeforeBuy()
        {
            // Builds one row per config record in list order: existing children are reused and
            // shown, the template is cloned for extra records, and surplus children are hidden.
            // Row labels come from the list position, not from the record's day field, and only
            // item1 is shown.
            SetObjActive();
            List<Syssevenday_invest> syssevenday_Invests = BaseDataMgr.instance.GetDataListByType<Syssevenday_invest>();
            int length = syssevenday_Invests.Count;
            for (int i = 0; i < right2Grid.transform.childCount || i < length; i++)
            {
                GameObject tmpObj = null;
                if (i < right2Grid.transform.childCount)
                {
                    tmpObj = right2Grid.transform.GetChild(i).gameObject;
                    tmpObj.SetActive(true);
                }
                else
                {
                    // Reparenting keeps the world transform, so local position and scale are
                    // reset; the grid's Reposition call lays the rows out afterwards.
                    tmpObj = GameObject.Instantiate(right2GridGameObject);
                    tmpObj.transform.parent = right2Grid.transform;
                    tmpObj.transform.localPosition = Vector3.zero;
                    tmpObj.transform.localScale = Vector3.one;
                }
                if (i < length)
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(tmpObj, "day");
                    label.text = GetDay(i) + LanguageManager.GetWord("SeventDayInvestView_300");

                    SetItemBeforeBuy(tmpObj, syssevenday_Invests[i].item1);
                }
                else
                {
                    tmpObj.SetActive(false);
                }
            }
            right2Grid.Reposition();
        }

        /// <summary>
        /// Forces rightObj1 off and rightObj2 on each time it runs, then fills the row's "items"
        /// grid with one cell per reward entry using the same reuse, clone and hide pattern. The
        /// grid is repositioned only when there are two or fewer entries.
        /// </summary>
        private void SetItemBeforeBuy(GameObject go, uint[][] items)
        {
            rightObj1.SetActive(false);
            rightObj2.SetActive(true);

            int length = items.Length;
            UIGrid itemsGrid = NGUITools.FindInChild<UIGrid>(go, "items");
            GameObject itemGameObject = NGUITools.FindChild(go, "items/1");

            for (int i = 0; i < itemsGrid.transform.childCount || i < length; i++)
            {
                GameObject tmpObj = null;
                if (i < itemsGrid.transform.childCount)
                {
                    tmpObj = itemsGrid.transform.GetChild(i).gameObject;
                    tmpObj.SetActive(true);
                }
                else
                {
                    tmpObj = GameObject.Instantiate(itemGameObject);
                    tmpObj.transform.parent = itemsGrid.transform;
                    tmpObj.transform.localPosition = Vector3.zero;
                    tmpObj.transform.localScale = Vector3.one;
                }
                if (i < length)
                {
                    SetItemBeforeBuyChild(tmpObj, items[i]);
                }
                else
                {
                    tmpObj.SetActive(false);
                }

            }
            if (length <= 2)
                itemsGrid.Reposition();
        }
        /// <summary>
        /// Each reward entry is a pair, index 0 the goods id and index 1 the count, so an entry
        /// shorter than two throws. The ItemContainer is added and initialised once, and reused
        /// cells keep theirs.
        /// </summary>
        private void SetItemBeforeBuyChild(GameObject go, uint[] items)
        {
            ItemContainer itemContianer = go.GetComponent<ItemContainer>();
            if (itemContianer == null)
            {
                go.AddComponent<ItemContainer>().initContainer();
                itemContianer = go.GetComponent<ItemContainer>();
            }
            itemContianer.setGoods(items[0],0, true);
            itemContianer.setItemCount(items[1], true, false);
            itemContianer.updateGoodsSprite(true);
        }

        /// <summary>
        /// Maps a zero-based index 0 to 6 to a localized day label and returns an empty string for
        /// any other index; callers pass day minus 1, so config day 1 uses index 0.
        /// </summary>
        private string GetDay(int i)
        {
            string tmpLabel = string.Empty;
            switch (i)
            {
                case 0:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_400");
                    break;
                case 1:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_500");
                    break;
                case 2:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_600");
                    break;
                case 3:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_700");
                    break;
                case 4:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_800");
                    break;
                case 5:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_900");
                    break;
                case 6:
                    tmpLabel = LanguageManager.GetWord("SeventDayInvestView_1000");
                    break;
            }
            return tmpLabel;
        }


        /// <summary>
        /// With BuyInverst true rightObj1 is shown and the bottom tip and buy button are hidden;
        /// with it false the opposite holds.
        /// </summary>
        private void SetObjActive()
        {
            bottomTipsLabel.SetActive(!SeventDayInvestMode.Instance.BuyInverst);
            bottom_btn_get.SetActive(!SeventDayInvestMode.Instance.BuyInverst);
            rightObj1.SetActive(SeventDayInvestMode.Instance.BuyInverst);
            rightObj2.SetActive(!SeventDayInvestMode.Instance.BuyInverst);
        }

        private UIGrid topGrid;
        private UIScrollView topScrollView;
        private GameObject topGridGameObject;
        /// <summary>
        /// 购买后面板
        /// </summary>
        private void UpdateRightObjAfterBuy()
        {
            List<Syssevenday_invest> syssevenday_Invests = BaseDataMgr.instance.GetDataListByType<Syssevenday_invest>();
            Syssevenday_invest dd = syssevenday_Invests.Find(o => o.day == CurrDay);
            if (dd == null)
            {
                return;
            }
            SetObjActive();

            int length = 2;
            // The flag is cleared after the first pass, so only row index 0 takes the item1
            // branch.
            bool isNormalEnd = true;
            for (int i = 0; i < topGrid.transform.childCount || i < length; i++)
            {
                GameObject tmpObj = null;
                if (i < topGrid.transform.childCount)
                {
                    tmpObj = topGrid.transform.GetChild(i).gameObject;
                    tmpObj.SetActive(true);
                }
                else
                {
                    tmpObj = GameObject.Instantiate(topGridGameObject);
                    tmpObj.transform.parent = topGrid.transform;
                    tmpObj.transform.localPosition = Vector3.zero;
                    tmpObj.transform.localScale = Vector3.one;
                }
                if (i < length)
                {
                    // SetItemAftereBuy parses this name as an int, so it must stay numeric.
                    tmpObj.name = (i + 1).ToString();
                    if (isNormalEnd)
                    {
                        isNormalEnd = false;
                        UILabel label = NGUITools.FindInChild<UILabel>(tmpObj, "nameLabel");
                        label.text = GetDay(dd.day - 1) + LanguageManager.GetWord("SeventDayInvestView_1100");
                        SetItemAftereBuy(tmpObj, dd.item1, true);
                    }
                    else
                    {
                        isNormalEnd = false;
                        UILabel label = NGUITools.FindInChild<UILabel>(tmpObj, "nameLabel");
                        label.text = LanguageManager.GetWord("SeventDayInvestView_1200");
                        SetItemAftereBuy(tmpObj, dd.item2, false);
                    }
                }
                else
                {
                    tmpObj.SetActive(false);
                }
            }
            topGrid.Reposition();
        }

        /// <summary>
        /// Claimability uses the value TimeUtil.GetSpanDays3 returns for server time and BuyTime,
        /// which overwrites the day parsed from the row name. The button is enabled when that value
        /// plus 1 reaches CurrDay; if it returns 1, days 1 and 2 are enabled. The type 2 row also
        /// requires vip 6 or higher.
        /// </summary>
        private void SetItemAftereBuy(GameObject go, uint[][] items, bool isNormal)
        {
            SetObjActive();
            int length = items.Length;
            UIGrid itemsGrid = NGUITools.FindInChild<UIGrid>(go, "Items/Grid");
            GameObject itemGameObject = NGUITools.FindChild(go, "Items/Grid/1");
            int day = int.Parse(go.name);
            int type = isNormal ? 1 : 2;
            Button btn_get = NGUITools.FindInChild<Button>(go, "btn_get");
            day = TimeUtil.GetSpanDays3(SystemData.ServerTime.Instance.Timestamp, (int)SeventDayInvestMode.Instance.BuyTime);
            btn_get.isEnabled = day + 1 >= CurrDay;
            if (!isNormal)
            {
                btn_get.isEnabled = day + 1 >= CurrDay && !(MeVo.instance.vip < 6);
            }
            // The lambda reads the CurrDay field when clicked, not when built, while type is a
            // captured local fixed to this row; both are cast to byte.
            btn_get.onClick = o =>
            {
                SeventDayInvestController.Instance.GetReward((byte)CurrDay, (byte)type);
            };
            UISprite hasGet = NGUITools.FindInChild<UISprite>(go, "hasGet");
            // A matching SeventInvestList entry (key CurrDay, val type) shows the hasGet mark and
            // hides the claim button, and the next line does the reverse, so exactly one of them
            // is visible.
            hasGet.SetActive(!(SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == CurrDay && o.val == type) == null));
            btn_get.SetActive(SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == CurrDay && o.val == type) == null);
            for (int i = 0; i < itemsGrid.transform.childCount || i < length; i++)
            {
                GameObject tmpObj = null;
                if (i < itemsGrid.transform.childCount)
                {
                    tmpObj = itemsGrid.transform.GetChild(i).gameObject;
                    tmpObj.SetActive(true);
                }
                else
                {
                    tmpObj = GameObject.Instantiate(itemGameObject);
                    tmpObj.transform.parent = itemsGrid.transform;
                    tmpObj.transform.localPosition = Vector3.zero;
                    tmpObj.transform.localScale = Vector3.one;
                }
                if (i < length)
                {
                    SetItemAfterBuyChild(tmpObj, items[i]);
                }
                else
                {
                    tmpObj.SetActive(false);
                }
            }
            itemsGrid.Reposition();
        }

        /// <summary>
        /// Same cell filling as SetItemBeforeBuyChild: index 0 is the goods id and index 1 the
        /// count, with the container added lazily.
        /// </summary>
        private void SetItemAfterBuyChild(GameObject go, uint[] items)
        {
            ItemContainer itemContianer = go.GetComponent<ItemContainer>();
            if (itemContianer == null)
            {
                go.AddComponent<ItemContainer>().initContainer();
                itemContianer = go.GetComponent<ItemContainer>();
            }
            itemContianer.setGoods(items[0],0, true);
            itemContianer.setItemCount(items[1], true, false);
            itemContianer.updateGoodsSprite(true);
        }

        private UIGrid leftGrid;
        private UIScrollView leftScrollView;
        private GameObject leftGridGameObject;
        private List<UIToggle> leftToggle;
        /// <summary>
        /// Sorts the records so days with an unclaimed reward the player may take come first, then
        /// by ascending day, and names each row after its record's day. Selecting a toggle sets
        /// CurrDay and rebuilds the right panel. At the end the first toggle is selected, CurrDay
        /// is read from its name, and the right panel and badges are refreshed.
        /// </summary>
        private void InitLeftInfo()
        {
            List<Syssevenday_invest> syssevenday_Invests = BaseDataMgr.instance.GetDataListByType<Syssevenday_invest>();
            syssevenday_Invests.Sort((x, y) => sorts(x,y));
            int length = syssevenday_Invests.Count;
            for (int i = 0; i < leftGrid.transform.childCount || i < length; i++)
            {
                GameObject tmpObj = null;
                if (i < leftGrid.transform.childCount)
                {
                    tmpObj = leftGrid.transform.GetChild(i).gameObject;
                    tmpObj.SetActive(true);
                }
                else
                {
                    tmpObj = GameObject.Instantiate(leftGridGameObject);
                    tmpObj.transform.parent = leftGrid.transform;
                    tmpObj.transform.localPosition = Vector3.zero;
                    tmpObj.transform.localScale = Vector3.one;
                }
                if (i < length)
                {
                    tmpObj.name = syssevenday_Invests[i].day.ToString();
                    UILabel label = NGUITools.FindInChild<UILabel>(tmpObj, "hightlight/label");
                    UILabel labelBg = NGUITools.FindInChild<UILabel>(tmpObj, "background/label");
                    label.text = GetDay(syssevenday_Invests[i].day - 1);
                    labelBg.text = GetDay(syssevenday_Invests[i].day - 1);

                    UIToggle toggle = tmpObj.GetComponent<UIToggle>();
                    // A fresh local in each iteration gives every toggle closure its own day
                    // instead of the loop variable.
                    int index = syssevenday_Invests[i].day - 1;
                    toggle.onStateChange = (s) =>
                    {
                        if (s)
                        {
                            CurrDay = index + 1;
                            UpdateRightObjAfterBuy();
                        }
                    };
                    // Rows are reused across calls, so each toggle is stored once; leftToggle[0]
                    // stays the first child, which always receives the first sorted record.
                    if (!leftToggle.Contains(toggle))
                    {
                        leftToggle.Add(toggle);
                    }
                }
                else
                {
                    tmpObj.SetActive(false);
                }
            }
            leftGrid.Reposition();
            // With no config records leftToggle is empty and this indexing throws; CurrDay is then
            // set from the name and the right panel is rebuilt directly.
            leftToggle[0].value = true;
            CurrDay = int.Parse(leftToggle[0].name);
            UpdateRightObjAfterBuy();
            UpdateHHHD();
        }

        /// <summary>
        /// Returns false when both type 1 and type 2 are claimed for the day, true when type 2 is
        /// unclaimed and vip is 6 or higher, true when type 1 is unclaimed, and otherwise false.
        /// Elapsed days are not considered here.
        /// </summary>
        private bool GetHas(Syssevenday_invest obj)
        {
            if (SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == obj.day && o.val == 1) != null
                && SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == obj.day && o.val == 2) != null)
            {
                return false;
            }
            if (SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == obj.day && o.val == 2) == null && MeVo.instance.vip >= 6)
            {
                return true;
            }
            if(SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == obj.day && o.val == 1) == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Arguments are swapped in the first comparison because false sorts before true, so a
        /// claimable day (true) comes before a non-claimable one. Ties fall back to ascending day,
        /// for example two claimable days 5 and 2 end up as 2 then 5.
        /// </summary>
        private int sorts(Syssevenday_invest x,Syssevenday_invest y)
        {
            int i;
            i=GetHas(y).CompareTo(GetHas(x));
            if (i == 0)
            {
                i=x.day.CompareTo(y.day);
            }
            return i;
        }
        /// <summary>
        /// Shows each toggle's "hhhd" sprite only after purchase and only for days up to the
        /// elapsed span plus 1, for example span 2 makes days 1 to 3 eligible. Within that range it
        /// uses the same unclaimed test as GetHas, and without a purchase every sprite is hidden.
        /// </summary>
        private void UpdateHHHD()
        {
            int day = 0;
            if (SeventDayInvestMode.Instance.BuyInverst)
            {
                day = TimeUtil.GetSpanDays3(SystemData.ServerTime.Instance.Timestamp, (int)SeventDayInvestMode.Instance.BuyTime) + 1;
            }
            foreach (UIToggle item in leftToggle)
            {
                UISprite hhhd = item.FindInChild<UISprite>("hhhd");
                int curday = int.Parse(item.name);
                if (!SeventDayInvestMode.Instance.BuyInverst)
                {
                    hhhd.SetActive(false);
                }
                else
                {
                    // Reset first so a sprite left on by an earlier call turns off when no
                    // condition below applies.
                    hhhd.SetActive(false);
                    if (day >= curday)
                    {
                        if(SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == curday && o.val == 1) != null&& SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == curday && o.val == 2) != null)
                        {
                            hhhd.SetActive(false);
                            continue;
                        }
                        if (SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == curday && o.val == 2) == null && MeVo.instance.vip >= 6)
                        {
                            hhhd.SetActive(true);
                        }
                        if (SeventDayInvestMode.Instance.SeventInvestList.Find(o => o.key == curday && o.val == 1) == null)
                        {
                            hhhd.SetActive(true);
                        }
                    }
                    else
                    {
                        hhhd.SetActive(false);
                    }
                }
            }

        }



        #region Update Handler

        /// <summary>
        /// Must be paired with CancelUpdateHandler so the handler is removed from the model's event
        /// when the view stops listening.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            SeventDayInvestMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            SeventDayInvestMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Handles three model codes, each only while gameObject exists. UPDATE_INFO closes the
        /// waiting view, reactivates the panel hidden on open and builds the layout BuyInverst
        /// selects. UPDATE_GET_REWARD refreshes after a claim. UPDATE_GET requests the info again
        /// so a later UPDATE_INFO rebuilds everything.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == SeventDayInvestMode.Instance.UPDATE_INFO && gameObject != null)
            {
                if (WaitingView.Instance.IsOpened)
                {
                    WaitingView.Instance.CloseView();
                }

                gameObject.SetActive(true);
                rightObj1.SetActive(SeventDayInvestMode.Instance.BuyInverst);
                rightObj2.SetActive(!SeventDayInvestMode.Instance.BuyInverst);
                if (SeventDayInvestMode.Instance.BuyInverst)
                {
                    UpdateRightObjAfterBuy();
                }
                else
                {
                    UpdateRightObjBeforeBuy();
                }
                
                // This runs in both branches and also builds the post-purchase rows; SetObjActive
                // keeps rightObj1 hidden while BuyInverst is false.
                InitLeftInfo();
                UpdateHHHD();
            }

            if (code == SeventDayInvestMode.Instance.UPDATE_GET_REWARD && gameObject != null)
            {
                if (WaitingView.Instance.IsOpened)
                {
                    WaitingView.Instance.CloseView();
                }
                UpdateRightObjAfterBuy();
                InitLeftInfo();
                UpdateHHHD();
            }

            if(code==SeventDayInvestMode.Instance.UPDATE_GET && gameObject != null)
            {
                if (WaitingView.Instance.IsOpened)
                {
                    WaitingView.Instance.CloseView();
                }

                // Only the request is sent here; the panel is rebuilt when the resulting
                // UPDATE_INFO arrives.
                SeventDayInvestController.Instance.GetInvestInfo();
            }
        }

        #endregion
    }
}
