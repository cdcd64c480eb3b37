using UnityEngine;

namespace com.game.Public.Tip
{
    /// <summary>
    /// Keeps this object's position on another's every frame (the adventure map's arrows follow
    /// the scrolled stage grid).
    /// </summary>
    public class FollowGameObject : MonoBehaviour
    {
        public Transform To;

        private void LateUpdate()
        {
            if (To != null)
            {
                transform.position = To.position;
            }
        }
    }
}
