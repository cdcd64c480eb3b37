using com.game.module.test;

namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// The adventure window: its "main" child is AdventureMainView (the stage map) and its "info"
    /// child AdventureInfoView (an opponent's details), both bound here when the layout loads.
    /// </summary>
    public class AdventureView : BaseView<AdventureView>
    {
        public override string url => "UI/Adventure/AdventureView.assetbundle";

        public override ViewLayer layerType => ViewLayer.MiddleLayer;

        public override bool IsShowMoney => true;

        protected override void Init()
        {
            AdventureMainView.Instance.gameObject = FindChild("main");
            AdventureMainView.Instance.Init();
            AdventureInfoView.Instance.gameObject = FindChild("info");
            AdventureInfoView.Instance.Init();
        }

        protected override void HandleAfterOpenView()
        {
            AdventureMainView.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            AdventureInfoView.Instance.CloseView();
            AdventureMainView.Instance.CloseView();
        }
    }
}
