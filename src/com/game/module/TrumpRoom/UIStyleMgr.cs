using UnityEngine;

namespace com.game.module.TrumpRoom
{
    /// <summary>
    /// Shared colours of the screens' widgets.
    /// </summary>
    public class UIStyleMgr
    {
        /// <summary>
        /// Outline colour of the label on an "A" (main action) button.
        /// </summary>
        public static readonly Color BUTTON_A_OUTLINE_COLOR = new Color(0.45f, 0.22f, 0.02f);
    }
}
