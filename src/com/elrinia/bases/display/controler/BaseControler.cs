using com.elrinia.bases.controller;
using System.Collections.Generic;
using com.game.manager;
using com.game.utils;
using UnityEngine;

namespace com.elrinia.bases.display.controler
{
    /// <summary>
    /// The behaviour on a figure's root object: it holds the figure's parts (action, skills,
    /// attack, AI, move, death) and its name and health bars, and runs Execute each frame
    /// (logic, then move, then render).
    /// </summary>
    public class BaseControler : MonoBehaviour
    {
        public BaseDisplay Me;
        public ActionMgr ACTControler;
        public SkillController SkillController;
        public AttackControllerBase AttackController;
        public BeAttackedControllerBase BeAttackedController;
        public ActionEventController ActionEventController;
        public AiControllerBase AiController;
        public MoveControllerBase MoveController;
        public DeathController DeathController;
        public TrumpTalentSkillController trumpSkillController;
        public GameObject GoName;
        public GameObject GoHealth;
        public GameObject GoBossMsg;
        public GameObject GoDeath;
        public GameObject GoNpcNum;
        public GameObject GoGTH;
        /// <summary>
        /// Who dealt the last blow.
        /// </summary>
        public BaseDisplay killer;
        /// <summary>
        /// The model's alpha now (figures in the way of the camera fade).
        /// </summary>
        protected float curAlpha = 1f;
        /// <summary>
        /// Stunned by a hit until StiffEndTime; hit again before StiffProtectEndTime it isn't
        /// stunned anew.
        /// </summary>
        public bool bStiff;
        public float StiffEndTime;
        public float StiffProtectEndTime;

        private readonly Dictionary<int, GameObject> buffEffects = new Dictionary<int, GameObject>();

        private void Awake()
        {
            ACTControler = GetComponentInChildren<ActionMgr>();
        }

        private void Update()
        {
            Execute();
        }

        protected virtual void Execute()
        {
            Logic();
            Move();
            Render();
        }

        protected virtual void Logic()
        {
        }

        protected virtual void Move()
        {
        }

        protected virtual void Render()
        {
        }

        public virtual void MoveTo(float x, float y, MoveEndCallback callback = null, bool isLookAt = false)
        {
        }

        public T GetMeByType<T>() where T : BaseDisplay
        {
            return Me as T;
        }

        /// <summary>
        /// Stops the figure's walk (only a figure that walks has one).
        /// </summary>
        public void StopWalk(bool callEndBack = true)
        {
            ActionControler action = this as ActionControler;
            if (action != null)
            {
                action.StopWalk(callEndBack);
            }
        }

        /// <summary>
        /// Shows or takes off the effect of a buff on the figure (one of each effect at a time);
        /// follow puts it under the figure so it moves with it.
        /// </summary>
        public void SetBuffEffect(int effectId, bool show, bool follow)
        {
            GameObject effect;
            if (buffEffects.TryGetValue(effectId, out effect))
            {
                buffEffects.Remove(effectId);
                if (effect != null)
                {
                    Destroy(effect);
                }
            }
            if (!show)
            {
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(effectId.ToString()), o =>
            {
                GameObject go = o != null ? Instantiate(o) : new GameObject(effectId.ToString());
                go.SetActive(true);
                if (follow)
                {
                    go.transform.parent = transform;
                }
                go.transform.position = transform.position;
                buffEffects[effectId] = go;
            });
        }

        /// <summary>
        /// The figure falls: its death action plays, whose end event removes or revives it.
        /// </summary>
        public void DoDeath()
        {
            if (ACTControler != null)
            {
                ACTControler.SetImmediately("die");
            }
        }

        public void SetGoNameVisible(bool visible)
        {
            if (GoName != null)
            {
                GoName.SetActive(visible);
            }
        }

        /// <summary>
        /// Me stays: the figure's root goes only at the frame's end, and until then Update sees
        /// its display without a vo (as CheackAlpha expects).
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
