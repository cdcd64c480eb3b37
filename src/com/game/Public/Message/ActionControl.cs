using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;

namespace com.game.Public.Message
{
    /// <summary>Puts a figure into a plain action: Idle stops its walk so it stands.</summary>
    public static class ActionControl
    {
        public static void Idle(BaseDisplay display, int delay)
        {
            ActionControler controler = display.Controller as ActionControler;
            if (controler != null)
            {
                controler.StopWalk(false);
            }
        }
    }
}
