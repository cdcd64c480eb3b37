/*
 * Passive skill that applies a buff when its roll succeeds, with targets split between two events:
 * enemy-targeted buffs fire from OnAttackOver on the struck display, while self, master and
 * trump-plus-master buffs fire from OnSkillOver. Both paths check the cooldown first, then the
 * target kind, then roll buff_condition through CheckRate. Only after that do they start the
 * cooldown and call BuffMode.AddBuff with the two buff_id entries, the chosen target, the sync
 * flag and the attacker as source.
 */
using System;
using UnityEngine;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.character;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.utils;
using com.game.Public.core;
using com.game.module.Role;
using com.game.module.effect;
using com.game.module.test;
using Com.Game.Module.Buff;

namespace com.elrinia.bases.controller.passiveSkill
{
    /// <summary>
    /// 攻击添加buff
    /// </summary>
    public class PassiveSkillAddBuffAction : PassiveSkillBaseAction
    {
        private const int ACT_TRUM = 402;
        private const int PASSIVESKILL_ADDBUFF_TARGET_ME = 1;
        private const int PASSIVESKILL_ADDBUFF_TARGET_ENEMY = 2;
        private const int PASSIVESKILL_ADDBUFF_TARGET_MASTER = 3;
        private const int PASSIVESKILL_ADDBUFF_TARGET_EQUIP_AND_MASTER = 4;

        public PassiveSkillAddBuffAction()
        {
        }

        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp, Damage damage)
        {
            if (this.IsCD)
            {
                return;
            }
            

            // Non-enemy targets are left to OnSkillOver, so each skill record is handled by only
            // one of the two events.
            if (this.skillVO.buff_target != PASSIVESKILL_ADDBUFF_TARGET_ENEMY)//取敌人 自己和队友都不关
            {
                return;
            }
            if (!this.CheckRate(this.skillVO.buff_condition))
            {
                return;
            }
            // A failed roll returns before this point and costs nothing, but a successful one also
            // starts the common cooldown for every skill on the controller.
            this.StartCD();

            Singleton<BuffMode>.Instance.AddBuff((uint)this.skillVO.buff_id[0], (uint)this.skillVO.buff_id[1], (ActionDisplay)enemy, this.NeedSyn, attacker, 0u, null);
        }

        public override void OnSkillOver(BaseDisplay attacker)
        {
            if (this.IsCD)
            {
                return;
            }
            if (this.skillVO.buff_target == PASSIVESKILL_ADDBUFF_TARGET_ENEMY)//取敌人 自己和队友都不关
            {
                return;
            }
            if (!this.CheckRate(this.skillVO.buff_condition))
            {
                return;
            }
            // The cooldown is consumed once the roll passes, even if the switch then applies
            // nothing: a master target whose attacker is not a trump or has no master, or an
            // unlisted buff_target.
            this.StartCD();
            switch (this.skillVO.buff_target)
            {
                case PASSIVESKILL_ADDBUFF_TARGET_ME:
                    Singleton<BuffMode>.Instance.AddBuff((uint)this.skillVO.buff_id[0], (uint)this.skillVO.buff_id[1], (ActionDisplay)attacker, this.NeedSyn, attacker, 0u, null);
                    break;
                case PASSIVESKILL_ADDBUFF_TARGET_MASTER:
                    if (attacker.Type == ACT_TRUM)//如果是灵装
                    {
                        TrumpVo trumpVO = attacker.GetMeVoByType<TrumpVo>();
                        if (trumpVO != null&&trumpVO.MasterDisplay!=null)
                        {
                            Singleton<BuffMode>.Instance.AddBuff((uint)this.skillVO.buff_id[0], (uint)this.skillVO.buff_id[1], trumpVO.MasterDisplay, this.NeedSyn, attacker, 0u, null);
                        }
                    }
                    break;
                case PASSIVESKILL_ADDBUFF_TARGET_EQUIP_AND_MASTER:
                    // Both the master and the trump itself get the buff; a non-trump attacker gets
                    // nothing.
                    if (attacker.Type == ACT_TRUM)//如果是灵装
                    {
                        TrumpVo trumpVO = attacker.GetMeVoByType<TrumpVo>();
                        if (trumpVO != null && trumpVO.MasterDisplay != null)
                        {
                            Singleton<BuffMode>.Instance.AddBuff((uint)this.skillVO.buff_id[0], (uint)this.skillVO.buff_id[1], trumpVO.MasterDisplay, this.NeedSyn, attacker, 0u, null);
                        }
                        // The trump's own buff is added even when the master part was skipped.
                        Singleton<BuffMode>.Instance.AddBuff((uint)this.skillVO.buff_id[0], (uint)this.skillVO.buff_id[1], (ActionDisplay)attacker, this.NeedSyn, attacker, 0u, null);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
