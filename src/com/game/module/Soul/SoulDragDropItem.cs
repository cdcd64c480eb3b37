/*
 * Drags a soul icon with NGUI and reports the drop surface. On release over an object whose parent
 * chain holds a SoulDragDropSurface, it invokes onDragSoulEnd with that surface. The icon always
 * returns to its original parent at local zero.
 */
using System;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    /// <summary>
    /// 英灵拖拽组件
    /// </summary>
    class SoulDragDropItem : UIDragDropItem
    {
        /// <summary>
        /// 拖拽释放在DropSurface上时调用
        /// </summary>
        public Action<GameObject> onDragSoulEnd;
        /// <summary>
        /// Set at drag start and cleared at the first release. Release can arrive from both NGUI
        /// and OnPress, and this flag makes it run only once.
        /// </summary>
        private bool isOnDrop = false;

        protected override void OnDragDropStart()
        {
            base.OnDragDropStart();
            NGUITools.SetLayer(mTrans.gameObject, mTrans.parent.gameObject.layer);
            isOnDrop = true;
        }

        protected override void OnDragDropRelease(GameObject surface)
        {
            if(!isOnDrop) return;
            isOnDrop = false;
            if (surface != null)
            {
                mTouchID = int.MinValue;
                var dragSurface = surface.GetComponentInParent<SoulDragDropSurface>();
                if (dragSurface != null && onDragSoulEnd != null)
                {
                    onDragSoulEnd(dragSurface.gameObject);
                }
            }
            if (mCollider != null) mCollider.enabled = true;
            mTrans.parent = mParent;
            mTrans.localPosition = Vector3.zero;
            NGUITools.SetLayer(mTrans.gameObject, mTrans.parent.gameObject.layer);
        }

        private void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                mPressTime = RealTime.time;
            }
            else if (isOnDrop)
            {
                // A touch lifted during a drag releases onto the hovered object.
                OnDragDropRelease(UICamera.hoveredObject);
            }
        }
    }
}
