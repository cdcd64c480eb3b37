using UnityEngine;

namespace com.game.module.Community
{
    /// <summary>
    /// Stacks the active children of its object from the top down, each below the bounds of the
    /// one before (posts and comments of different heights), then tells onReposition, so an
    /// outer layout holding this one can stack again.
    /// </summary>
    public class UIVerticalLayout : MonoBehaviour
    {
        public delegate void OnReposition();

        public OnReposition onReposition;
        public float spacing = 0f;

        public void Reposition()
        {
            float y = 0f;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                    continue;
                Vector3 pos = child.localPosition;
                child.localPosition = new Vector3(pos.x, y, pos.z);
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child, child);
                y -= bounds.size.y + spacing;
            }
            if (onReposition != null)
                onReposition();
        }
    }
}
