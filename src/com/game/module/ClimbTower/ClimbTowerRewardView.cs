/*
 * Shows the tower reward dialog on the top view layer, filling its labels from the ClimbTowerMode
 * singleton each time it opens. On confirm it sends the reward request and closes. Init must run
 * first, because it finds the buttons and labels that HandleAfterOpenView writes to.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerRewardView : BaseView<ClimbTowerRewardView>
    {
        private Button btnClose;
        private Button btnOk;
        private UILabel labCan_sh;
        private UILabel labCan_sp;
        private UILabel labCur_sh;
        private UILabel labCur_sp;
        private UILabel labStage;
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public void Init()
        {
            this.btnClose = this.FindInChild<Button>("btn_close");
            this.btnClose.onClick = delegate(GameObject obj)
            {
                this.CloseView();
            };
            this.btnOk = this.FindInChild<Button>("btn_ok");
            this.labCan_sh = this.FindInChild<UILabel>("can_sh/value");
            this.labCan_sp = this.FindInChild<UILabel>("can_sp/value");
            this.labCur_sh = this.FindInChild<UILabel>("cur_sh/value");
            this.labCur_sp = this.FindInChild<UILabel>("cur_sp/value");
            this.labStage = this.FindInChild<UILabel>("stage/value");
            this.btnOk.onClick = this.RewardOk; 
        }
        /// <summary>
        /// Closes right after sending the request, without waiting for a reply.
        /// </summary>
        private void RewardOk(GameObject obj)
        {
            Singleton<ClimbTowerMode>.Instance.ReceiveTowerReward();
            this.CloseView();
        }
        protected override void HandleAfterOpenView()
        {
            // Shows the stage before the current one followed by a localized word, e.g. CurStage 4
            // is shown as 3.
            labStage.text = ( Singleton<ClimbTowerMode>.Instance.CurStage-1) + LanguageManager.GetWord("ClimbTowerRewardView_100");
            // The can_ labels get SpiritPoint and SpiritSoul, while the cur_ labels get the CanUse
            // values.
            labCan_sh.text = Singleton<ClimbTowerMode>.Instance.SpiritPoint.ToString();
            labCan_sp.text = Singleton<ClimbTowerMode>.Instance.SpiritSoul.ToString();
            labCur_sh.text = Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse.ToString();
            labCur_sp.text = Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse.ToString();
            // Confirm is enabled only when at least one of the two CanUse values is nonzero.
            btnOk.isEnabled = Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse != 0 || Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse != 0;

         }
    }
}
