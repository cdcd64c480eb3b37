/*
 * Shows a cross team duel result that the caller passes to OpenView. After opening, it toggles the
 * win or lose marker and fills one label with a line per fighter.
 */
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>A cross team duel's result (module 93 action 8): win or not, and each fighter's kills, deaths and coins.</summary>
    public class CrossTeamDuelResultView : BaseView<CrossTeamDuelResultView>
    {
        private MultiDuelBattleResultMsg_93_8 result;

        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelResultView.assetbundle"; }
        }

        public void OpenView(MultiDuelBattleResultMsg_93_8 result)
        {
            this.result = result;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Only result 1 counts as a win; any other value shows "lose", so exactly one of the
            // two is active.
            FindChild("win").SetActive(result.result == 1);
            FindChild("lose").SetActive(result.result != 1);
            string resultText = string.Empty;
            foreach (PMdResult row in result.list)
            {
                // Each row reads "name kill/die +coin", e.g. a fighter with 3 kills, 1 death and
                // 20 coins gives "name 3/1 +20". Every row, the last included, ends with a
                // newline.
                resultText += row.name + " " + row.kill + "/" + row.die + " +" + row.crossCoin + "\n";
            }
            FindInChild<UILabel>("list").text = resultText;
        }
    }
}
