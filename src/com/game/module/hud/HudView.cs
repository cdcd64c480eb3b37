using com.game.manager;
using UnityEngine;

namespace com.game.module.hud
{
    /// <summary>
    /// The widgets over the figures of the map (names, talk bubbles, health bars, titles): each
    /// is made under the HUD root and follows its figure. Kinds with a template in the HUD layout
    /// ("msg", "health", "player_num", the pet's death head, the title) are cloned from it; any
    /// other text becomes a plain label.
    /// </summary>
    public class HudView
    {
        public static readonly HudView Instance = new HudView();

        private const string URL = "UI/Hud/HudView.assetbundle";

        public enum Type
        {
            Text,
            Npc,
            Monster,
            Pet,
            MapPoint,
        }

        private GameObject root;
        private GameObject templates;

        private Transform Root
        {
            get
            {
                if (root == null)
                {
                    root = new GameObject("HudView");
                    Object.DontDestroyOnLoad(root);
                    AssetManager.Instance.LoadAsset<GameObject>(URL, o => templates = o);
                }
                return root.transform;
            }
        }

        /// <summary>
        /// A copy of the template named name under parent, or null when there is none.
        /// </summary>
        private GameObject Clone(string name, Transform parent)
        {
            Transform template = templates != null ? templates.transform.Find(name) : null;
            if (template == null)
            {
                return null;
            }
            GameObject go = Object.Instantiate(template.gameObject);
            go.name = name;
            go.transform.parent = parent;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// The widget of kind text (or a label showing text) that follows target, offset by
        /// offset.
        /// </summary>
        public GameObject AddItem(string text, Transform target, Type type, int fontSize, Vector3 offset = default(Vector3))
        {
            Transform parent = Root;
            GameObject go = Clone(text, parent);
            if (go == null)
            {
                go = new GameObject(type.ToString());
                go.transform.parent = parent;
                UILabel label = go.AddComponent<UILabel>();
                label.text = text;
                label.fontSize = fontSize;
            }
            UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
            follow.target = target;
            follow.offset = offset;
            return go;
        }

        /// <summary>
        /// The head frame of a figure: its name and title sit in it.
        /// </summary>
        public GameObject AddHeadInfo(Transform target)
        {
            GameObject go = new GameObject("headInfo");
            go.transform.parent = Root;
            go.AddComponent<UIFollowTarget>().target = target;
            return go;
        }

        /// <summary>
        /// A title widget under parent (a view's slot or a figure's head frame).
        /// </summary>
        public GameObject AddTitleUI(GameObject parent)
        {
            Root.gameObject.SetActive(true);
            return Clone("title", parent.transform);
        }

        public GameObject AddTitleUI(Transform parent)
        {
            return AddTitleUI(parent.gameObject);
        }

        /// <summary>
        /// The head shown over a fallen pet while it waits to come back.
        /// </summary>
        public GameObject AddPetDeathHead(Transform target)
        {
            return AddItem("petDeathHead", target, Type.Pet, 18);
        }
    }
}
