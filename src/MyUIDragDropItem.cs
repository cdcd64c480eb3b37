using UnityEngine;

/// <summary>
/// Add an instance of this script to a tile to make it draggable.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MyUIDragDropItem : MonoBehaviour
{
    public enum Restriction
    {
        /// <summary>
        /// Item's scrolling will not be restricted in any way.
        /// </summary>

        None,

        /// <summary>
        /// Item's movement will be restricted to be horizontal-only (left and right).
        /// </summary>

        Horizontal,

        /// <summary>
        /// Item's movement will be restricted to be vertical-only (up and down).
        /// </summary>

        Vertical,

        /// <summary>
        /// Item's movement will not be restricted if the user presses and holds on it for a moment.
        /// </summary>

        PressAndHold,
    }

    public Restriction restriction = Restriction.None;

    public bool cloneOnDrag = false;


    public delegate void OnDragStartFunc(GameObject go);

    public delegate void OnDragCloneStartFunc(GameObject go, GameObject cloneGo);

    public delegate void OnDragEndFunc(GameObject go, GameObject dropContainer);

    public delegate void OnDragCloneEndFunc(GameObject cloneGo, GameObject dropContainer);

    // Cached value
    protected Transform mTrans;
    protected Transform mParent;
    protected Collider mCollider;
    protected UIRoot mRoot;
    protected UIGrid mGrid;
    protected UITable mTable;
    /// <summary>
    /// int.MinValue means no drag is in progress. OnDragStart refuses a new drag until a release
    /// puts this value back, and OnDrag and OnDragEnd ignore touches whose ID does not match.
    /// </summary>
    protected int mTouchID = int.MinValue;
    protected float mPressTime = 0f;
    protected UIDragScrollView mDragScrollView;

    public OnDragStartFunc onDragStartFunc;

    public OnDragEndFunc onDragEndFunc;


    public OnDragCloneStartFunc onDragCloneStart;

    public OnDragCloneEndFunc onDragCloneEnd;

    /// <summary>
    /// Cache the transform, collider and drag scroll view.
    /// </summary>

    protected virtual void Start()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    /// <summary>
    /// Record the time the item was pressed on.
    /// </summary>

    void OnPress(bool isPressed)
    {
        // RealTime.time is used instead of game time, so the press-and-hold threshold still counts
        // while the game is paused or time-scaled.
        if (isPressed) mPressTime = RealTime.time;
    }

    /// <summary>
    /// Start the drag event and setup the drag panel.
    /// </summary>

    void OnDragStart()
    {
        // This ignores a second touch that starts dragging while another touch owns the item.
        if (!enabled || mTouchID != int.MinValue)
            return;

        if (restriction != Restriction.None)
        {
            if (restriction == Restriction.Horizontal)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                // A drag that is more vertical than horizontal is left to other handlers, such as
                // a scroll view. For example, a delta of (3, 10) is rejected here.
                if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.Vertical)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.PressAndHold)
            {
                // The item must be held for at least one second before it can be dragged. A drag
                // that starts 0.4 s after the press does nothing.
                if (mPressTime + 1f > RealTime.time) return;
            }
        }

        if (cloneOnDrag)
        {
            // The clone goes under the same parent with the same local transform, so it appears
            // exactly over the original before it moves.
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, this.gameObject);
            clone.transform.localPosition = this.transform.localPosition;
            clone.transform.localRotation = this.transform.localRotation;
            clone.transform.localScale = this.transform.localScale;

            UIButtonColor uiButtonColor = clone.GetComponent<UIButtonColor>();
            if (uiButtonColor != null)
            {
                // This copies the colour the original had at rest, so the clone does not keep a
                // hover or pressed tint as its default.
                uiButtonColor.defaultColor = this.GetComponent<UIButtonColor>().defaultColor;
            }
            // The touch is moved from the original to the clone. The original gets a release
            // first, and later drag and release events reach the clone rather than the item that
            // stays in place.
            UICamera.Notify(UICamera.currentTouch.pressed, "OnPress", false);
            UICamera.currentTouch.pressed = clone;
            UICamera.currentTouch.dragged = clone;

            MyUIDragDropItem item = clone.GetComponent<MyUIDragDropItem>();
            // Start is called by hand because Unity has not run it on the new clone yet, and
            // OnDragDropStart needs the cached transform and collider.
            item.Start();
            item.OnDragDropStart();
            // Only the end callback is passed on, because the clone only ever ends a drag in clone
            // mode.
            item.onDragCloneEnd = this.onDragCloneEnd;

            if (onDragCloneStart != null)
            {
                onDragCloneStart(gameObject, item.gameObject);
            }
        }
        else
        {
            if (onDragStartFunc != null)
            {
                onDragStartFunc(gameObject);
            }

            OnDragDropStart();
        }
    }

    /// <summary>
    /// Drag the object along the plane of the panel.
    /// </summary>

    void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;

        // pixelSizeAdjustment turns screen-pixel deltas into UIRoot local units, so the item
        // follows the pointer at any screen scale. mRoot is only set in OnDragDropStart, which
        // runs before any drag that passes the touch check.
        OnDragDropMove((Vector3)delta * mRoot.pixelSizeAdjustment);
    }

    /// <summary>
    /// Drop the item container onto the specified object.
    /// </summary>

    void OnDragEnd()
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;

        // Notify the widget that the drag has finished
        OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>
    /// Perform the logic of starting the drag & drop operation.
    /// </summary>

    protected virtual void OnDragDropStart()
    {
        // If we have a scroll view, disable it
        if (mDragScrollView != null) mDragScrollView.enabled = false;

        // Disable the collider so that it doesn't intercept events
        if (mCollider != null) mCollider.enabled = false;

        // Remember the touch
        mTouchID = UICamera.currentTouchID;

        // Parent should be the panel (so that it can be scrolled with the items)
        mParent = mTrans.parent;
        // The root, grid and table are looked up from the old parent before reparenting, while the
        // item still sits in its layout.
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);

        // Re-parent the item
        if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
        Vector3 pos = mTrans.localPosition;
        // Z is flattened so the item does not drift in depth after it moves to the drag root.
        pos.z = 0f;
        mTrans.localPosition = pos;

        NGUITools.MarkParentAsChanged(gameObject);

        // Repositioning closes the gap the item left in its old layout.
        if (mTable != null) mTable.repositionNow = true;
        if (mGrid != null) mGrid.repositionNow = true;
    }


    /// <summary>
    /// Drag the item container to where the mouse is.
    /// </summary>

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        mTrans.localPosition += delta;
    }

    /// <summary>
    /// Drop the item container onto the specified object.
    /// </summary>

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        // In move mode the item itself is reparented. In clone mode, the else branch below
        // destroys this object after any drop.
        if (cloneOnDrag == false)
        {
            mTouchID = int.MinValue;
            if (mCollider != null) mCollider.enabled = true;

            UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;

            if (container != null)
            {
                mTrans.parent = (container.reparentTarget != null) ? container.reparentTarget : container.transform;
                Vector3 pos = mTrans.localPosition;
                pos.z = 0f;
                mTrans.localPosition = pos;

                if (onDragEndFunc != null)
                    onDragEndFunc(gameObject, container.gameObject);
            }
            else
            {
                // A drop that misses every container sends the item back to the parent it had when
                // the drag began.
                mTrans.parent = mParent;
                if (onDragEndFunc != null)
                    onDragEndFunc(gameObject, null);
            }

            // The item's current parent becomes its home for the next drag, and the layout caches
            // are refreshed to match.
            mParent = mTrans.parent;
            mGrid = NGUITools.FindInParents<UIGrid>(mParent);
            mTable = NGUITools.FindInParents<UITable>(mParent);

            // Re-enable the drag scroll view
            if (mDragScrollView != null) mDragScrollView.enabled = true;

            NGUITools.MarkParentAsChanged(gameObject);
            if (mTable != null) mTable.repositionNow = true;
            if (mGrid != null) mGrid.repositionNow = true;
        }
        else
        {
            mTouchID = int.MinValue;
            if (mCollider != null) mCollider.enabled = true;

            UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;

            if (container != null)
            {
                mTrans.parent = (container.reparentTarget != null) ? container.reparentTarget : container.transform;
                // In clone mode the object is snapped to the container origin instead of keeping
                // the position where it was dropped.
                mTrans.localPosition = Vector3.zero;

                if (onDragCloneEnd != null)
                    onDragCloneEnd(gameObject, container.gameObject);
            }

            //删除掉自己
            NGUITools.Destroy(this.gameObject);
        }
    }
}
