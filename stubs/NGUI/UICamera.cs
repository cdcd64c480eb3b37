// Stand-in for NGUI: UICamera's static event state. There is no pointer here: no touch, nothing
// hovered. A click on a widget fires the global click handler once, before the widget reacts.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 totalDelta;
		public GameObject pressed;
		public GameObject dragged;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public delegate void VoidDelegate(GameObject go);

	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static GameObject hoveredObject;
	public static RaycastHit lastHit;

	static VoidDelegate mGlobalClick;
	static bool mKeepGlobalClick;

	public static bool isOverUI { get { return hoveredObject != null; } }

	// The project's: handler gets the object of the next UI click; unless keep, only that one click.
	public static void SetUIGlobalClickHandler(VoidDelegate handler, bool keep)
	{
		mGlobalClick = handler;
		mKeepGlobalClick = keep;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// Called by the click receivers before they react.
	internal static void Clicked(GameObject go)
	{
		if (mGlobalClick == null) return;
		mGlobalClick(go);
		if (!mKeepGlobalClick) mGlobalClick = null;
	}
}

public class UIRoot : MonoBehaviour
{
	public float pixelSizeAdjustment { get { return 1f; } }
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 unitOffset = Vector2.zero;
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
}

// Turns the target about Y as the object is dragged.
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;

	void OnDrag(Vector2 delta)
	{
		Transform t = target != null ? target : transform;
		t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
	}
}
