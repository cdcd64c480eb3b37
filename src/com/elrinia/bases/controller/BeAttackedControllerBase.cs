/*
 * Decides whether a hit puts the owning character into hurt stiffness, and plays hit feedback on
 * its model. CheckHurtStiff reads the skill's stiffness chance and rolls against it. On success it
 * sets the controller's stiff flag, end time and animation speed, and adds to an accumulated
 * resistance value, stiffOpp. Once stiffOpp reaches its cap, the value is reset and the character
 * gets a short protection window instead. ShowBeAttackedEffect respects quality settings and keeps
 * at most one spawned hit effect alive at a time. BeAttacked and Update are empty overridable
 * hooks.
 */
namespace com.elrinia.bases.controller
{
    using com.game;
    using com.game.data;
    using com.game.autoroad;
    using com.game.manager;
    using com.game.module.fight;
    using com.game.module.test;
    using com.game.module.effect;
    using Com.Game.Module.SystemSetting;
    using com.game.start;
    using com.game.utils;
    using com.game.vo;
    using com.elrinia.bases.controller;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.controler;
    using System;
    using UnityEngine;

    public class BeAttackedControllerBase : MonoBehaviour
    {
        public ActionControler meController;
        private bool isShowingBeAttackedEffect;

        public BeAttackedControllerBase()
        {
        }

        public virtual void BeAttacked(ActionVo actionVo)
        {
        }

        public bool CheckHurtStiff(uint skillId, bool isFollow)
        {
            SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            // The chance comes from the skill's configuration and is 0 when the skill has no
            // entry.
            int stiffChance = (sysSkillBaseVo != null) ? sysSkillBaseVo.stiff_pro : 0;
            if (isFollow)
            {
                // Follow-up hits ignore the skill's own chance and always use 3000 (0xbb8).
                stiffChance = 0xbb8;
            }
            // A skill with no configuration never causes stiffness, even on a follow-up hit.
            if ((sysSkillBaseVo == null) || (stiffChance == 0))
            {
                return false;
            }
            BaseRoleVo meVoByType = this.meController.GetMeVoByType<BaseRoleVo>();
            // While the protection window set below is running, no stiffness can start.
            if (Time.time <= this.meController.StiffProtectEndTime)
            {
                return false;
            }
            // At 10000 (0x2710) resistance, type 100 drops back to 6000 and type 400 uses its
            // monster's configured stiff_opp. Other types keep their value.
            if (meVoByType.stiffOpp >= 0x2710)
            {
                if (meVoByType.Type == 100L)
                {
                    meVoByType.stiffOpp = 0x1770;
                }
                else if (meVoByType.Type == 400L)
                {
                    meVoByType.stiffOpp = (uint) ((MonsterVo) meVoByType).MonsterVO.stiff_opp;
                }
                // Reaching the cap costs this hit its stiffness but protects the character for 0.5
                // seconds.
                this.meController.StiffProtectEndTime = Time.time + 0.5f;
                return false;
            }
            int roll = MathUtils.Random();
            // Equal to the chance still counts as a success.
            if (roll <= stiffChance)
            {
                // Each stiffness adds 1000, so a type 100 character reset to 6000 needs four more
                // stiffnesses to reach the cap again.
                meVoByType.stiffOpp += 0x3e8;
                uint stiffTime = 800;
                if (meVoByType.Type == 400L)
                {
                    stiffTime = (uint) ((MonsterVo) meVoByType).MonsterVO.stiff_time;
                }
                // The action speed scales inversely with duration: the default 800 ms gives 0.5,
                // and a monster with 400 ms gives 1.0.
                this.meController.ACTControler.speed = 400f / (stiffTime);
                this.meController.bStiff = true;
                // stiffTime is in milliseconds and is converted to seconds for the end time.
                this.meController.StiffEndTime = Time.time + (stiffTime / 1000f);
                return true;
            }
            return false;
        }

        private void Start()
        {
        }

        public virtual void ShowBeAttackedEffect(ActionVo actionVo)
        {
            // Skipped entirely on the lowest quality, or on the filter quality setting while the
            // frame rate is under 25.
            if ((Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_BAD) || ((Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER) && (Main.FPS < 25f)))
            {
                return;
            }
            if (this.meController.Me.GoCloth == null)
            {
                return;
            }
            this.meController.Me.StartShowModelBeAttackedEffect();
            // The flag is set before spawning and cleared only by the completion callback, so
            // overlapping hits share one effect.
            if (!this.isShowingBeAttackedEffect)
            {
                this.isShowingBeAttackedEffect = true;
                // The effect sits 3 units from the model toward the camera, so it draws in front
                // of the model.
                EffectMgr.Instance.ShowBeAttackedEffect(actionVo, this.meController.Me.GoCloth.transform.position - (AppStart.MainCamera.transform.forward * 3f), this.meController.transform.rotation, 0.55f, delegate {
                    this.isShowingBeAttackedEffect = false;
                });
            }
        }

        public virtual void Update()
        {
        }
    }
}
