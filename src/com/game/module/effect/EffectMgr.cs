/*
 * Keeps the game's live effects in one list and builds each one from a loaded prefab. The public
 * Create methods fill an Effect with its URL, place, target and callbacks. The private Create
 * loads the asset, instantiates it under the target or at a world point, records it in effects,
 * and starts a removal timer for effects that go by themselves. Every removal goes through Remove,
 * which takes the effect out of the list and destroys its object; only a timed end also calls the
 * played callback. An effect counts as live from the moment its asset has loaded until Remove.
 */
namespace com.game.module.effect
{
    using System.Collections.Generic;
    using com.elrinia.bases.controller;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using UnityEngine;

    /// <summary>
    /// Makes and removes the game's effects: UI effects (on the top UI layer), main effects (in
    /// the scene at a point or following an object), skill effects, story effects and the hit
    /// flash. An effect that goes by itself is removed after its life time and then calls its end
    /// callback.
    /// </summary>
    public class EffectMgr
    {
        /// <summary>
        /// One shared instance; every effect lives in its list.
        /// </summary>
        public static EffectMgr Instance = new EffectMgr();

        /// <summary>
        /// Effects whose object exists and hasn't been removed yet. Remove checks against this
        /// list, which keeps an effect from being ended twice.
        /// </summary>
        private List<Effect> effects = new List<Effect>();
        /// <summary>
        /// The latest story movie effect per key. An entry stays after its effect is removed, and a
        /// new effect with the same key replaces it.
        /// </summary>
        private Dictionary<string, Effect> storyMovieEffects = new Dictionary<string, Effect>();

        public GameObject CreateUIEffect(string id, Vector3 pos, Effect.EffectCallback playedCallback = null, bool autoDestroy = true,
            Effect.EffectCreateCallback createdCallback = null, bool needCache = false, bool isLoop = false, bool keepScale = false,
            bool keepPosition = false, bool playDefaultSound = true, bool isFullScreen = false)
        {
            Effect effect = new Effect
            {
                Id = id,
                URL = id.EndsWith(".assetbundle") ? id : UrlUtils.GetUIEffectUrl(id),
                BasePosition = pos,
                AutoDestroy = autoDestroy,
                PlayedCallback = playedCallback,
                CreatedCallback = createdCallback,
                NeedCache = needCache,
                Target = ViewTree.GetLayer(ViewLayer.TopLayer)
            };
            // false means that, without a target, the effect isn't made at all.
            return Create(effect, false);
        }

        public GameObject CreateMainEffect(string id, Vector3 pos, bool autoDestroy = true, Effect.EffectCallback playedCallback = null,
            bool needCache = true, float delayTime = 0f, float rotationY = 0f, Effect.EffectCreateCallback createdCallback = null,
            bool playDefaultSound = false, bool keepScale = true, bool needRotation = true)
        {
            Effect effect = new Effect
            {
                Id = id,
                URL = UrlUtils.GetMainEffectUrl(id),
                BasePosition = pos,
                EulerAngles = new Vector3(0, rotationY, 0),
                AutoDestroy = autoDestroy,
                PlayedCallback = playedCallback,
                CreatedCallback = createdCallback,
                NeedCache = needCache,
                DelayTime = delayTime
            };
            // true means the effect is placed at the world point when no target is set.
            return Create(effect, true);
        }

        public GameObject CreateMainFollowEffect(string id, GameObject target, Vector3 offset, bool autoDestroy = true,
            Effect.EffectCallback playedCallback = null, Effect.EffectCreateCallback createdCallback = null, bool useCache = true,
            bool playDefaultSound = false, bool needRotation = false)
        {
            Effect effect = new Effect
            {
                Id = id,
                URL = UrlUtils.GetMainEffectUrl(id),
                Target = target,
                Offset = offset,
                AutoDestroy = autoDestroy,
                PlayedCallback = playedCallback,
                CreatedCallback = createdCallback,
                NeedCache = useCache,
                NeedRotationForMain = needRotation
            };
            // Not in the scene: with a null target nothing is made.
            return Create(effect, false);
        }

        public void CreateSkillEffect(Effect effect, bool isBullet, bool needLookAt, bool playDefaultSound)
        {
            // A skill effect with a target is placed under it; one without a target is placed at
            // its world position.
            Create(effect, effect.Target == null);
        }

        public void CreateStorySceneEffect(string id, Vector3 pos, Effect.EffectCallback playedCallback, Effect.EffectCreateCallback createdCallback, bool autoDestroy)
        {
            // A cached main effect with no delay and no rotation.
            CreateMainEffect(id, pos, autoDestroy, playedCallback, true, 0f, 0f, createdCallback);
        }

        /// <summary>
        /// A story's full-screen effect, kept by its key until it has played.
        /// </summary>
        public void CreateStoryMovieEffect(string key, Vector3 pos)
        {
            Effect effect = new Effect
            {
                Id = key,
                URL = UrlUtils.GetMainEffectUrl(key),
                BasePosition = pos,
                AutoDestroy = true
            };
            // Recorded before loading, so IsStoryMovieEffectStopped can find the key at once.
            storyMovieEffects[key] = effect;
            Create(effect, true);
        }

        public bool IsStoryMovieEffectStopped(string key)
        {
            Effect effect;
            // True when the key was never used or its effect isn't in the live list. That holds
            // both after removal and before the asset has loaded.
            return !storyMovieEffects.TryGetValue(key, out effect) || !effects.Contains(effect);
        }

