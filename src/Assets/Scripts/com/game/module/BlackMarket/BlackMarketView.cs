using Com.Game.Module.Manager;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    /// <summary>
    /// The black market window; gives the black coin's icon to the sprites that show prices.
    /// </summary>
    public class BlackMarketView : BaseView<BlackMarketView>
    {
        public override string url
        {
            get { return "UI/BlackMarket/BlackMarketView.assetbundle"; }
        }

        public void SetBlackCoinIcon(UISprite icon)
        {
            icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = "black_coin";
        }
    }
}
