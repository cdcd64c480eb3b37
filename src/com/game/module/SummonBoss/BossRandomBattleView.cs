/*
 * Shows the player's damage share and reward rate as two labels during a boss fight, driven by
 * BossRandomMode's parameterized update event. The labels start hidden, show 0% once the view
 * opens, and are rewritten whenever the mode raises event code 6 with a damage message.
 */
using com.game.module.test;
using Com.Game.Module.SummonBoss;
using Proto;

namespace com.game.module.SummonBoss
{
    public class BossRandomBattleView:BaseView<BossRandomBattleView>
    {
        private UILabel lab_myHUrt;

        private UILabel lab_rewardRate;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            lab_myHUrt = this.FindInChild<UILabel>("lab_myHUrt");
            lab_rewardRate = this.FindInChild<UILabel>("lab_rewardRate");

            NGUITools.SetActive(lab_rewardRate, false);
            NGUITools.SetActive(lab_myHUrt, false);
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(lab_rewardRate, true);
            NGUITools.SetActive(lab_myHUrt, true);
            lab_myHUrt.text = LanguageManager.GetWord("BossRandomBattleView_100") + "[1aba00]0%[-]";
            lab_rewardRate.text = LanguageManager.GetWord("BossRandomBattleView_200") + "[1aba00]0%[-]";
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler. Removing a new delegate for the same method and
            // target detaches this one, because delegates compare by target and method.
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam +=new DataUpateHandlerWithParam(OnDataUpdatedWithParam);
        }

        private void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 6 is the one BossRandomControl raises for damage messages, and other codes are
            // ignored. Rates are divided by 100, so a damageRate of 1234 shows as 12.34%.
            if (code == 6)
            {
                SummonBossDamageInfoMsg_47_7 damageMsg = param as SummonBossDamageInfoMsg_47_7;
                lab_myHUrt.text = LanguageManager.GetWord("BossRandomBattleView_100") + "[1aba00]" + damageMsg.damageRate / 100f + "%[-]";
                lab_rewardRate.text = LanguageManager.GetWord("BossRandomBattleView_200") + "[1aba00]" + damageMsg.awardRate / 100f + "%[-]";
                NGUITools.SetActive(lab_myHUrt, true);
                NGUITools.SetActive(lab_rewardRate, true);
                return;
            }
           
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam -=new DataUpateHandlerWithParam(OnDataUpdatedWithParam);
        }
    }
}
