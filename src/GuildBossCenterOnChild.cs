using UnityEngine;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Guild.GuildBoss;
/// <summary>
/// Attach this script as a parent of the scroll view to center itself on the child that [ends up] closest to the scroll view's center at the moment the user lifts their finger.
/// </summary>

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuildBossCenterOnChild : MonoBehaviour
{
    /// <summary>
    /// Delegate function called when the object is centered.
    /// </summary>
    public delegate void OnCenterFinish();

    /// <summary>
    /// Spring strength when moving the panel so that the target object is centered.
    /// </summary>

    public float springStrength = 8.0f;

    /// <summary>
    /// Minimum drag distance required in order for the centering mechanism to kick in. Keep in mind that during local play this has to be quite large!
    /// </summary>
    public float nextPageThreshold = 0f;

    /// <summary>
    /// Callback to execute when the object is finished centering.
    /// </summary>

    public SpringPanel.OnFinished onFinished;

    public OnCenterFinish onCenterFinish;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    /// <summary>
    /// Currently centered game object.
    /// </summary>

    public GameObject centeredObject
    {
        get
        {
            return mCenteredObject;
        }
    }

    /// <summary>
    /// Recenter the draggable list on enable.
    /// </summary>

    void OnEnable()
    {
        Recenter();
    }

    /// <summary>
    /// Recenter the draggable list when dragging finishes.
    /// </summary>

    void OnDragFinished()
    {
        if (enabled) Recenter();
    }

    /// <summary>
    /// If the threshold is less than 0, make it positive.
    /// </summary>

    void OnValidate()
    {
        // Negative values are folded to positive, because the drag test compares against both the
        // threshold and its negation.
        nextPageThreshold = Mathf.Abs(nextPageThreshold);
    }

    /// <summary>
    /// Recenter the draggable list based on the current scroll view settings.
    /// </summary>
    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

            if (mScrollView == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
                // Disabling stops later drag callbacks from calling Recenter again through the
                // enabled check.
                enabled = false;
                return;
            }
            else
            {
                // The handlers are hooked only once, when the scroll view is first found; they
                // replace any earlier onDragFinished handler rather than adding to it.
                mScrollView.onDragFinished = OnDragFinished;
                if (mScrollView.horizontalScrollBar != null)
                    mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;
                if (mScrollView.verticalScrollBar != null)
                    mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
            }
        }
        if (mScrollView.panel == null) return;

        // Calculate the panel's center in world coordinates

        Vector3[] corners = mScrollView.panel.worldCorners;
        // Corners 0 and 2 are opposite corners of the panel, so their midpoint is the panel centre
        // in world space.
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

        // Offset this value by the momentum

        Vector3 pickingPoint = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
        // Momentum is consumed here so the scroll view does not keep coasting once the spring
        // takes over.
        mScrollView.currentMomentum = Vector3.zero;

        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        int closestIndex = 0;
        // Determine the closest child
        var chs = trans.childCount;
        // Children are checked in sibling order, and on equal distance the first one keeps the win
        // because the comparison is strict.
        for (int i = 0, imax = chs; i < imax; ++i)
        {
            Transform t = trans.GetChild(i);
            GuildBossItem item = t.GetComponent<GuildBossItem>();
            // Only items whose boss map equals the mode's centre map id are candidates; with no
            // match, closest stays null and CenterOn clears the centred object.
            if(item == null || item.GuildBossVo == null || item.GuildBossVo.map != Singleton<GuildBossMode>.Instance.CenterMapId)
                continue;
            float sqrDist = Vector3.SqrMagnitude(t.position - pickingPoint);

            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
                closestIndex = i;
            }
        }
        // The page-flip rule applies only when the nearest candidate is already the centred
        // object, so a short drag that lands back on the same child can still step to a neighbour.
        if(nextPageThreshold > 0f && UICamera.currentTouch != null && mCenteredObject != null && mCenteredObject.transform == trans.GetChild(closestIndex))
        {
            //should centeron prev or next
            Vector2 totalDelta = UICamera.currentTouch.totalDelta;

            float totalDelta_Movement = 0;
            switch (mScrollView.movement)
            {
                case UIScrollView.Movement.Horizontal:
                    totalDelta_Movement = totalDelta.x;
                    break;

                case UIScrollView.Movement.Vertical:
                    totalDelta_Movement = totalDelta.y;
                    break;

                default:
                    totalDelta_Movement = totalDelta.magnitude;
                    break;
            }

            // A positive delta steps to the previous child and a negative one to the next; with a
            // threshold of 50, a drag of 80 goes back one and a drag of -80 goes forward one.
            if(totalDelta_Movement > nextPageThreshold)
            {
                //prev
                if(closestIndex > 0)
                    closest = trans.GetChild(closestIndex - 1);
            }
            else if (totalDelta_Movement < -nextPageThreshold)
            {
                //next
                if(closestIndex < trans.childCount - 1)
                    closest = trans.GetChild(closestIndex + 1);
            }
        }
        // Center on the child
        CenterOn(closest, panelCenter);
    }

    /// <summary>
    /// Center the panel on the specified target.
    /// </summary>

    void CenterOn(Transform target, Vector3 panelCenter, bool instant = false)
    {
        if (target != null && mScrollView != null && mScrollView.panel != null)
        {
            Transform panelTrans = mScrollView.panel.cachedTransform;
            // The centred object is recorded before the move starts, so Recenter can compare
            // against it during the next drag.
            mCenteredObject = target.gameObject;

            if (onCenterFinish != null)
            {
                onCenterFinish();
            }

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 cp = panelTrans.InverseTransformPoint(target.position);
            Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
            // The offset is worked out in panel-local space, so it can be subtracted directly from
            // the panel's local position.
            Vector3 localOffset = cp - cc;
            // Offset shouldn't occur if blocked
            if (!mScrollView.canMoveHorizontally)
                localOffset.x = 0f;
            if (!mScrollView.canMoveVertically)
                localOffset.y = 0f;
            // Depth is never changed; only the axes the scroll view may move along are shifted.
            localOffset.z = 0f;
            // Spring the panel to this calculated position

            if (!instant)
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
            else
            {
                // An instant move shifts the panel one way and the clip offset the other by the
                // same amount, so the clip region stays on screen while the content moves.
                panelTrans.localPosition -= localOffset;
                var posclip = mScrollView.panel.clipOffset;
                posclip.x += localOffset.x;
                posclip.y += localOffset.y;
                mScrollView.panel.clipOffset = posclip;
            }
        }
        else
            mCenteredObject = null;
    }

    /// <summary>
    /// Center the panel on the specified target.
    /// </summary>

    public void CenterOn(Transform target, bool instant)
    {
        // Recenter runs first to find and hook the scroll view when called before OnEnable has set
        // it up.
        if (mScrollView == null || mScrollView.panel == null)
        {
            Recenter();
        }

        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

            CenterOn(target, panelCenter, instant);
        }
    }

    float nextTime = 0f;
    float showTime = 0f;
    GuildBossItem _item;
    int _index;
    SysGuildBossVo _vo;
    /// <summary>
    /// OpenItem only arms a delay; the item is filled and centred on a later frame, about 0.1
    /// seconds later.
    /// </summary>
    void Update()
    {
        if (nextTime > 0f)
        {
            // The deadline is fixed on the first Update after OpenItem; calling again before it
            // fires resets the delay and replaces the pending item.
            showTime = Time.time + nextTime;
            nextTime = 0;
        }
        if (_item != null)
        {
            if (Time.time >= showTime)
            {
                _item.Set(_vo);
                CenterOn(_item.transform, false);
                _item = null;
            }
        }
    }

    /// <summary>
    /// Stores a pending item; _index is kept but not read in this class.
    /// </summary>
    public void OpenItem(GuildBossItem item, int index, SysGuildBossVo vo)
    {
        nextTime = 0.1f;
        _item = item;
        _index = index;
        _vo = vo;
    }
}
