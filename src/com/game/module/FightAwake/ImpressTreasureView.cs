/*
 * Opens as a top-layer view, asks ImpressControl for the hunts once shown, and redraws the
 * free-draw countdown whenever ImpressMode reports a buy list or a buy through dataUpdated, which
 * this view subscribes to only while registered.
 */
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.FightAwake
{
	/// <summary>
	/// The imprint treasure hunt: asks for the hunts when it opens (119_8), shows the time to the
	/// next free draw, and draws once or ten times (119_9); ImpressMode shows the rewards.
	/// </summary>
	public class ImpressTreasureView : BaseView<ImpressTreasureView>
	{
		private UILabel lab_time;

		public override string url
		{
			get { return "UI/FightAwake/ImpressTreasureView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopLayer; }
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (go) => CloseView();
			FindInChild<Button>("btn_one").onClick = (go) => Draw(1);
			FindInChild<Button>("btn_ten").onClick = (go) => Draw(10);
			lab_time = FindInChild<UILabel>("lab_time");
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<ImpressControl>.Instance.GetImprintActivity();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			// Must mirror the subscription above; otherwise the closed view keeps receiving
			// ImpressMode updates.
			Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			if (code == ImpressMode.UPDATE_BUY_LIST || code == ImpressMode.UPDATE_BUY)
			{
				float left = Singleton<ImpressMode>.Instance.nextFreeTime;
				// The float is truncated to whole units, so 59.9 shows as 59; zero or less clears
				// the label.
				lab_time.text = left > 0 ? TimeUtil.GetTimeHhmmss((long)left) : string.Empty;
			}
		}

		private void Draw(uint type)
		{
			var list = Singleton<ImpressMode>.Instance.ImpressFindList;
			// Only the first hunt is drawn, and an empty list sends nothing.
			if (list.Count > 0)
			{
				Singleton<ImpressControl>.Instance.GetImprintDraw(list[0].id, type);
			}
		}
	}
}
