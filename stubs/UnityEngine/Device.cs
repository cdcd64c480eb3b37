// Stand-in for the Unity engine: the device side (PlayerPrefs kept in a file under persistentDataPath,
// SystemInfo, Handheld, and the Java bridge, which has no Java behind it and answers default values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		// one "key<TAB>value" a line, tabs, newlines and backslashes escaped
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Writes the whole file on every change; Unity keeps changes in memory until Save is
			// called or the application quits.
			Save();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values) lines.Add(Escape(p.Key) + "\t" + Escape(p.Value));
			File.WriteAllLines(FilePath, lines.ToArray(), Encoding.UTF8);
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s;
			float v;
			return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		// forgets what was read, so the next access reads the file again (tests that change GAME_DATA_DIR)
		internal static void Reload() { values = null; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The same fixed value on every machine, unlike Unity, which gives an identifier of the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
		public static bool supportsImageEffects { get { return false; } }
	}

	// the clipboard: keeps what is copied
	public static class GUIUtility
	{
		/// <summary>
		/// Kept in memory only; Unity's systemCopyBuffer reads and writes the system clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}

	public static class Handheld
	{
		/// <summary>
		/// Does nothing; on a handheld device Unity makes it vibrate.
		/// </summary>
		public static void Vibrate() { }
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
	}
}
