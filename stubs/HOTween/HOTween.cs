// Stand-in for HOTween (Holoville.HOTween): tweens the named properties or fields of a target to
// their end values over the engine stand-in's frames, singly or in sequences, from a hidden object.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public static class HOTween
	{
		internal static readonly List<Tweener> running = new List<Tweener>();
		internal static readonly List<Sequence> sequences = new List<Sequence>();
		private static GameObject host;

		/// <summary>
		/// All three arguments are ignored in this stub; in HOTween they choose whether the host
		/// object persists, is renamed to count its tweens, and uses the overwrite manager.
		/// </summary>
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
		{
			EnsureHost();
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			EnsureHost();
			Tweener tweener = new Tweener(target, duration, parms);
			running.Add(tweener);
			return tweener;
		}

		internal static void EnsureHost()
		{
			if (host == null)
			{
				host = new GameObject("HOTween");
				host.hideFlags = HideFlags.HideAndDontSave;
				Object.DontDestroyOnLoad(host);
				host.AddComponent<HOTweenHost>();
			}
		}
	}

	internal class HOTweenHost : MonoBehaviour
	{
		private void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tweener tweener in HOTween.running.ToArray())
			{
				tweener.elapsed += dt;
				tweener.Goto(tweener.elapsed);
				if (tweener.elapsed >= tweener.Length)
				{
					HOTween.running.Remove(tweener);
				}
			}
			foreach (Sequence sequence in HOTween.sequences.ToArray())
			{
				sequence.elapsed += dt;
				sequence.Goto(sequence.elapsed);
				if (sequence.elapsed >= sequence.Length)
				{
					HOTween.sequences.Remove(sequence);
				}
			}
		}

		/// <summary>The tweens go with the object that runs them (as when a test resets the scene).</summary>
		private void OnDestroy()
		{
			HOTween.running.Clear();
			HOTween.sequences.Clear();
		}
	}

	public class TweenParms
	{
		internal readonly List<object[]> props = new List<object[]>();
		internal float delay;

		public TweenParms Prop(string propName, object endVal, bool isRelative)
		{
			props.Add(new object[] { propName, endVal, isRelative });
			return this;
		}

		public TweenParms Delay(float delay)
		{
			this.delay = delay;
			return this;
		}
	}

	public class Tweener
	{
		private readonly object target;
		private readonly float duration;
		private readonly TweenParms parms;
		private object[] starts;
		internal float elapsed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
		}

		internal float Length
		{
			get { return parms.delay + duration; }
		}

		/// <summary>Sets each property to where it stands at this time; the start values are read when first called.</summary>
		internal void Goto(float time)
		{
			if (starts == null)
			{
				starts = new object[parms.props.Count];
				for (int i = 0; i < starts.Length; i++)
				{
					starts[i] = Get((string)parms.props[i][0]);
				}
			}
			float t = duration > 0f ? Mathf.Clamp01((time - parms.delay) / duration) : 1f;
			for (int i = 0; i < starts.Length; i++)
			{
				object start = starts[i];
				object end = parms.props[i][1];
				bool isRelative = (bool)parms.props[i][2];
				object value;
				// Values move linearly here, and only Vector3 or float is handled, with any other
				// type failing its cast; HOTween eases by default and has plugins for more types.
				if (start is Vector3)
				{
					Vector3 to = isRelative ? (Vector3)start + (Vector3)end : (Vector3)end;
					value = Vector3.Lerp((Vector3)start, to, t);
				}
				else
				{
					float to = isRelative ? (float)start + (float)end : (float)end;
					value = Mathf.Lerp((float)start, to, t);
				}
				Set((string)parms.props[i][0], value);
			}
		}

		private object Get(string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target, null) : target.GetType().GetField(name).GetValue(target);
		}

		private void Set(string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property != null)
			{
				property.SetValue(target, value, null);
			}
			else
			{
				target.GetType().GetField(name).SetValue(target, value);
			}
		}
	}

	public class SequenceParms
	{
		internal int loops = 1;
		internal LoopType loopType;

		/// <summary>
		/// A loop count of -1, endless in HOTween, makes Length negative here, so the sequence is
		/// dropped on its first update.
		/// </summary>
		public SequenceParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}
	}

	/// <summary>Plays its tweeners one after another, as many loops as its parms say.</summary>
	public class Sequence
	{
		private readonly SequenceParms parms;
		private readonly List<Tweener> items = new List<Tweener>();
		private float loopLength;
		internal float elapsed;

		public Sequence(SequenceParms parms)
		{
			this.parms = parms;
		}

		internal float Length
		{
			get { return loopLength * parms.loops; }
		}

		public void Append(Tweener tweener)
		{
			HOTween.running.Remove(tweener);
			items.Add(tweener);
			loopLength += tweener.Length;
		}

		public void Play()
		{
			HOTween.EnsureHost();
			if (!HOTween.sequences.Contains(this))
			{
				HOTween.sequences.Add(this);
			}
		}

		/// <summary>Sets the tweeners that have begun by this time, later ones last (Yoyo runs the odd loops backwards).</summary>
		internal void Goto(float time)
		{
			time = Mathf.Min(time, Length);
			int loop = loopLength > 0f ? Mathf.Min((int)(time / loopLength), parms.loops - 1) : 0;
			float position = time - loop * loopLength;
			if (parms.loopType == LoopType.Yoyo && loop % 2 == 1)
			{
				position = loopLength - position;
			}
			float offset = 0f;
			foreach (Tweener tweener in items)
			{
				if (position >= offset)
				{
					tweener.Goto(position - offset);
				}
				offset += tweener.Length;
			}
		}
	}
}
