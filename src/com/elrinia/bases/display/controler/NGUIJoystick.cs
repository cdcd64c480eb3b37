using UnityEngine;

namespace com.elrinia.bases.display.controler
{
    /// <summary>
    /// The on-screen stick: while pressed, dragging moves the knob up to radius from its centre;
    /// position is the knob's offset scaled to at most 1, the direction the player walks.
    /// Releasing it puts the knob back.
    /// </summary>
    public class NGUIJoystick : MonoBehaviour
    {
        /// <summary>
        /// Whether a stick is held now (there is one on screen at a time).
        /// </summary>
        public static bool IsPressed;

        public float radius = 80f;
        public Vector2 position;

        private Vector2 offset;

        public void OnPress(bool pressed)
        {
            IsPressed = pressed;
            if (!pressed)
            {
                Reset();
            }
        }

        public void OnDrag(Vector2 delta)
        {
            if (!IsPressed)
            {
                return;
            }
            offset = Vector2.ClampMagnitude(offset + delta, radius);
            transform.localPosition = new Vector3(offset.x, offset.y, 0);
            position = offset / radius;
        }

        public void Reset()
        {
            IsPressed = false;
            offset = Vector2.zero;
            position = Vector2.zero;
            transform.localPosition = Vector3.zero;
        }
    }
}
