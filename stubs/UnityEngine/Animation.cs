// Stand-in for the Unity engine: animation, particles and audio. They keep their values and the state
// they are told (playing, speed) but move, draw and sound nothing; a playing clip's time runs on and
// its animation events call their functions as it passes them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1,
		BasedOnClipBounds = 2,
		BasedOnUserBounds = 3
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
		public string stringParameter { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public AnimationEvent[] events { get { return m_Events.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public sealed class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	// holds the states of its clips; there is no animation data, so any clip asked of it counts as
	// present (1 s long), as a model's clips would be
	public sealed class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> played = new List<Animation>();
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationCullingType cullingType { get; set; }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public AnimationClip GetClip(string name)
		{
			if (this[name] == null) states.Add(new AnimationState { name = name, clip = new AnimationClip() });
			return this[name].clip;
		}
		public void AddClip(AnimationClip clip, string newName)
		{
			if (this[newName] == null) states.Add(new AnimationState { name = newName, clip = clip });
		}
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			if (!played.Contains(this)) played.Add(this);
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		// a frame of the playing clips (the frame loop calls it after Update): each runs on to its end,
		// where it stays, and calls the events it passes
		internal static void Advance(float deltaTime)
		{
			played.RemoveAll(a => a.m_Destroyed);
			foreach (Animation a in played.ToArray())
			{
				if (a.m_Destroyed || !a.enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.states.ToArray())
				{
					if (!s.enabled || s.time >= s.length) continue;
					float from = s.time;
					s.time = Mathf.Min(from + deltaTime * s.speed, s.length);
					foreach (AnimationEvent e in s.clip.events)
						if (s.enabled && !a.m_Destroyed && (e.time > from || e.time == 0f && from == 0f) && e.time <= s.time) a.Call(e);
				}
			}
		}

		// an event calls its function on the object's scripts, with the parameter the function takes
		void Call(AnimationEvent e)
		{
			foreach (Component c in gameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = EngineLoop.FindMessage(mb.GetType(), e.functionName, e);
				if (m == null) continue;
				ParameterInfo[] p = m.GetParameters();
				object value = p.Length == 0 ? null : p[0].ParameterType == typeof(int) ? e.intParameter : p[0].ParameterType == typeof(string) ? e.stringParameter : e;
				EngineLoop.Call(mb, m, p.Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public bool loop { get; set; } = true;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear(bool withChildren) { }
	}

	public sealed class AudioClip : Object
	{
	}
}
