using UnityEngine;

/// <summary>
/// Keeps a UI widget over a figure of the scene: each LateUpdate it places itself at the
/// target's place and tells the handler. A widget whose figure is gone goes with it.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
    public delegate void FollowHandler(UIFollowTarget target);

    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public Vector3 offset;
    public FollowHandler handler;

    public void LateUpdate()
    {
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = target.position + offset;
        if (handler != null)
        {
            handler(this);
        }
    }
}
