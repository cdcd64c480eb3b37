/*
 * Shows an on-screen joystick that steers the local player's character. Pressing the "range" area
 * moves the joystick under the touch point and passes press and drag on to NGUIJoystick. Each
 * frame, Update reads the joystick position and writes it to the player's MeControler as the move
 * direction, or zero when the joystick is released. The view opens only through OpenView(parent,
 * pos), which stores a parent and position that HandleAfterOpenView applies once the view exists.
 */
using Com.Game.Utils;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.elrinia.bases.display.controler;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Joystick
{
    class JoystickView : BaseView<JoystickView>
    {
        private Button btnRange;
        private Button btnJoystick;
        private NGUIJoystick joystick;
        /// <summary>
        /// Resting local position of the joystick's parent. It is captured once in Init and
        /// restored whenever the touch on the range area ends.
        /// </summary>
        private Vector3 lastPos;
        private Transform tfParent;

        public override string url
        {
            get
            {
                return "UI/Joystick/Joystick.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            btnRange = FindInChild<Button>("range");
            joystick = NGUITools.AddMissingComponent<NGUIJoystick>(FindChild("joystick/button"));
            btnJoystick = FindInChild<Button>("joystick/button");
            // The parent is what gets moved, so the knob and its background relocate together.
            tfParent = joystick.transform.parent;
            lastPos = tfParent.localPosition;
            btnRange.onPress = onRangeClick;
            btnRange.onDrag = onRangeDrag;
        }

        public override void Update()
        {
            if (AppMap.Instance.me == null)
            {
                return;
            }
            Vector2 vector = joystick.position;
            MeControler me = AppMap.Instance.me.Controller as MeControler;

            if (me != null)
            {
                // The four comparisons amount to a non-zero vector. A knob that is pressed but
                // centred therefore also sends zero, which stops movement.
                if (NGUIJoystick.IsPressed && (vector.x > 0 || vector.y > 0 || vector.x < 0 || vector.y < 0))
                {
                    me.MoveDirAngle = vector;
                }
                else
                {
                    me.MoveDirAngle = Vector2.zero;
                }
            }
        }

        public void SetRangeActive(bool value)
        {
            btnRange.SetActive(value);
        }

        private void onRangeClick(GameObject obj, bool state)
        {
            if (state && UICamera.currentTouch != null)
            {
                // Touch positions are in screen pixels. They go through the UI camera into world
                // space and then into this view's local space, so the joystick parent lands
                // directly under the finger.
                Vector3 worldpos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                worldpos = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(worldpos);
                worldpos = this.gameObject.transform.InverseTransformPoint(worldpos);
                tfParent.localPosition = worldpos;
                joystick.OnPress(true);
                btnJoystick.SetHighLightState(true);
            }
            else
            {
                // A release, or a press with no current touch, ends the joystick press and snaps
                // the parent back to lastPos.
                joystick.OnPress(false);
                tfParent.localPosition = lastPos;
                btnJoystick.SetHighLightState(false);
            }
        }

        private void onRangeDrag(GameObject obj, Vector2 distance)
        {
            joystick.OnDrag(distance);
        }

        /// <summary>
        /// Left empty, so the parameterless call opens nothing. The overload below stores the
        /// placement and then calls the base open.
        /// </summary>
        public override void OpenView()
        {
        }

        private Transform parent;
        private Vector3 pos;

        public void OpenView(Transform parent, Vector3 pos)
        {
            this.parent = parent;
            this.pos = pos;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            gameObject.transform.parent = parent;
            gameObject.transform.localPosition = pos;
        }
    }
}
