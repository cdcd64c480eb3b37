/*
 * Shows whether the duel is open and its time value, read from CrossTeamDuelMode.duelState. It
 * draws once after opening and redraws whenever the mode reports a DUEL_STATE change while the
 * view is registered.
 */
using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>The start panel beside CrossTeamDuelView: whether the duel is open and for how long.</summary>
    public class CrossTeamDuelStartView : BaseView<CrossTeamDuelStartView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelStartView.assetbundle"; }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Codes other than DUEL_STATE are ignored, so changes to other duel data do not redraw
            // this panel.
            if (code == (int)CrossTeamDuelMode.MODIFY_DATA_TYPE.DUEL_STATE)
            {
                // Redraws by reusing the open-time drawing, which reads the mode's current
                // duelState.
                HandleAfterOpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            Proto.MultiDuelStateMsg_93_3 state = Singleton<CrossTeamDuelMode>.Instance.duelState;
            // Only state 1 shows the "open" marker. The time is printed as the raw number, with no
            // formatting.
            FindChild("open").SetActive(state.state == 1);
            FindInChild<UILabel>("time").text = state.time.ToString();
        }
    }
}
