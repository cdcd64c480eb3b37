// Stand-in for the Unity engine: Input. No device is attached: no key or button is ever down
// (a person's clicks reach the game through SendMessage("OnClick"), see the Player stand-in).
namespace UnityEngine
{
	public enum KeyCode
	{
		Space = 32,
		I = 105,
		J = 106,
		K = 107,
		O = 111,
		U = 117,
		UpArrow = 273,
		DownArrow = 274
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}
}
