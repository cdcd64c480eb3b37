// Stand-in for NGUI: UIEventListener, delegates called when its object is clicked or dragged.
using UnityEngine;

/// <summary>
/// Only click and drag delegates exist here; NGUI's listener has many more.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	void OnClick()
	{
		UICamera.Clicked(gameObject);
		if (onClick != null) onClick(gameObject);
	}

	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
