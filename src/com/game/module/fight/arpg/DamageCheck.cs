using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using UnityEngine;

namespace com.game.module.fight.arpg
{
    /// <summary>
    /// Whether a skill reaches a figure: the skill's cover is a box in front of the caster
    /// (cover_width across, cover_height ahead, in thousandths of a unit); a skill without a cover
    /// box reaches as far as its monster spacing. Also turns the caster to face a figure.
    /// </summary>
    public class DamageCheck
    {
        public static DamageCheck Instance = new DamageCheck();

        /// <summary>
        /// Whether other figures' head bars are shown when they are hit.
        /// </summary>
        public bool ShowOtherHead = true;

        public bool IsSkillCovered(Damage damage, Transform caster, ActionDisplay enemy, bool checkAlive, bool ignoreHeight = false, bool lookAt = false)
        {
            if (damage == null || damage.skillVo == null || caster == null || enemy == null || enemy.GoBase == null)
            {
                return false;
            }
            if (checkAlive && enemy.GetMeVoByType<com.game.vo.BaseRoleVo>() != null && enemy.GetMeVoByType<com.game.vo.BaseRoleVo>().CurHp == 0)
            {
                return false;
            }
            Vector3 offset = enemy.GoBase.transform.position - caster.position;
            offset.y = 0;
            float width = damage.skillVo.cover_width * 0.001f;
            float length = damage.skillVo.cover_height * 0.001f;
            if (width <= 0 || length <= 0)
            {
                float reach = damage.skillVo.mon_spacing * 0.001f;
                return offset.sqrMagnitude <= reach * reach;
            }
            Vector3 forward = caster.forward;
            forward.y = 0;
            forward = forward.sqrMagnitude > 0 ? forward.normalized : Vector3.forward;
            float ahead = Vector3.Dot(offset, forward);
            float side = Vector3.Cross(forward, offset).magnitude;
            bool covered = ahead >= 0 && ahead <= length && side <= width / 2;
            if (covered && lookAt)
            {
                LookAt(caster, enemy);
            }
            return covered;
        }

        public void LookAt(Transform transform, ActionDisplay enemy)
        {
            if (transform == null || enemy == null || enemy.GoBase == null)
            {
                return;
            }
            Vector3 target = enemy.GoBase.transform.position;
            target.y = transform.position.y;
            transform.LookAt(target);
        }
    }
}
