using com.game.module.test;

namespace com.game.module.Mall
{
    /// <summary>
    /// The sweep result window; keeps the guild pray count from before a sweep so the result can
    /// show what the sweep added.
    /// </summary>
    public class FastFightView : BaseView<FastFightView>
    {
        public short oldPrayCount;

        public override string url
        {
            get { return "UI/Copy/FastFightView.assetbundle"; }
        }
    }
}
