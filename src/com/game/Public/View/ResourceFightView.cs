/*
 * Buttons ask ResourceFightControl for a draw paid in resources or in money. Two ResourceFightMode
 * events keep the window current: code 0 refreshes the count label, and code 1 brings the won
 * goods. RegisterUpdateHandler and CancelUpdateHandler add and remove the same two handlers, so no
 * subscription outlives the window.
 */
using System.Collections.Generic;
using com.game.module.ResourceFight;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;

namespace com.game.Public.View
{
    /// <summary>
    /// The resource fight's draw window, opened by the 80/1 reply: a draw with the required
    /// resources or with money (ResourceFightControl.Draw), whose reward (ResourceFightMode's
    /// update 1) shows in the new-items alert; closing it ends the draw (DrawOver).
    /// </summary>
    internal class ResourceFightView : BaseView<ResourceFightView>
    {
        public override string url => "UI/ResourceFight/ResourceFightView.assetbundle";

        public override ViewLayer layerType => ViewLayer.MiddleLayer;

        public override bool isDestroy => true;

        private UILabel labCount;

        protected override void Init()
        {
            labCount = FindInChild<UILabel>("count");
            FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };
            FindInChild<Button>("btn_resource").onClick = (GameObject go) =>
            {
                Singleton<ResourceFightControl>.Instance.Draw(1, ResourceFightMode.DrawType.Resource);
            };
            FindInChild<Button>("btn_money").onClick = (GameObject go) =>
            {
                Singleton<ResourceFightControl>.Instance.Draw(1, ResourceFightMode.DrawType.Money);
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            // The count is read here on open, and again on every code-0 update and after each
            // reward.
            UpdateCount();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<ResourceFightControl>.Instance.DrawOver();
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == 0)
            {
                UpdateCount();
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 1 is handled. Its param must be a List<PGoodsSimple>: any other type makes
            // the cast throw InvalidCastException, and a null list throws NullReferenceException
            // in the foreach.
            if (code != 1)
            {
                return;
            }
            // The waiting indicator is closed before the goods are queued into the alert.
            Singleton<WaitingView>.Instance.CloseView();
            foreach (PGoodsSimple goods in (List<PGoodsSimple>)param)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goods.id, goods.count, goods.bind);
            }
            // addComplete runs once, after the loop has added every goods entry of this reward.
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            UpdateCount();
        }

        private void UpdateCount()
        {
            PResourceRob info = Singleton<ResourceFightMode>.Instance.InfoVo;
            // With no InfoVo yet, the label shows 0 instead of failing.
            labCount.text = info != null ? info.count.ToString() : "0";
        }
    }
}
