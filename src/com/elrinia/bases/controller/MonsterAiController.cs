using com.elrinia.bases.display;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.vo;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A monster's AI: while it is on, the monster chases the player once the player comes into
    /// its sight and attacks it within reach of its first skill; it gives up when the player gets
    /// farther than its track range (sight and track ranges in units, a skill's reach in thousandths).
    /// </summary>
    public class MonsterAiController : AiControllerBase
    {
        /// <summary>
        /// True while the AI is chasing or fighting (other movers leave the monster alone then).
        /// </summary>
        public bool IsRunAI;

        private float lastFightTime;
        private float nextThinkTime;

        public void SetLastFightTime()
        {
            lastFightTime = Time.time;
        }

        public override void Reset()
        {
            base.Reset();
            IsRunAI = false;
        }

        private void Update()
        {
            if (!IsAi || MeController == null || Time.time < nextThinkTime || MapMode.InStory)
            {
                return;
            }
            nextThinkTime = Time.time + 0.2f;
            MonsterVo vo = MeController.Me.GetVo() as MonsterVo;
            ActionDisplay me = AppMap.Instance.me;
            if (vo == null || vo.NoAi || vo.CurHp == 0 || vo.MonsterVO == null || me == null || me.GoBase == null || me.GetMeVoByType<BaseRoleVo>().CurHp == 0)
            {
                IsRunAI = false;
                return;
            }
            Vector3 target = me.GoBase.transform.position;
            float distance = Vector3.Distance(MeController.transform.position, target);
            float range = IsRunAI ? vo.MonsterVO.track_range : vo.MonsterVO.sight_range;
            if (distance > range)
            {
                IsRunAI = false;
                return;
            }
            IsRunAI = true;
            if (distance <= AttackReach(vo))
            {
                ActionVo actionVo = new ActionVo();
                actionVo.ActionType = "attack";
                actionVo.TargetPoint = target;
                MeController.AttackController.AddAttackList(actionVo);
            }
            else
            {
                MeController.MoveTo(target.x, target.z);
            }
        }

        /// <summary>
        /// How near the monster must be to strike: its first skill's reach (at least one unit).
        /// </summary>
        private float AttackReach(MonsterVo vo)
        {
            SysSkillBaseVo skill = MeController.SkillController == null || MeController.SkillController.LearnedSkillList.Count == 0 ? null
                : BaseDataMgr.instance.GetSysSkillBaseVo(MeController.SkillController.LearnedSkillList[0]);
            return Mathf.Max(1f, skill == null ? 0 : skill.mon_spacing * 0.001f);
        }
    }
}
