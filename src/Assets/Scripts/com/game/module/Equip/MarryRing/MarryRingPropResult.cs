/*
 * Shows the single drawn attribute and offers two choices, each calling sendStrength: the junk
 * button passes false and the strength button passes true. updateView takes its text from
 * getDrawPropDesc, which is empty while no position is set.
 */
namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    using global::com.game.module.test;
    using UnityEngine;

    public class MarryRingPropResult : BaseView<MarryRingPropResult>
    {
        private UILabel attr;
        private Button btn_junk;
        private Button btn_strength;

        protected override void Init()
        {
            base.Init();
            this.btn_junk = base.FindInChild<Button>("btn_junk");
            this.btn_strength = base.FindInChild<Button>("btn_strength");
            this.btn_junk.onClick = new UIWidgetContainer.VoidDelegate(this.onJunk);
            this.btn_strength.onClick = new UIWidgetContainer.VoidDelegate(this.onStrength);
            this.attr = base.FindInChild<UILabel>("reward/prop");
        }

        private void onJunk(GameObject go)
        {
            Singleton<MarryRingControl>.Instance.sendStrength(false);
        }

        private void onStrength(GameObject go)
        {
            Singleton<MarryRingControl>.Instance.sendStrength(true);
        }

        public void updateView()
        {
            this.attr.text = Singleton<MarryRingMode>.Instance.getDrawPropDesc();
        }
    }
}
