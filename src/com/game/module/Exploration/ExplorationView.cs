/*
 * Shows the exploration window: three ExplorationItemView cards, the entry count, the refresh
 * price, and refresh and close buttons. Init builds the cards and finds the widgets.
 * HandleAfterOpenView subscribes to ExplorationMode and draws the panel, and HandleBeforeCloseView
 * unsubscribes, so the window reacts to model updates only while it is open. Info and list updates
 * redraw everything from the model's stored 8_30 message. A sweep update feeds the stored mop-up
 * rewards into the common new-items alert.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game.utils;
using Com.Game.Module.Copy;
using com.game.Public.Rules;
using Com.Game.Module.CommonNewItemsAlert;

namespace Com.Game.Module.Exploration
{
    public class ExplorationView : BaseView<ExplorationView>
    {
        private Button btn_close;
        private Button btn_refresh;
        private UILabel txtPrice;
        private UILabel txtCount;
        private List<ExplorationItemView> copyList;

        public override string url
        {
            get
            {
                return "UI/Exploration/ExplorationView.assetbundle";
            }
        }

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
                return 40;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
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
            // Cards are created in prefab order, so copyList[i] is the card named copy_(i+1).
            copyList = new List<ExplorationItemView>();

            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_1")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_2")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_3")));

            btn_close = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_close");
            btn_refresh = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_refresh");
            txtPrice = NGUITools.FindInChild<UILabel>(gameObject, "MianView/jinbi/num");
            txtCount = NGUITools.FindInChild<UILabel>(gameObject, "MianView/count");
            // The rule button opens the rules window for this panel's id, 40, on both press and
            // release, because the state argument is ignored.
            FindInChild<Button>("MianView/bg/rule").onPress = (GameObject go, bool state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
        }

        public void updatePanel()
        {
            DungeonExplorationMsg_8_30 data = Singleton<ExplorationMode>.Instance.data;

            // Before the first 8_30 message there is nothing to draw, and the widgets are left as
            // they are.
            if (data == null) return;

            // For example, 3 entries used shows "3/10".
            txtCount.text = data.enterCounter + "/" + Singleton<ExplorationMode>.Instance.enterCountMax;
            txtPrice.text = data.price.ToString();
            // Refreshing the list is disabled once all entries are used.
            NGUITools.SetButtonEnabled(btn_refresh, data.enterCounter < Singleton<ExplorationMode>.Instance.enterCountMax);

            // Each id in the list fills the card at the same index.
            for(int i = 0; i < data.id.Count; i++)
            {
                copyList[i].updateView(data.id[i]);
            }

            // When an updateCallback is pending, the first card's fight button is exposed as
            // guideButton. The callback then runs once and is cleared, so later redraws do not run
            // it again.
            guideButton = null;

            if (updateCallback != null)
            {
                guideButton = copyList[0].btnFight;
                updateCallback();
                updateCallback = null;
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ExplorationMode>.Instance.dataUpdated += DataUpdated;
            btn_close.onClick = onCloseClick;
            btn_refresh.onClick = onRefreshClick;
            updatePanel();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<ExplorationMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Redraws for the info and list codes and shows rewards for the sweep code; other codes
        /// are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<ExplorationMode>.Instance.UPDATE_INFO)
            {
                updatePanel();
            }
            else if(code == Singleton<ExplorationMode>.Instance.UPDATE_LIST)
            {
                updatePanel();
            }
            else if (code == Singleton<ExplorationMode>.Instance.UPDATE_SWEEP)
            {
                showSweepReward();
            }
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void onRefreshClick(GameObject go)
        {
            // The panel is not changed here; it redraws when the 8_31 reply reaches the model.
            Singleton<ExplorationMode>.Instance.ApplyExplorationRefresh();
        }

        public override void Destroy()
        {
            base.Destroy();

            // Releases each card's lists after the base view is destroyed.
            foreach(ExplorationItemView item in copyList)
            {
                item.destroy();
            }
        }

        private void showSweepReward()
        {
            // Every goods entry of every reward round is queued first, then the extra rewards, and
            // addComplete(0) shows the collected alert.
            if (Singleton<ExplorationMode>.Instance.SweepMsg != null)
            {
                for (int i = 0; i < Singleton<ExplorationMode>.Instance.SweepMsg.reward.Count; i++)
                {
                    for (int j = 0; j < Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].id, Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].count, Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].bind);
                    }
                }
                for (int l = 0; l < Singleton<ExplorationMode>.Instance.SweepMsg.extraReward.Count; l++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[l].id, Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[l].count, Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[l].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }
    }
}
