// Stand-in for the Unity engine: scenes. Loading a named scene (Single) destroys, at the end of the frame, every
// root not kept by DontDestroyOnLoad, and puts in one empty root object named after the scene.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal string m_Name;
		internal int m_Index;

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_Index; } }
		public bool isLoaded { get { return true; } }
		public bool IsValid() { return m_Name != null; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { m_Name = "Main", m_Index = 0 };

		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) EngineLoop.ClearScene();
			new GameObject(sceneName);
			active = new Scene { m_Name = sceneName, m_Index = 0 };
			Time.LevelLoaded();
			if (sceneLoaded != null) sceneLoaded(active, mode);
		}
		public static void LoadScene(int sceneBuildIndex) { LoadScene("Scene" + sceneBuildIndex); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			LoadScene(sceneName, mode);
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
