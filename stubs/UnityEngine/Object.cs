// Stand-in for the Unity engine: the base Object (destroyed objects compare equal to null), Instantiate, Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int nextInstanceId;
		internal bool m_Destroyed;
		string m_Name = "";
		readonly int m_InstanceID = ++nextInstanceId;

		public HideFlags hideFlags { get; set; }

		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null) return (object)c.m_GameObject != null ? c.m_GameObject.name : "";
				return m_Name;
			}
			set
			{
				Component c = this as Component;
				if (c != null) { if ((object)c.m_GameObject != null) c.m_GameObject.name = value; return; }
				m_Name = value ?? "";
			}
		}

		public override int GetHashCode() { return m_InstanceID; }
		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null) return false;
			return CompareBaseObjects(this, o);
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aNull = (object)a == null, bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return a.m_Destroyed;
			if (aNull) return b.m_Destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

		// ---- creation and destruction ----

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original is Material ? new Material((Material)original) : (Object)original.MemberwiseClone();
				copy.m_Destroyed = false;
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = EngineLoop.CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			Transform t = clone.transform;
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			EngineLoop.AfterCreate(clone);
			return go != null ? clone : map[comp];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			EngineLoop.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			// Marks the root of the hierarchy even when target sits below it, while Unity applies
			// this only to root objects and warns for others.
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject root in EngineLoop.RootObjects())
			{
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					foreach (Transform t in root.GetComponentsInChildren<Transform>()) found.Add(t.gameObject);
					continue;
				}
				foreach (Component c in root.GetComponentsInChildren(type, false)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
