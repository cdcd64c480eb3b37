/*
 * Turns holding a button down into a one-shot long-press callback plus a release callback, and
 * passes an optional data object to both. Start adds or reuses a Button and subscribes to its
 * press events. Update adds up the hold time while pressed. Once the time reaches holdTime,
 * onRepeatPress fires once and the timer stops until the next press. OnDestroy drops every
 * reference.
 */
namespace Com.Game.Module.Trump
{
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class SimpleRepeatButton : MonoBehaviour
    {
        /// <summary>
        /// Seconds of continuous holding before onRepeatPress fires. With 0.5 at a steady 60 fps,
        /// it fires on about the 30th frame.
        /// </summary>
        public float holdTime = 0.5f;
        public RepeatPressDelegate onRepeatPress;
        public ReleaseDelegate onRelease;
        private bool isPress;
        private Button button;
        private float time;
        private object data;

        private void Awake()
        {
        }

        /// <summary>
        /// A press resets the timer. A release always calls onRelease, whether or not the
        /// long-press already fired.
        /// </summary>
        private void OnButtonPress(GameObject go, bool state)
        {
            this.isPress = state;
            if (state)
            {
                this.time = 0f;
            }
            else if (this.onRelease != null)
            {
                this.onRelease(base.gameObject, this.data);
            }
        }

        private void OnDestroy()
        {
            if (this.button != null)
            {
                this.button.onPress = null;
            }
            this.data = null;
            this.onRelease = null;
            this.onRepeatPress = null;
            this.button = null;
        }

        /// <summary>
        /// The object is handed back to both callbacks as their data argument.
        /// </summary>
        public void SetData(object obj)
        {
            this.data = obj;
        }

        private void Start()
        {
            this.button = NGUITools.AddMissingComponent<Button>(base.gameObject);
            this.button.onPress = new UIWidgetContainer.BoolDelegate(this.OnButtonPress);
        }

        private void Update()
        {
            if (this.isPress)
            {
                this.time += Time.deltaTime;
                if (this.time >= this.holdTime)
                {
                    if (this.onRepeatPress != null)
                    {
                        this.onRepeatPress(base.gameObject, this.data);
                    }
                    // Clearing isPress here makes the callback fire only once per hold, not
                    // repeatedly.
                    this.isPress = false;
                    this.time = 0f;
                }
            }
        }

        public delegate void ReleaseDelegate(GameObject go, object data = null);

        public delegate void RepeatPressDelegate(GameObject go, object data = null);
    }
}
