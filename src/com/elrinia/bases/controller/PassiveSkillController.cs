/*
 * Builds and runs the passive skills of one display. Init reads either a player's equipped skills
 * or a trump's normal skills, asks the factory for one action per skill, and files each action in
 * attackSkillList, skillDic or both. The per-frame Update ticks the common cooldown and then every
 * action in attackSkillList, and the On... methods forward combat events to that same list in
 * order. skillDic serves lookups by special ID, which GetHurtRatio and GetDefRe use to read a
 * fixed argument. Me must be set before Init, and until Init runs both collections are empty, so
 * events reach no skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elrinia.bases.controller.passiveSkill;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.character;
using com.game.Public.Message;
using com.game.module.Role;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using com.game.Public.core;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// 角色被动技能控制器
    /// </summary>
    public class PassiveSkillController : MonoBehaviour
    {
        private const int ACT_PLAY = 100;
        private const int ACT_TRUM = 402;
        private const int PASSIVESKILL_DEF_RESIST = 35;
        private const int PASSIVESKILL_HURT_ADD = 36;
        private const int PASSIVESKILL_ADDBUFF = 37;

        public BaseControler baseControler;
        public ActionDisplay Me;   //自己

        public float AttRatioSum = 0;

        public List<PassiveSkillBaseAction> attackSkillList = new List<PassiveSkillBaseAction>();
        public Dictionary<int, PassiveSkillBaseAction> skillDic = new Dictionary<int, PassiveSkillBaseAction>();
        /// <summary>
        /// Shared by all actions of this controller through StartCommonCD and IsCommonCD; any
        /// action that starts its own cooldown also starts this one.
        /// </summary>
        private CDAction commonCD = new CDAction(3);

        /// <summary>
        /// 初始化被动技能列表
        /// </summary>
        public void Init()
        {
            if (this.Me == null)
            {
                return;
            }
            // Everything is reset first, so calling Init again rebuilds the collections from the
            // current records instead of appending to them.
            this.AttRatioSum = 0;
            this.attackSkillList.Clear();
            this.skillDic.Clear();
            if (this.Me.Type == ACT_PLAY)
            {
                PlayerVo player_vo = this.Me.GetMeVoByType<PlayerVo>();
                if (player_vo == null)
                {
                    return;
                }
                List<UInt32> list = player_vo.equipSkillList;
                for (int i = 0; i < list.Count; i++)
                {
                    SysSkillBaseVo skillVO = BaseDataMgr.instance.GetSysSkillBaseVo(list[i]);
                    // Skills with spcID 0 get no action, so they neither receive events nor appear
                    // in skillDic.
                    if (skillVO.spcID == 0)
                    {
                        continue;
                    }
                    // GetSkill returns null for types outside 13, 35, 36 and 37; such skills are
                    // skipped.
                    PassiveSkillBaseAction action = PassiveSkillFactory.instance.GetSkill(skillVO.spcID);
                    if (action == null)
                    {
                        continue;
                    }
                    // Each action is a fresh instance, so its cooldown belongs to this one skill,
                    // while the common cooldown is reached through this controller.
                    action.controller = this;
                    action.skillVO = skillVO;
                    // Only subtype 3 skills receive events and per-frame ticks; a type 35 or 36
                    // skill of another subtype is reachable only through skillDic.
                    if (skillVO.subtype == 3)
                    {
                        this.attackSkillList.Add(action);
                    }
                    // When two equipped skills share a special ID, the first keeps the dictionary
                    // slot, so GetHurtRatio and GetDefRe read the earlier skill's argument.
                    if (!this.skillDic.ContainsKey(skillVO.spcID))
                    {
                        this.skillDic.Add(skillVO.spcID, action);
                    }
                }
            }
            else if (this.Me.Type == ACT_TRUM)
            {
                TrumpVo trumpVo = this.Me.GetMeVoByType<TrumpVo>();
                if (trumpVo == null)
                {
                    return;
                }
                // Only normal skills of subtype 4 with a positive buff_condition qualify;
                // buff_condition is the chance later passed to CheckRate.
                List<TrumpNormalSkillVo> normalList = trumpVo.normalSkillList.FindAll(delegate(TrumpNormalSkillVo s) { return s.skillInfo.subtype == 4 && s.skillInfo.buff_condition > 0; });
                if (normalList.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < normalList.Count; i++)
                {
                    TrumpNormalSkillVo normal_vo = normalList[i];
                    // Each qualifying trump skill gets its own add-buff action, so each keeps a
                    // separate cooldown and rolls separately on every event.
                    PassiveSkillBaseAction action = PassiveSkillFactory.instance.GetSkill(PASSIVESKILL_ADDBUFF);
                    action.controller = this;
                    action.skillVO = normal_vo.skillInfo;
                    this.attackSkillList.Add(action);
                    // skillDic holds only the first of these actions under type 37; the rest are
                    // reachable only through attackSkillList.
                    if (!this.skillDic.ContainsKey(PASSIVESKILL_ADDBUFF))
                    {
                        this.skillDic.Add(PASSIVESKILL_ADDBUFF, action);
                    }
                }
            }
        }

        /// <summary>
        /// 攻击伤害检测
        /// </summary>
        public void OnAttackDamageCheck(PassiveSkillDamageCheckVO checkVO)
        {
            for (int i = 0; i < this.attackSkillList.Count; i++)
            {
                this.attackSkillList[i].OnAttackDamageCheck(checkVO);
            }
        }

        /// <summary>
        /// 受击结束
        /// </summary>
        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp, Damage damage)
        {
            for (int i = 0; i < this.attackSkillList.Count; i++)
            {
                this.attackSkillList[i].OnAttackOver(attacker, enemy, cutHp, damage);
            }
        }

        public void OnSkillOver(BaseDisplay attacker)
        {
            for (int i = 0; i < this.attackSkillList.Count; i++)
            {
                this.attackSkillList[i].OnSkillOver(attacker);
            }
        }

        public void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy)
        {
            for (int i = 0; i < this.attackSkillList.Count; i++)
            {
                this.attackSkillList[i].OnBeAttack(attacker, enemy);
            }
        }

        /// <summary>
        /// 查询伤害比例加成 返回计算好的万分比
        /// </summary>
        public int GetHurtRatio()
        {
            if (this.skillDic.ContainsKey(PASSIVESKILL_HURT_ADD))
            {
                PassiveSkillBaseAction action = this.skillDic[PASSIVESKILL_HURT_ADD];
                // Returns the first argument of the type 36 skill unchanged, or 0 when no such
                // skill is filed.
                return action.skillVO.spcArg[0];
            }
            return 0;
        }

        public int GetDefRe()
        {
            if (this.skillDic.ContainsKey(PASSIVESKILL_DEF_RESIST))
            {
                PassiveSkillBaseAction action = this.skillDic[PASSIVESKILL_DEF_RESIST];
                // Same lookup as GetHurtRatio, for the type 35 skill.
                return action.skillVO.spcArg[0];
            }
            return 0;
        }

        public void StartCommonCD()
        {
            this.commonCD.Start();
        }

        public bool IsCommonCD
        {
            get
            {
                return this.commonCD.IsCD;
            }
        }

        void Update()
        {
            // The common cooldown ticks before each action's own cooldown within the same frame.
            this.commonCD.Loop();
            for (int i = 0; i < this.attackSkillList.Count; i++)
            {
                // Skills stored only in skillDic are never ticked; the plain type 35 and 36
                // actions add nothing to the base Update.
                this.attackSkillList[i].Loop();
            }
        }
    }
}
