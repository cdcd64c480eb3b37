/*
 * Drives the daily-goal panel, which has two tabs: daily goals and growth goals. Both tabs share
 * one scrollable grid, one empty-list placeholder and one row template. Toggling a tab either asks
 * DailyGoalMode for server data or draws the cached list. Replies arrive through the dataUpdated
 * event, and UpdateHandle routes them to the refresh method for whichever tab is current. Each
 * refresh also picks a guideButton and fires any pending one-shot guide callback. Each tab's
 * refresh hides the other tab's rows by passing it null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.SystemData;
using com.game.utils;
using com.game.data;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.DailyGoal
{
    /// <summary>
    /// UI view for daily and growth goals. It is opened on the tab stored in currentClickNavID and
    /// is destroyed when closed.
    /// </summary>
    public class DailyGoalView : BaseView<DailyGoalView>
    {
        public enum NAVIGATION_TYPE
        {
            NAV_DAILY_GOAL = 1, //每日目标
            NAV_GROW_GOAL, //成长目标
        }

        private GameObject item;
        /// <summary>
        /// Daily rows keyed by the config id cast to byte. The server's PDailyGoal.id is used to
        /// look rows up here.
        /// </summary>
        private Dictionary<byte, DailyGoalObj> items;
        
        private UIGrid grid;
        /// <summary>
        /// Growth rows kept in the same order as growTaskList, so that row i shows entry i. The
        /// list only grows; rows beyond the current count are hidden, not removed.
        /// </summary>
        private List<GrowGoalObj> growItems;

        /// <summary>
        /// Button a guide should point at. UpdateInfo and UpdateGrowInfo reset it on each refresh,
        /// and it stays null when no row qualifies.
        /// </summary>
        public Button guideButton = null;
        /// <summary>
        /// One-shot hooks. UpdateInfo invokes GuideAwardCallback and UpdateGrowInfo invokes
        /// GuideGrowOpenViewCallback after redrawing, then sets the callback back to null.
        /// </summary>
        public EventDelegate.Callback GuideAwardCallback;
        public EventDelegate.Callback GuideGrowOpenViewCallback;
        public EventDelegate.Callback GuideRewardCallback;
        
        public Button btnClose;
        public Button btnRewardOk;

        private GameObject getExpObj;
        private GameObject noneObj;
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_DAILY_GOAL;
        public UIToggle chkDaily;
        public UIToggle chkGrow;

        /// <summary>
        /// When true, the next UpdateInfo picks each row's btnGo for guideButton instead of join,
        /// and hides rows whose btnGo is not visible. UpdateInfo clears the flag at the end.
        /// </summary>
        public bool bGuideGo = false;

        /// <summary>
        ///      获取视图包体Url
        ///</summary>
        public override string url
        {
            get { return "UI/DailyGoal/DailyGoalView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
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
            get { return 24; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Child "0" of the grid is the get-experience row. It starts hidden and is only shown
            // when the daily tab is selected.
            getExpObj = NGUITools.FindChild(gameObject, "contents/grid/0");
            getExpObj.SetActive(false);
            InitGetExp(getExpObj);
            chkDaily = FindInChild<UIToggle>("BG/function/chb_menu_daily");
            chkGrow = FindInChild<UIToggle>("BG/function/chb_menu_grow");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "contents/grid");
            // Each time the grid repositions its children, the scroll view is reset so the list
            // starts at the top.
            grid.onReposition = NGUITools.FindInChild<UIScrollView>(gameObject, "contents").ResetPosition;
            btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            btnClose.onClick = (GameObject obj) =>
            {
                CloseView();
            };

            // Hidden template that is cloned for new daily rows and for extra growth rows.
            item = NGUITools.FindChild(gameObject, "contents/grid/item");
            item.SetActive(false);
            items = new Dictionary<byte, DailyGoalObj>();
            noneObj = this.FindChild("none");
            noneObj.SetActive(false);

            growItems = new List<GrowGoalObj>();

            // Both toggles start off. When HandleAfterOpenView turns one on, it raises onChange,
            // and TabViewOnClick then loads that tab.
            chkDaily.value = false;
            chkGrow.value = false;

            EventDelegate.Add(chkDaily.onChange, TabViewOnClick);
            EventDelegate.Add(chkGrow.onChange, TabViewOnClick);

            NGUITools.FindChild(chkDaily.gameObject, "tips").SetActive(false);

            // Collects the growth rows already present in the prefab, named grow0, grow1 and so
            // on. It stops at the first missing index, so a gap in the numbering ends the scan.
            int index = 0;
            GameObject growObj = NGUITools.FindChild(grid.gameObject, "grow" + index);
            while (growObj != null)
            {
                GrowGoalObj growGoal = new GrowGoalObj(growObj);
                growItems.Add(growGoal);
                index++;
                growObj = NGUITools.FindChild(grid.gameObject, "grow" + index);
            }
        }

        private void InitGetExp(GameObject obj)
        {
            // Fills the get-experience row. The label shows the full GetExp_Exp amount, and the
            // two buttons show the coin and diamond prices that OnGetExp asks the user to confirm.
            NGUITools.FindInChild<UILabel>(obj, "reward").text = LanguageManager.GetWord("DailyGoalView_300") + DailyGoalMode.Instance.GetExp_Exp;
            UISprite icon = NGUITools.FindInChild<UISprite>(obj, "item/icon");
            icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = "900120";
            NGUITools.FindInChild<UISprite>(obj, "item/pzk").spriteName = "frame_item_B";
            NGUITools.FindInChild<UISprite>(obj, "item/effect_background").spriteName = "frame_item_B1";
            Button btn = NGUITools.FindInChild<Button>(obj, "btn_haf");
            btn.label.text = "" + DailyGoalMode.Instance.GetExp_Coin;
            btn.onClick = delegate(GameObject o)
            {
                OnGetExp(1);
            };
            btn = NGUITools.FindInChild<Button>(obj, "btn_all");
            btn.label.text = "" + DailyGoalMode.Instance.GetExp_Diam;
            btn.onClick = delegate(GameObject o)
            {
                OnGetExp(2);
            };
            NGUITools.FindInChild<UISprite>(obj, "neikuang3").spriteName = "diban07";
        }

        /// <summary>
        /// Builds a confirmation text from NGUI color-tagged cost and experience values. Type 2
        /// pays GetExp_Diam and shows half the experience; any other type pays GetExp_Coin and
        /// shows a quarter. With GetExp_Exp of 1000 the text reads 500(50%) or 250(25%). The
        /// request is sent only if the user confirms.
        /// </summary>
        private void OnGetExp(byte type)
        {
            
            string costText = null;
            string expText = null;
            if (type == 2)
            {
                costText = string.Format("[1aba00]{0}[-]",DailyGoalMode.Instance.GetExp_Diam) + LanguageManager.GetWord("DailyGoalView_400");
                expText = string.Format("[f96900]{0}[-]", DailyGoalMode.Instance.GetExp_Exp/2) + "(50%)";
            }
            else
            {
                costText = string.Format("[1aba00]{0}[-]", DailyGoalMode.Instance.GetExp_Coin) + LanguageManager.GetWord("DailyGoalView_500");
                expText = string.Format("[f96900]{0}[-]", DailyGoalMode.Instance.GetExp_Exp / 4) + "(25%)";
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("DailyGoalView_600"), costText, expText), "OK_CANCEL", delegate(){
                DailyGoalMode.Instance.GetExp(type);
            }, NGUIText.Alignment.Automatic);
        }

        //窗口打开时复写此方法 处理额外操作
        protected override void HandleAfterOpenView()
        {
            // Restores the last selected tab. The view is destroyed on close, so Init has set both
            // toggles to false, and setting value here raises the change that loads the data.
            if (currentClickNavID == NAVIGATION_TYPE.NAV_DAILY_GOAL)
            {
                chkDaily.startsActive = true;
                chkDaily.value = true;
            }
            else
            {
                chkGrow.startsActive = true;
                chkGrow.value = true;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes and unsubscribes the same handler. The two calls must be paired, or
            // refreshes would reach a closed view or arrive twice.
            DailyGoalMode.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            DailyGoalMode.Instance.dataUpdated -= UpdateHandle;
        }

        /// <summary>
        /// Dispatches a data update to the tab that is showing. Updates meant for the other tab are
        /// ignored, and that tab is redrawn from cache when it is selected.
        /// </summary>
        void UpdateHandle(object sender, int type)
        {
            if (currentClickNavID == NAVIGATION_TYPE.NAV_DAILY_GOAL)
            {
                if (type == (int)DailyGoalMode.DataUpdateType.TAST)
                {
                    UpdateInfo(DailyGoalMode.Instance.dailyGoalList);
                }
                else if (type == (int)DailyGoalMode.DataUpdateType.REWARD)
                {
                    UpdateReward(DailyGoalMode.Instance.RewardId);
                }
                else if (type == (int)DailyGoalMode.DataUpdateType.EXP)
                {
                    // After experience has been claimed, the row is hidden and the grid re-laid
                    // out. The tab's red-dot marker then depends only on the mode's two tip flags.
                    getExpObj.SetActive(false);
                    grid.Reposition();

                    NGUITools.FindChild(chkDaily.gameObject, "tips").SetActive(DailyGoalMode.Instance.ShowTipsDaily || DailyGoalMode.Instance.showExpTips);
                }
            }
            else if(currentClickNavID == NAVIGATION_TYPE.NAV_GROW_GOAL)
            {
                if (type == (int)DailyGoalMode.DataUpdateType.GROW_TAST)
                {
                    UpdateGrowInfo(DailyGoalMode.Instance.growTaskList);
                }
                else if (type == (int)DailyGoalMode.DataUpdateType.GROW_REWARD)
                {
                    // The reward popup comes first. The full growth list is then redrawn, whatever
                    // UpdateGrowReward did.
                    UpdateGrowReward(DailyGoalMode.Instance.GrowRewardId);
                    UpdateGrowInfo(DailyGoalMode.Instance.growTaskList);
                }
            }
        }

        /// <summary>
        /// NGUI raises onChange for the toggle being switched off as well as the one switched on.
        /// Only the newly active toggle, read from UIToggle.current, changes the current tab.
        /// </summary>
        private void TabViewOnClick()
        {
            bool temp = false;
            UIToggle curToggleID = UIToggle.current;
            if (curToggleID.Equals(chkDaily))
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_DAILY_GOAL;
                    temp = true;
                    // The get-experience row appears on the daily tab only when there is
                    // experience to claim.
                    getExpObj.SetActive(DailyGoalMode.Instance.GetExp_Exp != 0);
                }
            }
            else if (curToggleID.Equals(chkGrow))
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_GROW_GOAL;
                    temp = true;
                    getExpObj.SetActive(false);
                }
            }
            if (temp)
            {
                setClickNavState(currentClickNavID);
            }
        }

        /// <summary>
        /// A null cached list means no data has been loaded, so the server is asked and the reply
        /// comes back through UpdateHandle. Otherwise the cached list is drawn at once.
        /// </summary>
        private void setClickNavState(NAVIGATION_TYPE type)
        {
            switch (type)
            {
                case NAVIGATION_TYPE.NAV_DAILY_GOAL:
                    chkDaily.value = true;
                    if (DailyGoalMode.Instance.dailyGoalList == null)
                    {
                        DailyGoalMode.Instance.GetInfoFromSever();
                    }
                    else
                    {
                        UpdateInfo(DailyGoalMode.Instance.dailyGoalList);
                    }
                    break;
                case NAVIGATION_TYPE.NAV_GROW_GOAL:
                    chkGrow.value = true;
                    if (DailyGoalMode.Instance.growTaskList == null)
                    {
                        DailyGoalMode.Instance.GetGrowInfoFromSever();
                    }
                    else
                    {
                        UpdateGrowInfo(DailyGoalMode.Instance.growTaskList);
                    }
                    
                    break;
            }
        }

        private void UpdateInfo(List<PDailyGoal> DgList)
        {
            // The red dot on the daily tab is lit by any of the mode's tip flags or by a visible
            // get-experience row.
            NGUITools.FindChild(chkDaily.gameObject, "tips").SetActive(DailyGoalMode.Instance.ShowTipsDaily || getExpObj.activeInHierarchy || DailyGoalMode.Instance.showExpTips);


            // A null list hides every daily row and shows the placeholder. UpdateGrowInfo uses
            // this to clear the daily rows, and the early return stops the two methods from
            // calling each other again.
            if (DgList == null)//增加空表提示
            {
                foreach (DailyGoalObj dailyGoal in items.Values)
                {
                    dailyGoal.SetActive(false);
                }
                noneObj.SetActive(true);
                return;
            }


            // Daily rows are built lazily from config the first time data arrives. Config entries
            // with ids 17 and 18 get no row.
            if (items == null || items.Count <= 0)
            {
                items = new Dictionary<byte, DailyGoalObj>();
                List<com.game.data.SysDailyGoalVo> vos = BaseDataMgr.instance.GetDailyGoalVoList();
                foreach (com.game.data.SysDailyGoalVo sgV in vos)
                {
                    if (sgV.id == 17 || sgV.id == 18)
                    {
                        continue;
                    }
                    GameObject iObj = NGUITools.AddChild(item.transform.parent.gameObject,
                        item);
                    iObj.SetActive(false);
                    DailyGoalObj dailyGoal = new DailyGoalObj(iObj, sgV);
                    items.Add((byte)sgV.id, dailyGoal);
                }
            }
            // Hides the growth rows, because both tabs share the grid.
            UpdateGrowInfo(null);
            // Current server time as an HHMM integer, compared with each goal's startTime and
            // endTime.
            float time = GetSeverTime(ServerTime.Instance.Timestamp);
            bool isSetActive = false;
            DailyGoalObj nearAction = null;
            guideButton = null;
            // If any goal's window contains now, nothing is forced visible. Otherwise nearAction
            // becomes the goal with the earliest start still ahead. At 1030 with windows
            // 0800-0900, 1200-1300 and 1900-2000, the 1200 goal is chosen. Goals with a negative
            // startTime are skipped.
            foreach (DailyGoalObj dailyGoal in items.Values)
            {
                if (dailyGoal.startTime < 0)
                    continue;
                if (dailyGoal.startTime <= time && dailyGoal.endTime >= time)
                {
                    isSetActive = true;
                    break;
                }
                else if (nearAction == null || nearAction.startTime > dailyGoal.startTime)
                {
                    if (dailyGoal.startTime > time)
                        nearAction = dailyGoal;
                }
            }
            bool isNoneActive = true;
            float guideID = 10000000;
            // Only server entries that have a configured row are drawn. The placeholder stays
            // visible unless some row ends up active.
            foreach (PDailyGoal pObj in DgList)
            {
                if (items.ContainsKey(pObj.id))
                    
                {
                    DailyGoalObj dailyGoal = items[pObj.id];
                    dailyGoal.Update(pObj, time);
                    if (!isSetActive && dailyGoal == nearAction)
                    {
                        dailyGoal.SetActive(true);
                    }
                    if (dailyGoal.item.activeSelf)
                        isNoneActive = false;
                    // Of the qualifying rows, the guide target is the one whose GameObject name
                    // parses to the smallest integer. The starting value of 10000000 means any
                    // smaller name wins.
                    if (!bGuideGo && dailyGoal.join.gameObject.activeInHierarchy && guideID > int.Parse(dailyGoal.item.name))
                    {
                        guideID = int.Parse(dailyGoal.item.name);
                        guideButton = dailyGoal.join;
                    }
                    if (bGuideGo && dailyGoal.btnGo.gameObject.activeInHierarchy && guideID > int.Parse(dailyGoal.item.name))
                    {
                        guideID = int.Parse(dailyGoal.item.name);
                        guideButton = dailyGoal.btnGo;
                    }
                    if (bGuideGo && dailyGoal.btnGo.gameObject.activeInHierarchy == false)
                    {
                        dailyGoal.SetActive(false);
                    }
                }
            }
            noneObj.SetActive(isNoneActive);
            grid.Reposition();
            if (GuideAwardCallback != null)
            {
                GuideAwardCallback();
                GuideAwardCallback = null;
            }
            bGuideGo = false;
        }
        /// <summary>
        /// Marks the claimed goal's state as 2 in the cached list and hides its row. It then queues
        /// the reward's experience and diamonds in the new-items popup and redraws the daily tab.
        /// The redraw runs even when the id has no row.
        /// </summary>
        private void UpdateReward(byte id)
        {
            if (items.ContainsKey(id))
            {
                DailyGoalObj dailyGoal = items[id];
                dailyGoal.SetActive(false);
                foreach (PDailyGoal PGObj in DailyGoalMode.Instance.dailyGoalList)
                {
                    if (PGObj.id == id)
                    {
                        PGObj.state = 2;
                        break;
                    }
                }
                uint exp = 0;
                uint diam = 0; ;
                DailyGoalObj.getReward(id, out exp, out diam);
                CommonNewItemsAlertView.Instance.addOneGoods(exp, diam, 0);
                CommonNewItemsAlertView.Instance.addComplete(0);
            }
            UpdateInfo(DailyGoalMode.Instance.dailyGoalList);
        }

        /// <summary>
        /// A null list hides every growth row and shows the placeholder. This is the path
        /// UpdateInfo uses to clear the growth tab.
        /// </summary>
        private void UpdateGrowInfo(List<PGrowTask> DgList)
        {
            if (DgList == null)//增加空表提示
            {
                foreach (GrowGoalObj growGoal in growItems)
                {
                    growGoal.SetActive(false);
                }
                noneObj.SetActive(true);
                return;
            }
            UpdateInfo(null);
            int curCount = growItems.Count;
            int newCount = DgList.Count;
            noneObj.SetActive(newCount == 0);

            // Adds rows cloned from the daily template when the server sends more growth tasks
            // than rows exist. With 3 rows and 5 tasks, 2 clones are added.
            for (int i = 0; i < newCount - curCount; i++)
            {
                GameObject iObj = NGUITools.AddChild(item.transform.parent.gameObject,
                    item);
                iObj.SetActive(false);
                GrowGoalObj gObj = new GrowGoalObj(iObj);
                growItems.Add(gObj);
            }

            guideButton = null;
            uint nearActID = UInt32.MaxValue;
            for (int i = 0; i < growItems.Count;i++)
            {
                if (i < newCount)
                {
                    growItems[i].SetActive(true);
                    growItems[i].Update(DgList[i]);
                    // The guide target is the COMPLETE task with the lowest id. The starting value
                    // of UInt32.MaxValue lets any id win.
                    if (DgList[i].id < nearActID && DgList[i].state == (byte)EGoalState.COMPLETE)
                    {
                        nearActID = DgList[i].id;
                        guideButton = growItems[i].join;
                    }
                }
                else
                {
                    growItems[i].SetActive(false);
                }
            }
            grid.Reposition();
            if (GuideGrowOpenViewCallback != null)
            {
                GuideGrowOpenViewCallback();
                GuideGrowOpenViewCallback = null;
            }
        }
        /// <summary>
        /// Shows the popup for the growth row whose task id matches. It redraws the list only when
        /// the task's config has next equal to 0; UpdateHandle redraws in every case anyway.
        /// </summary>
        private void UpdateGrowReward(uint id)
        {
            for (int i = 0; i < growItems.Count; i++)
            {
                GrowGoalObj growGoal = growItems[i];
                if (growGoal.growGoal.id == id)
                {
                    uint exp = 0;
                    uint diam = 0;
                    growGoal.getReward(id, out exp, out diam);
                    CommonNewItemsAlertView.Instance.addOneGoods(exp, diam, 0);
                    CommonNewItemsAlertView.Instance.addComplete(0);
                    break;
                }
            }
            SysGrowTaskVo vo = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>(id);
            if (vo.next == 0)
            {
                UpdateGrowInfo(DailyGoalMode.Instance.growTaskList);
            }
        }

        /// <summary>
        /// Turns a timestamp into an hour-minute integer: 14:05 becomes 1405. Minutes run from 00
        /// to 59, so values compare in time order within one day.
        /// </summary>
        public int GetSeverTime(int t)
        {
            DateTime now = TimeUtil.GetTime(t);
            int hour = int.Parse(string.Format("{0:HH}", now));
            int minute = int.Parse(string.Format("{0:mm}", now));
            return hour * 100 + minute;
        }

        /// <summary>
        /// After a reconnect, an open view asks for fresh data for its current tab and then closes
        /// itself.
        /// </summary>
        public override void OnReConnect()
        {
            if (IsOpened)
            {
                if (currentClickNavID == NAVIGATION_TYPE.NAV_DAILY_GOAL)
                {
                    DailyGoalMode.Instance.GetInfoFromSever();
                }
                else
                {
                    DailyGoalMode.Instance.GetGrowInfoFromSever();
                }
                CloseView();
            }
        }

        /// <summary>
        /// Closes the view; its parameter matches a GameObject click handler.
        /// </summary>
        void csv(GameObject obj)
        {
            CloseView();
        }
    }
}
