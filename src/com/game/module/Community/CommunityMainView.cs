/*
 * Hosts the community window, loaded from an asset bundle onto the middle view layer and flagged
 * for destruction. Init binds the two left-side tabs and caches the information and function
 * panels.
 */
using Proto;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Community
{
    public class CommunityMainView : BaseView<CommunityMainView>
    {
        
        private GameObject function;

        private Button btn_close;

        private GameObject Infomation;

        public override string url
        {
            get
            {
                return "UI/Community/CommunityView.assetbundle";
            }
        }

        /// <summary>
        /// Returns true to the base view for every instance of this window.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            // Both toggle handlers have empty bodies, so switching tabs changes nothing beyond the
            // toggles themselves.
            this.FindInChild<UIToggle>("left/ckb_dongtai").onStateChange = new UIToggle.OnStateChange(this.OnDynamics);
            this.FindInChild<UIToggle>("left/ckb_liuyan").onStateChange = new UIToggle.OnStateChange(this.OnMessage);
            // Cached here but not used elsewhere in this class.
            this.Infomation = FindChild("Infomation");
            this.function = FindChild("function");
        }

        private void OnDynamics(bool state)
        {
        }

        private void OnMessage(bool state)
        {
        }
    }
}
