/*
 * Window that hosts two tabs, an achievement overview and the title ladder, each run as a
 * singleton view attached to a child object. Init opens both sub-views, wires the tab toggles and
 * picks the first tab. Update refreshes each tab's red-dot marker from AchievementMode about once
 * a second. Closing the window closes both sub-views and then sends two check requests to
 * AchievementMode.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using com.game.manager;

namespace com.game.module.Achievement
{
    /// <summary>
    /// 称号界面
    /// </summary>
    public class AchievementView : BaseView<AchievementView>
    {
        public enum AchievementType
        {
            Title = 1,
            Overview = 2
        }

        public UIToggle tog_title;
        public UIToggle tog_view;

        public GameObject tips_view;
        public GameObject tips_title;

        public override string url
        {
            get
            {
                return "UI/Achievement/AchievementView.assetbundle";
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
                return 283;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (UnityEngine.GameObject o)
            {
                CloseView();
            };
            // The sub-views get their gameObject here, before OpenView, so they open on this
            // window's child objects.
            Singleton<AchievementOverview>.Instance.gameObject = FindChild("overview");
            Singleton<AchievementOverview>.Instance.OpenView();

            Singleton<AchievementTitleView>.Instance.gameObject = FindChild("title");
            Singleton<AchievementTitleView>.Instance.OpenView(); 

            tog_title = this.FindInChild<UIToggle>("menu/tog_title");
            tog_title.onStateChange = OnTitle;
            tog_view = this.FindInChild<UIToggle>("menu/tog_view");
            tog_view.onStateChange = OnOverview;

            tips_view = FindChild("menu/tog_view/tips");
            tips_title = FindChild("menu/tog_title/tips");

            // The overview tab is selected when isRedPoint is true (OpenTheView sets it), and the
            // title tab otherwise.
            OpenType(isRedPoint);
        }

        //打开页签
        void OpenType(bool flag)
        {
            if (flag)
            {
                tog_view.value = true;
            }
            else
            {
                tog_title.value = true;
            }
        }

        /// <summary>
        /// Next Time.time at which the red dots are refreshed; Update returns early until it is
        /// reached.
        /// </summary>
        float nextTime = 0;
        public override void Update()
        {
            if (Time.time < nextTime)
                return;
            nextTime = Time.time + 1;
            tips_view.SetActive(Singleton<AchievementMode>.Instance.isViewTips);
            tips_title.SetActive(Singleton<AchievementMode>.Instance.isTitleTips);
        }

        bool isRedPoint = false;
        public void OpenTheView()
        {
            base.OpenView();
            isRedPoint = true;
        }

        /// <summary>
        /// The overview refreshes on every state change of its toggle, including the change that
        /// hides it.
        /// </summary>
        private void OnOverview(bool state)
        {
            Singleton<AchievementOverview>.Instance.gameObject.SetActive(state);
            Singleton<AchievementOverview>.Instance.UpdateInfoByOnOverviewToggle();
        }

        private void OnTitle(bool state)
        {
            Singleton<AchievementTitleView>.Instance.gameObject.SetActive(state);
        }

        /// <summary>
        /// The sub-views close before AchievementMode is asked to recheck the main-view button and
        /// the achievement red point.
        /// </summary>
        protected override void HandleBeforeCloseView() {
            Singleton<AchievementTitleView>.Instance.CloseView();
            Singleton<AchievementOverview>.Instance.CloseView();

            Singleton<AchievementMode>.Instance.DataUpdate(AchievementMode.CHECK_STRONGBTN_INMAINVIEW);
            Singleton<AchievementMode>.Instance.DataUpdate(AchievementMode.CHECK_ACHIEVEMENT_RED_POINT);
        }
    }
}
