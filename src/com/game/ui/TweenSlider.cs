/*
 * Tweens the value of a UIProgressBar on the same object from one number to another. UITweener
 * drives it by calling OnUpdate with the eased factor. Begin takes the bar's current value as the
 * start and the given value as the end.
 */
using UnityEngine;

namespace com.game.ui
{
    /// <summary>
    /// Slides the value of the slider (or progress bar) on its object to a new value.
    /// </summary>
    public class TweenSlider : UITweener
    {
        public float from;
        public float to;

        private UIProgressBar mBar;

        /// <summary>
        /// Fetched lazily and cached. If the object has no UIProgressBar, the lookup repeats on
        /// each access, reads give 0 and writes are ignored.
        /// </summary>
        private UIProgressBar bar
        {
            get
            {
                if (mBar == null)
                {
                    mBar = GetComponent<UIProgressBar>();
                }
                return mBar;
            }
        }

        public float value
        {
            get { return bar != null ? bar.value : 0f; }
            set
            {
                if (bar != null)
                {
                    bar.value = value;
                }
            }
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // Factor 0 gives from and 1 gives to; for example from 0.2, to 0.8 and factor 0.5 set
            // the bar to 0.5.
            value = Mathf.Lerp(from, to, factor);
        }

        public static TweenSlider Begin(GameObject go, float duration, float value)
        {
            TweenSlider comp = Begin<TweenSlider>(go, duration);
            comp.from = comp.value;
            comp.to = value;
            comp.FinishAtOnce();
            return comp;
        }

        public static TweenSlider Begin(GameObject go, float duration, float value, UITweener.Style style)
        {
            TweenSlider comp = Begin(go, duration, value);
            comp.style = style;
            return comp;
        }
    }
}
