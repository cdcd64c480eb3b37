// Stand-in for iTween: a component added to the target that eases its rotation or scale to the
// given end over the engine stand-in's frames, then runs the "oncomplete" action and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutCubic
	}

	private bool rotate;
	private Vector3 from;
	private Vector3 to;
	private float time;
	private EaseType easeType;
	private Action onComplete;
	private float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashtable = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hashtable.Add(args[i], args[i + 1]);
		}
		return hashtable;
	}

	/// <summary>Turns the target's euler angles to "rotation" (as written: -720 is two full turns).</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true, target.transform.eulerAngles, (Vector3)Arg(args, "rotation"));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false, target.transform.localScale, (Vector3)Arg(args, "scale"));
	}

	private static void Launch(GameObject target, Hashtable args, bool rotate, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.from = from;
		tween.to = to;
		tween.time = Convert.ToSingle(Arg(args, "time"));
		object ease = Arg(args, "easetype");
		tween.easeType = ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease) : (EaseType)ease;
		tween.onComplete = (Action)Arg(args, "oncomplete");
	}

	/// <summary>Keys are read regardless of case ("easeType" and "easetype" are one key).</summary>
	private static object Arg(Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args)
		{
			if (string.Equals((string)entry.Key, key, StringComparison.OrdinalIgnoreCase))
			{
				return entry.Value;
			}
		}
		return null;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		if (easeType == EaseType.easeOutCubic)
		{
			t = 1f - (1f - t) * (1f - t) * (1f - t);
		}
		Vector3 value = Vector3.Lerp(from, to, t);
		if (rotate)
		{
			transform.eulerAngles = value;
		}
		else
		{
			transform.localScale = value;
		}
		if (elapsed >= time)
		{
			Destroy(this);
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
