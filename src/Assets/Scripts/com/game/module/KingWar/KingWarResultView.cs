/*
 * Shows a qualifying fight's result stored by OpenView(result): the win or lose art, the score
 * change, and the new grade name. Leaving calls KingWarControl.FightEnd.
 */
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>A qualifying fight's result (module 65 action 10); leaving goes back to town.</summary>
    public class KingWarResultView : BaseView<KingWarResultView>
    {
        private KingWarQualifyBattleResultMsg_65_10 result;

        public override string url
        {
            get { return "UI/KingWar/KingWarResultView.assetbundle"; }
        }

        public void OpenView(KingWarQualifyBattleResultMsg_65_10 result)
        {
            this.result = result;
            // The result is stored before opening, since HandleAfterOpenView reads it.
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_leave").onClick = go => Singleton<KingWarControl>.Instance.FightEnd();
        }

        protected override void HandleAfterOpenView()
        {
            // Only a result of 1 counts as a win; any other value shows the lose art.
            FindChild("win").SetActive(result.result == 1);
            FindChild("lose").SetActive(result.result != 1);
            // A win of 20 shows "+20"; any other result with score 20 shows "-20".
            FindInChild<UILabel>("score").text = (result.result == 1 ? "+" : "-") + result.score;
            // The phase must be a key of PhaseNameDic, because the indexer throws otherwise.
            FindInChild<UILabel>("phase").text = Singleton<KingWarMode>.Instance.PhaseNameDic[result.phase];
        }
    }
}
