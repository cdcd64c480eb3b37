using com.elrinia.bases.controller;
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

        public virtual void Dispose()
        {
            Me = null;
        }
    }
}
