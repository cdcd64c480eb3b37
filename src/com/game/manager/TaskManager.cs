using UnityEngine;

namespace com.game.manager
{
	/// <summary>
	/// Runs coroutines for code that is no MonoBehaviour: singleton is the shared runner, and
	/// CreateCoroutineGameObject makes the object another runner lives on.
	/// </summary>
	public class TaskManager : MonoBehaviour
	{
		private static TaskManager _singleton;

		public static TaskManager singleton
		{
			get
			{
				if (_singleton == null)
				{
					GameObject go = CreateCoroutineGameObject();
					DontDestroyOnLoad(go);
					_singleton = go.AddComponent<TaskManager>();
				}
				return _singleton;
			}
		}

		public static GameObject CreateCoroutineGameObject()
		{
			return new GameObject("TaskManager");
		}
	}
}
