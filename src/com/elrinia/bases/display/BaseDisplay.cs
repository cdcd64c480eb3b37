using System;
using com.game;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.SystemSetting;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using UnityEngine;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// A figure on the map: the root object (GoBase) at the vo's place, the model (GoCloth)
    /// loaded from the vo's ClothUrl under it, and the controller behaviour on the root.
    /// </summary>
    public class BaseDisplay
    {
        public DisplayVo Vo;
        public GameObject GoBase;
        public GameObject GoCloth;
        public GameObject GoMount;
        public GameObject GoWeapon;
        public GameObject GoName;
        public BaseControler Controller;
        public bool IsUsing;
        /// <summary>
        /// Loads the model ahead of the loading queue.
        /// </summary>
        public bool IsFast;
        public bool cannotAutoPick;
        public bool cannotPick;
        /// <summary>
        /// Set while the figure can't be seen or targeted (an action event hides it).
        /// </summary>
        public bool NoBeFind;
        public bool IsShowWingEffect = true;
        public GameObject GoCharger;
        public GameObject GamiEffectObj;
        public GameObject GoFashionStrenEffect;
        public GameObject GoWeaponStrenEffect;
        public GameObject _footShadowGameObject;
        public GameObject GoWing;
        /// <summary>
        /// The direction the figure faces (degrees around the up axis).
        /// </summary>
        public int CurDire;
        /// <summary>
        /// While the figure's birth show plays it doesn't speak.
        /// </summary>
        public bool IsBorning;
        /// <summary>
        /// Set once the model stands under the root; cleared to load it again.
        /// </summary>
        protected bool isCreatedModeSucced;
        /// <summary>
        /// Set when the model changed, so the camera's aim on it is worked out again.
        /// </summary>
        protected bool isCameraPointChanged = true;
        /// <summary>
        /// The model and texture bundles being loaded.
        /// </summary>
        protected string _modelUrl;
        protected string _modelMUrl;
        /// <summary>
        /// Whether the model (and the weapon) shown are a fight spirit's instead of the role's.
        /// </summary>
        protected bool isSpirit;
        protected bool isSpiritWeapon;

        public int Type
        {
            get { return Vo != null ? Vo.Type : 0; }
        }

        public string Key
        {
            get { return Vo != null ? Vo.Key : null; }
        }

        protected virtual string SortingLayer
        {
            get { return "Default"; }
        }

        public DisplayVo GetVo()
        {
            return Vo;
        }

        public T GetMeVoByType<T>() where T : DisplayVo
        {
            return Vo as T;
        }

        public T GetMeByType<T>() where T : BaseDisplay
        {
            return this as T;
        }

        /// <summary>
        /// Takes the vo, puts the root object at its place and loads its model. With reset false
        /// an existing model is kept.
        /// </summary>
        public virtual void SetVo(DisplayVo vo, bool reset = true)
        {
            Vo = vo;
            IsUsing = true;
            if (GoBase == null)
            {
                GoBase = new GameObject(vo.Key);
            }
            GoBase.transform.position = new Vector3(vo.X, 0, vo.Y);
            if (reset || !isCreatedModeSucced)
            {
                CreateMode(vo.ClothUrl);
            }
        }

        protected virtual void CreateMode(string url)
        {
            _modelUrl = url;
            _modelMUrl = Vo.Mapping;
            BatchLoader.LoadUnit(_modelUrl, _modelMUrl, o => LoadModelCallBack(o, url), IsFast || Vo.isFast);
        }

        /// <summary>
        /// The model (a copy of its asset, with its texture) is there: it goes under the root with
        /// its action player, the controller is added and the vo's callback is told. A figure
        /// disposed meanwhile takes no model.
        /// </summary>
        protected void LoadModelCallBack(GameObject model, string url)
        {
            if (GoBase == null || Vo == null)
            {
                if (model != null)
                {
                    UnityEngine.Object.Destroy(model);
                }
                return;
            }
            if (GoCloth != null)
            {
                UnityEngine.Object.Destroy(GoCloth);
            }
            GoCloth = model != null ? model : new GameObject("cloth", typeof(Animation));
            GoCloth.name = Vo.Key;
            GoCloth.SetActive(true);
            isCreatedModeSucced = true;
            isCameraPointChanged = true;
            GoCloth.transform.parent = GoBase.transform;
            GoCloth.transform.localPosition = Vector3.zero;
            if (GoCloth.GetComponent<BoxCollider>() == null)
            {
                GoCloth.AddComponent<BoxCollider>();
            }
            ActionMgr action = GoCloth.GetComponent<ActionMgr>() ?? GoCloth.AddComponent<ActionMgr>();
            AddScript(GoBase);
            action.InitAnimation(Vo.ModelID ?? string.Empty);
            if (Controller != null)
            {
                Controller.ACTControler = action;
            }
            if (!string.IsNullOrEmpty(Vo.weaponUrl))
            {
                CreateWeapon(Vo.weaponUrl, Vo.weaponEffectUrl);
            }
            addOthersAfterLoadModel();
            if (Vo.ModelLoadCallBack != null)
            {
                CoroutineManager.StartCoroutine(ModelLoadCallBackLater(Vo));
            }
        }

        /// <summary>
        /// The vo's callback runs a frame later, when the parts the figure adds over frames (its
        /// controller) are there, as a reused monster display calls it.
        /// </summary>
        private System.Collections.IEnumerator ModelLoadCallBackLater(DisplayVo vo)
        {
            yield return 0;
            // a figure disposed meanwhile (its map left in that frame), or whose root went with the scene of the map left,
            // is told nothing, as it takes no model
            if (Vo != null && GoBase != null && vo.ModelLoadCallBack != null)
            {
                vo.ModelLoadCallBack(this);
            }
        }

        protected virtual void AddScript(GameObject go)
        {
        }

        protected virtual void addOthersAfterLoadModel()
        {
        }

        /// <summary>
        /// Loads the weapon model into the model's hand (a child of the model).
        /// </summary>
        public virtual void CreateWeapon(string url, string effectUrl)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, o =>
            {
                if (GoCloth == null)
                {
                    return;
                }
                if (GoWeapon != null)
                {
                    UnityEngine.Object.Destroy(GoWeapon);
                }
                GoWeapon = o != null ? UnityEngine.Object.Instantiate(o) : new GameObject("weapon");
                GoWeapon.name = "weapon";
                GoWeapon.transform.parent = GoCloth.transform;
                CheckWeaponVisible();
            });
        }

        /// <summary>
        /// The weapon shows while the figure holds one.
        /// </summary>
        public void CheckWeaponVisible()
        {
            if (GoWeapon != null)
            {
                GoWeapon.SetActive(Vo != null && Vo.WeaponId != 0);
            }
        }

        /// <summary>
        /// Turns the figure to a direction (degrees around the up axis).
        /// </summary>
        public virtual void ChangeDire(int dire)
        {
            CurDire = dire;
            ChangeAngle(dire);
        }

        public void setVisible(bool visible, bool withName = true)
        {
            if (GoBase != null)
            {
                GoBase.SetActive(visible);
            }
            if (withName && Controller != null)
            {
                Controller.SetGoNameVisible(visible);
            }
        }

        /// <summary>
        /// Wears another outfit: the model is loaded again.
        /// </summary>
        public void ChangeFashion(uint fashionId, byte star)
        {
            Vo.fashionId = fashionId;
            Vo.FashionStar = star;
            isCreatedModeSucced = false;
            CreateMode(Vo.ClothUrl);
        }

        public void ChangeWeapon(uint weaponId, byte star)
        {
            Vo.WeaponId = weaponId;
            Vo.WeaponStar = star;
            if (GoCloth != null && !string.IsNullOrEmpty(Vo.weaponUrl))
            {
                CreateWeapon(Vo.weaponUrl, Vo.weaponEffectUrl);
            }
            CheckWeaponVisible();
        }

        public void ChangeWing(uint wingId, byte star)
        {
            Vo.WingId = wingId;
            Vo.WingStar = star;
            GoWing = LoadPart(GoWing, Vo.wingModelUrl, "wing");
        }

        /// <summary>
        /// Rides another mount (0 gets off); the figure sits on it.
        /// </summary>
        public void ChangeMount(uint mountId, byte grade = 0, byte star = 0, uint ratio = 0, bool force = false, bool showEffect = false)
        {
            if (!force && mountId == Vo.MountId && grade == Vo.MountGrade)
            {
                return;
            }
            Vo.MountId = mountId;
            Vo.MountGrade = grade;
            Vo.MountRatio = ratio;
            GoMount = LoadPart(GoMount, Vo.mountUrl, "mount");
            isCameraPointChanged = true;
        }

        /// <summary>
        /// Puts the model of url (none when empty) under the model in place of old.
        /// </summary>
        private GameObject LoadPart(GameObject old, string url, string name)
        {
            if (old != null)
            {
                UnityEngine.Object.Destroy(old);
            }
            if (string.IsNullOrEmpty(url) || GoCloth == null)
            {
                return null;
            }
            GameObject part = null;
            AssetManager.Instance.LoadAsset<GameObject>(url, o =>
            {
                part = o != null ? UnityEngine.Object.Instantiate(o) : new GameObject(name);
                part.name = name;
                part.SetActive(true);
                part.transform.parent = GoCloth.transform;
            });
            return part;
        }

        public void ChangeAngle(float angle)
        {
            if (GoBase != null)
            {
                GoBase.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);
            }
        }

        public virtual void CheckHide()
        {
        }

        /// <summary>
        /// Puts the figure at (x, y) of the map (world units).
        /// </summary>
        public void Pos(float x, float y)
        {
            if (Vo != null)
            {
                Vo.X = x;
                Vo.Y = y;
            }
            if (GoBase != null)
            {
                GoBase.transform.position = new Vector3(x, GoBase.transform.position.y, y);
            }
        }

        /// <summary>
        /// Stands the model on the root object's spot (a model may come offset).
        /// </summary>
        protected void SetStandClothGoPosition()
        {
            if (GoCloth != null)
            {
                GoCloth.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Whether master (this figure when null) is another player that the setting hides.
        /// </summary>
        protected bool IsHidePlayer(BaseDisplay master)
        {
            BaseDisplay display = master ?? this;
            return display.Type == 100 && display != AppMap.Instance.me && Singleton<SystemSettingMode>.Instance.HidePlayer;
        }

        public void ShowFootShadow(bool show)
        {
            if (_footShadowGameObject != null)
            {
                _footShadowGameObject.SetActive(show);
            }
        }

        public void SetFashionEffectVisible(bool visible)
        {
            if (GoFashionStrenEffect != null)
            {
                GoFashionStrenEffect.SetActive(visible);
            }
        }

        /// <summary>
        /// The flash of a hit on the model.
        /// </summary>
        public void StartShowModelBeAttackedEffect()
        {
            if (GoCloth != null)
            {
                ModelEffectManager.ShowSpriteColorEffect(GoCloth, Color.red);
            }
        }

        /// <summary>
        /// The fighting aura of the figure's charger (made once, kept while fighting).
        /// </summary>
        public void CreatChargerEffect(uint chargerModelId)
        {
            if (GoCharger != null || chargerModelId == 0 || GoBase == null)
            {
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(chargerModelId.ToString()), o =>
            {
                if (GoBase == null || GoCharger != null)
                {
                    return;
                }
                GoCharger = o != null ? UnityEngine.Object.Instantiate(o) : new GameObject("charger");
                GoCharger.SetActive(true);
                GoCharger.transform.parent = GoBase.transform;
                GoCharger.transform.localPosition = Vector3.zero;
            });
        }

        public void DestoryChargerEffect()
        {
            if (GoCharger != null)
            {
                UnityEngine.Object.Destroy(GoCharger);
                GoCharger = null;
            }
        }

        public virtual void Dispose()
        {
            IsUsing = false;
            if (Controller != null)
            {
                Controller.Dispose();
                Controller = null;
            }
            if (GoBase != null)
            {
                UnityEngine.Object.Destroy(GoBase);
                GoBase = null;
            }
            GoCloth = null;
            Vo = null;
        }
    }
}
