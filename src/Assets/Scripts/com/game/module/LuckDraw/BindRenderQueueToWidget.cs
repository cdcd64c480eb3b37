using UnityEngine;

namespace Assets.Scripts.com.game.module.LuckDraw
{
    /// <summary>
    /// Keeps a particle effect drawn in the render queue of a widget, so it shows between the
    /// widgets of a panel. The engine stand-in draws nothing, so only the target is kept.
    /// </summary>
    public class BindRenderQueueToWidget : MonoBehaviour
    {
        public UIWidget bindTarget;
    }

    /// <summary>
    /// A widget that draws nothing: it only gives a place in the draw order (for
    /// BindRenderQueueToWidget).
    /// </summary>
    public class UIInvisibleWidget : UIWidget
    {
    }
}
