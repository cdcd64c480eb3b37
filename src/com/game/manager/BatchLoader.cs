/*
 * Loads prefab assets through AssetManager and reports completion through callbacks, not return
 * values. Load counts completions per URL and fires once every URL has answered. LoadUnit loads a
 * model and an optional texture in parallel, using captured flags so that whichever load finishes
 * last builds the result through ConnectModelAndMap. ConnectModelAndMap clones the model, reloads
 * its shaders and applies the texture via setModelTexture. loadModelTexture applies a texture to a
 * model that already exists.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using XLua;

namespace com.game.manager
{
    public class BatchLoader
    {
        [Hotfix]
        public BatchLoader()
        {
        }

        /// <summary>
        /// 批量加载
        /// </summary>
        [Hotfix]
        public static void Load(List<string> urls, BatchLoadCallback callback)
        {
            // Every completion delegate captures this counter, so each finished load raises the
            // same value. The callback fires when the count equals the list size: three URLs fire
            // it on the third completion, in any order. With an empty list the loop never runs and
            // the callback is never invoked.
            int loadedCount = 0;
            for (int i = 0; i < urls.Count; i++)
            {
                // Each URL's result object is ignored and only the completion count matters, so a
                // URL listed twice counts twice.
                AssetManager.Instance.LoadAsset<GameObject>(urls[i], delegate(GameObject obj)
                {
                    loadedCount++;
                    if (loadedCount == urls.Count)
                    {
                        callback.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// 加载单位相关模型、地图
        /// </summary>
        [Hotfix]
        public static void LoadUnit(string modelUrl, string mapUrl, LoadAssetFinish<GameObject> callback, bool isFast = false, bool canInsert = true)
        {
            // A null URL counts as already loaded, so only the other load has to finish; if both
            // URLs are null the callback is never called.
            bool modelUrlLoaded = modelUrl == null;
            bool mapUrlLoaded = mapUrl == null;
            // Stays true unless the model comes from the cache, in which case the cached object is
            // passed on as it is, without cloning.
            bool needInstantiate = true;
            GameObject model = null;
            Texture map = null;

            if (modelUrl != null)
            {
                var cacheGo = AssetManager.Instance.TryGetCache(modelUrl);
                if (cacheGo != null)
                {
                    needInstantiate = false;
                    modelUrlLoaded = true;
                    model = cacheGo;
                    // With a cache hit and no map URL, the callback runs synchronously before
                    // LoadUnit returns; otherwise the map load's delegate finishes the job.
                    if (mapUrlLoaded)
                    {
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                    }
                }
                else
                {
                AssetManager.Instance.LoadAsset<GameObject>(modelUrl, delegate(GameObject obj)
                {
                    modelUrlLoaded = true;
                    model = obj;
                    if (mapUrlLoaded)
                    {
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                    }
                }, isFast: isFast, canInsert: canInsert);
                }
            }
            if (mapUrl != null)
            {
                // The map is loaded as a generic Object and cast afterwards; anything that is not
                // a Texture leaves map null, and the model is delivered without a texture.
                AssetManager.Instance.LoadAsset<Object>(mapUrl, delegate(Object obj)
                {
                    mapUrlLoaded = true;
                    map = obj as Texture;
                    if (modelUrlLoaded)
                    {
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                    }
                }, isFast: isFast, canInsert: canInsert);
            }
        }

        [Hotfix]
        private static GameObject ConnectModelAndMap(GameObject model, Texture map, bool needInstantiate = true)
        {
            // A missing model sends null to the callback even if the texture loaded.
            if (model == null)
            {
                return null;
            }
            if (needInstantiate)
            {
                // Instantiating hands the caller a new copy, so the shader and texture steps don't
                // alter the loaded asset itself.
                model = Object.Instantiate(model);
            }
            ModelEffectManager.ReloadShader(model);
            return setModelTexture(model, map);
        }

        [Hotfix]
        private static GameObject setModelTexture(GameObject modelInstance, Texture map)
        {
            // The texture goes on the SkinnedMeshRenderer of the second child, falling back to the
            // first child. A model with fewer than two children, or with no renderer on either
            // child, is returned unchanged.
            if (map != null && modelInstance.transform.childCount >= 2)
            {
                var child = modelInstance.transform.GetChild(1).gameObject;
                var render = child.GetComponent<SkinnedMeshRenderer>();
                if (render == null)
                {
                    render = modelInstance.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
                }
                if (render != null){
                    // Renderer.materials returns per-renderer material instances, so setting
                    // _MainTex here affects only this model.
                    render.materials[0].SetTexture("_MainTex", map);
                }
            }
            return modelInstance;
        }
        /// <summary>
        /// 加载模型贴图
        /// </summary>
        [Hotfix]
        public static void loadModelTexture(GameObject model, string texUrl, LoadAssetFinish<Object> callback = null)
        {
            AssetManager.Instance.LoadAsset<Object>(texUrl, delegate(Object obj)
            {
                // The callback receives the texture, or null when the asset is not a Texture, in
                // which case the model is left untouched.
                Texture map = obj as Texture;
                setModelTexture(model, map);
                if (callback != null)
                {
                    callback(map);
                }
            });
        }
    }
}
