using com.game;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// Camera effects of fights and stories: a shake of the scene camera, moving its offset
    /// from the player a little every tick and putting it back at the end.
    /// </summary>
    public class CameraEffectManager
    {
        private const float SHAKE_SIZE = 0.2f;
        private const float SHAKE_TICK = 0.05f;

        /// <summary>
        /// Shakes the scene camera for duration seconds (type 0: both ways on the ground).
        /// </summary>
        public static void TweenShakeCamera(int type, float duration)
        {
            MyCamera camera = Singleton<MapControl>.Instance.MyCamera;
            Vector3 offset = camera.offset;
            int ticks = Mathf.Max(1, (int)(duration / SHAKE_TICK));
            int done = 0;
            vp_Timer.In(0f, () =>
            {
                done++;
                camera.offset = done < ticks
                    ? offset + new Vector3(Random.Range(-SHAKE_SIZE, SHAKE_SIZE), 0, Random.Range(-SHAKE_SIZE, SHAKE_SIZE))
                    : offset;
            }, ticks, SHAKE_TICK);
        }
    }
}
