/*
 * Asks for the trade password before an action and then runs the caller's callback. It remembers
 * the password, and the "no more tip" choice, in AuctionMode. OpenView(callBack) stores the
 * callback first, so the OK button knows what to resume. Each open clears the field and restores
 * the tick box from the session flag.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Asks for the trade password before a buy or a sale; with the box ticked it is not asked
    /// again this session.
    /// </summary>
    public class AuctionPswVerify : BaseView<AuctionPswVerify>
    {
        private UIInput inputPsw;
        private UIToggle toggleNoMoreTip;
        /// <summary>
        /// Kept after use. A later open through the parameterless OpenView keeps the last callback
        /// and runs it again on OK.
        /// </summary>
        private EventDelegate.Callback okCallBack;

        public override string url
        {
            get { return "UI/Auction/AuctionPswVerify.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            inputPsw = FindInChild<UIInput>("input");
            toggleNoMoreTip = FindInChild<UIToggle>("noMoreTip");
            FindInChild<Button>("btn_ok").onClick = onOk;
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        public void OpenView(EventDelegate.Callback callBack)
        {
            okCallBack = callBack;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            inputPsw.value = string.Empty;
            // The tick box starts from the session copy, so a box ticked earlier this session
            // shows ticked again.
            toggleNoMoreTip.value = Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp;
        }

        private void onOk(GameObject go)
        {
            // An empty password does nothing: no message, no callback, and the dialog stays open.
            if (string.IsNullOrEmpty(inputPsw.value))
            {
                return;
            }
            AuctionMode mode = Singleton<AuctionMode>.Instance;
            mode.psw = inputPsw.value;
            // Both flags take the box's value, so unticking it here clears the earlier choice as
            // well.
            mode.noMoreTipAuctionPswTmp = toggleNoMoreTip.value;
            mode.noMoreTipAuctionPsw = toggleNoMoreTip.value;
            // The dialog is closed first; the callback then runs once, if there is one.
            CloseView();
            if (okCallBack != null)
            {
                okCallBack();
            }
        }
    }
}
