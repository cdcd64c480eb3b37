using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.game.module.test;

namespace com.game.manager
{
    /// <summary>
    /// 加载资源回调
    /// </summary>
    /// <param name="objList">加载后的obj列表</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetsFinish<T>(List<T> objList) where T : UnityEngine.Object;

    /// <summary>
    /// Takes no arguments. Callers only learn that the batch has ended, not what was loaded.
    /// </summary>
    public delegate void BatchLoadCallback();

    /// <summary>
    /// 场景跳转时回调
    /// </summary>
    /// <param name="param">当前要显示进度条</param>
    [XLua.CSharpCallLua]
    public delegate void LoadSceneCallBack(string param);

    /// <summary>
    /// Loads assets from the resource folder (Application.streamingAssetsPath + "/" + url), each
    /// bundle file once, and hands them to the callback before LoadAsset returns. A missing model
    /// or effect gives an empty inactive object in its place; a missing view layout gives null.
    /// </summary>
    public class AssetManager : Singleton<AssetManager>
    {
        private Dictionary<string, AssetBundleLoader> loaders = new Dictionary<string, AssetBundleLoader>();
        private Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
        /// <summary>
        /// Objects kept by url until the next ClearGCache (a map change).
        /// </summary>
        private Dictionary<string, UnityEngine.Object> gCache = new Dictionary<string, UnityEngine.Object>();
        private Dictionary<string, int> retainCounts = new Dictionary<string, int>();

        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// fileName names the asset inside the bundle (the main asset when null). The flags are the
        /// loading queue's and cache's hints; loading here is immediate, so they change nothing.
        /// </summary>
        public void LoadAsset<T>(string url, LoadAssetFinish<T> callback, string fileName = null, bool isFast = false, bool canInsert = true,
            bool nextUseCache = false, bool noPool = false, bool isCache = false) where T : UnityEngine.Object
        {
            T asset = null;
            AssetBundleLoader loader = GetLoader(url);
            if (loader.assetBundle != null)
            {
                asset = loader.assetBundle.LoadAsset(fileName ?? string.Empty, typeof(T)) as T;
            }
            else if ((typeof(T) == typeof(GameObject) || typeof(T) == typeof(UnityEngine.Object)) && !url.StartsWith("UI/"))
            {
                asset = GetPlaceholder(url) as T;
            }
            if (callback != null && (url.StartsWith("Model/") || url.StartsWith("Effect/")))
            {
                // a model or effect comes from its bundle on a later frame, as the loader's callers expect
                CoroutineManager.StartCoroutine(CallBackLater(callback, asset));
            }
            else if (callback != null)
            {
                callback(asset);
            }
        }

        private IEnumerator CallBackLater<T>(LoadAssetFinish<T> callback, T asset) where T : UnityEngine.Object
        {
            yield return null;
            callback(asset);
        }

        private AssetBundleLoader GetLoader(string url)
        {
            AssetBundleLoader loader;
            if (loaders.TryGetValue(url, out loader) && loader.state == DownLoadState.Loaded)
            {
                return loader;
            }
            loader = new AssetBundleLoader(url);
            string path = Application.streamingAssetsPath + "/" + url;
            if (File.Exists(path))
            {
                loader.assetBundle = AssetBundle.LoadFromFile(path);
            }
            loader.state = loader.assetBundle != null ? DownLoadState.Loaded : DownLoadState.LoadFailure;
            if (loader.state == DownLoadState.Loaded)
            {
                loaders[url] = loader;
            }
            else
            {
                Debug.LogWarning("资源不存在: " + url);
            }
            return loader;
        }

