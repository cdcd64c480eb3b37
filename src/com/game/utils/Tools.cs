using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// Small transform helpers for views.
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// Sets the local x and keeps y and z.
        /// </summary>
        public static void SetLocalPos(Transform transform, float x)
        {
            Vector3 pos = transform.localPosition;
            pos.x = x;
            transform.localPosition = pos;
        }

        /// <summary>
        /// The child at path under go, or null.
        /// </summary>
        public static GameObject find(GameObject go, string path)
        {
            Transform child = go.transform.Find(path);
            return child == null ? null : child.gameObject;
        }

        public static int getActiveChildCount(GameObject go)
        {
            int count = 0;
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
