// Stand-in for the Unity engine: rendering types (cameras, materials, textures, meshes, renderers, Screen).
// They keep the values they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader in this stub, while Unity returns null when no shader of
		/// that name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		/// <summary>
		/// Always true in this stub, while Unity reports false for a shader the device cannot run.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			values = new Dictionary<string, object>(source.values);
			renderQueue = source.renderQueue;
			name = source.name;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string name, Color value) { values[name] = value; }
		public Color GetColor(string name) { object v; return values.TryGetValue(name, out v) ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	// a blank placeholder image: keeps its size, pixels are not stored
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// reads the size from a PNG or JPEG header; the pixels stay blank
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 8 < data.Length;)
				{
					if (data[i] != 0xFF) return true;
					int marker = data[i + 1];
					int len = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3)
					{
						height = (data[i + 5] << 8) | data[i + 6];
						width = (data[i + 7] << 8) | data[i + 8];
						return true;
					}
					i += 2 + len;
				}
				return true;
			}
			return false;
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }
		/// <summary>
		/// Only vertex positions are gathered here; mergeSubMeshes and each subMeshIndex are
		/// ignored, while Unity also merges triangles and the other mesh data.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> v = new List<Vector3>();
			foreach (CombineInstance c in combine)
				if (c.mesh != null)
					foreach (Vector3 p in c.mesh.vertices) v.Add(useMatrices ? c.transform.MultiplyPoint3x4(p) : p);
			vertices = v.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length > 0) m_Materials[0] = value; else m_Materials = new Material[] { value }; }
		}
		/// <summary>
		/// Gives the shared material itself in this stub, so an edit reaches every renderer that
		/// shares it; Unity instead gives the renderer its own copy on first access.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
		/// <summary>
		/// Like material, this gives the shared materials rather than the per-renderer copies Unity
		/// makes.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public void BakeMesh(Mesh mesh) { mesh.vertices = sharedMesh != null ? (Vector3[])sharedMesh.vertices.Clone() : new Vector3[0]; }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		/// <summary>
		/// Gives the shared mesh itself and makes an empty one only when none is set; Unity instead
		/// copies the shared mesh on first access, so here changes reach every user of that mesh.
		/// </summary>
		public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
	}

	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (GameObject root in EngineLoop.RootObjects())
					foreach (Camera c in root.GetComponentsInChildren<Camera>())
						if (c.enabled) r.Add(c);
				return r.ToArray();
			}
		}

		public int cullingMask { get; set; } = -1;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }
		public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		// viewport (0..1, 0..1, distance along the view) <-> world, for both projections
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * w, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * aspect;
			if (h == 0f || w == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / w * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(position.x * r.width + r.x, position.y * r.height + r.y, position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 p = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(p, transform.forward);
			}
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// a landscape phone screen
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
