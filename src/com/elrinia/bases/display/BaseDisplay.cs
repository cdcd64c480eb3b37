using System;
using com.game.manager;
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
        public GameObject GoName;
        public BaseControler Controller;
        public bool IsUsing;
        /// <summary>
        /// Loads the model ahead of the loading queue.
        /// </summary>
        public bool IsFast;
        public bool cannotAutoPick;
        public bool cannotPick;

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
            if (reset || GoCloth == null)
            {
                CreateMode(vo.ClothUrl);
            }
        }

        protected virtual void CreateMode(string url)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, o => LoadModelCallBack(o, url), null, IsFast || Vo.isFast);
        }

        /// <summary>
        /// The model is there: it goes under the root, the controller is added and the vo's
        /// callback is told. A figure disposed meanwhile takes no model.
        /// </summary>
        protected void LoadModelCallBack(GameObject model, string url)
        {
            if (GoBase == null || Vo == null)
            {
                return;
            }
            if (GoCloth != null)
            {
                UnityEngine.Object.Destroy(GoCloth);
            }
            GoCloth = model != null ? UnityEngine.Object.Instantiate(model) as GameObject : new GameObject("cloth");
            GoCloth.name = "cloth";
            GoCloth.SetActive(true);
            GoCloth.transform.parent = GoBase.transform;
            GoCloth.transform.localPosition = Vector3.zero;
            if (GoCloth.GetComponent<BoxCollider>() == null)
            {
                GoCloth.AddComponent<BoxCollider>();
            }
            AddScript(GoBase);
            addOthersAfterLoadModel();
            if (Vo.ModelLoadCallBack != null)
            {
                Vo.ModelLoadCallBack(this);
            }
        }

        protected virtual void AddScript(GameObject go)
        {
        }

        protected virtual void addOthersAfterLoadModel()
        {
        }

        public virtual void CreateWeapon(string url, string effectUrl)
        {
        }

        /// <summary>
        /// Turns the figure to a direction (degrees around the up axis).
        /// </summary>
        public virtual void ChangeDire(int dire)
        {
            ChangeAngle(dire);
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
