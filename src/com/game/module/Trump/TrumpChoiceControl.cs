/*
 * A control for the trump choice module whose NetListener and PetFollow have empty bodies.
 */
namespace Com.Game.Module.Trump
{
    using com.game.module.test;
    using XLua;

    [Hotfix]
    internal class TrumpChoiceControl : BaseControl<TrumpChoiceControl>
    {
        protected override void NetListener()
        {
        }

        public void PetFollow(uint petId)
        {
        }
    }
}
