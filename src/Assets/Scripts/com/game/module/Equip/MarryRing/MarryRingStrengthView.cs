/*
 * Main window for strengthening the equipped ring: it shows the ring's attributes in two columns,
 * the remaining strengthen count, and either the wheel panel or the result panel. While open, it
 * listens to the ring model and the role model. Attribute updates switch the panels, count updates
 * and level-ups refresh the count label, and equipment updates refresh the attribute columns.
 * HandleAfterOpenView subscribes before drawing, and HandleBeforeCloseView removes the same
 * handlers.
 */
namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    using global::com.game.module.test;
    using UnityEngine;

    public class MarryRingStrengthView : BaseView<MarryRingStrengthView>
    {
        private UILabel prop1;
        private UILabel prop2;
        private UILabel times;
        private MarryRingPropGet panel1;
        private MarryRingPropResult panel2;
        private Button btn_rule;
        public override string url =>
            "UI/Equip/MarryRingStrengthView.assetbundle";
        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;
        public override bool isDestroy =>
            true;
        public override bool IsShowMoney =>
            true;

        protected override void Init()
        {
            base.Init();
            this.prop1 = base.FindInChild<UILabel>("baseAttr/1");
            this.prop2 = base.FindInChild<UILabel>("baseAttr/2");
            this.times = base.FindInChild<UILabel>("times");
            this.btn_rule = base.FindInChild<Button>("rules");
            this.btn_rule.onClick = new UIWidgetContainer.VoidDelegate(this.OpenDescView);
            this.panel1 = new MarryRingPropGet();
            // The wheel panel needs this back-reference to set isDrawAction and to call updateView
            // after its spin.
            this.panel1.parent = this;
            this.panel2 = new MarryRingPropResult();
            this.panel1.gameObject = base.FindChild("panel1");
            this.panel2.gameObject = base.FindChild("panel2");
            base.FindInChild<Button>("btn_close").onClick = o => {
               // Closing is ignored while the wheel spins; isPlaying is cleared only in the timer
               // that follows the spin.
               if (!this.panel1.isPlaying)
               {
                   this.CloseView();
               }
           };
        }

        public void OpenDescView(GameObject go)
        {
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RoleControl_100"), 0xe5, null);
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MarryRingMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.RoleDataUpdate);
            this.updateView();
            this.updateStrengthNum();
            this.updateAttr();
        }

        protected override void HandleBeforeCloseView()
        {
            // Removing the same handlers keeps the singleton models from calling this view after
            // it closes.
            Singleton<MarryRingMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.RoleDataUpdate);
        }

        private void RoleDataUpdate(object sender, int code)
        {
            if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                this.updateStrengthNum();
            }
            else if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.UPDATE_EQUIP)
            {
                this.updateAttr();
            }
        }

        private void DataUpdated(object sender, int code)
        {
            if (code == 0x3eb)
            {
                this.updateView();
            }
            else if (code == 0x3ea)
            {
                this.updateStrengthNum();
            }
        }

        private void updateAttr()
        {
            string[] ringAttrs = Singleton<MarryRingMode>.Instance.getRingAttrs();
            this.prop1.text = ringAttrs[0];
            this.prop2.text = ringAttrs[1];
        }

        private void updateStrengthNum()
        {
            this.times.text = string.Format(LanguageManager.GetWord("MarryRingStrengthView_100"), Singleton<MarryRingMode>.Instance.getRemainTime());
        }

        public void updateView()
        {
            // Shows the wheel right after a draw or when no position is set, and the result panel
            // otherwise. After a draw, the next 0x3eb update shows the wheel and spins it, and
            // this flag is cleared here. The updateView call from OnRotationEnd then finds pos > 0
            // and shows the result panel.
            bool showWheel = this.isDrawAction || (Singleton<MarryRingMode>.Instance.getPos() == 0);
            this.isDrawAction = false;
            this.panel1.gameObject.SetActive(showWheel);
            this.panel2.gameObject.SetActive(!showWheel);
            if (showWheel)
            {
                this.panel1.updateView();
            }
            else
            {
                this.panel2.updateView();
            }
        }

        /// <summary>
        /// Formats an explicit count with the same text key that updateStrengthNum uses.
        /// </summary>
        public void updateTimes(int value)
        {
            this.times.text = string.Format(LanguageManager.GetWord("MarryRingStrengthView_100"), value);
        }

        public void updateProp()
        {
        }

        public bool isDrawAction { get; set; }
    }
}
