/*
 * Shows the fights left, from CrossTeamDuelMode.duelInfo, and the cross coins held by the player.
 * It draws after opening and again on every CrossTeamDuelMode update while registered.
 */
using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>The cross team duel's panel, opened with the team for its map: fights left and cross coins.</summary>
    public class CrossTeamDuelView : BaseView<CrossTeamDuelView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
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
            // Any update code redraws, unlike the start panel, which filters on DUEL_STATE.
            HandleAfterOpenView();
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("times").text = Singleton<CrossTeamDuelMode>.Instance.duelInfo.times.ToString();
            // The coin count comes from the player data MeVo rather than from the duel mode.
            FindInChild<UILabel>("coin").text = com.game.vo.MeVo.instance.ctdCoin.ToString();
        }
    }
}
