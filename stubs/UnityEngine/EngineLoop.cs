// Stand-in for the Unity engine: the frame loop the host (stubs/Player, tests) drives, the MonoBehaviour life cycle,
// coroutines, Invoke, destruction, message sending and the cloning used by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		// ---- host API ----

		public static List<GameObject> RootObjects() { return new List<GameObject>(roots); }

		public static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			RunStarts();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Running(mb)) Call(mb, Info(mb).Update);
			Animation.Advance(Time.deltaTime);
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.m_Done && !(c.m_Wait is WaitForEndOfFrame) && c.m_LastStepFrame != Time.frameCount && Ready(c)) Step(c);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Running(mb)) Call(mb, Info(mb).LateUpdate);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.m_Done && c.m_Wait is WaitForEndOfFrame) Step(c);
			coroutines.RemoveAll(c => c.m_Done);
			foreach (KeyValuePair<Object, float> d in timedDestroys.ToArray())
				if (d.Value <= Time.time)
				{
					timedDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			while (destroyQueue.Count > 0)
			{
				Object[] list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		// drops every object and timer so a test can start again from an empty scene
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear();
			behaviours.Clear();
			startQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			timedDestroys.Clear();
			Time.Reset();
			Application.ResetPaths();
			Resources.Forget();
			PlayerPrefs.Reload();
		}

		static bool Running(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Started && mb.m_EnableCalled; }

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				MonoBehaviour[] list = startQueue.ToArray();
				startQueue.Clear();
				foreach (MonoBehaviour mb in list)
				{
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_EnableCalled) continue;
					mb.m_Started = true;
					Call(mb, Info(mb).Start);
				}
			}
		}

		// ---- roots ----

		/// <summary>
		/// A component as the engine makes it: a type without a parameterless constructor gets zeroed
		/// fields, and only its bases' constructors run.
		/// </summary>
		internal static Component NewComponent(Type type)
		{
			BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (type.GetConstructor(all, null, Type.EmptyTypes, null) != null) return (Component)Activator.CreateInstance(type, true);
			object c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			Type b = type.BaseType;
			while (b.GetConstructor(all, null, Type.EmptyTypes, null) == null) b = b.BaseType;
			b.GetConstructor(all, null, Type.EmptyTypes, null).Invoke(c, null);
			return (Component)c;
		}

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		// scene change: every root not kept by DontDestroyOnLoad goes at the end of the frame
		internal static void ClearScene()
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.m_DontDestroyOnLoad) QueueDestroy(go, 0f);
		}

		// ---- life cycle ----

		class TypeInfo
		{
			public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy;
		}

		static readonly Dictionary<Type, TypeInfo> typeInfos = new Dictionary<Type, TypeInfo>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		static TypeInfo Info(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			TypeInfo info;
			if (!typeInfos.TryGetValue(t, out info))
			{
				info = new TypeInfo
				{
					Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), OnDisable = FindMethod(t, "OnDisable", 0),
					Start = FindMethod(t, "Start", 0), Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
					OnDestroy = FindMethod(t, "OnDestroy", 0)
				};
				typeInfos[t] = info;
			}
			return info;
		}

		// the most derived method of that name with that many parameters, any access level
		static MethodInfo FindMethod(Type t, string name, int parameters)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) return m;
			return null;
		}

		// a message receiver: with one parameter when a value is sent and such a method exists, else without
		internal static MethodInfo FindMessage(Type t, string name, object value)
		{
			string key = t.AssemblyQualifiedName + "|" + name + "|" + (value != null);
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				MethodInfo m0 = FindMethod(t, name, 0), m1 = FindMethod(t, name, 1);
				m = value != null ? (m1 ?? m0) : (m0 ?? m1);
				messages[key] = m;
			}
			return m;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
		{
			if (m == null) return null;
			try
			{
				object r = m.Invoke(mb, args);
				if (m.Name == "Start" && r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, mb);
			}
			return null;
		}

		internal static bool SendTo(GameObject go, string methodName, object value)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = FindMessage(mb.GetType(), methodName, value);
				if (m == null) continue;
				any = true;
				Call(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			return any;
		}

		// a component was added to an active object
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				behaviours.Add(mb);
				Call(mb, Info(mb).Awake);
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				Call(mb, Info(mb).OnEnable);
				if (!mb.m_Started && !mb.m_StartQueued)
				{
					mb.m_StartQueued = true;
					startQueue.Add(mb);
				}
			}
		}

		// the object became active in the hierarchy: Awake and OnEnable down its active subtree
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy || go.m_Destroyed) return;
				if (!c.m_Destroyed) Activate(c);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf && go.activeInHierarchy) Activate(child.gameObject);
		}

		// the object stopped being active in the hierarchy: OnDisable down the subtree, its coroutines stop
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				StopCoroutines(mb, x => true);
				if (mb.m_EnableCalled)
				{
					mb.m_EnableCalled = false;
					Call(mb, Info(mb).OnDisable);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_Enabled) Activate(mb);
			else if (mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				Call(mb, Info(mb).OnDisable);
			}
		}

		// a new object (or clone) was put into the scene
		internal static void AfterCreate(GameObject go)
		{
			if (!go.m_IsAsset && go.activeInHierarchy) Activate(go);
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (!go.m_IsAsset && go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				Transform t = go.transform;
				if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				else roots.Remove(go);
				return;
			}
			Component c = obj as Component;
			if (c == null)
			{
				obj.m_Destroyed = true;
				return;
			}
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, x => true);
				if (mb.m_EnableCalled)
				{
					mb.m_EnableCalled = false;
					Call(mb, Info(mb).OnDisable);
				}
				DestroyBehaviour(mb);
			}
			c.m_Destroyed = true;
			if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) DestroyBehaviour(mb);
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
		}

		static void DestroyBehaviour(MonoBehaviour mb)
		{
			StopCoroutines(mb, x => true);
			CancelInvoke(mb, null);
			if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, Info(mb).OnDestroy);
			mb.m_Destroyed = true;
			behaviours.Remove(mb);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || owner.gameObject.m_IsAsset || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (c.m_Owner == (object)owner && !c.m_Done && match(c)) c.m_Done = true;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.m_Wait;
			if (w is WaitForSeconds) return Time.time >= c.m_ResumeAt;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		// runs the coroutine until its next yield (nested enumerators run in place of their caller)
		static void Step(Coroutine c)
		{
			c.m_LastStepFrame = Time.frameCount;
			c.m_Wait = null;
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					c.m_Done = true;
					Debug.LogException(e, c.m_Owner);
					return;
				}
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count > 0) continue;
					c.m_Done = true;
					// whoever waits for this coroutine goes on at once
					foreach (Coroutine w in coroutines.ToArray())
						if (w.m_Wait == c && !w.m_Done) Step(w);
					return;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.m_Stack.Push((IEnumerator)y);
					continue;
				}
				c.m_Wait = y;
				if (y is WaitForSeconds) c.m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.m_Destroyed)
				{
					invokes.Remove(e);
					continue;
				}
				if (e.time > Time.time) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else invokes.Remove(e);
				MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.owner, m);
			}
		}

		// ---- cloning (Instantiate) ----

		// copies the tree without life-cycle calls; map gets every original object and component -> its copy
		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = CopyObjects(source, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
			{
				Component from = p.Key as Component;
				if (from == null || from is Transform) continue;
				CopyFields(from, (Component)p.Value, map);
			}
			return copy;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, true);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			go.hideFlags = source.hideFlags;
			Transform t = go.transform, st = source.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = NewComponent(c.GetType());
				n.m_GameObject = go;
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)n).m_Enabled = b.m_Enabled;
				go.m_Components.Add(n);
				map[c] = n;
			}
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Transform child in st.m_Children)
				if (!child.m_Destroyed) CopyObjects(child.gameObject, t, map);
			go.m_IsAsset = false;
			if (parent == null) AddRoot(go);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		// the fields the engine would serialise: public or [SerializeField], not static, readonly or [NonSerialized];
		// the engine's own components (this assembly) keep all their values
		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] r;
			if (serialized.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == typeof(Object).Assembly)
					{
						list.Add(f);
						continue;
					}
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!Serializable(f.FieldType)) continue;
					list.Add(f);
				}
			r = list.ToArray();
			serialized[type] = r;
			return r;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Any non-generic struct counts as serialisable here, even without [Serializable],
			// whereas Unity serialises a custom struct only when it carries that attribute.
			if (t.IsValueType) return !t.IsGenericType;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null plain-class field stays null in the copy here, unlike Unity, whose serialiser
			// has no null for custom serializable classes and gives the clone a new default
			// instance instead.
			if (v == null) return null;
			Object o = v as Object;
			if (o != null)
			{
				Object n;
				return map.TryGetValue(o, out n) ? n : o;
			}
			Type t = v.GetType();
			// A struct is returned as a whole, so any object reference inside it still points at
			// the original tree and any class instance inside it is shared with the source, unlike
			// Unity, which serialises the struct's fields and remaps those references to the
			// copies.
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			IList list = v as IList;
			if (list != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in list) n.Add(CopyValue(e, map, depth));
				return n;
			}
			if (depth >= 7) return null;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
