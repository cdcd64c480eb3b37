using UnityEngine;

namespace com.game.Public.LocalVar
{
	/// <summary>
	/// Calls into the phone platform's own pay page. The player has no such page, so the order
	/// is only logged.
	/// </summary>
	public class PlatformInterface
	{
		public static void payFeedback(string order)
		{
			Debug.Log("payFeedback:" + order);
		}
	}
}
