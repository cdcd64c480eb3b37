/*
 * Drives the on-screen movement joystick and feeds its direction into the local player's
 * controller. Init wires the stick and a touch area that, when pressed, moves the stick to the
 * touch point and forwards drags to it. Each Update writes the stick's offset as the controller's
 * move direction and swaps the knob sprite while the stick is deflected. SetActive slides and
 * fades the panel, and opening the view returns the stick to rest.
 */
using com.game.module.test;
using com.game.module.map;
using UnityEngine;
using com.game.vo;
using com.game.consts;
using com.elrinia.bases.display;
using com.game.data;
using com.game.utils;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.game.Public.Message;

namespace com.game.module.main
{
	public partial class MainBottomLeftView : BaseView<MainBottomLeftView>
    {
        public UISprite liaotianBg;
        private float _leftClickTime;
        private float _rightClickTime;

        private NGUIJoystick nguiJoystick;
        private UILabel welMsg;
        private UISprite joystickHighLight;


        private GameObject nguiJoystickObject;
        #region Mono

        private GameObject container;
        public bool RoleLocked;
        public override ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        #endregion

        #region 设置是否在屏幕上显示

        /// <summary>
        /// Both branches tween for 0.5 s between x = -150 and x = 0 and keep the current y and z.
        /// Showing slides in from the left while alpha goes 0 to 1, and hiding reverses both.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(Container, 0f, 1f, 0.5f);
                Vector3 pos = Container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(Container, new Vector3(-150, pos.y, pos.z), new Vector3(0, pos.y, pos.z), 0.5f);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(Container, 1f, 0f, 0.5f);
                Vector3 pos = Container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(Container, new Vector3(0, pos.y, pos.z), new Vector3(-150, pos.y, pos.z), 0.5f);
            }
        }
        #endregion



        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public GameObject Container
        {
            get
            {
                return container;
            }
            set
            {
                container = value;
            }
        }

        #region 各种UI的初始化
        protected override void Init()
        {

            Container = FindChild("container");
            nguiJoystickObject = FindChild("container/Joystick");
            // The knob's sprite is kept so Update can swap between the pressed and idle images.
            nguiJoystick = FindChild("container/Joystick/Button").AddComponent<NGUIJoystick>();
            joystickHighLight = FindChild("container/Joystick/Button").GetComponent<UISprite>();
            nguiJoystick.radius = 80;

            showTween = this.FindInChild<TweenPlay>();

            Button rang = FindChild("container/JoystickRange").GetComponent<Button>();
            rang.onPress = rangeClick;
            rang.onDrag = rangeDrag;
            // The touch area starts hidden.
            rang.gameObject.SetActive(false);
            // rangeClick returns the stick to this rest position on release.
            oldJoystickPos = nguiJoystickObject.transform.localPosition;

        }

        private void rangeDrag(GameObject obj, Vector2 distance)
        {
            nguiJoystick.OnDrag(distance);
        }
        private Vector3 oldJoystickPos;
        /// <summary>
        /// On a press with a current touch, the screen point goes through the UI camera to world
        /// space, then into this view's local space, and the stick is moved there and pressed. A
        /// release, or a press with no current touch, releases the stick, puts it back at rest and
        /// moves the container to the origin.
        /// </summary>
        private void rangeClick(GameObject obj, bool state)
        {
            if (state && UICamera.currentTouch != null)
            {
                Vector3 pos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                pos = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(pos);
                pos = gameObject.transform.InverseTransformPoint(pos);
                nguiJoystickObject.transform.localPosition = pos;
                nguiJoystick.OnPress(true);
            }
            else
            {
                nguiJoystick.OnPress(false);
                nguiJoystickObject.transform.localPosition = oldJoystickPos;
                Container.transform.localPosition = Vector3.zero;
            }
        }

        #endregion

        #region Update 以及更新计时器
        public override void RegisterUpdateHandler()
        {

            }

        public override void CancelUpdateHandler()
        {

        }
        #endregion


        #region 各个组件的功能回调
        /// <summary>
        /// Closes every open view before opening the mail view.
        /// </summary>
        private void MailOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<com.game.module.Mail.MailView>.Instance.OpenView();
        }
        #endregion


        #region update 调用方法
        /// <summary>
        /// Nothing is written while there is no player or while team follow is active, so the
        /// controller keeps its last direction in those states.
        /// </summary>
        public override void Update()
        {
            if (AppMap.Instance.me == null)
            {
                return;
            }

            if (MeVo.instance.CheckTeamFollowState(false)) //跟随状态不能打开
            {
                return;
            }
            Vector2 pos = nguiJoystick.position;
            MeControler controler = AppMap.Instance.me.Controller as MeControler;
            if (controler != null)
            {
                if (NGUIJoystick.IsPressed)
                {
                    // The four comparisons amount to a nonzero offset. A stick that is pressed but
                    // centred falls through and stops movement, just like a released one.
                    if (pos.x > 0 || pos.y > 0 || pos.x < 0 || pos.y < 0)
                    {
                        // The raw stick offset becomes the direction without being normalised
                        // here.
                        controler.MoveDirAngle = pos;
                        joystickHighLight.spriteName = "panel_RockerBall_2";
                        return;
                    }
                }

                controler.MoveDirAngle = Vector2.zero;
                joystickHighLight.spriteName = "panel_RockerBall_1";
            }


        }

        /// <summary>
        /// Opening shows the idle sprite and resets the stick so it starts from rest.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            joystickHighLight.spriteName = "panel_RockerBall_1";
            Reset();
        }
        #endregion

        public void Reset()
        {
            // Unity's object check skips the call when the component is missing or destroyed.
            if (nguiJoystick)
            {
                nguiJoystick.Reset();
            }

        }
    }
}
