using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide
{
    /// <summary>
    /// The guide's pointer: an arrow over the button to press (or at the bottom of the screen
    /// without one) with the guide's words. A forced guide (bForce) covers the rest of the
    /// screen. Closing it runs the callback given when it opened.
    /// </summary>
    public class GuideView : BaseView<GuideView>
    {
        public bool bForce;

        private Transform target;
        private string tip;
        private EventDelegate.Callback closeCallBack;
        private UILabel labTip;
        private GameObject arrow;
        private GameObject mask;

        public override string url
        {
            get { return "UI/Guide/GuideView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void OpenDownGuide(Transform target, string tip, EventDelegate.Callback closeCallBack = null)
        {
            this.target = target;
            this.tip = tip;
            this.closeCallBack = closeCallBack;
            OpenView();
        }

        public void ClearCloseCallBack()
        {
            closeCallBack = null;
        }

        protected override void Init()
        {
            labTip = FindInChild<UILabel>("arrow/tip");
            arrow = FindChild("arrow");
            mask = FindChild("mask");
        }

        protected override void HandleAfterOpenView()
        {
            labTip.text = tip;
            arrow.transform.position = target != null ? target.position : Vector3.zero;
            mask.SetActive(bForce);
        }

        protected override void HandleBeforeCloseView()
        {
            EventDelegate.Callback callback = closeCallBack;
            closeCallBack = null;
            target = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
