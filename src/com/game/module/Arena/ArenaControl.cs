using com.elrinia.bases.display.character;
using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// Arena fights: told of every hero that dies; the arena keeps no fight state on the client, so a
    /// death there changes nothing here.
    /// </summary>
    public class ArenaControl : BaseControl<ArenaControl>
    {
        public void OneHeroDeath(PlayerDisplay display)
        {
        }
    }
}
