/*
 * Hosts the climb-tower screen. Init binds three singleton sub-views (Main, Info, Reward) and a
 * guide object to named children; only Main is opened. OpenView stores whether this opening should
 * reuse pushed data. HandleAfterOpenView copies that flag to ClimbTowerMode and requests tower
 * info only when the flag is false. Closing resets the flag and closes every sub-view; Destroy
 * clears them after the base teardown.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.Task;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerView : BaseView<ClimbTowerView>
    {
        /// <summary>
        /// 额外界面
        /// </summary>
        private GameObject GuideObj;

        private GameObject SubReward;
        private UIGrid Grid;
        private UIScrollView RewardScrollView;
        /// <summary>
        /// Set by OpenView before the base open runs, and read in HandleAfterOpenView; it keeps its
        /// value until the next OpenView call.
        /// </summary>
        public bool isUpdate = false;
        /// <summary>
        /// Upper bound that GetVector3Pos compares positions against.
        /// </summary>
        private int Count = 0;

        public ClimbTowerView()
        {

        }

        public override string url
        {
            get
            {
                return "UI/ClimbTower/ClimbTowerView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override int panelID
        {
            get
            {
                return 19;
            }
        }

        /// <summary>
        /// 是否显示顶部金钱栏
        /// </summary>
        /// <value><c>true</c> if this instance is show money; otherwise, <c>false</c>.</value>
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each sub-view gets its gameObject before its Init runs; Info and Reward are deactivated
        /// first, so they start hidden.
        /// </summary>
        protected override void Init()
        {
            Singleton<ClimbTowerMainView>.Instance.gameObject = FindChild("Main");
            Singleton<ClimbTowerMainView>.Instance.Init();
            Singleton<ClimbTowerMainView>.Instance.OpenView();

            Singleton<ClimbTowerInfoView>.Instance.gameObject = FindChild("Info");
            Singleton<ClimbTowerInfoView>.Instance.gameObject.SetActive(false);
            Singleton<ClimbTowerInfoView>.Instance.Init();

            Singleton<ClimbTowerRewardView>.Instance.gameObject = FindChild("Reward");
            Singleton<ClimbTowerRewardView>.Instance.gameObject.SetActive(false);
            Singleton<ClimbTowerRewardView>.Instance.Init();

            GuideObj = FindChild("Guide");
            GuideObj.SetActive(false);
        }

        /// <summary>
        /// 用于页面销毁的处理
        /// </summary>
        public override void Destroy()
        {
            // The base teardown runs first; Main is then destroyed and cleared, while Info and
            // Reward are only cleared.
            base.Destroy();
            Singleton<ClimbTowerMainView>.Instance.Destroy();
            Singleton<ClimbTowerMainView>.Instance.Clear();

            Singleton<ClimbTowerInfoView>.Instance.Clear();
            Singleton<ClimbTowerRewardView>.Instance.Clear();
        }

        protected override void HandleAfterOpenView()
        {
            // The guide shows only when three conditions all hold: the next main task id equals
            // this value, the current main task cannot be committed, and the mode's isInbox is
            // false.
            if (Singleton<TaskModel>.Instance.NextTaskID == 100034
               && !Singleton<TaskModel>.Instance.CurrentMainTaskVo.CanCommit
                && !Singleton<ClimbTowerMode>.Instance.isInbox)
            {
                GuideObj.SetActive(true);
            }
            else
            {
                GuideObj.SetActive(false);
            }

            // Shares the flag with the mode so TryOpen can tell whether this opening relies on
            // pushed data.
            Singleton<ClimbTowerMode>.Instance.isUpdate = isUpdate;

            if (!isUpdate)
            {
                Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
            }

            // Main's handler is registered only once its Init has completed.
            if (Singleton<ClimbTowerMainView>.Instance.isInit)
            {
                Singleton<ClimbTowerMainView>.Instance.RegisterUpdateHandler();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Cleared on close, so TryOpen no longer re-requests data for a closed screen.
            Singleton<ClimbTowerMode>.Instance.isUpdate = false;
            Singleton<ClimbTowerMainView>.Instance.CloseView();
            Singleton<ClimbTowerInfoView>.Instance.CloseView();
            Singleton<ClimbTowerRewardView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Each subscription here must be matched by the removal in CancelUpdateHandler, or
            // DataUpdated runs once per extra registration.
            Singleton<ClimbTowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(System.Object sender, int code)
        {
            if (code == ClimbTowerMode.UPDATE_SUBREWARD_INFO)
            {
            }
        }

        /// <summary>
        /// isUpdate为true时，界面关闭时不会向服务器发送请求，会直接用服务器推送过来的数据进行更新(挑战后)
        /// 否则，界面打开时，会发送请求，拿到数据(进入界面)
        /// </summary>
        /// <param name="isUpdate"></param>
        public void OpenView(bool isUpdate = false)
        {
            // Set before base.OpenView so the value is in place when the open handlers read it.
            this.isUpdate = isUpdate;
            base.OpenView();
        }

        /// <summary>
        /// 此方法废弃
        /// </summary>
        /// <param name="target"></param>
        /// <param name="pos"></param>
        private void LeftOn(Transform target, int pos)
        {
            if (target != null && RewardScrollView != null && RewardScrollView.panel != null)
            {

                // The position is shifted by one before conversion, and the panel springs there
                // with strength 8.
                Vector3 v3 = GetVector3Pos(pos + 1);
                SpringPanel.Begin(RewardScrollView.panel.cachedGameObject, v3, 8f);
            }
        }

        /// <summary>
        /// y is always -1. Positions up to 3, including negatives, give x = -21; larger ones step
        /// 72 left from -165, e.g. pos 5 gives -165 + 2 * -72 = -309.
        /// </summary>
        private Vector3 GetVector3Pos(int pos)
        {
            Vector3 v3 = new Vector3(0, -1, 0);
            if (pos <= 3)
            {
                v3.x = -21;
            }
            else if (pos > 3 && pos <= Count - 2)
            {
                v3.x = -165 + (pos - 3) * -72;
            }
            else if (pos > Count - 2)
            {
                v3.x = -165 + (pos - 3) * -72;
            }
            return v3;
        }

        public void TryOpen()
        {
            // Requests tower info only while the mode flag is true, that is, after an opening with
            // pushed data and before the screen closes.
            if (Singleton<ClimbTowerMode>.Instance.isUpdate)
            {
                Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
            }
        }
    }
}
