/*
 * Keeps loaded effect assets alive while the objects using them exist. Setting url retains the
 * asset and adds a static entry. IntervalUpdate later releases and drops each entry whose
 * component has been destroyed.
 */
namespace com.game.module.effect
{
    using com.game.manager;
    using System.Collections.Generic;
    using UnityEngine;

    public class CommonEffectControler : MonoBehaviour
    {
        private string _url;

        private static List<TempVo> controlers = new List<TempVo>();

        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        public static void IntervalUpdate()
        {
            // Walks backward so removing an entry does not skip the next one. A destroyed Unity
            // component compares equal to null.
            for (int i = controlers.Count - 1; i >= 0; i--)
            {
                if (controlers[i].controler == null)
                {
                    AssetManager.Instance.releaseUrl(controlers[i].url, false);
                    controlers.Remove(controlers[i]);
                }
            }
        }

        public static void DoGameObject(GameObject temp, string url)
        {
            ModelEffectManager.ReloadShader(temp);
            NGUITools.AddMissingComponent<CommonEffectControler>(temp).url = url;
        }

        public string url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
                AssetManager.Instance.retainUrl(this.url);
                // Each assignment adds one retain and one entry, and each entry is released once.
                controlers.Add(new TempVo { controler = this, url = this._url });
            }
        }
    }

    public class TempVo
    {
        public CommonEffectControler controler;
        public string url;
    }
}
