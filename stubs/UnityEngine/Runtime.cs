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
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedTime { get { return time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }
		public static int captureFramerate { get; set; }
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

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible { get; set; }

		static void Write(LogType type, string text, string stackTrace)
		{
			if (type == LogType.Log) Console.Out.WriteLine(text);
			else if (type == LogType.Warning) Console.Out.WriteLine("Warning: " + text);
			else Console.Error.WriteLine((type == LogType.Exception ? "" : "Error: ") + text);
			Application.Report(text, stackTrace, type);
		}

		public static void Log(object message) { Write(LogType.Log, Str(message), ""); }
		public static void Log(object message, Object context) { Write(LogType.Log, Str(message), ""); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), ""); }
		public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args), ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, Str(message), ""); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, Str(message), ""); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), ""); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), ""); }
		public static void LogError(object message) { Write(LogType.Error, Str(message), Environment.StackTrace); }
		public static void LogError(object message, Object context) { Write(LogType.Error, Str(message), Environment.StackTrace); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), Environment.StackTrace); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args), Environment.StackTrace); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString(), exception.StackTrace ?? ""); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", Environment.StackTrace); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message), Environment.StackTrace); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, Environment.StackTrace); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }

		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		static LogCallback registeredLogCallback;
		static string persistentPath;

		internal static void Report(string text, string stackTrace, LogType type)
		{
			if (logMessageReceived != null) logMessageReceived(text, stackTrace, type);
			if (registeredLogCallback != null) registeredLogCallback(text, stackTrace, type);
		}
		public static void RegisterLogCallback(LogCallback handler) { registeredLogCallback = handler; }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "5.6.0f1"; } }
		public static string productName { get { return "Game"; } }
		public static string companyName { get { return ""; } }
		public static string identifier { get { return "com.game"; } }
		public static string bundleIdentifier { get { return identifier; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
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
		public static string temporaryCachePath
		{
			get
			{
				string dir = Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void Quit() { EngineLoop.ApplicationQuit(); }

		internal static void ResetPaths() { persistentPath = null; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}
}
