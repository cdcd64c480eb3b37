using com.game.data;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// One skill hit being checked: the skill and its action, where it is cast from, and the
    /// time (frames into the action) up to which it has been checked.
    /// </summary>
    public class Damage
    {
        public SysSkillBaseVo skillVo;
        public SysSkillActionVo actionVo;
        public Transform transform;
        public float checkedTime;
    }
}
