using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
	/// <summary>
	/// Runs coroutines for classes that are not MonoBehaviours, on a host object kept across scene
	/// loads.
	/// </summary>
	public class CoroutineManager
	{
		private static CoroutineHost host;
		private static List<CoroutineTask> taskList = new List<CoroutineTask>();

		/// <summary>
		/// The host outlives scene loads, so every coroutine runs to its end either way; the flag
		/// is taken as the callers pass it.
		/// </summary>
		public static CoroutineTask StartCoroutine(IEnumerator routine, bool global = false)
		{
			if (host == null)
			{
				GameObject go = new GameObject("CoroutineManager");
				Object.DontDestroyOnLoad(go);
				host = go.AddComponent<CoroutineHost>();
			}
			CoroutineTask task = new CoroutineTask(routine);
			taskList.Add(task);
			task.coroutine = host.StartCoroutine(Run(task));
			return task;
		}

		private static IEnumerator Run(CoroutineTask task)
		{
			yield return task.routine;
			taskList.Remove(task);
		}

		public static void StopCoroutine(CoroutineTask task)
		{
			if (task == null || !taskList.Remove(task))
			{
				return;
			}
			host.StopCoroutine(task.coroutine);
		}

		/// <summary>
		/// Stops the running coroutines made by the iterator method of that name.
		/// </summary>
		public static void StopCoroutine(string methodName)
		{
			foreach (CoroutineTask task in taskList.ToArray())
			{
				if (task.name == methodName)
				{
					StopCoroutine(task);
				}
			}
		}
	}

	/// <summary>
	/// A coroutine started by CoroutineManager, kept to stop it.
	/// </summary>
	public class CoroutineTask
	{
		public IEnumerator routine;
		public Coroutine coroutine;
		public string name;

		public CoroutineTask(IEnumerator routine)
		{
			this.routine = routine;
			// An iterator method compiles to a class named "<Method>d__N".
			string typeName = routine.GetType().Name;
			int end = typeName.IndexOf('>');
			name = typeName.StartsWith("<") && end > 0 ? typeName.Substring(1, end - 1) : typeName;
		}
	}

	/// <summary>
	/// The MonoBehaviour the coroutines run on.
	/// </summary>
	public class CoroutineHost : MonoBehaviour
	{
	}
}
