using com.game.module.test;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    /// <summary>
    /// The black market's requests. The code names no module number for them, so the purchase
    /// (request3, by slot position) is not sent.
    /// </summary>
    public class BlackMarketControl : BaseControl<BlackMarketControl>
    {
        public void request3(byte pos)
        {
        }
    }
}
