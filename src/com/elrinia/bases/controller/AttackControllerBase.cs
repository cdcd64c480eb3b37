/*
 * Runs queued ActionVo requests one per frame against the figure's ActionControler, removing each
 * once handled. A queued death clears the queue and kills the figure, and a dead figure discards
 * everything. Attacks choose their skill slot from the current state; runs wait until the figure
 * is idle or running.
 */
using System.Collections.Generic;
using com.elrinia.bases.display.character.state;
using com.elrinia.bases.display.controler;
using com.game.vo;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A figure's action queue: attacks, runs, hits and its death, taken one at a time while the
    /// figure stands or runs. An attack goes on along the attack combo (slot 0 to 3) while the
    /// previous blow of the combo is still playing.
    /// </summary>
    public class AttackControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        public List<ActionVo> AttackList = new List<ActionVo>();
        public ActionVo CurVo;

        /// <summary>
        /// isPush clears pending requests and CurVo first, so vo replaces the queue instead of
        /// waiting behind it.
        /// </summary>
        public virtual void AddAttackList(ActionVo vo, bool isPush = false)
        {
            if (isPush)
            {
                CurVo = null;
                AttackList.Clear();
            }
            AttackList.Add(vo);
        }

        private void Update()
        {
            if (AttackList.Count == 0 || MeController == null || MeController.ACTControler == null)
            {
                return;
            }
            int state = MeController.ACTControler.State;
            CurVo = AttackList[0];
            // Death is checked before the dead state so a queued death always reaches DoDeath.
            if (CurVo.ActionType == "death")
            {
                AttackList.Clear();
                MeController.DoDeath();
                return;
            }
            if (state == ACTION_TYPE.DEAD)
            {
                AttackList.Clear();
                return;
            }
            switch (CurVo.ActionType)
            {
                case "attack":
                    // A zero TargetPoint skips turning; the target's height is set to the figure's
                    // so LookAt only turns horizontally.
                    if (CurVo.TargetPoint != Vector3.zero)
                    {
                        Vector3 target = CurVo.TargetPoint;
                        target.y = MeController.transform.position.y;
                        MeController.transform.LookAt(target);
                    }
                    MeController.SkillController.RequestUseSkill(NextComboSlot(state));
                    break;
                case "run":
                    if (state != ACTION_TYPE.NONE && state != ACTION_TYPE.RUN)
                    {
                        // Returning skips RemoveAt, so the run stays at the head and blocks later
                        // requests until the state allows it.
                        return;
                    }
                    MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y, null);
                    break;
                case "injured":
                    MeController.ACTControler.SetState(ACTION_TYPE.SUFFERD);
                    break;
            }
            AttackList.RemoveAt(0);
        }

        /// <summary>
        /// The slot follows the playing blow: SPELL1 gives 1, SPELL1_3 gives 2, SPELL1_4 gives 3,
        /// anything else restarts at 0.
        /// </summary>
        private static int NextComboSlot(int state)
        {
            switch (state)
            {
                case ACTION_TYPE.SPELL1:
                    return 1;
                case ACTION_TYPE.SPELL1_3:
                    return 2;
                case ACTION_TYPE.SPELL1_4:
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
