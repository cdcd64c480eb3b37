using System;

namespace com.game
{
	/// <summary>
	/// Start of a PK fight: the player's character is stopped while control is taken away, and
	/// control comes back when the countdown ends (or when the server says so).
	/// </summary>
	public class PkStartCountdownControl
	{
		private static readonly vp_Timer.Handle countdown = new vp_Timer.Handle();

		public static void SetGameControl(bool enable)
		{
			if (!enable && AppMap.Instance.me != null)
			{
				AppMap.Instance.me.Controller.StopWalk();
			}
		}

		/// <summary>
		/// Locks control for the given seconds, then gives it back and runs the callback.
		/// </summary>
		public static void StartCountdown(int seconds, Action callback = null)
		{
			SetGameControl(false);
			vp_Timer.In(seconds, () =>
			{
				SetGameControl(true);
				if (callback != null)
				{
					callback();
				}
			}, countdown);
		}

		/// <summary>
		/// Drops a running countdown without changing control.
		/// </summary>
		public static void ClearTimeEffect()
		{
			countdown.Cancel();
		}
	}
}
