// Stand-in for the Unity engine: colliders, layers and ray casts. Colliders keep their values; nothing is ever hit.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}

	// the project's layers: the engine's built-in ones and the ones the game's code names
	public struct LayerMask
	{
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			string[] game = { "NGUI", "Viewport", "TopUI", "Mode", "UIEffect", "TopLayer", "Transparent" };
			for (int i = 0; i < game.Length; i++) names[8 + i] = game[i];
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}
}
