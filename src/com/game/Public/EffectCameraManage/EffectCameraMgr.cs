using com.game.module.test;
using UnityEngine;

namespace Com.Game.Public.EffectCameraManage
{
    /// <summary>
    /// The camera that draws the screen effects over the scene: it takes the scene cameras' size
    /// and stands where story actions read it.
    /// </summary>
    public class EffectCameraMgr : Singleton<EffectCameraMgr>
    {
        public Vector3 CameraPosition;
        public float Size = 1f;

        public void AdjustSize(float size)
        {
            Size = size;
        }
    }
}
