using com.game.module.effect;
using com.elrinia.bases.display;
using System.Diagnostics;
using UnityEngine;
using XLua;

/// <summary>
/// Keeps a follow effect above a quest character's head; setting EffectId swaps the marker, and
/// zero or less removes it.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class TaskNpcEffect : MonoBehaviour
{
	public BaseDisplay Display
	{
		get
		{
			return this.display;
		}
		set
		{
			this.display = value;
		}
	}

	public int EffectId
	{
		get
		{
			return this.effectId;
		}
		set
		{
			bool flag = this.effectId == value;
			if (flag)
			{
				return;
			}
			// Without a child collider there is no head height to measure, so the id is left
			// unchanged and a later set with the same value tries again.
			BoxCollider boxCollider = base.transform.GetComponentInChildren<BoxCollider>();
			bool flag2 = boxCollider == null;
			if (flag2)
			{
				return;
			}
			this.effectId = value;
			bool flag3 = this.effectId > 0;
			if (flag3)
			{
				Vector3 offset = Vector3.zero;
				// Top of the collider in local units; a collider centred at y 1 with height 2
				// gives a top of 2.
				float top = boxCollider.center.y + boxCollider.size.y * 0.5f;
				// With a cloth scale of 1.5 and a top of 2 the marker sits at 3.5, half a unit
				// above the head.
				offset.y = top * this.Display.GoCloth.transform.localScale.y + 0.5f;
				EffectMgr.Instance.CreateMainFollowEffect(this.effectId.ToString(), base.gameObject, offset, true, null, new Effect.EffectCreateCallback(this.EffectCreateCallback), true, false, true);
			}
			else
			{
				this.OnDestroy();
			}
		}
	}

	private void EffectCreateCallback(GameObject effectObj)
	{
		// Clears any earlier marker first, so rapid id changes never leave two effects on one
		// character.
		this.OnDestroy();
		// The callback can arrive after this component or its object is gone; the new effect is
		// then not kept.
		bool flag = this == null || base.gameObject == null;
		if (!flag)
		{
			this.effect = effectObj;
		}
	}

	private void OnDestroy()
	{
		bool flag = this.effect != null;
		if (flag)
		{
			EffectControler component = this.effect.GetComponent<EffectControler>();
			bool flag2 = component != null;
			if (flag2)
			{
				component.Clear(true);
			}
			this.effect = null;
		}
	}

	private int effectId = 0;

	private GameObject effect;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private BaseDisplay display;
}
