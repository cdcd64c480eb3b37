using com.elrinia.bases.display.controler;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.vo;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A pet's talent skill: the effect it keeps around the pet while the pet lives, and the
    /// damage it adds as the pet loses HP (the talent's data_per, in ten-thousandths, scaled by
    /// the share of HP lost).
    /// </summary>
    public class TrumpTalentSkillController : MonoBehaviour
    {
        public ActionControler MeController;

        private string aroundEffectId;

        private SysSkillBaseVo TalentSkill
        {
            get
            {
                TrumpVo vo = MeController == null ? null : MeController.Me.GetMeVoByType<TrumpVo>();
                return vo == null || vo.talentSkill == 0 ? null : BaseDataMgr.instance.GetSysSkillBaseVo(vo.talentSkill);
            }
        }

        /// <summary>
        /// lostPer: HP lost in ten-thousandths of the pet's full HP.
        /// </summary>
        public void CheckAddAttackByHurt(uint lostPer)
        {
            SysSkillBaseVo skill = TalentSkill;
            if (skill == null)
            {
                return;
            }
            MeController.Me.GetMeVoByType<TrumpVo>().attackByHurtPer = (int)(skill.data_per * lostPer / 10000);
        }

        public void AddAroundSkillEffect()
        {
            SysSkillBaseVo skill = TalentSkill;
            SysSkillActionVo action = skill == null ? null : BaseDataMgr.instance.GetSysSkillActionVo((uint)skill.id);
            if (aroundEffectId != null || action == null || action.use_eff == null || action.use_eff.Length == 0 || MeController.Me.GoBase == null)
            {
                return;
            }
            aroundEffectId = action.use_eff[0].ToString();
            EffectMgr.Instance.CreateMainFollowEffect(aroundEffectId, MeController.Me.GoBase, Vector3.zero, false);
        }

        public void PetDead()
        {
            if (aroundEffectId != null)
            {
                EffectMgr.Instance.RemoveEffect(aroundEffectId, true);
                aroundEffectId = null;
            }
        }

        public void Relive()
        {
            AddAroundSkillEffect();
        }
    }
}
