/*
 * A top-layer dialog that either replaces the trade password or removes it. All three fields are
 * cleared on every open. OK needs the two new entries to match; the removal button needs only the
 * old one. Each action writes to AuctionMode or AuctionControl and then closes the dialog.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Changes the trade password (the old one and the new one typed twice) or removes it (the
    /// old one).
    /// </summary>
    public class AuctionPswChange : BaseView<AuctionPswChange>
    {
        private UIInput inputOld;
        private UIInput inputNew;
        private UIInput inputNew2;

        public override string url
        {
            get { return "UI/Auction/AuctionPswChange.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            inputOld = FindInChild<UIInput>("inputOld");
            inputNew = FindInChild<UIInput>("inputNew");
            inputNew2 = FindInChild<UIInput>("inputNew2");
            FindInChild<Button>("btn_ok").onClick = onOk;
            FindInChild<Button>("btn_cancelPsw").onClick = onCancelPsw;
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            inputOld.value = string.Empty;
            inputNew.value = string.Empty;
            inputNew2.value = string.Empty;
        }

        private void onOk(GameObject go)
        {
            // Only the new pair is checked here; the old password is sent as typed, even when it
            // is empty.
            if (string.IsNullOrEmpty(inputNew.value) || inputNew.value != inputNew2.value)
            {
                return;
            }
            // The new password is cached in the mode before the change request is sent.
            Singleton<AuctionMode>.Instance.psw = inputNew.value;
            Singleton<AuctionControl>.Instance.requestModifyPsw(inputOld.value, inputNew.value);
            CloseView();
        }

        private void onCancelPsw(GameObject go)
        {
            // Removal needs a non-empty old password; it leaves the cached psw in AuctionMode
            // untouched.
            if (string.IsNullOrEmpty(inputOld.value))
            {
                return;
            }
            Singleton<AuctionControl>.Instance.requestCancelPsw(inputOld.value);
            CloseView();
        }
    }
}
