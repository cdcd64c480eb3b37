// Stand-in for the Unity engine: scenes. Loading a named scene destroys, at the end of the frame, every root
// not kept by DontDestroyOnLoad, and puts in one empty root object named after the scene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			EngineLoop.ClearScene();
			new GameObject(sceneName);
			Time.LevelLoaded();
		}
	}
}
