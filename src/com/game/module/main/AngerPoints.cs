/*
 * Shows pooled point effects at world positions that RoleMode reports. Init hides each child of
 * the view and collects its TweenPlay, which hides the child again when the tween ends. Register
 * and Cancel attach and detach the RoleModeDUWithParam listener. For code 0x16d5, the handler
 * takes the first inactive child and places it at the Vector3 param, projected from the main map
 * camera onto the UI camera. It then replays that child's tween.
 */
namespace com.game.module.main
{
    using com.game.module.test;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class AngerPoints : BaseView<AngerPoints>
    {
        private List<TweenPlay> seqPoints = new List<TweenPlay>();

        protected override void Init()
        {
            seqPoints.Clear();
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject point = gameObject.transform.GetChild(i).gameObject;
                TweenPlay tween = point.GetComponent<TweenPlay>();
                // The lambda captures this iteration's point, so each tween hides its own child,
                // which frees it for reuse.
                EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(() => point.SetActive(false)));
                point.SetActive(false);
                seqPoints.Add(tween);
            }
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(RoleModeDUWithParam);
        }

        private void RoleModeDUWithParam(object sender, int code, object param)
        {
            if (code != 0x16d5)
            {
                return;
            }
            Vector3 v = (Vector3) param;
            // If every point is active, the event is dropped.
            TweenPlay sp = seqPoints.Find(delegate (TweenPlay s) {
                return !s.gameObject.activeInHierarchy;
            });
            if (sp != null)
            {
                // Nothing is shown while the main camera is inactive, because the projection would
                // be meaningless.
                if (!Singleton<com.game.module.map.MapControl>.Instance.MyCamera.MainCamera.gameObject.activeSelf)
                {
                    return;
                }
                Vector3 position;
                Vector3 vector2;
                // Going through viewport coordinates puts the point on the same screen spot under
                // the UI layer's camera; z is then zeroed locally so it lies on the UI plane.
                position = Singleton<com.game.module.map.MapControl>.Instance.MyCamera.MainCamera.WorldToViewportPoint(v);
                vector2 = NGUITools.FindCameraForLayer(sp.gameObject.layer).ViewportToWorldPoint(position);
                sp.transform.position = vector2;
                vector2 = sp.transform.localPosition;
                vector2.z = 0f;
                sp.transform.localPosition = vector2;
                sp.gameObject.SetActive(true);
                sp.ResetToBeginning();
                sp.Resume();
            }
        }
        
        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.RoleModeDUWithParam);
        }
        
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
