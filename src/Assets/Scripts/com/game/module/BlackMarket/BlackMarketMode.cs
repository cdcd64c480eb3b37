using com.game.module.test;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    /// <summary>
    /// Holds the player's black coins.
    /// </summary>
    public class BlackMarketMode : BaseMode<BlackMarketMode>
    {
        public uint coin;
    }
}
