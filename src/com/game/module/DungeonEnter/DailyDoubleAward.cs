/*
 * Shows a two-button confirm panel with a title, a message and a diamond figure, and runs the
 * caller's action for the button pressed. OpenView stores the texts, the callbacks and the amount
 * before opening, and HandleAfterOpenView copies them into the labels. Each button closes the
 * panel before invoking its callback.
 */
namespace com.game.module.DungeonEnter
{
    using System;
    using com.game.module.test;
    using UnityEngine;

    public class DailyDoubleAward : BaseView<DailyDoubleAward>
    {
        private UILabel lab_diam;
        private UILabel lab_content;
        private UILabel lab_title;
        private Button btn_queding;
        private Button btn_quxiao;
        private System.Action leftCallBack;
        private System.Action rightCallBack;
        private string contentStr;
        private string titleStr;
        private uint diamVal;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDoubleAward.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            this.lab_diam = base.FindInChild<UILabel>("lab_diam");
            this.lab_content = base.FindInChild<UILabel>("lab_content");
            this.lab_title = base.FindInChild<UILabel>("lab_title");
            this.btn_queding = base.FindInChild<Button>("btn_queding");
            this.btn_queding.onClick = new UIWidgetContainer.VoidDelegate(this.OKHandler);
            this.btn_quxiao = base.FindInChild<Button>("btn_quxiao");
            this.btn_quxiao.onClick = new UIWidgetContainer.VoidDelegate(this.CancelHandler);
        }

        protected override void HandleAfterOpenView()
        {
            this.lab_diam.text = this.diamVal.ToString();
            this.lab_content.text = this.contentStr;
            this.lab_title.text = this.titleStr;
        }

        /// <summary>
        /// The values must be stored before base.OpenView so that HandleAfterOpenView finds them.
        /// diamVal defaults to 30. Either callback may be null, in which case that button only
        /// closes the panel. rightCallBack belongs to the OK button and leftCallBack to cancel.
        /// </summary>
        public void OpenView(string content, string title, System.Action rightCallBack = null, System.Action leftCallBack = null, uint diamVal = 30)
        {
            this.contentStr = content;
            this.titleStr = title;
            this.rightCallBack = rightCallBack;
            this.leftCallBack = leftCallBack;
            this.diamVal = diamVal;
            base.OpenView();
        }

        /// <summary>
        /// The panel closes first, so a callback that calls OpenView again starts from a closed
        /// panel.
        /// </summary>
        private void OKHandler(GameObject go)
        {
            base.CloseView();
            if (this.rightCallBack != null)
            {
                this.rightCallBack();
            }
        }

        private void CancelHandler(GameObject go)
        {
            base.CloseView();
            if (this.leftCallBack != null)
            {
                this.leftCallBack();
            }
        }
    }
}
