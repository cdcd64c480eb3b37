/*
 * Pools HeadInfoItem objects on a stack. GetInfoItem pops a recycled item when one is free, and
 * otherwise builds a new GameObject with a UILabel under one shared root. Recycle hides an item
 * and pushes it back onto the stack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.Hud
{
    /// <summary>
    /// The floating head texts not shown now, ready for reuse.
    /// </summary>
    public class HeadInfoItemPool
    {
        public static readonly HeadInfoItemPool Instance = new HeadInfoItemPool();

        private readonly Stack<HeadInfoItem> free = new Stack<HeadInfoItem>();
        private GameObject root;

        public HeadInfoItem GetInfoItem()
        {
            // A reused item comes back still inactive, as Recycle left it; only newly built items
            // start active.
            if (free.Count > 0)
            {
                return free.Pop();
            }
            if (root == null)
            {
                root = new GameObject("HeadInfoItems");
                // The root is created on first need and kept across scene loads, so pooled items
                // are not destroyed with a scene.
                Object.DontDestroyOnLoad(root);
            }
            GameObject go = new GameObject("headInfo");
            go.transform.parent = root.transform;
            HeadInfoItem item = go.AddComponent<HeadInfoItem>();
            item.label = go.AddComponent<UILabel>();
            return item;
        }

        public void Recycle(HeadInfoItem item)
        {
            item.gameObject.SetActive(false);
            free.Push(item);
        }
    }
}
