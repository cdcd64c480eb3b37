/*
 * Keeps skill-slot open state for guides and starts skill guides. IsSkillOpen compares player
 * level with fixed thresholds. SetSkillOpen writes separate per-slot values to local storage,
 * which CheckSkillData, CheckMapOpen and ChangeSceneOk update from map, copy star and phase data.
 * CheckEnterScene and CheckMonsterBorn show slot guides on maps 20012, 20022 and 20023, and
 * CheckShowGuide and ShowTalentSkill begin guides 109 and 110 through GuideScriptManager, each
 * guarded by a persisted flag. Fight-awake slots open by the awake level of the current spirit,
 * and the nearest-enemy and skill-coverage helpers read the player's controller and a reused
 * Damage object.
 */
using System.Collections.Generic;
using Com.Game.Module.Copy;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using com.elrinia.bases.debug;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Guide
{
    public class GuideSkillOpen : Singleton<GuideSkillOpen>
    {
        /// <summary>
        /// Map ids equal to the literals checked in CheckEnterScene, CheckSkillData and
        /// CheckMonsterBorn.
        /// </summary>
        public const uint skill2OpenMapId = 20012u;

        public const uint skill3OpenMapId = 20022u;

        public const uint skill4OpenMapId = 20023u;

        private float nexttime;

        /// <summary>
        /// -1 means no pending skill guide. CheckShowGuide runs ShowGuideSkill when the value is 0
        /// or more, and ShowGuideSkill resets it.
        /// </summary>
        public int guideSkillId;

        private ActionDisplay nearestEnemy;

        /// <summary>
        /// Time after which guide 109 may start; 0 means the wait has not begun.
        /// </summary>
        private float _showGuajiTime;

        /// <summary>
        /// Reused by IsSkillCover for every check instead of allocating a new Damage.
        /// </summary>
        private Damage damage;

        public GuideSkillOpen()
        {
            this.guideSkillId = -1;
            this.damage = new Damage();
        }

        /// <summary>
        /// Shows the skill guide for slot 3 or 2 on entering that slot's map while the player level
        /// is still below its threshold, then refreshes the stored open values.
        /// </summary>
        public void CheckEnterScene(uint mapId)
        {
            if (mapId == 20022u && !this.IsSkillOpen(3))
            {
                Singleton<MainView>.Instance.skillView.ShowSkillGuide(3);
            }
            if (mapId == 20012u && !this.IsSkillOpen(2))
            {
                Singleton<MainView>.Instance.skillView.ShowSkillGuide(2);
            }
            this.CheckSkillData();
        }

        /// <summary>
        /// On the first guide map in phase 1, writes 0 for slots 0 to 5.
        /// </summary>
        public void ChangeSceneOk()
        {
            Singleton<GuideModel>.Instance.IsShowGuide = false;
            if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId) && MapParser.Instance.Phase == 1u)
            {
                for (int i = 0; i <= 5; i++)
				{
                    this.SetSkillOpen(i, 0);
                }
            }
        }

        /// <summary>
        /// Off the first guide map, slots 0, 1 and 5 are written as 1 where IsSkillOpen reports
        /// them closed; for slot 1 that means below level 5. Slots 2 to 4 then follow their maps'
        /// star counts.
        /// </summary>
        public void CheckSkillData()
        {
            if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                for (int i = 0; i <= 1; i++)
                {
                    if (!this.IsSkillOpen(i))
                    {
                        this.SetSkillOpen(i, 1);
                    }
                }
                if (!this.IsSkillOpen(5))
                {
                    this.SetSkillOpen(5, 1);
                }
            }

            this.CheckMapOpen(2, 20012u);
            this.CheckMapOpen(3, 20022u);
            this.CheckMapOpen(4, 20023u);
        }

        /// <summary>
        /// Skips while the player is on the map itself or copy data is incomplete. A map with at
        /// least one star writes 1 and a map with none writes 0, but only when IsSkillOpen, which
        /// compares level, disagrees. Example: slot 2 at level 3 reads closed, so one star on 20012
        /// writes 1; at level 10 with no stars it writes 0.
        /// </summary>
        private void CheckMapOpen(int index, uint mapId)
        {
            if (MeVo.instance.mapId == mapId)
            {
                return;
            }

            CopyPointMode copyPointMode = Singleton<CopyPointMode>.Instance;
            if (!copyPointMode.bCopyInfoComplete)
            {
                return;
            }
            bool isOpen = this.IsSkillOpen(index);
            if (copyPointMode.GetStarNum(mapId) > 0)
            {
                if (!isOpen)
                {
                    this.SetSkillOpen(index, 1);
                }
            }
            else if (isOpen)
            {
                this.SetSkillOpen(index, 0);
            }
        }

        public void CheckStartStage()
        {
        }

        /// <summary>
        /// On map 20023, with slot 4 still below its level, sets toShowSkill to 4 for the skill
        /// view; typeId is not read.
        /// </summary>
        public void CheckMonsterBorn(int typeId)
        {
            if (MapParser.Instance.MapId == 20023u && !this.IsSkillOpen(4))
            {
                Singleton<MainView>.Instance.skillView.toShowSkill = 4;
            }
        }

        /// <summary>
        /// Level of the awake entry whose fsId matches the current fight spirit; 0 when the list is
        /// null or has no match.
        /// </summary>
        private byte GetFightAwakeOpenLevel()
        {
            if (MeVo.instance.FightAwakeList != null)
            {
                foreach (PFightSpirit spirit in MeVo.instance.FightAwakeList)
                {
                    if (spirit.fsId == MeVo.instance.FightSpirit.fsId)
                    {
                        return spirit.lvl;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Slots 1, 2 and 3 open when the awake level is at least 2, 5 and 8. For example, at
        /// level 3 slot 1 returns true and slots 2 and 3 return false. Any other index returns
        /// false.
        /// </summary>
        public bool isFightSkillOpen(int index)
        {
            int level = this.GetFightAwakeOpenLevel();
            switch (index)
            {
                case 1:
                    return level >= 2;
                case 2:
                    return level >= 5;
                case 3:
                    return level >= 8;
            }
            return false;
        }
        /// <summary>
        /// Slots 1 to 4 compare player level with GetSkillOpenLevel; any other index counts as
        /// open. Example: at level 12 slots 1 and 2 are open, and slots 3 and 4 are not.
        /// </summary>
        public bool IsSkillOpen(int index)
        {
            switch (index)
            {
                case 1:
                    return MeVo.instance.Level >= this.GetSkillOpenLevel(index);
                case 2:
                    return MeVo.instance.Level >= this.GetSkillOpenLevel(index);
                case 3:
                    return MeVo.instance.Level >= this.GetSkillOpenLevel(index);
                case 4:
                    return MeVo.instance.Level >= this.GetSkillOpenLevel(index);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns 0 for indexes without a threshold.
        /// </summary>
        public int GetSkillOpenLevel(int index)
        {
            switch (index)
            {
                case 1:
                    return 5;
                case 2:
                    return 9;
                case 3:
                    return 14;
                case 4:
                    return 25;
            }
            return 0;
        }

        /// <summary>
        /// Returns localized text for awake slots 1 to 3 and an empty string otherwise.
        /// </summary>
        public string FightAwakeOpenLevel(int index)
        {
            switch (index)
            {
                case 1:
                    return LanguageManager.GetWord("GuideSkillOpen_100");
                case 2:
                    return LanguageManager.GetWord("GuideSkillOpen_200");
                case 3:
                    return LanguageManager.GetWord("GuideSkillOpen_300");
            }
            return string.Empty;
        }

        public void SetSkillOpen(int index, int value = 1)
        {
            // Stored under Guide_SkillOpen plus the index, for example Guide_SkillOpen2;
            // IsSkillOpen does not read this value.
            LocalVarManager.SetInt("Guide_SkillOpen" + index, value, false);
        }

        public void Clear()
        {
            this.nearestEnemy = null;
            this.guideSkillId = -1;
        }

        /// <summary>
        /// Skill ids other than 0 and 4 to 7 give Vector3.zero.
        /// </summary>
        private Vector3 GetGuidePos(int skillId)
        {
            //技能引导的地点
            Vector3 result = Vector3.zero;
            if (skillId == 0)
            {
                result = new Vector3(10.26719f, 0f, 13.37846f);
            }
            else if (skillId == 4)
            {
                result = new Vector3(15.245222f, 0f, 12.133952f);
            }
            else if (skillId == 5)
            {
                result = new Vector3(15.245222f, 0f, 19.601f);
            }
            else if (skillId == 6)
            {
                result = new Vector3(15.245222f, 0f, 25.201284f);
            }
            else if (skillId == 7)
            {
                result = new Vector3(14.622968f, 0f, 32.66833f);
            }
            return result;
        }

        /// <summary>
        /// With no pending skill guide, the first call meeting all conditions starts a 3 second
        /// wait. A later qualifying call after it sets flag 109 and begins guide 109, and setting
        /// the flag first stops it from starting again. Example: a first call at 100 s stores 103,
        /// a call at 102 does nothing, and one at 103.5 starts it.
        /// </summary>
        public void CheckShowGuide()
        {
            if (this.guideSkillId >= 0)
            {
                this.ShowGuideSkill();
            }
            else if (MeVo.instance.Level >= 4 && MeVo.instance.Level <= 5 && !GuideScriptManager.Instance.GetGuideFlag(109) && this.IsSkillOpen(2) && !Singleton<GuideModel>.Instance.IsShowGuide)
            {
                if (this._showGuajiTime == 0f)
                {
                    this._showGuajiTime = Time.time + 3f;
                }
                else if (this._showGuajiTime <= Time.time)
                {
                    GuideScriptManager.Instance.SetGuideFlag(109, true);
                    GuideScriptManager.Instance.BeginScript(109, 0f);
                }
            }
        }

        /// <summary>
        /// Needs level 9 or 10, HP below maximum and flag 110 unset. The flag is set before
        /// BeginScript, so guide 110 starts only while the stored flag is clear.
        /// </summary>
        public void ShowTalentSkill()
        {
            if (MeVo.instance.Level >= 9 && MeVo.instance.Level <= 10 && MeVo.instance.CurHp < MeVo.instance.Hp && !GuideScriptManager.Instance.GetGuideFlag(110))
            {
                GuideScriptManager.Instance.SetGuideFlag(110, true);
                GuideScriptManager.Instance.BeginScript(110, 0f);
            }
        }

        /// <summary>
        /// Ends the pending skill guide: stops walking, calls ShowSkillGuide with -1, re-enables
        /// map input, clears the guide position, refreshes monsters and resets guideSkillId.
        /// </summary>
        private void ShowGuideSkill()
        {
            (AppMap.Instance.me.Controller as MeControler).StopWalk(true);
            Singleton<MainView>.Instance.skillView.ShowSkillGuide(-1);
            MapMode.DisableInput = false;
            (AppMap.Instance.me.Controller as MeControler).GuidePos = Vector3.zero;
            Singleton<MapControl>.Instance.RefreshMonster();
            this.guideSkillId = -1;
        }

        /// <summary>
        /// Acts only in controller states 0, 1 and 8, and issues a move only in state 0 or 8 when
        /// the controller can move.
        /// </summary>
        private void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            ActionControler actionControler = AppMap.Instance.me.Controller as ActionControler;
            int state = actionControler.ACTControler.State;
            if (state != 0 && state != 1 && state != 8)
            {
                return;
            }
            if (state != 1 && actionControler.isCanMove())
            {
                AutoRoad.intance.moveTo(actionControler, enemyDisplay.GoBase.transform.position, 0, null, false, false);
            }
        }

        /// <summary>
        /// Picks the living enemy with the smallest squared distance; the 1E+06 starting limit
        /// ignores enemies 1000 units or farther away. Enemies without a controller or with 0 HP
        /// are skipped, the first of equal distances wins, and null is returned when none qualify.
        /// </summary>
        private ActionDisplay FindNearestEnemyInMapRange()
        {
            ActionDisplay result = null;
            float nearestSqr = 1E+06f;
            IList<ActionDisplay> enemyDisplay = AppMap.Instance.me.Controller.SkillController.GetEnemyDisplay(null, false);
            int aliveCount = 0;
            foreach (ActionDisplay enemy in enemyDisplay)
            {
                if (!(enemy.Controller == null))
                {
                    if (enemy.GetMeVoByType<BaseRoleVo>().CurHp != 0u)
                    {
                        aliveCount++;
                        Vector3 vector = enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position;
                        float sqrMagnitude = vector.sqrMagnitude;
                        if (sqrMagnitude < nearestSqr)
                        {
                            result = enemy;
                            nearestSqr = sqrMagnitude;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the learned skill at skillIndex and its action data, loads them into the shared
        /// damage object with checkedTime reset to 0, then tests coverage.
        /// </summary>
        private bool IsSkillCover(ActionDisplay enemy, int skillIndex)
        {
            SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(AppMap.Instance.me.Controller.SkillController.LearnedSkillList[skillIndex]);
            SysSkillActionVo sysSkillActionVo = BaseDataMgr.instance.GetSysSkillActionVo(sysSkillBaseVo.skill_group);
            this.damage.skillVo = sysSkillBaseVo;
            this.damage.actionVo = sysSkillActionVo;
            this.damage.transform = AppMap.Instance.me.Controller.transform;
            this.damage.checkedTime = 0;
            if (this.damage.actionVo.IsBullet)
            {
                Vector3 vector = enemy.Controller.transform.position - AppMap.Instance.me.Controller.transform.position;
                // mon_spacing is scaled by 0.001 and compared squared; for example, 3000 gives a
                // radius of 3, so enemies under 3 units away count as covered.
                if (vector.sqrMagnitude < this.damage.skillVo.mon_spacing * 0.001f * (this.damage.skillVo.mon_spacing * 0.001f))
                {
                    return true;
                }
            }
            else if (DamageCheck.Instance.IsSkillCovered(this.damage, AppMap.Instance.me.Controller.transform, enemy, true, false, false))
            {
                return true;
            }
            return false;
        }
    }
}
