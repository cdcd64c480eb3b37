using com.game.module.test;

namespace com.game.module.PVPLd.view
{
    /// <summary>The melee's ranking rewards (from its config), opened from the melee screen.</summary>
    public class PVPLuanDouRankRewardView : BaseView<PVPLuanDouRankRewardView>
    {
        public override string url
        {
            get { return "UI/PVPLuanDou/PVPLuanDouRankRewardView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }
    }
}
