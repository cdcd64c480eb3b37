/*
 * Base for passive combat skills: a controller assigns itself and a skill record, then drives the
 * action by calling Loop each frame and forwarding combat events to the virtual hooks, which do
 * nothing here and are overridden by concrete skills. Each action owns a cooldown whose length
 * comes from its skill record, and also shares the controller's common cooldown, so starting one
 * skill's cooldown blocks every other skill on that controller.
 */
using System;
using UnityEngine;
using com.elrinia.bases.display;
using com.game;
using com.game.vo;
using com.game.data;
using com.game.Public.core;
using com.game.utils;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// 战斗被动技能基类
    /// </summary>
    public class PassiveSkillBaseAction
    {
        public PassiveSkillController controller;

        private SysSkillBaseVo _skillVO;
        public SysSkillBaseVo skillVO
        {
            get
            {
                return _skillVO;
            }
            set
            {
                _skillVO = value;
                // The cooldown length is copied here, so it always follows whichever skill record
                // was last assigned.
                cdAction.CDTime = skillVO.cd;
            }
        }

        public CDAction cdAction = new CDAction();

        public PassiveSkillBaseAction()
        {

        }

        public void Loop()
        {
            // The cooldown advances before the Update hook, so a subclass sees this frame's
            // cooldown state.
            cdAction.Loop();
            this.Update();
        }

        public virtual void Update()
        {
            
        }

        public bool IsCD
        {
            get
            {
                // Requires controller to be set; true while either this skill's own cooldown or
                // the shared common cooldown is running.
                return cdAction.IsCD || controller.IsCommonCD;
            }
        }

        /// <summary>
        /// 开始CD
        /// </summary>
        public void StartCD()
        {
            cdAction.Start();
            controller.StartCommonCD();
        }

        /// <summary>
        /// 攻击伤害检测
        /// </summary>
        public virtual void OnAttackDamageCheck(PassiveSkillDamageCheckVO checkVO)
        {
        }

        public virtual void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, UInt64 cutHp, Damage damage)
        {

        }

        public virtual void OnSkillOver(BaseDisplay attacker)
        {

        }

        public virtual void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy)
        {

        }

        /// <summary>
        /// 显示播放特效
        /// </summary>
        public virtual void ShowEffect(System.Object parm)
        {

        }

        public bool NeedSyn
        {
            get
            {
                return MapParser.Instance.NeedSyn;
            }
        }

        public bool CheckRate(float rate)
        {
            return rate > MathUtils.Random();
        }

        public void PrintLog(string log)
        {
            Debug.Log(log);
        }
    }

    /// <summary>
    /// Argument bundle for OnAttackDamageCheck, holding two role records and an integer damage
    /// value exactly as passed in.
    /// </summary>
    public class PassiveSkillDamageCheckVO
    {
        public BaseRoleVo aer;
        public BaseRoleVo der;
        public int damageVal;

        public PassiveSkillDamageCheckVO(BaseRoleVo aer, BaseRoleVo der, int damageVal)
        {
            this.aer = aer;
            this.der = der;
            this.damageVal = damageVal;
        }
    }
}