        private GameObject GetPlaceholder(string url)
        {
            GameObject go;
            if (!placeholders.TryGetValue(url, out go) || go == null)
            {
                if (url.StartsWith("Model/"))
                {
                    // a model's prefab is active, so its clones start active as a loaded model's do (the
                    // maid view plays their idle clip through GetComponentInChildren); as a layout asset
                    // it has no life cycle of its own
                    go = (GameObject)AssetBundle.LoadFromMemory(System.Text.Encoding.UTF8.GetBytes(".: Animation")).mainAsset;
                    go.name = Path.GetFileNameWithoutExtension(url);
                }
                else
                {
                    go = new GameObject(Path.GetFileNameWithoutExtension(url));
                    go.SetActive(false);
                }
                // an effect carries its controller and a model its animation, as their callers read them;
                // the animation has the clips whose end events the game waits for (the fall, the win),
                // so the action table gives them their events
                if (url.StartsWith("Effect/"))
                {
                    go.AddComponent<com.game.module.effect.EffectControler>();
                }
                else if (url.StartsWith("Model/"))
                {
                    Animation animation = go.GetComponent<Animation>();
                    animation.AddClip(new AnimationClip(), ActionState.NAME_DEATH);
                    animation.AddClip(new AnimationClip(), ActionState.NAME_Win);
                }
                UnityEngine.Object.DontDestroyOnLoad(go);
                placeholders[url] = go;
            }
            return go;
        }

        /// <summary>
        /// Loads the map's scene (and the preload bundles, handed back in the loader's data) and
        /// calls back on a later frame, when the scene is there.
        /// </summary>
        public AssetBundleLoader LoadSceneLevel(uint sceneName, LoadAssetFinish<UnityEngine.Object> callback, List<AssetBundleLoader> preloadList)
        {
            AssetBundleLoader loader = new AssetBundleLoader("Scene/" + sceneName + ".assetbundle");
            loader.assetName = sceneName.ToString();
            loader.data = preloadList;
            loader.state = DownLoadState.Loaded;
            CoroutineManager.StartCoroutine(LoadScene(loader, callback));
            return loader;
        }

        private IEnumerator LoadScene(AssetBundleLoader loader, LoadAssetFinish<UnityEngine.Object> callback)
        {
            yield return null;
            Application.LoadLevel(loader.assetName);
            // The scene's own objects (its Map with the stages) come from the scene file, when the
            // build ships one.
            AssetBundle bundle = GetLoader(loader.fileName).assetBundle;
            GameObject scene = bundle != null ? bundle.mainAsset as GameObject : null;
            if (scene != null)
            {
                UnityEngine.Object.Instantiate(scene);
            }
            yield return null;
            if (callback != null)
            {
                callback(null);
            }
        }

        /// <summary>
        /// The cached object of a url (kept by AddGCache, or the main asset of a loaded bundle), or
        /// null.
        /// </summary>
        public GameObject TryGetCache(string url)
        {
            UnityEngine.Object cached;
            if (gCache.TryGetValue(url, out cached))
            {
                return cached as GameObject;
            }
            AssetBundleLoader loader;
            if (loaders.TryGetValue(url, out loader) && loader.assetBundle != null)
            {
                return loader.assetBundle.LoadAsset(string.Empty, typeof(GameObject)) as GameObject;
            }
            return null;
        }

        /// <summary>
        /// Keeps a bundle loaded elsewhere (a preloaded map) for the loads of its url.
        /// </summary>
        public void AddCache(AssetBundleLoader loader)
        {
            if (loader != null && loader.fileName != null && loader.assetBundle != null)
            {
                loaders[loader.fileName] = loader;
            }
        }

        public void AddGCache(string url, UnityEngine.Object obj)
        {
            gCache[url] = obj;
        }

        public void ClearGCache()
        {
            gCache.Clear();
        }

        /// <summary>
        /// One more user of the url's bundle.
        /// </summary>
        public void retainUrl(string url)
        {
            // A null url (a view bound into another) names no bundle: no count is kept.
            if (url == null)
            {
                return;
            }
            int count;
            retainCounts.TryGetValue(url, out count);
            retainCounts[url] = count + 1;
        }

        /// <summary>
        /// One user less; the last one unloads the bundle (with its objects when unloadAll).
        /// </summary>
        public void releaseUrl(string url, bool unloadAll)
        {
            int count;
            if (url == null || !retainCounts.TryGetValue(url, out count))
            {
                return;
            }
            if (count > 1)
            {
                retainCounts[url] = count - 1;
                return;
            }
            retainCounts.Remove(url);
            AssetBundleLoader loader;
            if (loaders.TryGetValue(url, out loader))
            {
                loaders.Remove(url);
                loader.UnloadAssetBundle(unloadAll);
            }
        }
    }
}
