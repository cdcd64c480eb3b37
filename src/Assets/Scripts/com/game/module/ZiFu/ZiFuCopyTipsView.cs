using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The result tip of a rune fight: a win or a loss mark with the robbed rewards that
    /// ZiFuMode.ziFuAttackAwards holds, and a button that closes it.
    /// </summary>
    internal class ZiFuCopyTipsView : BaseView<ZiFuCopyTipsView>
    {
        public override string url => "UI/ZiFu/ZiFuCopyTipsView.assetbundle";

        public override ViewLayer layerType => ViewLayer.HighLayer;

        public override bool isDestroy => true;

        private bool win;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };
        }

        public void openResultView(bool win)
        {
            this.win = win;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            FindChild("win").SetActive(win);
            FindChild("lose").SetActive(!win);
        }
    }
}
