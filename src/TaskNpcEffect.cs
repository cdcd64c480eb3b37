/*
 * Shows an effect that follows this object and floats just above its child BoxCollider. Setting
 * EffectId to a positive value requests a new effect. The creation callback clears any effect
 * already held and keeps the new one. Setting zero or less clears the held effect.
 */
using com.game.module.effect;
using com.elrinia.bases.display;
using System.Diagnostics;
using UnityEngine;
using XLua;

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
			if (this.effectId == value)
			{
				return;
			}
			// If there is no BoxCollider, the new id is not stored, so setting the same value
			// again will retry.
			BoxCollider boxCollider = base.transform.GetComponentInChildren<BoxCollider>();
			if (boxCollider == null)
			{
				return;
			}
			this.effectId = value;
			if (this.effectId > 0)
			{
				Vector3 offset = Vector3.zero;
				// Local top of the collider: with center.y 1 and size.y 2, top is 2, and with a
				// cloth scale of 1.5 the offset is 2*1.5+0.5=3.5.
				float top = boxCollider.center.y + boxCollider.size.y * 0.5f;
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
		// Clears the previous effect first so that only one is held.
		this.OnDestroy();
		// The component or its object may already be destroyed when the callback runs.
		if (!(this == null || base.gameObject == null))
		{
			this.effect = effectObj;
		}
	}

	private void OnDestroy()
	{
		if (this.effect != null)
		{
			EffectControler component = this.effect.GetComponent<EffectControler>();
			if (component != null)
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
