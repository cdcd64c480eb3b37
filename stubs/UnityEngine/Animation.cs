// Stand-in for the Unity engine: animation, particles and audio. They keep their values and the state
// they are told (playing, clip, speed) but move, draw and sound nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1,
		BasedOnClipBounds = 2,
		BasedOnUserBounds = 3
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public string stringParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public AnimationState animationState { get; internal set; }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); m_Events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public sealed class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public bool animatePhysics { get; set; }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return this[animation]; }
		public void Blend(string animation) { }
		public void Blend(string animation, float targetWeight) { }
		public void Blend(string animation, float targetWeight, float fadeLength) { }
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_NormalizedTime;
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash; }
		public int fullPathHash { get { return m_Hash; } }
		public int shortNameHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return 1f; } }
		public bool loop { get { return false; } }
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		int state;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }

		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void Play(string stateName) { state = StringToHash(stateName); }
		public void Play(string stateName, int layer) { state = StringToHash(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { state = StringToHash(stateName); }
		public void Play(int stateNameHash) { state = stateNameHash; }
		public void Play(int stateNameHash, int layer) { state = stateNameHash; }
		public void Play(int stateNameHash, int layer, float normalizedTime) { state = stateNameHash; }
		public void CrossFade(string stateName, float transitionDuration) { state = StringToHash(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { state = StringToHash(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Hash = state }; }

		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { parameters.Remove(StringToHash(name)); }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) ? (int)v : 0; }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) ? (float)v : 0f; }
		public void Rebind() { }
		public void Update(float deltaTime) { }
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get; private set; }
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startDelay { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float playbackSpeed { get; set; } = 1f;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public int particleCount { get { return 0; } }
		public int maxParticles { get; set; } = 1000;

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; isPaused = false; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { isPaused = true; if (withChildren) ForChildren(p => p.Pause(false)); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { time = t; }
		public void Simulate(float t, bool withChildren) { time = t; }
		public void Simulate(float t, bool withChildren, bool restart) { time = t; }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }

		void ForChildren(Action<ParticleSystem> action)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				if (p != this) action(p);
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
		public bool GetData(float[] data, int offsetSamples) { return true; }
		public bool SetData(float[] data, int offsetSamples) { return true; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
