/*
 * Shows a plain text tooltip. openView stores the text and popup rule, and HandleAfterOpenView
 * writes the text and waits one frame before placing the close button near the background's
 * top-right corner and re-running adaptive layout.
 */
using System.Collections;
using Com.Game.Module.Tips;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
    internal class TextTipsView : BaseView<TextTipsView> 
    {
        private ViewLayer _layerType = ViewLayer.TopUILabyer;
        private UILabel lblContent;
        private Button btnClose;
        private UISprite tipsbg;
        private string content = string.Empty;

		#region Class lifecycle

		public override string url
		{
			get { return "UI/Tips/TextTips/TextTipsView.assetbundle"; }
		}
		public override ViewLayer layerType
		{
			get { return _layerType; }
		}

		public override bool IsAdaptive
		{
			get { return true; }
		}

		public override ShowTweenType isShowTween
		{
			get
			{ return ShowTweenType.ALPHA; }
		}
		#endregion


		protected override void Init()
		{
			this.FindInChild<UIWidgetContainer>("mask").onClick = e => { this.CloseView(); };

			this.lblContent = this.FindInChild<UILabel>("content");

			btnClose = this.FindInChild<Button>("btn_close");
            tipsbg = this.FindInChild<UISprite>("content/background");

			btnClose.onClick += (go) => { CloseView(); };

        }
		protected override void HandleAfterOpenView ()
		{
			lblContent.text = content;
            // The close button shows only under the manual popup rule.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            CoroutineManager.StartCoroutine(DelayAdaptive());
		}
        /// <summary>
        /// Yields once before it reads the tipsbg size, and stops if the view was destroyed or
        /// closed in between.
        /// </summary>
        IEnumerator DelayAdaptive()
        {
            yield return 1;
            if (gameObject == null || IsOpened == false)
            {
                yield break;
            }
            // Integer halves set the corner: a 300 by 200 background puts the button at (137, 85),
            // which is 13 and 15 units in from half the size.
            btnClose.transform.localPosition = new Vector3(tipsbg.width / 2 - 13, tipsbg.height / 2 - 15, 0);
            base.SelfAdaptive();
        }
		/// <summary>
		/// 打开视图。
		/// </summary>
		public void openView(string text, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            popupRule = rule;
            this.content = text;
            SetClickWorldPos(clickX, clickY);
			OpenView();
		}
        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }
        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
