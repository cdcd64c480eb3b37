using UnityEngine;

namespace com.game.module.hud
{
    /// <summary>
    /// The labels over the figures of the map (names, talk, health, titles): each is a widget
    /// under the HUD root that follows its figure.
    /// </summary>
    public class HudView
    {
        public static readonly HudView Instance = new HudView();

        public enum Type
        {
            Text,
            Npc,
            Monster,
            Pet,
            MapPoint,
        }

        private GameObject root;

        private Transform Root
        {
            get
            {
                if (root == null)
                {
                    root = new GameObject("HudView");
                    Object.DontDestroyOnLoad(root);
                }
                return root.transform;
            }
        }

        /// <summary>
        /// A label of the given text and size that follows target, offset by offset.
        /// </summary>
        public GameObject AddItem(string text, Transform target, Type type, int fontSize, Vector3 offset = default(Vector3))
        {
            GameObject go = new GameObject(type.ToString());
            go.transform.parent = Root;
            UILabel label = go.AddComponent<UILabel>();
            label.text = text;
            label.fontSize = fontSize;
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
            GameObject go = new GameObject("title");
            go.transform.parent = parent.transform;
            go.AddComponent<UISprite>();
            return go;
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
            GameObject go = AddItem(string.Empty, target, Type.Pet, 18);
            go.name = "petDeathHead";
            return go;
        }
    }
}
