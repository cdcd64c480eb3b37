using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VIP
{
    /// <summary>
    /// Prompt shown when the player is under VIP tier 3 with no top-up time left: go to the VIP
    /// screen, or close.
    /// </summary>
    public class VIPSupTipView : BaseView<VIPSupTipView>
    {
        private Button btnClose;
        private Button btnOk;

        public override string url
        {
            get { return "UI/VIP/VIPSupTipView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject go) => { CloseView(); };
            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = (GameObject go) =>
            {
                CloseView();
                Singleton<VIPView>.Instance.OpenView();
            };
        }
    }
}
