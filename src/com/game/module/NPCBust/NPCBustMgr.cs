/*
 * Caches NPC bust prefabs by key. GetBust answers from the cache at once; otherwise it loads url
 * through AssetManager, stores the result under key and then calls back.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.NPCBust
{
    /// <summary>
    /// The half-length pictures of NPCs in story talk, loaded once per key.
    /// </summary>
    public class NPCBustMgr : Singleton<NPCBustMgr>
    {
        public delegate void BustLoadCallback(GameObject bust);

        private readonly Dictionary<string, GameObject> busts = new Dictionary<string, GameObject>();


        public void GetBust(string url, BustLoadCallback callback, string key)
        {
            GameObject bust;
            // A cached entry that Unity reports as null, for example a destroyed object, is loaded
            // again.
            if (busts.TryGetValue(key, out bust) && bust != null)
            {
                callback(bust);
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(url, o =>
            {
                busts[key] = o;
                callback(o);
            });
        }
    }
}
