/*
 * Plays a short finish banner and then leaves the copy: opening the view pops the "finished" label
 * from triple size back to normal over 0.2 seconds and arms a timer three seconds ahead. Update
 * polls that timer each frame, and once it passes it asks CopyMode to quit the copy and closes the
 * view.
 */
using Com.Game.Module.Copy;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.net;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.StateLevel
{
	internal class StateLevelBattleView : BaseView<StateLevelBattleView>, BattleViewNode, IView
	{
		private float quitTime;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			base.Init();
		}

		public override void Destroy()
		{
			base.Destroy();
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			UILabel uILabel = this.FindInChild<UILabel>("finished");
			NGUITools.SetActive(uILabel, true);
			uILabel.transform.localScale = new Vector3(3f, 3f, 3f);
			TweenScale.Begin(uILabel.gameObject, 0.2f, Vector3.one);
			this.quitTime = Time.time + 3f;
		}

		public void openFinishedView()
		{
			base.OpenView();
		}

		public override void Update()
		{
			if (this.quitTime > 0f && Time.time > this.quitTime)
			{
				// Zeroing the timer first keeps later frames from sending the quit request again
				// before the view has closed.
				this.quitTime = 0f;
				Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
				this.CloseView();
			}
		}

		public bool TryOpen(BattleView battle)
		{
			return false;
		}
	}
}
