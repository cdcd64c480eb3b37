/*
 * Counts down on the top layer from the seconds given to OpenView(int). It shows whole seconds
 * rounded up and closes itself when time runs out.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Love
{
    /// <summary>A count-down shown on top of the screen: the seconds left, then it closes.</summary>
    class CountDownView : BaseView<CountDownView>
    {
        private UILabel label;
        private float endTime;

        public override string url
        {
            get { return "UI/Love/CountDownView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void OpenView(int seconds)
        {
            // Set before opening, so the first Update already has the end time.
            endTime = Time.time + seconds;
            OpenView();
        }

        protected override void Init()
        {
            label = FindInChild<UILabel>("num");
        }

        public override void Update()
        {
            float left = endTime - Time.time;
            if (left <= 0)
            {
                CloseView();
                return;
            }
            // Rounds up: 2.3 seconds left shows 3 and 0.1 shows 1, so 0 is never shown before
            // closing.
            label.text = Mathf.CeilToInt(left).ToString();
        }
    }
}
