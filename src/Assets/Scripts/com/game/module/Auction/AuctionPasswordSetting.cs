/*
 * A top-layer dialog where the player types a new trade password twice. OK stores it in the
 * AuctionMode singleton and sends it through AuctionControl, then closes; both fields are cleared
 * on every open, so earlier input never carries over.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Sets the trade password: typed twice, sent when both match.
    /// </summary>
    public class AuctionPasswordSetting : BaseView<AuctionPasswordSetting>
    {
        private UIInput inputPsw;
        private UIInput inputPsw2;

        public override string url
        {
            get { return "UI/Auction/AuctionPasswordSetting.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            inputPsw = FindInChild<UIInput>("input");
            inputPsw2 = FindInChild<UIInput>("input2");
            FindInChild<Button>("btn_ok").onClick = onOk;
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            inputPsw.value = string.Empty;
            inputPsw2.value = string.Empty;
        }

        private void onOk(GameObject go)
        {
            // An empty entry or two entries that differ ("abc" and "abd") return with no message,
            // and the dialog stays open with its text.
            if (string.IsNullOrEmpty(inputPsw.value) || inputPsw.value != inputPsw2.value)
            {
                return;
            }
            // The local copy is written before the request goes out.
            Singleton<AuctionMode>.Instance.psw = inputPsw.value;
            Singleton<AuctionControl>.Instance.requestSetPsw(inputPsw.value);
            CloseView();
        }
    }
}
