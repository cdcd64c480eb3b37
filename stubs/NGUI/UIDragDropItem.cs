// Stand-in for NGUI: drag and drop. The item moves under UIDragDropRoot while dragged and is
// dropped into the UIDragDropContainer under the pointer, or back to its parent.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected int mTouchID = int.MinValue;
	protected float mPressTime;

	protected virtual void Start()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
	}

	void OnDragStart()
	{
		// Every drag starts a move here; NGUI's item first checks its restriction setting (a
		// direction, or press and hold).
		if (!enabled || mTouchID != int.MinValue) return;
		OnDragDropStart();
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		mTrans.localPosition += (Vector3)delta;
	}

	void OnDragEnd()
	{
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		if (mCollider != null) mCollider.enabled = false;
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTouchID = int.MinValue;
		if (mCollider != null) mCollider.enabled = true;
		UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		if (container != null)
			mTrans.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
		else
			mTrans.parent = mParent;
	}
}

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}

public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;

	void OnEnable() { root = transform; }

	void OnDisable() { if (root == transform) root = null; }
}
