using UnityEngine;

namespace com.game.vo.shortcut
{
    /// <summary>
    /// Turns a direction on the ground or the screen into the angle the figure faces.
    /// </summary>
    public class Directions
    {
        /// <summary>
        /// The angle in degrees around the up axis, clockwise from "forward" (+y), of a 2D
        /// direction: (0,1) gives 0, (1,0) gives 90.
        /// </summary>
        public static float GetAngleByVector2(Vector2 dir)
        {
            return Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        }
    }
}
