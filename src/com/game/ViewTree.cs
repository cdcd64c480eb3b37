using System;
using com.game.module.test;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game
{
	/// <summary>
	/// The UI root: one child per view layer (named after it, lowest first) and battle for the
	/// battle views. An opened view sits under the child of its layer. Made on first use and kept
	/// across scene loads.
	/// </summary>
	public class ViewTree
	{
		private static GameObject _go;
		private static GameObject _battle;

		public static GameObject go
		{
			get
			{
				Create();
				return _go;
			}
		}

		public static GameObject battle
		{
			get
			{
				Create();
				return _battle;
			}
		}

		private static void Create()
		{
			if (_go != null)
			{
				return;
			}
			_go = new GameObject("UIRoot");
			Object.DontDestroyOnLoad(_go);
			foreach (ViewLayer layer in Enum.GetValues(typeof(ViewLayer)))
			{
				new GameObject(layer.ToString()).transform.parent = _go.transform;
			}
			_battle = new GameObject("battle");
			_battle.transform.parent = _go.transform;
			// the root's cameras (UI, top UI, viewport, lower UI, models), which CameraManager moves and sizes
			Camera[] cameras = new Camera[5];
			string[] names = { "UICamera", "TopUICamera", "ViewportCamera", "LowerUICamera", "ModeCamera" };
			for (int i = 0; i < cameras.Length; i++)
			{
				cameras[i] = new GameObject(names[i]).AddComponent<Camera>();
				cameras[i].transform.parent = _go.transform;
			}
			CameraManager.InitCamera(cameras[0], cameras[1], cameras[2], cameras[3], cameras[4], 1f);
		}

		public static GameObject GetLayer(ViewLayer layer)
		{
			return go.transform.Find(layer.ToString()).gameObject;
		}
	}
}
