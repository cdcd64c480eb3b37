/*
 * Life-steal passive: after an attack lands it rolls spcArg[0] through CheckRate and converts part
 * of the damage dealt into healing for the player record reached through the controller's
 * baseControler. It then shows the amount above Me and, when syncing, reports it through
 * SkillMode. It never uses the base-class cooldown.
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
using com.game.Public.Hud;
using com.game.module.test;
using Com.Game.Module.Role;


namespace com.elrinia.bases.controller.passiveSkill
{
    /// <summary>
    /// 吸血技能
    /// </summary>
    public class PassiveSkillSuckHPAction : PassiveSkillBaseAction
    {
        public PassiveSkillSuckHPAction()
        {
        }

        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp, Damage damage)
        {
            if (this.controller == null || this.controller.Me == null)
            {
                return;
            }
            //概率万分比
            if (!this.CheckRate(this.skillVO.spcArg[0]))
            {
                return;
            }
            // spcArg[1] scales per ten thousand: 2000 damage with spcArg[1] of 500 gives
            // 2000*500/10000 = 100, and a cap spcArg[2] of 80 then lowers it to 80.
            UInt64 hp = (UInt64)((UInt64)((long)cutHp * this.skillVO.spcArg[1]) / 10000f);
            //上限控制
            if (this.skillVO.spcArg[2] > 0)
            {
                hp = (System.Math.Min(hp, (UInt64)this.skillVO.spcArg[2]));
            }
            //吸血时必须保证吸血有值
            if (hp == 0)
            {
                hp = 1;
            }
            //吸血
            PlayerVo playerVO = this.controller.baseControler.Me.GetMeVoByType<PlayerVo>();
            // When isNouseHp is set or HP is already full, nothing is healed, shown or sent.
            if (playerVO.isNouseHp() || playerVO.CurHp >= playerVO.Hp)
            {
                return;
            }
            // CurHp is clamped so it never exceeds Hp, but the amount shown and sent is still the
            // full computed hp.
            if (playerVO.CurHp + hp > playerVO.Hp)
            {
                playerVO.CurHp = playerVO.Hp;
            }
            else
            {
                playerVO.CurHp += hp;
            }
            this.ShowEffect(hp);
            //发消息

            if (this.NeedSyn && attacker is MeDisplay)
            {
                Singleton<SkillMode>.Instance.SendAbsorbHp(playerVO.Id, (byte)this.controller.Me.GetSkillSynType(), hp);
            }
        }

        public override void ShowEffect(System.Object parm)
        {
            // parm must be a boxed UInt64; the unboxing cast throws for any other type.
            UInt64 hp = (UInt64)parm;
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(this.controller.Me, HeadInfoItemType.HP, "+" + hp, 1, 4, 1, 1, 32);
        }
    }
}
