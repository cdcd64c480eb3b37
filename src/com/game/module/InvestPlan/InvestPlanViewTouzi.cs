/*
 * Builds a tab strip of investment plans and shows the selected plan in the shared InvestPlanView
 * sub-view. Each time the view opens, InitPlanToggle walks the SysInvestmentVo config and clones
 * the hidden btn_invest template once per visible plan id. It sorts the tabs and hides plans that
 * are finished, then marks tabs whose rewards can be collected. labPlanToggle holds the live tabs
 * and oldOpenView the open sub-view, and setToggle makes only one tab get selected per pass.
 * HandleAfterOpenView clears setToggle before building, and closing the view closes the sub-view
 * and records every tab id in isfirstOpenTouZiItem.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game;
using System.Collections.Generic;
using System;

namespace com.game.module.InvestPlan {
    public class InvestPlanViewTouzi : BaseView<InvestPlanViewTouzi>
    {
        public enum OpenType {Investplan,Activities,Haoli,MouthCard,ZSWJX };
        private Button btn_close;
        public UIToggle btn_invest;
        private UIGrid grid;
        List<GameObject> labPlanToggle;
        List<uint> ActivityList=new List<uint>();
        private OpenType openType;
        private UILabel labTitle;
        public static string DAILY_GOAL_ZSWJX_ID = "18";
        public static string DAILY_GOAL_MRXF_ID = "200";

        public override string url { get { return "UI/InvestPlan/InvestPlanViewTouzi.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool IsShowMoney { get { return true; } }
        
        public override int panelID
        {
            get { return 312; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the shared InvestPlanView singleton, which Init bound to this view's "investplan"
        /// child.
        /// </summary>
        public override void Destroy()
        {
            Singleton<InvestPlanView>.Instance.Clear();
        }

        /// <summary>
        /// btn_invest is kept inactive as a template that InitPlanToggle clones, so its "hhhd"
        /// marker is switched off before any copy is made.
        /// </summary>
        protected override void Init()
        {
            labPlanToggle = new List<GameObject>();
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            btn_invest = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_tz");
            btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            btn_close.onClick = onCloseClick;
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"),false);
            btn_invest.SetActive(false);
            Singleton<InvestPlanView>.Instance.gameObject = FindChild("investplan");
            Singleton<InvestPlanView>.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// 根据支付类型获取钻石定价
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        int GetPriceByPayMode(int[][] src)
        {
            // A single price row is returned whatever its pay mode. Otherwise the first row whose
            // column 1 equals GameConfig.Money_Pay_MODE is used, and 0 is returned if none
            // matches. For example, {{1,2,600},{1,3,680}} with pay mode 3 gives 680.
            if (src.Length == 1)
            {
                return src[0][2];
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                {
                    if (src[i][1] == GameConfig.Money_Pay_MODE)
                    {
                        return src[i][2];
                    }
                }
            }
            return 0;
        }


        bool IsPlanShow = false;
        /// <summary>
        /// 初始化toggle列表
        /// </summary>
        void InitPlanToggle()
        {
            // Plan ids are probed at a step of 1000 from 1001, up to count*1001+100. With 3
            // configured plans the bound is 3103, so ids 1001, 2001 and 3001 are tried.
            int count = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values.Count;
            uint rID = 1001;
            List<uint> planIds = new List<uint>();
            List<uint> otherIds = new List<uint>();
            for (uint i = rID; i < count*rID+100; i+= 1000)
            {
                SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(i);
                if (vo != null && Singleton<InvestPlanMode>.Instance.IsShow(vo))
                {
                    // Plans whose first price cell is 1 are sorted and placed first. All other
                    // visible plans follow in id order.
                    if (vo.price[0][0] == 1)
                    {
                        planIds.Add(i);
                    }
                    else
                    {
                        otherIds.Add(i);
                    }
                    
                }
            }
            planIds.Sort(SortToggleList2);
            planIds.AddRange(otherIds);
            ActivityList = planIds;

            otherIds.Clear();
            for (int index = 0; index < planIds.Count; index++)
            {
                SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(planIds[index]);
                // The tab name is the plan id, and an existing child with that name is reused.
                // This stops reopening the view, which is not destroyed, from adding duplicate
                // tabs.
                if (vo != null && NGUITools.FindChild(grid.gameObject, vo.id.ToString()) == null)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);//按序号顺序往nav下添加标签
                    go.name = vo.id.ToString();

                    UILabel labHigh = NGUITools.FindInChild<UILabel>(go, "hightlight/name");
                    UILabel labNormal = NGUITools.FindInChild<UILabel>(go, "background/name");
                    labNormal.text = labHigh.text = vo.title;
                    go.SetActive(true);
                    UIToggle tog = go.GetComponent<UIToggle>();
                    tog.onStateChange = new UIToggle.OnStateChange(onToggleChange);
                    // Only the first tab created in this pass is selected.
                    if (!setToggle)
                    {
                        setToggle = true;
                        tog.value = true;
                    }
                    labPlanToggle.Add(go);
                }
            }
            // Reached when no new tab was created, as on a reopen. If the first tab is already on,
            // no state change follows, so the sub-view is opened directly. Otherwise the tab is
            // switched on.
            if (labPlanToggle != null && labPlanToggle.Count > 0 && !setToggle)
            {
                setToggle = true;
                if (labPlanToggle[0].GetComponent<UIToggle>().value)
                {
                    Singleton<InvestPlanView>.Instance.OpenView(ushort.Parse(labPlanToggle[0].GetComponent<UIToggle>().name));
                    oldOpenView = Singleton<InvestPlanView>.Instance;
                }
                else
                {
                    labPlanToggle[0].GetComponent<UIToggle>().value = true;
                }
            }
            grid.Reposition();

            // Group 3 plans are hidden once their rewards are overdue, and other plans once every
            // reward has been collected. The hidden tabs are gathered first and removed from
            // labPlanToggle after the loop, because the list cannot change while it is being
            // indexed.
            List<GameObject> listOverdues = new List<GameObject>();
            for (int index = 0; index < labPlanToggle.Count; index++)
            {
                SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(uint.Parse(labPlanToggle[index].name));
                if (vo.group == 3)
                {// 基金投资
                    if (!Singleton<InvestPlanMode>.Instance.HastPlanRewardIsOverdue(uint.Parse(labPlanToggle[index].name)))
                    {

                    }
                    else
                    {
                        labPlanToggle[index].SetActive(false);
                        listOverdues.Add(labPlanToggle[index]);
                    }
                }
                else
                {// 等级基金
                    if (!Singleton<InvestPlanMode>.Instance.HastPlanRewardGetAll(uint.Parse(labPlanToggle[index].name)))
                    {

                    }
                    else
                    {
                        labPlanToggle[index].SetActive(false);
                        listOverdues.Add(labPlanToggle[index]);
                    }
                }
            }
            listRemoveElement(labPlanToggle, listOverdues);
            SetPlanTips();
        }

        /// <summary>
        /// Orders plans by ascending price. For equal prices, a plan with a collectable reward
        /// sorts before one without, and two plans in the same reward state compare equal.
        /// </summary>
        private int SortToggleList2(uint a, uint b)
        {
            bool rewardA = Singleton<InvestPlanMode>.Instance.HasInvestPlanReward(a);
            bool rewardB = Singleton<InvestPlanMode>.Instance.HasInvestPlanReward(b);

            SysInvestmentVo planA = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(a);
            SysInvestmentVo planB = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(b);
            if (GetPriceByPayMode(planA.price) < GetPriceByPayMode(planB.price))
            {
                return -1;
            }
            if (GetPriceByPayMode(planA.price) > GetPriceByPayMode(planB.price))
            {
                return 1;
            }

            if (rewardA && !rewardB)
            {
                return -1;
            }
            else if (rewardA && rewardB)
            {
                return 0;
            }
            else if (!rewardA && !rewardB)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        private void listRemoveElement(List<GameObject> list, List<GameObject> listOverdues)
        {
            foreach (GameObject g in listOverdues)
            {
                if (list.Contains(g))
                {
                    list.Remove(g);
                }
            }
        }

        /// <summary>
        /// 设置toggle的标示
        /// </summary>
        void SetPlanTips()
        {
            // Tab names are plan ids parsed as ushort. Each "hhhd" child is shown exactly when
            // HasInvestPlanReward is true for that id.
            foreach (GameObject go in labPlanToggle)
            {
                NGUITools.FindChild(go, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.HasInvestPlanReward(ushort.Parse(go.name)));
            }
        }

        bool setToggle;

        /// <summary>
        /// 子界面打开之后加载数据
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // setToggle must be reset before InitPlanToggle, or no tab would be selected on this
            // opening.
            Singleton<InvestPlanControl>.Instance.RequestInvestPlanInfo();
            setToggle = false;
            Singleton<InvestPlanMode>.Instance.isFirstOpenNew = false;
            InitPlanToggle();
            IsPlanShow = false;
            // In Investplan mode, unless InvestAllGet is set, the first remaining tab is selected
            // again after the hidden plans have been removed.
            if (!Singleton<InvestPlanMode>.Instance.InvestAllGet &&openType == OpenType.Investplan)
            {
                if (labPlanToggle.Count > 0)
                {
                    labPlanToggle[0].GetComponent<UIToggle>().value = true;
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
            Singleton<DailyGoal.DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<DailyGoal.DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 数据更新后回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        public override void DataUpdated(object sender, int code)
        {
            // Only UPDATE_INVEST_INFO from InvestPlanMode refreshes the markers, and only while
            // the view object exists. Updates from DailyGoalMode are received but change nothing.
            if (sender == Singleton<InvestPlanMode>.Instance)
            {
                if (code == Singleton<InvestPlanMode>.Instance.UPDATE_INVEST_INFO)
                {
                    if (gameObject != null)
                    {
                        SetPlanTips();
                    }
                }
        }else if (sender == Singleton<DailyGoal.DailyGoalMode>.Instance)
            {
             }
            
        }

        public void SortListAgain()
        {
        }

        /// <summary>
        /// 界面关闭前处理
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<InvestPlanView>.Instance.CloseView();
            // Every tab still listed on close is added once to isfirstOpenTouZiItem.
            foreach (GameObject g in labPlanToggle)
            {
                if (!Singleton<InvestPlanMode>.Instance.isfirstOpenTouZiItem.Contains(ushort.Parse(g.name)))
                {
                    Singleton<InvestPlanMode>.Instance.isfirstOpenTouZiItem.Add(ushort.Parse(g.name));
                }
            }
        }

        void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private IView oldOpenView ;

        /// <summary>
        /// Only the switch-on edge acts. The earlier sub-view is closed first, and a plan opens
        /// only for a tab held in labPlanToggle. The tab is then recorded in isfirstOpenTouZiItem
        /// and the markers are refreshed.
        /// </summary>
        void onToggleChange(bool state)
        {
            if (state)
            {
                if (oldOpenView != null)
                {
                    oldOpenView.CloseView();
                    oldOpenView = null;
                }
                if (labPlanToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<InvestPlanView>.Instance;
                }
                if (!Singleton<InvestPlanMode>.Instance.isfirstOpenTouZiItem.Contains(ushort.Parse(UIToggle.current.gameObject.name)))
                {
                    Singleton<InvestPlanMode>.Instance.isfirstOpenTouZiItem.Add(ushort.Parse(UIToggle.current.gameObject.name));
                }
                SetPlanTips();
            }

        }

        /// <summary>
        /// The stored openType is read by HandleAfterOpenView to decide whether the first tab is
        /// reselected.
        /// </summary>
        public void OpenView(OpenType openType)
        {
            this.openType = openType;
            this.OpenView();
        }

        public void OpenViewNew()
        {
            IsPlanShow = true;
            this.OpenView();
        }
    }

}
