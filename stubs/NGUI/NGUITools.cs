// Stand-in for NGUI: NGUITools, helpers for the object tree (children, activation, components, layers)
// and the project's FindChild / FindInChild extension methods.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	// path: a child path as Transform.Find takes it; null or empty means the object itself.
	public static T FindInChild<T>(this GameObject go, string path = null) where T : Component
	{
		if (go == null) return null;
		if (string.IsNullOrEmpty(path)) return go.GetComponent<T>();
		Transform t = go.transform.Find(path);
		return t != null ? t.GetComponent<T>() : null;
	}

	public static T FindInChild<T>(this Component c, string path = null) where T : Component
	{
		return c != null ? FindInChild<T>(c.gameObject, path) : null;
	}

	public static GameObject FindChild(this GameObject go, string path)
	{
		if (go == null) return null;
		if (string.IsNullOrEmpty(path)) return go;
		Transform t = go.transform.Find(path);
		return t != null ? t.gameObject : null;
	}

	public static GameObject FindChild(this Component c, string path)
	{
		return c != null ? FindChild(c.gameObject, path) : null;
	}

	public static T FindChild<T>(GameObject go, string path) where T : Object
	{
		GameObject child = FindChild(go, path);
		if (child == null) return null;
		if (typeof(T) == typeof(GameObject)) return child as T;
		return child.GetComponent(typeof(T)) as T;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (; trans != null; trans = trans.parent)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// Unity 3.5 activation rule kept by NGUI: activating an object whose children are all inactive
	// activates those children too.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	public static void SetActive(this Component c, bool state)
	{
		if (c != null) SetActive(c.gameObject, state);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i)
			Activate(t.GetChild(i));
	}

	public static bool GetActive(this GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null) Attach(go, parent);
		return go;
	}

	// Clones the template under the parent, at zero position, no rotation and unit scale.
	public static GameObject AddChild(this GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null) Attach(go, parent);
		return go;
	}

	public static GameObject AddChild(GameObject parent, Component prefab)
	{
		return AddChild(parent, prefab.gameObject);
	}

	public static T AddChild<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = name;
		return go.AddComponent<T>();
	}

	static void Attach(GameObject go, GameObject parent)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static void RemoveComponent<T>(GameObject go) where T : Component
	{
		if (go == null) return;
		T comp = go.GetComponent<T>();
		if (comp != null) Object.Destroy(comp);
	}

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetLayer(this GameObject go, int layer)
	{
		if (go == null) return;
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
			SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static List<GameObject> GetChildren(GameObject go)
	{
		List<GameObject> list = new List<GameObject>();
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
			list.Add(t.GetChild(i).gameObject);
		return list;
	}

	public static int GetActiveChildrenCount(GameObject go)
	{
		int count = 0;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) ++count;
		return count;
	}

	// A disabled button takes no clicks (its collider is off) and shows grey.
	public static void SetButtonEnabled(UIWidgetContainer button, bool enabled)
	{
		if (button == null) return;
		Collider col = button.GetComponent<Collider>();
		if (col != null) col.enabled = enabled;
		foreach (UISprite sp in button.GetComponentsInChildren<UISprite>(true))
			sp.IsGray = !enabled;
	}

	public static void SetSpriteGray(UISprite sprite, bool gray)
	{
		if (sprite != null) sprite.IsGray = gray;
	}

	// Widgets find their panel again after a reparent; nothing is cached here.
	public static void MarkParentAsChanged(GameObject go)
	{
	}

	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & mask) != 0) return cam;
		return Camera.main;
	}

	// There is no pointer to cast a ray from: the object keeps its position.
	public static void SetLocalPositionToRayHit(Transform t)
	{
	}
}
