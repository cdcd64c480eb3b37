using com.game.module.test;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// The login reward window the main activity list opens ("dljl"); the cd-key view closes it.
    /// It shows the login gift window inside it.
    /// </summary>
    public class ActivityView : BaseView<ActivityView>
    {
        public override string url => "UI/Activity/ActivityView.assetbundle";

        public override ViewLayer layerType => ViewLayer.MiddleLayer;

        public override bool isDestroy => true;

        protected override void HandleAfterOpenView()
        {
            Singleton<com.game.module.Activity.LoginGiftView>.Instance.OpenView();
        }
    }
}
