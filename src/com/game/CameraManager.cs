/*
 * Keeps five cameras and a target orthographic size, and switches them all between that size and a
 * standard size of 1, resizing the effect-camera manager to match. InitCamera must run before any
 * other method here, since the others dereference the stored cameras. curSize tracks the size last
 * applied, so repeated calls with no change do nothing.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Public.EffectCameraManage;

namespace com.game
{
    public class CameraManager
    {
        private static Camera uiCamera;
        private static Camera topUICamera;
        private static Camera viewportCamera;
        private static Camera loweruiCamera;
        private static Camera modeCamera;
        private static float size = 1;
        /// <summary>
        /// Both start at 1, so until InitCamera stores a different size, AdjustSize and
        /// AdjustStandardSize find nothing to change.
        /// </summary>
        private static float curSize = 1;

        public static void InitCamera(Camera uiCamera,Camera topUICamera,Camera viewportCamera, Camera loweruiCamera, Camera modeCamera, float size)
        {
            CameraManager.uiCamera = uiCamera;
            CameraManager.topUICamera = topUICamera;
            CameraManager.viewportCamera = viewportCamera;
            CameraManager.loweruiCamera = loweruiCamera;
            CameraManager.modeCamera = modeCamera;
            CameraManager.size = size;
        }

        public static float Size
        {
            get {
                return size;
            }
        }

        public static void AdjustSize()
        {
            // Exact float comparison with the last applied value: after InitCamera with size 1.2,
            // the first call sets 1.2 on all five cameras, and later calls skip until curSize
            // differs again.
            if(curSize != size)
            {
                curSize = size;
                uiCamera.orthographicSize = size;
                topUICamera.orthographicSize = size;
                viewportCamera.orthographicSize = size;
                loweruiCamera.orthographicSize = size;
                modeCamera.orthographicSize = size;
                AdjustEffectCamera();
            }
        }

        public static void AdjustStandardSize()
        {
            if (curSize != 1)
            {
                curSize = 1;
                uiCamera.orthographicSize = 1;
                topUICamera.orthographicSize = 1;
                viewportCamera.orthographicSize = 1;
                loweruiCamera.orthographicSize = 1;
                modeCamera.orthographicSize = 1;
                AdjustEffectCamera(1);
            }
        }

        public static void AdjustLowerUICameraStandardSize()
        {
            loweruiCamera.orthographicSize = 1;
        }

        /// <summary>
        /// Any size of 0 or below falls back to the stored Size, so the no-argument call uses Size
        /// and AdjustStandardSize passes 1.
        /// </summary>
        public static void AdjustEffectCamera(float size = 0)
        {
            float aShort = Size;
            if(size > 0)
            {
                aShort = size;
            }
            Singleton<EffectCameraMgr>.Instance.AdjustSize(aShort);
        }

        public static void AdjustModeCamera(Vector3 pos, Vector3 rotation)
        {
            modeCamera.transform.position = pos;
            modeCamera.transform.localEulerAngles = rotation;
        }

        public static void AdjustStandardModeCamera()
        {
            modeCamera.transform.position = Vector3.zero;
            modeCamera.transform.localEulerAngles = Vector3.zero;
        }

    }
}
