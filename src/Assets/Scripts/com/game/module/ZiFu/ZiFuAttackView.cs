/*
 * Shows a window with up to three attack target slots, their remaining attack count and the cost
 * to refresh the list. Opening the window asks ZiFuControl for the attack list. ZiFuMode then
 * raises dataUpdated, and only update code UPDATE_CODE_3 from that instance redraws the slots from
 * zifuAttackInfo. The refresh button sends a new list request, which comes back through the same
 * event. Closing the window destroys each slot's item view.
 */
using Com.Game.Module;
using com.game.manager;
using com.game.module.test;
using Proto;
using System.Collections.Generic;

using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
     class ZiFuAttackView : BaseView<ZiFuAttackView>
    {
        /// <summary>
        /// The list is made again in Init, so slots from an earlier Init are not kept.
        /// </summary>
        public ZiFuAttackView()
        {
            roleList = new List<ZiFuRoleItemView>();
        }

        public override string url
        {
            get
            {
                return "UI/ZiFu/ZiFuAttackView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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

        UILabel txtCount;
        UILabel txtFreshCost;
        GameObject noneGo;
        Button btnRefresh;

        List<ZiFuRoleItemView> roleList;

        /// <summary>
        /// Builds three slots: slot 1 wraps the existing "window/1" node, and slots 2 and 3 are
        /// clones of it under the same parent.
        /// </summary>
        protected override void Init()
        {
            roleList = new List<ZiFuRoleItemView>();

            for (int i = 1; i <= 3; i++)
            {
                if (i == 1)
                {
                    roleList.Add(new ZiFuRoleItemView(NGUITools.FindChild(this.gameObject, "window/" + 1), ZifuRoleItemType.attack));
                }
                else
                {
                    roleList.Add(new ZiFuRoleItemView(NGUITools.AddChild(roleList[0].gameObject.transform.parent.gameObject, roleList[0].gameObject), ZifuRoleItemType.attack));

                    // After the Add, index i - 1 is the clone just added. It is moved to the local
                    // position of the "window/i" placeholder, and its scale is set back to 1.
                    roleList[i - 1].gameObject.transform.localPosition = NGUITools.FindChild(this.gameObject, "window/" + i).transform.localPosition;
                    roleList[i - 1].gameObject.transform.localScale = new Vector3(1, 1, 1);
                }
                // Every slot starts hidden until data arrives.
                roleList[i - 1].gameObject.SetActive(false);
            }

            FindInChild<Button>("window/btn_close").onClick = (go1) =>
            {
                CloseView();
            };

            btnRefresh = FindInChild<Button>("window/btn_refresh");

            txtCount = FindInChild<UILabel>("window/count");
            txtCount.text = string.Empty;

            txtFreshCost = FindInChild<UILabel>("window/jinbi/num");
            txtFreshCost.text = string.Empty;

            noneGo = FindChild("window/none");
            noneGo.SetActive(false);

            btnRefresh.onClick = onBtnRefreshClick; 
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ZiFuControl>.Instance.RequestAttackList();
        }

        /// <summary>
        /// Each item view is destroyed before closing, which goes with isDestroy returning true.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            for (int i = 0; i < roleList.Count; i++)
            {
                roleList[i].destroy();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Events from other senders or with other codes are ignored, so other ZiFuMode updates
            // do not redraw this window.
            if (sender == Singleton<ZiFuMode>.Instance && code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_3)
            {
                updateView();
            }
        }

        public void updateView()
        {
            var info = Singleton<ZiFuMode>.Instance.zifuAttackInfo;

            // The "none" hint is shown only when the list is empty.
            noneGo.SetActive(info.list.Count <= 0);

            for (int i = 0; i < roleList.Count; i++)
            {
                // Entries line up with slots by index, and only the first three entries can be
                // shown. For example, with two entries slots 0 and 1 are filled and slot 2 is
                // hidden.
                if (i < info.list.Count)
                {
                    roleList[i].updateView(info.list[i], ZifuRoleItemType.none);
                }
                else
                {
                    roleList[i].gameObject.SetActive(false);
                }
            }

            // Remaining attacks are max minus used, so attackMax 5 and attackNum 2 shows 3.
            txtCount.text = (info.attackMax - info.attackNum).ToString();

            // The refresh cost shown is the first gold value of price record 4402.
            txtFreshCost.text = BaseDataMgr.instance.GetDataById<global::com.game.data.SysPriceVo>(4402).gold[0].ToString();
        }

        void onBtnRefreshClick(GameObject go)
        {
            Singleton<ZiFuControl>.Instance.RequestRefreshAttackList();
        }
    }
}
