using com.game.vo;
using UnityEngine;

namespace com.game.Public.LocalVar
{
	/// <summary>
	/// Values kept on the device (PlayerPrefs). Keys belong to the current role unless isGlobal,
	/// so each role keeps its own settings and first-time flags.
	/// </summary>
	public class LocalVarManager
	{
		private static string Key(string key, bool isGlobal)
		{
			return isGlobal ? key : MeVo.instance.Id + "_" + key;
		}

		public static int GetInt(string key, int defaultValue, bool isGlobal = false)
		{
			return PlayerPrefs.GetInt(Key(key, isGlobal), defaultValue);
		}

		public static void SetInt(string key, int value, bool isGlobal = false)
		{
			PlayerPrefs.SetInt(Key(key, isGlobal), value);
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			return PlayerPrefs.GetInt(Key(key, false), defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string key, bool value)
		{
			SetInt(key, value ? 1 : 0);
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(Key(key, false), defaultValue);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(Key(key, false), value);
		}
	}
}
