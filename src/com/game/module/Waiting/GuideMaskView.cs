/*
 * Two top-layer mask views are built from the same asset. GuideMaskView opens or closes only when
 * its state actually changes, and closes itself 5 s after opening. TopMaskView remembers which
 * GameObject asked for the mask, closes only on that caller's request, clears the caller on close,
 * and closes itself 10 s after its latest opening.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Waiting
{
    public class GuideMaskView : BaseView<GuideMaskView>
    {
        public override string url
        {
            get { return "UI/Waiting/TopMaskView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        protected override void Init()
        {
            base.Init();
            gameObject.name = "TopMaskView_GuideMaskView";
        }

        public override void OpenView()
        {
            if (!IsOpened)
            {
                base.OpenView();
            }
        }

        public override void CloseView()
        {
            if (IsOpened)
            {
                base.CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // CloseView checks IsOpened, so this timer does nothing if the view is already closed
            // when it fires.
            vp_Timer.In(5f, () =>
            {
                this.CloseView();
            });
            
        }
       
    }

    public class TopMaskView : BaseView<TopMaskView>
    {
        private GameObject maskPanel;
        private int openSerial;

        public override string url
        {
            get { return "UI/Waiting/TopMaskView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public void OpenView(GameObject go)
        {
            maskPanel = go;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Each opening gets a new serial, and a timer closes the view only if no later opening
            // has happened. For example, with openings at 0 s and 4 s, the timer at 10 s sees an
            // old serial and skips, and the timer at 14 s closes the view.
            int serial = ++openSerial;
            vp_Timer.In(10f, () =>
            {
                if (serial == openSerial)
                {
                    this.CloseView();
                }
            });
        }

        /// <summary>
        /// Closes only when go is the GameObject passed to the current OpenView(go); close requests
        /// from other callers are ignored.
        /// </summary>
        public void CloseView(GameObject go)
        {
            if (maskPanel == go)
            {
                this.CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            maskPanel = null;
        }
    }
}
