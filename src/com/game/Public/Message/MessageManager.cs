using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Message
{
	/// <summary>
	/// Short messages to the player: the newest one shows in a label on the top UI layer for a few
	/// seconds, and goes to the log.
	/// </summary>
	public class MessageManager
	{
		public enum ShowType
		{
			NORMAL,
			/// <summary>
			/// Shown for a shorter time.
			/// </summary>
			FAST,
		}

		private static UILabel label;
		private static int shownCount;

		/// <summary>
		/// Every caller leaves the last three at their defaults.
		/// </summary>
		public static void Show(string msg, ShowType type = ShowType.NORMAL, int priority = 0, object param1 = null, object param2 = null)
		{
			Debug.Log("[Message] " + msg);
			if (label == null)
			{
				GameObject go = new GameObject("Message");
				go.transform.parent = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform;
				label = go.AddComponent<UILabel>();
			}
			label.text = msg;
			label.gameObject.SetActive(true);
			int shown = ++shownCount;
			vp_Timer.In(type == ShowType.FAST ? 1f : 2f, delegate
			{
				// A newer message keeps the label.
				if (shown == shownCount && label != null)
				{
					label.gameObject.SetActive(false);
				}
			});
		}

		/// <summary>
		/// A message about something that failed.
		/// </summary>
		public static void ShowError(string msg)
		{
			Show(msg);
		}
	}
}
