// Stand-in for the Unity engine: assets. Resources and AssetBundle read plain files from the Resources folder
// (Application.streamingAssetsPath): UI layout files become prefab GameObject trees, other files TextAssets,
// images blank Texture2Ds of their size. See the UI layout file format in the README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }

		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Layout.Decode(m_Bytes); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset != null) return asset;
			string file = Find(path);
			if (file == null) return null;
			// Any file found gives an asset for most requested types: an AudioClip or Material
			// request gets an empty one, and a Texture request is fed whatever bytes the file
			// holds. Unity returns null when the asset at the path is not of the requested type.
			asset = Layout.AssetOf(File.ReadAllBytes(file), file, Path.GetFileName(path), systemTypeInstance);
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		// path is relative to the Resources folder, without its extension
		static string Find(string path)
		{
			string full = Path.Combine(Application.streamingAssetsPath, path);
			if (File.Exists(full)) return full;
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == name) return f;
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(loaded))
				if (ReferenceEquals(p.Value, assetToUnload)) loaded.Remove(p.Key);
		}
		internal static void Forget() { loaded.Clear(); }

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Completes at once and frees nothing; in Unity the operation runs asynchronously and
			// unloads assets nothing references.
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}

	public sealed class AssetBundle : Object
	{
		readonly byte[] m_Data;
		readonly string m_Path;
		Object m_Prefab;
		TextAsset m_Text;

		AssetBundle(byte[] data, string path)
		{
			m_Data = data;
			m_Path = path;
			name = path != null ? Path.GetFileName(path) : "";
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return new AssetBundle(File.ReadAllBytes(path), path);
		}
		public static AssetBundle LoadFromMemory(byte[] binary) { return binary != null ? new AssetBundle(binary, null) : null; }

		// one asset a bundle: the layout's prefab when the file is a layout, else the file as a TextAsset
		public Object mainAsset { get { return LoadAsset("", typeof(Object)); } }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		/// <summary>
		/// Any name gives the bundle's single asset, and the name only names the result; Unity
		/// looks the asset up by name and returns null when the bundle holds none of that name.
		/// </summary>
		public Object LoadAsset(string name, Type type)
		{
			if (typeof(TextAsset).IsAssignableFrom(type) || (type == typeof(Object) && !Layout.IsLayout(m_Data)))
			{
				if (m_Text == null) m_Text = new TextAsset(m_Data, AssetName(name));
				return m_Text;
			}
			if (m_Prefab == null) m_Prefab = Layout.AssetOf(m_Data, m_Path ?? name, AssetName(name), type);
			return m_Prefab;
		}
		public Object[] LoadAllAssets() { return new Object[] { mainAsset }; }

		public void Unload(bool unloadAllLoadedObjects)
		{
			// Destroys only the prefab and leaves the cached TextAsset; Unity's Unload(true)
			// destroys every object loaded from the bundle.
			if (unloadAllLoadedObjects && m_Prefab != null) DestroyImmediate(m_Prefab);
			m_Destroyed = true;
		}

		string AssetName(string requested)
		{
			if (!string.IsNullOrEmpty(requested)) return Path.GetFileNameWithoutExtension(requested);
			return m_Path != null ? Path.GetFileNameWithoutExtension(m_Path) : "";
		}
	}

	// reads the plain files assets are shipped as
	static class Layout
	{
		static readonly Regex line = new Regex(@"^!?[^:#!][^:]*:[\sA-Za-z0-9_.,=\-]*$");
		static Dictionary<string, Type> componentTypes;

		internal static string Decode(byte[] bytes)
		{
			string s = Encoding.UTF8.GetString(bytes);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}

		static IEnumerable<string> Lines(byte[] data)
		{
			string[] lines = Decode(data).Replace("\r", "").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				if (i == 0 && lines[i].StartsWith("#")) continue;
				if (lines[i].Trim().Length > 0) yield return lines[i];
			}
		}

		internal static bool IsLayout(byte[] data)
		{
			bool any = false;
			foreach (string l in Lines(data))
			{
				if (!line.IsMatch(l)) return false;
				any = true;
			}
			return any;
		}

		// the asset a file gives for the type asked
		internal static Object AssetOf(byte[] data, string file, string name, Type type)
		{
			string ext = Path.GetExtension(file ?? "").ToLowerInvariant();
			if (typeof(Texture).IsAssignableFrom(type) || ((type == typeof(Object)) && (ext == ".png" || ext == ".jpg")))
			{
				Texture2D t = new Texture2D(2, 2) { name = name };
				t.LoadImage(data);
				return t;
			}
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			if (typeof(TextAsset).IsAssignableFrom(type) || (type == typeof(Object) && !IsLayout(data))) return new TextAsset(data, name);
			GameObject prefab = Build(data, file, name);
			if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
			return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
		}

		// "path: Comp1, Comp2" lines -> a prefab tree (an asset: no life cycle until instantiated)
		internal static GameObject Build(byte[] data, string file, string name)
		{
			GameObject root = new GameObject(name, true);
			int n = 0;
			foreach (string l in Lines(data))
			{
				n++;
				string text = l.Trim();
				bool inactive = text.StartsWith("!");
				if (inactive) text = text.Substring(1);
				int colon = text.IndexOf(':');
				if (colon < 0) throw new FormatException(file + ": line without ':': " + l);
				string path = text.Substring(0, colon).Trim();
				GameObject go = root;
				if (path != ".")
					foreach (string part in path.Split('/'))
					{
						Transform child = go.transform.Find(part);
						if (child == null)
						{
							GameObject made = new GameObject(part, true);
							made.transform.SetParentQuiet(go.transform, false);
							child = made.transform;
						}
						go = child.gameObject;
					}
				if (inactive) go.m_ActiveSelf = false;
				foreach (string c in text.Substring(colon + 1).Split(','))
				{
					// "Type name=value ...": the serialized values of the component's fields
					string[] words = c.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0) continue;
					Type t = ComponentType(words[0]);
					if (t == null) throw new FormatException(file + ": unknown component type '" + words[0] + "' on " + path);
					Component made = go.AddComponent(t);
					for (int i = 1; i < words.Length; i++)
					{
						// a value goes on over the words after it that give no value of their own: a label's text with spaces
						string word = words[i];
						while (i + 1 < words.Length && words[i + 1].IndexOf('=') < 0) word += " " + words[++i];
						SetValue(made, word, file);
					}
				}
			}
			return root;
		}

		static void SetValue(Component c, string word, string file)
		{
			int eq = word.IndexOf('=');
			string key = eq < 0 ? word : word.Substring(0, eq);
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			FieldInfo f = c.GetType().GetField(key, all);
			PropertyInfo p = f == null ? c.GetType().GetProperty(key, all) : null;
			Type type = f != null ? f.FieldType : p != null ? p.PropertyType : null;
			if (eq < 0 || type == null) throw new FormatException(file + ": no value '" + word + "' on " + c.GetType().Name);
			string text = word.Substring(eq + 1);
			object value = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
			if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
		}

		static Type ComponentType(string name)
		{
			Type t;
			if (componentTypes != null && componentTypes.TryGetValue(name, out t)) return t;
			componentTypes = new Dictionary<string, Type>();
			foreach (Assembly a in AllAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
				{
					if (x == null || x.IsAbstract || x.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(x)) continue;
					// the game's own class wins over a stand-in's of the same name
					if (!componentTypes.ContainsKey(x.Name) || a.GetName().Name == "Assembly-CSharp") componentTypes[x.Name] = x;
				}
			}
			return componentTypes.TryGetValue(name, out t) ? t : null;
		}

		static List<Assembly> AllAssemblies()
		{
			List<Assembly> list = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			HashSet<string> seen = new HashSet<string>();
			foreach (Assembly a in list) seen.Add(a.FullName);
			for (int i = 0; i < list.Count; i++)
				foreach (AssemblyName r in list[i].GetReferencedAssemblies())
				{
					if (!seen.Add(r.FullName)) continue;
					try { list.Add(Assembly.Load(r)); }
					catch (Exception) { }
				}
			return list;
		}
	}
}
