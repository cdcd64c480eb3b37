/*
 * Shows a top-layer popup that fades and slides in, then closes itself after a fixed delay, while
 * its toggle writes the player's choice to BuffMode.isNotTips. AddMsg opens the view, and
 * HandleAfterOpenView starts the tweens and schedules the close.
 */
using Com.Game.Module.Buff;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Chat
{
	public class XueYueMessageView : BaseView<XueYueMessageView>
	{
		public override string url
		{
			get
			{
				return "UI/Chat/XueYueMessage.assetbundle";
			}
		}

		public override bool IsCloseCantrol
		{
			get
			{
				return false;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			this.nameLabel = this.FindInChild<UILabel>("view/content2");
			this.anchor = this.FindInChild<UIAnchor>("view/content2/content3");
			this.noTipsCheck = this.FindInChild<UIToggle>("notTips/ckb_danxuan_gou");
			// Each toggle change is pushed straight to BuffMode, so the setting takes effect
			// without waiting for the popup to close.
			this.noTipsCheck.onStateChange = new UIToggle.OnStateChange(this.OnStateChanged);
		}

		private void OnStateChanged(bool state)
		{
			Singleton<BuffMode>.Instance.isNotTips = state;
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Depth is forced high so this panel draws above other NGUI panels.
			this.gameObject.GetComponent<UIPanel>().depth = 100000;
			base.FindInChild<TweenAlpha>("view").PlayForward();
			base.FindInChild<TweenPosition>("view").PlayForward();
			this.ShowItem();
		}

		public void AddMsg(string name)
		{
			base.OpenView();
		}

		private void ShowItem()
		{
			// The view closes itself 2.5 seconds after opening, the same value as Duration.
			vp_Timer.In(2.5f, new vp_Timer.Callback(this.CloseView), null);
		}

		public const float Duration = 2.5f;

		private UIToggle noTipsCheck;

		public static bool noTips;

		private UILabel nameLabel;

		private UIAnchor anchor;

		private string name;
	}
}
