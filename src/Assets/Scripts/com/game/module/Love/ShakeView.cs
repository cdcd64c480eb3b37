using com.game.module.test;

namespace Assets.Scripts.com.game.module.Love
{
    /// <summary>
    /// The zone shake: shaking asks the server for roles (76_8), whose reply opens ShakePersonView.
    /// </summary>
    class ShakeView : BaseView<ShakeView>
    {
        public override string url
        {
            get { return "UI/Love/ShakeView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            FindInChild<Button>("btn_shake").onClick = go => LoveControl.Instance.Shake();
        }
    }
}
