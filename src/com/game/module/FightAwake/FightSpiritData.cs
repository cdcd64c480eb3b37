/*
 * Holds one fight spirit's id, owned flag, state byte, configuration record and resolved skill
 * records. The two UpdateSkill overloads rebuild the skill list by looking up each id in
 * BaseDataMgr.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.net;
using PCustomDataType;
using Proto;

namespace com.game.module.FightAwake
{
    class FightSpiritData
    {
        public UInt32 fsId;//战灵id
        public bool hav;//是否已拥有
        public Byte state;//战灵状态
        public List<SysSkillBaseVo> Skills = new List<SysSkillBaseVo>();
        public SysFightAwakeVo sysFightAwake;

        public void UpdateSkill(List<UInt32> skillIds)
        {
            // Clearing first means the list matches only the latest ids, in the order given, and
            // an empty input leaves no skills. Each lookup result is added without a check, so one
            // entry is added per id.
            Skills.Clear();
            foreach (UInt32 skillId in skillIds)
            {
                SysSkillBaseVo passive = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                Skills.Add(passive);
            }
        }
        public void UpdateSkill(UInt32[] skillIds)
        {
            Skills.Clear();
            foreach (UInt32 skillId in skillIds)
            {
                SysSkillBaseVo passive = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                Skills.Add(passive);
            }
        }
    }
}
