/*
 * Drives a model's Animator and spins it by dragging. A left mouse press sets the Animator "State"
 * to 0 or 1 at random, since int Range excludes its upper bound. OnClick cycles State through 0, 1
 * and 2. OnDrag turns the target, or this object when there is no target, but only while the
 * legacy "stand" clip plays.
 */
using System;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ModelControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start from the Animation component on this object; OnDrag reads it.
    /// </summary>
    private new Animation animation;
    public Transform target;
    public float speed = 1f;
    private Transform mTrans;
    private bool isDrag;
    private Animator animator;
    private int state;

    private void Start()
    {
        this.mTrans = base.transform;
        this.animator = base.GetComponent<Animator>();
        this.animation = base.GetComponent<Animation>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            state = UnityEngine.Random.Range(0, 2);
            animator.SetInteger("State", state);
        }
    }

    private void OnClick()
    {
        state++;
        if (state >= 3)
        {
            state = 0;
        }
        animator.SetInteger("State", state);
    }

    private void OnDrag(Vector2 delta)
    {
        if (animation.IsPlaying("stand"))
        {
            // Clearing the click notification stops the drag from also counting as a click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
            if (target != null)
            {
                // A 10-pixel horizontal drag at speed 1 gives a -5 degree yaw, applied in the
                // parent's space.
                target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) *
                                       target.localRotation;
            }
            else
            {
                mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) *
                                       mTrans.localRotation;
            }
        }
    }
}
