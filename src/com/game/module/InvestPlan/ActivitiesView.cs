/*
 * Shows one pay activity chosen by id: its description, the remaining time until its end, a
 * type-specific progress label and jump button, and a sorted list of reward rows built as
 * ActivitiesItem objects. OpenView stores the id and either opens the view or refreshes it in
 * place. UpdateView then finds the matching PPayActivityInfo in InvestPlanMode.ActivitiesData and
 * rebuilds every row. When InvestPlanMode reports a reward update for this activity, the list is
 * rebuilt and the claimed row is told through RewardOk. Update rewrites the time label from the
 * server timestamp.
 */
using com.game.module.Mall;
using com.game.module.test;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    public class ActivitiesView : BaseView<ActivitiesView>
    {
        /// <summary>
        /// The numeric values are compared with PPayActivityInfo.type as bytes in UpdateView and
        /// cast back when rows are built, so they must stay in step with the values that field
        /// carries.
        /// </summary>
        public enum ActivitiesType
        {
            LeiJiChongZhi = 1,  //累计充值
            DanBiChongZhi = 2,  //单笔充值
            LeiJiXiaoFei = 3,   //累计消费
            MeiRiLeiJiXiaoFei = 4,//每日累计消费
            MeiRiLeiJiChongZhi = 5,//每日累计充值
            LianXuChongZhi = 6,
            MeiRiDanBiChongZhi = 7,
            DanBiChongZhiChongFu = 8,//单笔累充（可以重复领取）
            MeiRiDanBiChongZhiChongFu = 9,//每日单笔累充（可以重复领取）
        }

        protected override void Init()
        {
            // Init only finds the widgets; the row data is filled in later by UpdateView.
            items = new Dictionary<byte, ActivitiesItem>();
            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            labValue = FindInChild<UILabel>("value");
            btnGoTo = FindInChild<Button>("btn_go");
            grid = FindInChild<UIGrid>("items/grid");
            // Child "0" of the grid is both the first row and the template cloned for extra rows.
            itemMode = FindChild("items/grid/0");
            // Each grid reposition resets the scroll view, so it is reset again after every
            // rebuild.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
        }

        public override void Update()
        {
            // When both times are 0, a fixed word replaces the countdown; otherwise LastTime
            // supplies the remaining time. Both parts use NGUI [rrggbb]...[-] color markup.
            if (activityInfo.startTime == 0 && activityInfo.endTime == 0)
            {
                labTime.text = string.Format("[{0}]{1}[-]", "5e4641", LanguageManager.GetWord("ActivitiesView_100"))  + string.Format("[{0}]{1}[-]", "ee0001", LanguageManager.GetWord("ActivitiesView_1400"));
            }
            else
            {
                labTime.text = string.Format("[{0}]{1}[-]", "5e4641", LanguageManager.GetWord("ActivitiesView_100"))  + string.Format("[{0}]{1}[-]", "ee0001",LastTime());
            }
        }

        public string LastTime()
        {
            // The remaining time is endTime minus the server clock. For example, 90061 seconds
            // left gives 1 day, 1 hour, 1 minute and 1 second, each followed by its looked-up unit
            // word.
            DateTime now = com.game.utils.TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);
            uint OverTimeData = activityInfo.endTime;
            DateTime time = com.game.utils.TimeUtil.GetTime(OverTimeData);
            TimeSpan ts = time - now;

            // A remainder of exactly zero yields an empty time text.
            if (ts.Days == 0 && ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
            {
                return string.Empty;
            }

            str0 = null;
            str1 = null;
            str2 = null;
            str3 = null;
            if (ts.Days <= 9)
            {
                str0 = "0";
            }
            if (ts.Hours <= 9)
            {
                str1 = "0";
            }
            if (ts.Minutes <= 9)
            {
                str2 = "0";
            }
            if (ts.Seconds <= 9)
            {
                str3 = "0";
            }

            return ts.Days + LanguageManager.GetWord("ActivitiesView_1700") + ts.Hours + LanguageManager.GetWord("ActivitiesView_1800") + ts.Minutes + LanguageManager.GetWord("ActivitiesView_1900") + ts.Seconds + LanguageManager.GetWord("ActivitiesView_2000");

        }

        protected override void HandleAfterOpenView()
        {
            // Every open, and every OpenView call on an already open view, rebuilds the whole
            // page.
            UpdateView();
        }

        void UpdateView()
        {  
            // Old row objects are dropped before the rebuild; the grid children themselves are
            // reused.
            items.Clear();
            // Takes the first entry with the stored id; if none matches, activityInfo keeps its
            // earlier value.
            foreach (PCustomDataType.PPayActivityInfo item in InvestPlanMode.Instance.ActivitiesData)
            {
                if (item.id == activitiesId)
                {
                    activityInfo = item;
                    break;
                }
            }
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                labDesc.text = activityInfo.desc;
                // IndexOf here is case-sensitive, so only the uppercase text VIP hides the
                // description.
                if (activityInfo.desc.IndexOf("VIP") != -1)
                {// 如果description中包含VIP的话  隐藏文本。
                    labDesc.SetActive(false);
                }
                else
                {
                    labDesc.SetActive(true);
                }
            }
            else
            {
                labDesc.SetActive(true);
                labDesc.text = activityInfo.desc;
            }
            // Sets the progress label and jump target by type; a type that matches no case leaves
            // both as the previous call set them.
            switch (activityInfo.type)
            {
                case (byte)ActivitiesType.DanBiChongZhi:
                case (byte)ActivitiesType.MeiRiDanBiChongZhi:
                    labValue.text = null;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_200");
                    btnGoTo.onClick = delegate (GameObject obj)
                        {
                            Singleton<MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                        };
                    break;
                case (byte)ActivitiesType.LeiJiChongZhi:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_300") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_400");
                    btnGoTo.onClick = delegate (GameObject obj)
                        {
                            Singleton<MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                        };
                    break;
                case (byte)ActivitiesType.LeiJiXiaoFei:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_500") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_600");
                    btnGoTo.onClick = delegate (GameObject obj)
                        {
                            Singleton<MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Item, com.game.consts.StoreShopConst.StoreType.MALL);
                        };
                    break;
                case (byte)ActivitiesType.MeiRiLeiJiXiaoFei:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_700") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_800");
                    btnGoTo.onClick = delegate (GameObject obj)
                        {
                            Singleton<MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Item, com.game.consts.StoreShopConst.StoreType.MALL);
                        };
                    break;
                case (byte)ActivitiesType.MeiRiLeiJiChongZhi:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_900") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1000");
                    btnGoTo.onClick = delegate (GameObject obj)
                        {
                            Singleton<MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                        };
                    break;
                case (byte)ActivitiesType.LianXuChongZhi:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_1100") + activityInfo.value + LanguageManager.GetWord("ActivitiesView_1200");
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1300");
                    btnGoTo.onClick = delegate (GameObject obj)
                    {
                        Singleton<MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                    };
                    break;
                // The repeatable types show no progress value.
                case (byte)ActivitiesType.DanBiChongZhiChongFu:
                    labValue.text = string.Empty;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1500");
                    btnGoTo.onClick = delegate (GameObject obj)
                    {
                        Singleton<MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                    };
                    break;
                case (byte)ActivitiesType.MeiRiDanBiChongZhiChongFu:
                    labValue.text = string.Empty;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1600");
                    btnGoTo.onClick = delegate (GameObject obj)
                    {
                        Singleton<MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                    };
                    break;
            }

            // The list is sorted in place, so row i and its items key follow the sorted order.
            activityInfo.data.Sort(SortToggleList2);
            // Walks the larger of the entry count and the child count. With 3 entries and 5
            // children, rows 0-2 are refilled and 3-4 hidden; with 7 entries and 5 children, rows
            // 5 and 6 are cloned from itemMode.
            int max = Mathf.Max(activityInfo.data.Count, grid.transform.childCount);
            for (int i = 0; i < max; i++)
            {
                if (i >= activityInfo.data.Count)
                {
                    grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                else
                {
                    Transform t = grid.transform.Find(i.ToString());
                    if (t == null)
                    {
                        t = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                    }
                    // Rows are named by index because the lookup above finds them by that name.
                    t.name = i.ToString();
                    t.gameObject.SetActive(true);
                    // Keyed by data.index, which DataUpdated matches against RewardIndex; a
                    // repeated index makes Dictionary.Add throw.
                    items.Add(activityInfo.data[i].index, new ActivitiesItem(t.gameObject, activityInfo.data[i], (ActivitiesType)activityInfo.type, activityInfo.id));
                }
            }            
            grid.Reposition();
        }

        /// <summary>
        /// Entries with state 1 come first, then entries in ascending order of value.
        /// bool.CompareTo ranks true above false, so with a at state 1 and b at state 0,
        /// false.CompareTo(true) is -1 and a sorts first; two state-0 entries with values 100 and
        /// 500 put 100 first.
        /// </summary>
        int SortToggleList2(PPayData a, PPayData b)
        {
            int compare;
            //优先排序标记项,领取优先显示
            bool bv = (b.state == 1);
            compare = bv.CompareTo(a.state == 1);
            if (compare == 0)
            {
                compare = a.value.CompareTo(b.value);
            }

            return compare;
        }

        public override void RegisterUpdateHandler()
        {
            // Pairs with CancelUpdateHandler; each += without a matching -= makes DataUpdated run
            // once more for every update.
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD)
            {
                // Reacts only when the reward belongs to the activity on show and its index has a
                // row.
                if (activitiesId == InvestPlanMode.Instance.RewardId && items.ContainsKey(InvestPlanMode.Instance.RewardIndex))
                {                
                    // The list is rebuilt from fresh data first, and RewardOk then runs on the new
                    // row; in the other order, the constructor would overwrite the claimed look.
                    UpdateView();
                    items[InvestPlanMode.Instance.RewardIndex].RewardOk();
                }
            }
        }

        /// <summary>
        /// Set by OpenView before UpdateView reads it, and compared with RewardId in DataUpdated.
        /// </summary>
        private ushort activitiesId;
        /// <summary>
        /// Activity found by UpdateView; Update and LastTime read its start and end times.
        /// </summary>
        PCustomDataType.PPayActivityInfo activityInfo;
        long OverTime;

        UILabel labDesc;   //描述条件
        UILabel labTime;   //时间
        UILabel labValue;   //领取金额
        Button btnGoTo;    //跳转按钮
        UIGrid grid;
        GameObject itemMode;
        /// <summary>
        /// Row objects of the current list, rebuilt on each UpdateView.
        /// </summary>
        Dictionary<byte, ActivitiesItem> items;

        /// <summary>
        /// Stores the id first so that both the open path and the refresh path build the page for
        /// it; when the view is already open, it refreshes in place through HandleAfterOpenView.
        /// </summary>
        public void OpenView(ushort id)
        {
            activitiesId = id;
            if (!IsOpened)
            {
                OpenView();
            }
            else
            {
                HandleAfterOpenView();
            }
        }

 
        string str0;
        string str1;
        string str2;
        string str3;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
    }
}
