using UnityEngine;

namespace com.game.start
{
	/// <summary>
	/// Start-up state: the main camera and whether this is a debug build.
	/// </summary>
	public class AppStart : MonoBehaviour
	{
		public static Camera MainCamera;

		/// <summary>
		/// Debug builds skip payment and reports.
		/// </summary>
		public static bool IsDebug()
		{
			return Debug.isDebugBuild;
		}
	}
}
