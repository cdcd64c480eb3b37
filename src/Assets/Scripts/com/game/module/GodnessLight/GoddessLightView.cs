/*
 * Draws the goddess light state from GoddessLightMode: the exp, the time left formatted as mm:ss,
 * and five bonus percentages. It also decides which of the begin/end buttons is visible. The
 * buttons only call GoddessLightControl. The screen is redrawn in full on every open and on any
 * update code the mode raises, so the display follows the mode rather than the clicks.
 */
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    /// <summary>
    /// The goddess light window: the exp got, the time the blessing has left, each bonus the
    /// player has (goddess, mount, legendary pet, couple, level), and the buttons to start and
    /// stop praying.
    /// </summary>
    class GoddessLightView : BaseView<GoddessLightView>
    {
        private UILabel expLabel;
        private UILabel timeLabel;
        /// <summary>
        /// One label per bonus. Slot i is the child "adds/i" and shows AddType i, so the scene's
        /// child order must match the enum.
        /// </summary>
        private UILabel[] addLabels;
        private Button btnBegin;
        private Button btnEnd;

        public override string url
        {
            get { return "UI/GodnessLight/GoddessLightView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            expLabel = FindInChild<UILabel>("exp");
            timeLabel = FindInChild<UILabel>("time");
            addLabels = new UILabel[5];
            for (int i = 0; i < addLabels.Length; i++)
            {
                addLabels[i] = FindInChild<UILabel>("adds/" + i);
            }
            btnBegin = FindInChild<Button>("btn_begin");
            btnEnd = FindInChild<Button>("btn_end");
            // These calls only send requests; the button swap happens when the mode raises an
            // update.
            btnBegin.onClick = go => Singleton<GoddessLightControl>.Instance.BeginPray();
            btnEnd.onClick = go => Singleton<GoddessLightControl>.Instance.EndPray();
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoddessLightMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoddessLightMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Show();
        }

        /// <summary>
        /// Every update code triggers a full redraw, not just one code.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            Show();
        }

        private void Show()
        {
            GoddessLightMode mode = Singleton<GoddessLightMode>.Instance;
            expLabel.text = mode.exp.ToString();
            timeLabel.text = TimeUtil.GetTimeMmss(mode.blessLeftTime);
            for (int i = 0; i < addLabels.Length; i++)
            {
                // For example, a bonus of 20 shows as "20%".
                addLabels[i].text = mode.GetAdd((GoddessLightMode.AddType)i) + "%";
            }
            // Exactly one of the two buttons is visible: End while praying, Begin otherwise.
            bool praying = mode.IsBlessBegin();
            btnBegin.SetActive(!praying);
            btnEnd.SetActive(praying);
        }
    }
}
