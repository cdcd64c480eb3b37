// Stand-in for vp_Timer (the UFPS timer utility): schedules callbacks and runs them on the engine
// stand-in's frames and Time.time, from a hidden object made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();
	public delegate void ArgCallback(object args);

	/// <summary>
	/// Keeps the timer last scheduled with it, so the caller can cancel it; scheduling a new timer
	/// with the handle cancels the one it held.
	/// </summary>
	public class Handle
	{
		internal Event ev;

		public void Cancel()
		{
			if (ev != null)
			{
				ev.done = true;
				ev = null;
			}
		}
	}

	internal class Event
	{
		public int id;
		public Callback function;
		public ArgCallback argFunction;
		public object arguments;
		public int iterations;
		public float interval;
		public float dueTime;
		public bool done;

		public string MethodName
		{
			get { return function != null ? function.Method.Name : argFunction.Method.Name; }
		}
	}

	private static GameObject host;
	private static readonly List<Event> events = new List<Event>();
	private static int nextId;

	public static int In(float delay, Callback callback, Handle timerHandle = null)
	{
		return Schedule(delay, callback, null, null, 1, delay, timerHandle);
	}

	public static int In(float delay, Callback callback, int iterations, Handle timerHandle = null)
	{
		return Schedule(delay, callback, null, null, iterations, delay, timerHandle);
	}

	public static int In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null)
	{
		return Schedule(delay, callback, null, null, iterations, interval, timerHandle);
	}

	public static int In(float delay, ArgCallback callback, object arguments, Handle timerHandle = null)
	{
		return Schedule(delay, null, callback, arguments, 1, delay, timerHandle);
	}

	private static int Schedule(float delay, Callback function, ArgCallback argFunction, object arguments, int iterations, float interval, Handle timerHandle)
	{
		if (host == null)
		{
			host = new GameObject("vp_Timer");
			host.hideFlags = HideFlags.HideAndDontSave;
			DontDestroyOnLoad(host);
			host.AddComponent<vp_Timer>();
		}
		Event ev = new Event();
		ev.id = ++nextId;
		ev.function = function;
		ev.argFunction = argFunction;
		ev.arguments = arguments;
		ev.iterations = iterations;
		ev.interval = interval;
		ev.dueTime = Time.time + delay;
		if (timerHandle != null)
		{
			timerHandle.Cancel();
			timerHandle.ev = ev;
		}
		events.Add(ev);
		return ev.id;
	}

	/// <summary>Cancels every pending timer.</summary>
	public static void CancelAll()
	{
		foreach (Event ev in events)
		{
			ev.done = true;
		}
	}

	/// <summary>Cancels the pending timers whose callback is the method of this name.</summary>
	public static void CancelAll(string methodName)
	{
		foreach (Event ev in events)
		{
			if (!ev.done && ev.MethodName == methodName)
			{
				ev.done = true;
			}
		}
	}

	public static void CancelById(int id)
	{
		foreach (Event ev in events)
		{
			if (ev.id == id)
			{
				ev.done = true;
			}
		}
	}

	/// <summary>Whether a timer whose callback is the method of this name is pending.</summary>
	public static bool Contains(string methodName)
	{
		foreach (Event ev in events)
		{
			if (!ev.done && ev.MethodName == methodName)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fires each timer that is due, at most once a frame; timers scheduled by a callback wait for
	/// the next frame.
	/// </summary>
	private void Update()
	{
		float now = Time.time;
		Event[] pending = events.ToArray();
		foreach (Event ev in pending)
		{
			if (ev.done || now < ev.dueTime)
			{
				continue;
			}
			ev.iterations--;
			if (ev.iterations <= 0)
			{
				ev.done = true;
			}
			else
			{
				ev.dueTime += ev.interval;
			}
			if (ev.function != null)
			{
				ev.function();
			}
			else
			{
				ev.argFunction(ev.arguments);
			}
		}
		events.RemoveAll(e => e.done);
	}

	/// <summary>The timers go with the object that runs them (as when a test resets the scene).</summary>
	private void OnDestroy()
	{
		events.Clear();
	}
}