        /// <summary>
        /// The hit effect of the skill that struck (its action's target effect) over the figure;
        /// a skill without one shows nothing and ends at once.
        /// </summary>
        public void ShowBeAttackedEffect(ActionVo actionVo, Vector3 pos, Quaternion rotation, float lifeTime, Effect.EffectCallback playedCallback)
        {
            SysSkillActionVo actionConfig = BaseDataMgr.instance.GetSysSkillActionVo(actionVo.SkillId);
            // A missing action config or an empty tar_eff ends at once: the callback runs right
            // away and nothing is made.
            if (actionConfig == null || actionConfig.tar_eff == null || actionConfig.tar_eff.Length == 0)
            {
                if (playedCallback != null)
                {
                    playedCallback();
                }
                return;
            }
            // Only the first target effect is shown.
            string id = actionConfig.tar_eff[0].ToString();
            Effect effect = new Effect
            {
                Id = id,
                URL = UrlUtils.GetSkillEffectUrl(id),
                BasePosition = pos,
                EulerAngles = rotation.eulerAngles,
                AutoDestroy = true,
                LifeTime = lifeTime,
                PlayedCallback = playedCallback
            };
            Create(effect, true);
        }

        /// <summary>
        /// A new object of a main effect, owned by the caller.
        /// </summary>
        public GameObject GetMainEffectGameObject(string id, int index)
        {
            // result is set inside the load callback; the method returns whatever result holds
            // when LoadAsset returns. The object never enters effects, so RemoveEffect and the
            // Clear methods never touch it.
            GameObject result = null;
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(id), prefab =>
            {
                if (prefab != null)
                {
                    result = Object.Instantiate(prefab);
                    result.name = id;
                    result.SetActive(true);
                }
            });
            return result;
        }

        /// <summary>
        /// Loads an effect bundle ahead of use.
        /// </summary>
        public void CacheEffect(string url, Effect.EffectCreateCallback callback)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, prefab =>
            {
                if (callback != null)
                {
                    callback(prefab);
                }
            });
        }

        /// <summary>
        /// Removes the effects whose id, asset or object name is key (all of them, or with
        /// firstOnly the first).
        /// </summary>
        public void RemoveEffect(string key, bool firstOnly = false)
        {
            for (int i = 0; i < effects.Count; i++)
            {
                Effect effect = effects[i];
                // key is matched against the id, the URL and the object's name, so any one of them
                // finds the effect.
                if (effect.Id == key || effect.URL == key || (effect.GameObject != null && effect.GameObject.name == key))
                {
                    // false: a removal by key never calls the played callback.
                    Remove(effect, false);
                    // Remove shrank the list, so the index steps back to check the entry that
                    // moved into this slot. With [a, b] and a matching at 0, b is checked next, at
                    // 0.
                    i--;
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
        }

        public void RemoveAllUIEffect()
        {
            GameObject uiLayer = ViewTree.GetLayer(ViewLayer.TopLayer);
            // ToArray walks a copy, so Remove can shrink effects during the loop.
            foreach (Effect effect in effects.ToArray())
            {
                // Only effects whose target is the top layer match, as CreateUIEffect sets it.
                if (effect.Target == uiLayer)
                {
                    Remove(effect, false);
                }
            }
        }

        /// <summary>
        /// Removes the effects of a skill caster (when it goes).
        /// </summary>
        public void Clear(SkillController skillController)
        {
            foreach (Effect effect in effects.ToArray())
            {
                if (effect.SkillController == skillController)
                {
                    Remove(effect, false);
                }
            }
        }

        /// <summary>
        /// Removes the effects that follow an object.
        /// </summary>
        public void ClearFoTarget(GameObject target)
        {
            foreach (Effect effect in effects.ToArray())
            {
                if (effect.Target == target)
                {
                    Remove(effect, false);
                }
            }
        }

        private GameObject Create(Effect effect, bool inScene)
        {
            AssetManager.Instance.LoadAsset<GameObject>(effect.URL, prefab =>
            {
                // Nothing is made when the asset didn't load, or when an effect that needs a
                // target has none; such an effect never enters the list.
                if (prefab == null || (!inScene && effect.Target == null))
                {
                    return;
                }
                GameObject go = Object.Instantiate(prefab);
                // The object is named by the effect's id, so RemoveEffect can also find it by
                // object name.
                go.name = effect.Id ?? prefab.name;
                if (effect.Target != null)
                {
                    // Under a target, BasePosition plus Offset is a local position; without one it
                    // is a world position.
                    go.transform.parent = effect.Target.transform;
                    go.transform.localPosition = effect.BasePosition + effect.Offset;
                }
                else
                {
                    go.transform.position = effect.BasePosition + effect.Offset;
                }
                // These Euler angles are world angles, set after parenting.
                go.transform.eulerAngles = effect.EulerAngles;
                go.SetActive(true);
                effect.GameObject = go;
                // The effect is added before CreatedCallback, so it is already live and removable
                // inside the callback.
                effects.Add(effect);
                if (effect.CreatedCallback != null)
                {
                    effect.CreatedCallback(go);
                }
                if (effect.AutoDestroy)
                {
                    // Removed DelayTime plus LifeTime after creation; 0.5 and 2 give 2.5. played
                    // is true, so PlayedCallback runs, unless the effect was removed earlier.
                    vp_Timer.In(effect.DelayTime + effect.LifeTime, () => Remove(effect, true));
                }
            });
            // effect.GameObject is set only inside the load callback, so this returns whatever it
            // holds when LoadAsset returns.
            return effect.GameObject;
        }

        private void Remove(Effect effect, bool played)
        {
            // An effect already removed or never created stops here, so a timer that fires after a
            // manual removal does nothing.
            if (!effects.Remove(effect))
            {
                return;
            }
            if (effect.GameObject != null)
            {
                Object.Destroy(effect.GameObject);
                effect.GameObject = null;
            }
            if (played && effect.PlayedCallback != null)
            {
                effect.PlayedCallback();
            }
        }
    }
}
