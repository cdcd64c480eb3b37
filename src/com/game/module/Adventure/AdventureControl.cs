using com.elrinia.bases.display.character;
using com.game.module.test;

namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// Closes the adventure window and takes the hero's death in an adventure stage map: the
    /// fight is over, so the carried hp is spent and the map view is shown again.
    /// </summary>
    public class AdventureControl : BaseControl<AdventureControl>
    {
        public void CloseAdventureView()
        {
            AdventureView.Instance.CloseView();
        }

        public void OneHeroDeath(PlayerDisplay display)
        {
            if (display == null)
            {
                return;
            }
            AdventureMode.Instance.CurHp = 0;
            AdventureMode.Instance.AdventureState = 0;
            AdventureMainView.Instance.UpdateHp();
        }
    }
}
