/*
 * Spins the assigned GameObject about world up each frame at speed degrees per second, 60 by
 * default.
 */
using UnityEngine;
using XLua;

namespace com.game.module.Mall
{
    internal class Rotation : MonoBehaviour
    {
        private void Update()
        {
            // SetSpeed must assign go before the first frame.
            this.go.transform.Rotate(Vector3.up, -Time.deltaTime * this.speed, Space.World);
        }

        public void SetSpeed(GameObject go, float speed)
        {
            this.go = go;
            this.speed = speed;
        }

        private float speed = 60f;

        private GameObject go;
    }
}
