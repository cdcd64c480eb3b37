/*
 * Passes a successful compose reply on to listeners as a data update tagged ON_COMPOSE.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    class ComposeMode : BaseMode<ComposeMode>
    {
        public const int ON_COMPOSE = 1;

        public void OnCompse()
        {
            DataUpdateWithParam(ON_COMPOSE);
        }
    }
}
