/*
 * A tabbed container for gift panels shown by the shared HaoliView. Init finds the close button,
 * the grid and the template toggle "0btn_tz", and hands the child "haoli" to the HaoliView
 * singleton. On each open, InitHaoliToggle clones one toggle per InvestPlanMode.HaoliInfo entry
 * and names it after the entry's id. onToggleChange parses that name to open HaoliView for the
 * selected id and closes the previously opened view. SetHaoliTips shows each tab's "hhhd" marker
 * according to CheckHaoliTips and runs again on UPDATE_HAOLI_REWARD.
 */
using com.game.Public.Message;
using com.game.module.DailyGoal;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    public class InvestPlanViewHaoLi : BaseView<InvestPlanViewHaoLi>
    {
        private Button btn_close;
        public UIToggle btn_invest;
        private UIGrid grid;
        /// <summary>
        /// Cloned tab objects; each one's name is its entry id, which onToggleChange and
        /// SetHaoliTips parse back.
        /// </summary>
        private List<GameObject> labHaoliToggle; //豪礼

        /// <summary>
        /// Set by OpenView(OpenType); InitHaoliToggle only checks whether it is Investplan.
        /// </summary>
        private OpenType openType = OpenType.Haoli; //默认打开豪礼显示
        private UILabel labTitle;
        private bool IsPlanShow = false;
        /// <summary>
        /// Ensures that only the first tab created in a pass gets preselected; reset on every open.
        /// </summary>
        private bool setToggle = false;
        /// <summary>
        /// The sub-view opened by the last selected tab, closed before another one opens.
        /// </summary>
        private IView oldOpenView = null;
        #region

        public override string url
        {
            get { return "UI/InvestPlan/InvestPlanViewHaoLi.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 313; }
        }

        public override bool isDestroy
        {
            get
            {

                return true;

            }
        }

        /// <summary>
        /// HaoliView holds a child of this view's object (assigned in Init), so it is cleared along
        /// with this view.
        /// </summary>
        public override void Destroy()
        {
            Singleton<HaoliView>.Instance.Clear();
        }

        /// <summary>
        /// 初始化引用数据
        /// </summary>
        protected override void Init()
        {
            labHaoliToggle = new List<GameObject>();

            btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");

            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            // The template toggle stays hidden, and its marker is switched off so clones start
            // without it until SetHaoliTips runs.
            btn_invest = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_tz");
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"), false);
            btn_invest.SetActive(false);

            // HaoliView uses this child as its content and stays hidden until a tab opens it.
            Singleton<HaoliView>.Instance.gameObject = FindChild("haoli");
            Singleton<HaoliView>.Instance.gameObject.SetActive(false);

            labTitle = NGUITools.FindInChild<UILabel>(gameObject, "bg/biaoti/title_bg/title");
            labTitle.text = LanguageManager.GetWord("InvestPlanMainView_100");
        }

        /// <summary>
        /// Removes from list each object of listOverdues that it contains, one occurrence per
        /// entry.
        /// </summary>
        void listRemoveElement(List<GameObject> list, List<GameObject> listOverdues)
        {
            foreach (GameObject item in listOverdues)
            {
                if (list.Contains(item))
                {
                    list.Remove(item);
                }
            }
        }

        /// <summary>
        /// 设置toggle显示  豪礼
        /// </summary>
        void InitHaoliToggle()
        {
            if (Singleton<InvestPlanMode>.Instance.HaoliInfo != null)
            {
                foreach (var item in Singleton<InvestPlanMode>.Instance.HaoliInfo)
                {
                    // Clones the template under the grid; the name carries the id so it can be
                    // parsed back as a ushort.
                    GameObject go = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    go.name = item.id + "";
                    UILabel lab1 = NGUITools.FindInChild<UILabel>(go, "hightlight/name");
                    UILabel lab2 = NGUITools.FindInChild<UILabel>(go, "background/name");
                    lab1.text = lab2.text = item.tag;
                    go.SetActive(true);
                    UIToggle tog = go.GetComponent<UIToggle>();
                    tog.onStateChange = onToggleChange;
                    // Preselects the first created tab unless the view was opened for Investplan.
                    if (!setToggle && openType != OpenType.Investplan)
                    {
                        setToggle = true;
                        tog.value = true;
                    }

                    labHaoliToggle.Add(go);
                }
            }
            SetHaoliTips();
        }

        public void SetHaoliTips()
        {
            foreach (GameObject go in labHaoliToggle)
            {
                // The name written in InitHaoliToggle is parsed back to the id whose marker state
                // is checked.
                NGUITools.FindChild(go, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckHaoliTips(ushort.Parse(go.name)));
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Assigned with = rather than +=, so reopening does not stack handlers.
            btn_close.onClick = onCloseClick;
            setToggle = false;
            Singleton<InvestPlanMode>.Instance.isFirstOpenHaoli = false;
            labTitle.text = LanguageManager.GetWord("InvestPlanViewHaoLi_100");
            InitHaoliToggle();
            if (labHaoliToggle.Count > 0)
            {
                // Selecting the first tab raises onStateChange, which opens its HaoliView panel.
                labHaoliToggle[0].GetComponent<UIToggle>().value = true;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
            Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(System.Object sender, int code)
        {
            // Only the gift reward code from InvestPlanMode refreshes the markers; DailyGoalMode
            // updates have no effect here.
            if (sender == Singleton<InvestPlanMode>.Instance)
            {
                if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD)
                {
                    SetHaoliTips();
                }
            }
            else if (sender == Singleton<DailyGoalMode>.Instance)
            {
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // The sub-view is closed along with its container.
            Singleton<HaoliView>.Instance.CloseView();
        }

        #endregion

        #region 自定义事件

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        // 点击外围toggle 切换界面
        public static string DAILY_GOAL_ZSWJX_ID = "18";
        public static string DAILY_GOAL_MRXF_ID = "200";
        private void onToggleChange(bool state)
        {
            // Only the tab being switched on acts; UIToggle.current is the toggle raising the
            // event, and toggles outside labHaoliToggle, such as the template, are ignored.
            if (state)
            {

                if (oldOpenView != null)
                {
                    oldOpenView.CloseView();
                    oldOpenView = null;
                }

                if (labHaoliToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<HaoliView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<HaoliView>.Instance;
                }

            }
        }
        #endregion

        #region 公共接口

        public enum OpenType
        {
            Investplan,
            Activities,
            Haoli,
            MouthCard,
            ZSWJX
        }
        public void OpenView(OpenType openType)
        {
            // Stored before the base OpenView so that InitHaoliToggle sees it.
            this.openType = openType;
            OpenView();
        }

        public void OpenViewNew()
        {
            // Sets IsPlanShow before opening.
            IsPlanShow = true;
            OpenView();
        }

        #endregion
    }
}
