using UnityEngine;

namespace com.game.manager
{
	/// <summary>
	/// Colour and transparency effects on models, through their renderers' materials.
	/// </summary>
	public class ModelEffectManager
	{
		/// <summary>
		/// Run once at start (InitManager). The shaders come with the models here, so there is
		/// nothing to prepare.
		/// </summary>
		public static void Init()
		{
		}

		/// <summary>
		/// Tints every material of the object and its children.
		/// </summary>
		public static void ShowSpriteColorEffect(GameObject go, Color color)
		{
			if (go == null)
			{
				return;
			}
			foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
			{
				foreach (Material material in renderer.materials)
				{
					material.color = color;
				}
			}
		}

		/// <summary>
		/// Sets the alpha of every material of the object and its children.
		/// </summary>
		public static void ChangeAlpha(GameObject go, float alpha)
		{
			if (go == null)
			{
				return;
			}
			foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
			{
				foreach (Material material in renderer.materials)
				{
					Color color = material.color;
					color.a = alpha;
					material.color = color;
				}
			}
		}

		/// <summary>
		/// Points each material of a loaded model at the shader of that name in this client.
		/// </summary>
		public static void ReloadShader(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
			{
				foreach (Material material in renderer.sharedMaterials)
				{
					if (material != null && material.shader != null)
					{
						material.shader = Shader.Find(material.shader.name);
					}
				}
			}
		}
	}
}
