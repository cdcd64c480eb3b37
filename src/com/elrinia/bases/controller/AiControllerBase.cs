using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.game;
using com.game.module.Task;
using com.game.Public.Hud;
using com.game.vo;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// Base of the figures' AI: full auto (fights on its own), half auto (fights back and goes on
    /// to the task's monsters), the monster of the current task, and the damage numbers shown
    /// over the figure.
    /// </summary>
    public class AiControllerBase : MonoBehaviour
    {
        public ActionControler MeController;

        /// <summary>
        /// The figure's role data; set by the subclasses once they know it.
        /// </summary>
        public BaseRoleVo BaseRoleVo { get; set; }

        protected bool _isAi;
        protected bool _isHalfAi;
        protected TaskMonsterVo taskMonster;

        public bool IsAi
        {
            get { return _isAi; }
        }

        public bool isHalfAi
        {
            get { return _isHalfAi; }
        }

        public virtual void SetAi(bool value)
        {
            _isAi = value;
        }

        public virtual void SetHalfAi(bool value)
        {
            _isHalfAi = value;
        }

        public virtual void SetTaskMonster(TaskMonsterVo vo)
        {
            taskMonster = vo;
        }

        public TaskMonsterVo GetTaskMonster()
        {
            return taskMonster;
        }

        /// <summary>
        /// The figure that charmed this one (the charm buff makes it fight for that figure's side).
        /// </summary>
        protected ActionDisplay GetCharmTarget()
        {
            if (BaseRoleVo == null || BaseRoleVo.CharmTargetID == 0)
            {
                return null;
            }
            return AppMap.Instance.GetDisplay(BaseRoleVo.CharmTargetID.ToString(), BaseRoleVo.CharmTargetType) as ActionDisplay;
        }

        /// <summary>
        /// Drops the AI states and the task monster, as when the figure is reused.
        /// </summary>
        public virtual void Reset()
        {
            _isAi = false;
            _isHalfAi = false;
            taskMonster = null;
        }

        /// <summary>
        /// Shows a hit over the figure: a miss, or the HP lost (as a critical or lucky hit where
        /// it was one).
        /// </summary>
        public virtual void AddHudView(bool isDodge, bool isCrit, bool isParry, long cutHp, long curHp, Color color, bool isMe = false, bool split = false, bool isLuckAtt = false)
        {
            ActionDisplay display = MeController == null ? null : MeController.Me as ActionDisplay;
            if (display == null)
            {
                return;
            }
            if (isDodge)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, HeadInfoItemType.Miss, string.Empty, 1, 4, 1f, 1f, 32, isMe);
                return;
            }
            HeadInfoItemType type = isCrit ? HeadInfoItemType.Crit : (isLuckAtt ? HeadInfoItemType.Luck : HeadInfoItemType.HP);
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, type, cutHp.ToString(), -1, 4, 1f, 1f, 32, isMe, split, cutHp, isCrit, isLuckAtt);
        }
    }
}
