using com.game.module.test;
using UnityEngine;

namespace com.game.module.GameSetting
{
	/// <summary>
	/// The cover shown while the map changes: kind 1 fades the screen out before the new scene
	/// loads, kind 2 fades it back in after; the callback runs when the fade is done.
	/// </summary>
	public class GameSettingView : BaseView<GameSettingView>
	{
		private UISprite mask;
		private ChangePhaseSceneCallback callback;
		private int kind;
		private float time;

		public override string url
		{
			get { return "UI/GameSetting/GameSettingView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopLayer; }
		}

		public static void ShowChangePhaseEffect(ChangePhaseSceneCallback callback, int kind, float time)
		{
			GameSettingView view = Singleton<GameSettingView>.Instance;
			view.callback = callback;
			view.kind = kind;
			view.time = time;
			view.OpenView();
		}

		protected override void Init()
		{
			mask = FindInChild<UISprite>("mask");
		}

		protected override void HandleAfterOpenView()
		{
			mask.alpha = kind == 1 ? 0f : 1f;
			TweenAlpha.Begin(mask.gameObject, time, kind == 1 ? 1f : 0f);
			ChangePhaseSceneCallback done = callback;
			callback = null;
			vp_Timer.In(time, () =>
			{
				if (done != null)
				{
					done();
				}
			});
		}
	}
}
