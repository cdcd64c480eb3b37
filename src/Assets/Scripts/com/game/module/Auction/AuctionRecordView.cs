/*
 * Shows the player's sale and buy logs. Every open asks AuctionControl for the record, and the
 * labels fill when AuctionMode raises update code 4. Clearing also goes through the control, and
 * the labels only change when the mode raises that code again.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// The auction house's trade log: what this player sold and bought; it can be cleared.
    /// </summary>
    public class AuctionRecordView : BaseView<AuctionRecordView>
    {
        private UILabel labSale;
        private UILabel labBuy;

        public override string url
        {
            get { return "UI/Auction/AuctionRecordView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            labSale = FindInChild<UILabel>("saleLog");
            labBuy = FindInChild<UILabel>("buyLog");
            // Sends the clear request only; the labels keep their text until code 4 arrives.
            FindInChild<Button>("btn_clear").onClick = delegate(GameObject go) { Singleton<AuctionControl>.Instance.ClearRecord(); };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            // The labels are not drawn here; they wait for the answer.
            Singleton<AuctionControl>.Instance.GetAuctionRecord();
        }

        public override void RegisterUpdateHandler()
        {
            // The handler stays attached between register and cancel, so it only hears updates
            // during that span.
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 4 is the only code this view handles; every other code from AuctionMode is
            // ignored.
            if (code == 4)
            {
                // Each log entry goes on its own line, so three sales show as three lines. An
                // empty list gives an empty label.
                labSale.text = string.Join("\n", Singleton<AuctionMode>.Instance.listSaleLog.ToArray());
                labBuy.text = string.Join("\n", Singleton<AuctionMode>.Instance.listBuyLog.ToArray());
            }
        }
    }
}
