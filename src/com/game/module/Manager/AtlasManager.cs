using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
	/// <summary>
	/// The sprite atlases by name ("CommonIcon", "common" …). The atlas art is not shipped, so each
	/// is an empty atlas: a sprite keeps its name and draws nothing.
	/// </summary>
	public class AtlasManager : Singleton<AtlasManager>
	{
		private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

		public UIAtlas GetAtlas(string name)
		{
			UIAtlas atlas;
			if (!atlases.TryGetValue(name, out atlas) || atlas == null)
			{
				GameObject go = new GameObject(name);
				go.SetActive(false);
				Object.DontDestroyOnLoad(go);
				atlas = go.AddComponent<UIAtlas>();
				atlases[name] = atlas;
			}
			return atlas;
		}
	}
}
