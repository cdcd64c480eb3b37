using com.game.module.test;

namespace com.game.module.FightAwake
{
	/// <summary>
	/// Guide popup loaded from an asset bundle on the middle layer. It closes when the mask is
	/// clicked or 9 s after opening. Meanwhile Update schedules UpdateTime, which shows the seconds
	/// left until EndCloseViewTime.
	/// </summary>
	public class FightAwakeGuideView : BaseView<FightAwakeGuideView>
	{
		public int EndCloseViewTime;

		private UILabel lbl_Message;

		public override string url
		{
			get
			{
				return "UI/FightAwake/FightAwakeGuideView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 234;
			}
		}

		protected override void Init()
		{
			lbl_Message = FindInChild<UILabel>("txt");
			FindInChild<UIWidgetContainer>("mask").onClick = delegate(UnityEngine.GameObject e)
			{
				CloseView();
			};
		}

		protected override void HandleAfterOpenView()
		{
			// The deadline is 10 s of server time, but the view closes after 9 s, so the label
			// shows at least 1.
			EndCloseViewTime = SystemData.ServerTime.Instance.Timestamp + 10;
			vp_Timer.In(9f, delegate
			{
				CloseView();
			}, null);
		}

		public override void Update()
		{
			vp_Timer.In(0.5f, delegate
			{
				UpdateTime();
			}, null);
		}

		private void UpdateTime()
		{
			int secondsLeft = EndCloseViewTime - SystemData.ServerTime.Instance.Timestamp;
			// A value of zero or below leaves the previous text unchanged.
			if (secondsLeft > 0)
			{
				lbl_Message.text = "(" + secondsLeft + LanguageManager.GetWord("FightAwakeGuideView_100");
			}
		}
	}
}
