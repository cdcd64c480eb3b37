using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
	/// <summary>
	/// Plays all the tweens on its object together, with one style, and runs onFinished and OnEnd
	/// when the last of them has finished.
	/// </summary>
	public class TweenPlay : MonoBehaviour
	{
		public UITweener.Style style = UITweener.Style.Once;
		public List<EventDelegate> onFinished = new List<EventDelegate>();
		public List<EventDelegate> OnEnd = new List<EventDelegate>();

		private bool playing;

		public void PlayForward()
		{
			Play(true);
		}

		public void PlayReverse()
		{
			Play(false);
		}

		private void Play(bool forward)
		{
			foreach (UITweener tweener in GetComponents<UITweener>())
			{
				tweener.style = style;
				tweener.Play(forward);
			}
			playing = true;
		}

		public void Pause()
		{
			foreach (UITweener tweener in GetComponents<UITweener>())
			{
				tweener.enabled = false;
			}
			playing = false;
		}

		/// <summary>
		/// Goes on from where Pause stopped.
		/// </summary>
		public void Resume()
		{
			foreach (UITweener tweener in GetComponents<UITweener>())
			{
				tweener.enabled = true;
			}
			playing = true;
		}

		public void ResetToBeginning()
		{
			foreach (UITweener tweener in GetComponents<UITweener>())
			{
				tweener.ResetToBeginning();
			}
		}

		private void Update()
		{
			if (!playing || style != UITweener.Style.Once)
			{
				return;
			}
			foreach (UITweener tweener in GetComponents<UITweener>())
			{
				if (tweener.enabled)
				{
					return;
				}
			}
			playing = false;
			EventDelegate.Execute(onFinished);
			EventDelegate.Execute(OnEnd);
		}
	}
}
