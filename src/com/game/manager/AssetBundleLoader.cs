using System;
using UnityEngine;
using XLua;
using com.game.data;
using com.game.module.test;

namespace com.game.manager
{
    /// <summary>
    /// 下载状态
    /// </summary>
    public enum DownLoadState
    {
        /// <summary>
        /// 开始
        /// </summary>
        Init,
        /// <summary>
        /// 下载中
        /// </summary>
        Loading,
        /// <summary>
        /// 下载后存储
        /// </summary>
        Loaded,
        /// <summary>
        /// 下载后存储完成
        /// </summary>
        Stored,
        /// <summary>
        /// 下载失败
        /// </summary>
        LoadFailure,
        /// <summary>
        /// 存储失败
        /// </summary>
        StoreFailure,
        /// <summary>
        /// 资源直接来自缓存
        /// </summary>
        Cached,
    }

    /// <summary>
    /// CSharpCallLua lets xLua build an adapter, so a Lua function can be passed wherever this
    /// delegate is expected.
    /// </summary>
    [CSharpCallLua]
    public delegate void LoadAssetBundleFinish(AssetBundleLoader obj);


    /// <summary>
    /// The generic constraint limits T to Unity engine objects, meaning loaded assets.
    /// </summary>
    [CSharpCallLua]
    public delegate void LoadAssetFinish<T>(T obj) where T : UnityEngine.Object;

    /// <summary>
    /// One bundle file and its loading state. data and data2 carry what belongs with it (a map's
    /// scene loader holds the preload loaders).
    /// </summary>
    public class AssetBundleLoader
    {
        /// <summary>
        /// The url of the file.
        /// </summary>
        public string fileName;
        /// <summary>
        /// The scene a scene loader loads.
        /// </summary>
        public string assetName;
        public DownLoadState state = DownLoadState.Init;
        public object data;
        public object data2;
        public AssetBundle assetBundle;

        public AssetBundleLoader(string fileName)
        {
            this.fileName = fileName;
        }

        public void UnloadAssetBundle(bool unloadAllLoadedObjects)
        {
            if (assetBundle != null)
            {
                assetBundle.Unload(unloadAllLoadedObjects);
                assetBundle = null;
            }
        }
    }
}

