using com.game.module.test;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The grade-change panel inside KingWarView (its "PhaseUp" child): shows the old and new grade of
    /// the pending change, which is then taken as seen.
    /// </summary>
    public class KingWarPhaseUp : BaseView<KingWarPhaseUp>
    {
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            KingWarMode mode = Singleton<KingWarMode>.Instance;
            if (mode.PhaseChangeInfo == null)
            {
                return;
            }
            FindInChild<UILabel>("old").text = mode.PhaseNameDic[mode.PhaseChangeInfo.oldPhase];
            FindInChild<UILabel>("new").text = mode.PhaseNameDic[mode.PhaseChangeInfo.newPhase];
            mode.PhaseChangeInfo = null;
        }
    }
}
