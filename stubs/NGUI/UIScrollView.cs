// Stand-in for NGUI: UIScrollView moves its content against the panel's clip area (position and clip
// offset kept in step); SpringPanel eases a panel there over frames; UICenterOnChild centres a child.
using UnityEngine;

/// <summary>
/// Only moves made from code exist here; NGUI's scroll view also handles press, drag and momentum,
/// so input never drives onDragFinished or currentMomentum.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragFinished();

	public delegate void OnDragProcess(Vector3 delta);

	public Movement movement = Movement.Horizontal;
	public float momentumAmount = 35f;
	public Vector3 currentMomentum = Vector3.zero;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragFinished onDragFinished;
	public OnDragProcess onDragProcess;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}

	Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	/// <summary>
	/// Only the content moves here; NGUI's ResetPosition also sets the scroll bars back to zero.
	/// </summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	// x, y: 0 shows the content's left/top edge, 1 its right/bottom edge.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 cr = p.clipRange;
		Vector2 co = p.clipOffset;
		float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += co.x + cr.x - ox;
			if (canMoveVertically) pos.y += co.y + cr.y - oy;
			transform.localPosition = pos;
		}
		if (canMoveHorizontally) co.x = ox - cr.x;
		if (canMoveVertically) co.y = oy - cr.y;
		p.clipOffset = co;
		if (updateScrollbars)
		{
			if (horizontalScrollBar != null) horizontalScrollBar.value = x;
			if (verticalScrollBar != null) verticalScrollBar.value = y;
		}
	}

	/// <summary>
	/// Scroll bars are left as they are here; NGUI's MoveRelative also updates them.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	// Moves the content back inside the clip area: at once, or by a spring over frames.
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector4 cr = p.clipRange;
		Vector2 co = p.clipOffset;
		Vector2 areaMin = new Vector2(cr.x + co.x - cr.z * 0.5f, cr.y + co.y - cr.w * 0.5f);
		Vector2 areaMax = new Vector2(areaMin.x + cr.z, areaMin.y + cr.w);
		Vector3 offset = Vector3.zero;
		if (horizontal) offset.x = Constrain(b.min.x, b.max.x, areaMin.x, areaMax.x);
		if (vertical) offset.y = Constrain(b.min.y, b.max.y, areaMin.y, areaMax.y);
		if (offset.sqrMagnitude <= 0.1f) return false;
		if (instant) MoveRelative(offset);
		else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		return true;
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		float diff = (max - min) - (areaMax - areaMin);
		if (diff > 0f)
		{
			areaMin -= diff;
			areaMax += diff;
		}
		float offset = 0f;
		if (min < areaMin) offset += areaMin - min;
		if (max > areaMax) offset -= max - areaMax;
		return offset;
	}
}

/// <summary>
/// Only the reference is held here; NGUI's UIDragScrollView forwards its object's press, drag and
/// scroll events to the scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;
	// The project's: called after each step.
	public OnFinished onScrollProcess;

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		t.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= after.x - before.x;
			co.y -= after.y - before.y;
			p.clipOffset = co;
		}
		if (onScrollProcess != null) onScrollProcess();
		if (!enabled && onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.onScrollProcess = null;
		sp.enabled = true;
		return sp;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onCenterFinish;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start() { Recenter(); }

	void OnDragFinished()
	{
		if (enabled) Recenter();
	}

	// Centres the active child nearest to the middle of the clip area.
	public void Recenter()
	{
		if (!FindScrollView()) return;
		Vector3 center = PanelCenter();
		float min = float.MaxValue;
		Transform closest = null;
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqr = (t.position - center).sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		CenterOn(closest, center);
	}

	public void CenterOn(Transform target)
	{
		if (FindScrollView()) CenterOn(target, PanelCenter());
	}

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView == null) return false;
			mScrollView.onDragFinished = OnDragFinished;
		}
		return mScrollView.panel != null;
	}

	Vector3 PanelCenter()
	{
		Vector3[] corners = mScrollView.panel.worldCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target == null)
		{
			mCenteredObject = null;
			return;
		}
		Transform panelTrans = mScrollView.panel.cachedTransform;
		mCenteredObject = target.gameObject;
		Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
		if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
		if (!mScrollView.canMoveVertically) localOffset.y = 0f;
		localOffset.z = 0f;
		SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onCenterFinish;
	}
}
