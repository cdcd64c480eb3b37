/*
 * Lazily created singleton that maps a passive special ID to a new action instance. IDs 13 and 37
 * get their specialised subclasses, 35 and 36 get a plain base action that only carries its skill
 * record for lookups, and any other ID yields null, which callers must check.
 */
using UnityEngine;
using com.elrinia.bases.display;
using com.game.Public.core;
using com.game.data;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// 被动技能生成工厂
    /// </summary>
    public class PassiveSkillFactory
    {
        private static PassiveSkillFactory _instance;

        public static PassiveSkillFactory instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PassiveSkillFactory();
                }

                return _instance;
            }
        }

        public PassiveSkillBaseAction GetSkill(int type)
        {
            switch (type)
            {
                case 13://吸血
                    return new com.elrinia.bases.controller.passiveSkill.PassiveSkillSuckHPAction();
                case 37://修改buff几率
                    return new com.elrinia.bases.controller.passiveSkill.PassiveSkillAddBuffAction();
                case 35:
                    return new PassiveSkillBaseAction();
                case 36:
                    return new PassiveSkillBaseAction();
                default:
                    break;
            }
            return null;
        }
    }
}
