// Stand-in for the Unity engine: Time (advanced by EngineLoop.RunFrame), Debug (to the console) and Application.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Moves on only by the step passed to Advance, while in Unity it follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
		}

		internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	// messages to standard output, errors and exceptions to standard error
	public static class Debug
	{
		// a release build
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Console.Out.WriteLine(Str(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Str(message)); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsPlayer = 2,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	// a phone: the platform is Android; assets are read from <program folder>/Resources, data kept in a
	// folder under the temp folder (or GAME_DATA_DIR)
	public static class Application
	{
		static string persistentPath;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool runInBackground { get; set; }

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		public static string persistentDataPath
		{
			get
			{
				if (persistentPath == null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
					Directory.CreateDirectory(dir);
					persistentPath = dir;
				}
				return persistentPath;
			}
		}

		internal static void ResetPaths() { persistentPath = null; }

		/// <summary>
		/// Only logs the address in this stub, while Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}
}
