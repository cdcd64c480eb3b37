using com.game.module.test;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>The qualifying fight's screen: the opponent's name; closed when the fight ends.</summary>
    public class KingWarFightView : BaseView<KingWarFightView>
    {
        public override string url
        {
            get { return "UI/KingWar/KingWarFightView.assetbundle"; }
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("enemyName").text = Singleton<KingWarMode>.Instance.EnemyName;
        }
    }
}
