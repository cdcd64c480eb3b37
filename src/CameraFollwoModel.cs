/*
 * Keeps this object at a fixed offset from a target transform. The offset is captured in Start, or
 * in setTarget after the local pose is reset, and Update reapplies it each frame, so the object
 * moves with the target without turning.
 */
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CameraFollwoModel : MonoBehaviour
{
    public Transform target;
    private Vector3 delta = Vector3.zero;
    private Vector3 position;

    private void Start()
    {
        position = base.transform.localPosition;
        if (target)
        {
            delta = target.position - base.transform.position;
        }
    }

    public void setTarget(Transform target)
    {
        this.target = target;
        base.transform.localPosition = new Vector3(0f, 0f, -3.593668f);
        base.transform.localEulerAngles = new Vector3(20.15945f, 0f, 0f);
        delta = this.target.position - base.transform.position;
        base.transform.position = target.position - delta;
    }

    private void Update()
    {
        if (target)
        {
            base.transform.position = target.position - delta;
        }
    }
}
