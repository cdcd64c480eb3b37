using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Copy
{
	/// <summary>
	/// The screen of a lost copy: its button takes the player back to town (leaves the copy).
	/// </summary>
	public class CopyFailView : BaseView<CopyFailView>
	{
		private Button btn_return;

		public override string url { get { return "UI/Copy/CopyFailView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		public override bool isDestroy { get { return true; } }

		/// <summary>
		/// state is a CopyResultState (every caller passes a loss) and time 0; the screen shows the
		/// same for all.
		/// </summary>
		public void OpenView(int state, int time)
		{
			base.OpenView();
		}

		protected override void Init()
		{
			btn_return = FindInChild<Button>("btn_return");
			btn_return.onClick = delegate(GameObject go) { ReviveReturnCity(); };
		}

		/// <summary>
		/// Back to town: the screen closes (when open) and the copy is left.
		/// </summary>
		public void ReviveReturnCity()
		{
			if (IsOpened)
			{
				CloseView();
			}
			Singleton<CopyMode>.Instance.ApplyQuitCopy();
		}
	}
}
