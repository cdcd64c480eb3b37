/*
 * Drives one monster-head entry built from a soul-color record. The constructor points the child
 * icon sprite at the monster head atlas, renames the object to the record's color and starts
 * loading a UI effect under it. The effect arrives asynchronously, so showEffect and HideEffect do
 * nothing until the load callback has stored effectGo. setLight grays or restores both sprites.
 */
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    class SoulMonsterItem
    {
        public GameObject effectGo;

        public GameObject go;
        public com.game.data.SysSoulColor data;

        private UISprite icon;
        private UISprite effect;
        public string name;
        private bool isLoadingEffect;

        public SoulMonsterItem(GameObject _go, com.game.data.SysSoulColor _data)
        {
            this.go = _go;
            name = _go.name;
            this.data = _data;
            Transform tmp = this.go.transform;
            icon = NGUITools.FindInChild<UISprite>(tmp.gameObject, "icon");
            effect = NGUITools.FindInChild<UISprite>(tmp.gameObject, "effect_background");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            icon.spriteName = data.icon+"";
            icon.transform.localScale =  new Vector3(1.5f,1.5f,1.5f);
            icon.transform.localPosition = new Vector3(0, 5, 0);
            NGUITools.SetActive(icon, true);

            // The object's name becomes the color value, so it no longer matches the name field
            // captured above.
            go.name = data.color+"";
            if(effectGo == null && !isLoadingEffect)
            {
                loadEffect(go,"30078");
                isLoadingEffect = true;
            }
        }

        public void setLight(bool isLight)
        {
            icon.IsGray =!isLight;
            effect.IsGray =!isLight;
        }

        public void showEffect()
        {
            // Turning the effect off before on makes it re-enter its enabled state, which restarts
            // it when it is already visible.
            if(effectGo != null)
            {
                effectGo.SetActive(false);
                effectGo.SetActive(true);
            }
        }

        public void HideEffect()
        {
            if(effectGo != null)
            {
                effectGo.SetActive(false);
            }
        }

        void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject prefab) =>
            {
                // Unity's overloaded null check is true once the parent has been destroyed, so a
                // late callback does not attach an effect to a dead object.
                if (parent == null)
                {
                    return;
                }
                if (prefab != null)
                {
                    if (data == null)
                    {
                        return;
                    }
                    GameObject effect = GameObject.Instantiate(prefab);
                    CommonEffectControler.DoGameObject(effect, url);
                    // Kept hidden until showEffect activates it.
                    effect.SetActive(false);
                    effect.name = effectId;
                    // Assigning transform.parent keeps the world scale, which changes the local
                    // scale under a scaled parent; restoring the prefab's local scale undoes that.
                    Vector3 baseScale = effect.transform.localScale;
                    effect.transform.parent = parent.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = baseScale;
                    effect.transform.localEulerAngles = Vector3.zero;
                    this.effectGo = effect;
    

                    isLoadingEffect = false;
                }
            }, null, true, true, false, false, true);

        }

    }
}
