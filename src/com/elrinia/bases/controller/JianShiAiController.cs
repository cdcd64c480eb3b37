/*
 * Runs automatic combat for one player-type character, either the local player or another
 * player-type character, and shows or hides a charger effect while that character is fighting.
 * Each frame, Update passes a series of gates: AI pause, whether the AI may act, and a throttle
 * interval. It then keeps or replaces the locked target, uses a skill or a normal attack when the
 * target is in range, and otherwise walks toward it or back to the spawn point. The static
 * targetDic maps each locked target to the controllers locking it, so RemoveDisplay can clear
 * their nearestEnemy. A pending out-of-range skill is remembered across frames in hasChooseSkill
 * and chooseSkillIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using com.elrinia.bases.display;
using System;
using com.game;
using Com.Game.Module.SystemSetting;
using com.game.module.test;
using com.game.module.FightAwake;
using com.game.module.fight.arpg;
using Com.Game.Module.GuardShengZong;
using com.elrinia.bases.display.character;
using com.game.module.map;
using com.game.vo;
using com.game.module.battle;
using com.game.utils;
using Com.Game;
using Assets.Scripts.com.game.utils.Tile;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.Trump;
using com.game.autoroad;
using com.game.data;



namespace com.elrinia.bases.controller
{
    public class JianShiAiController : AiControllerBase
    {

        /// <summary>
        /// Makes CanUseAi return false while set; the code here only ever sets it to false.
        /// </summary>
        private bool _hasAiTask = false;
        protected PlayerVo _mePlayerVo;
        private Transform _meTransform;
        /// <summary>
        /// Set to 2 in Start. Range checks below go through DamageCheck with the skill data instead
        /// of this value.
        /// </summary>
        private float _normalAttackRange = 0;    // 普通攻击距离
        float _stopTime = 0f;
        //AI间隙
        private const float aiTime = 0.2f;

        /// <summary>
        /// 目标列表(方便寻找敌人优化）
        /// </summary>
        public static Dictionary<BaseDisplay, List<JianShiAiController>> targetDic = new Dictionary<BaseDisplay, List<JianShiAiController>>();

        /// <summary>
        /// curTime holds the Time.time of the last AI step that ran. curAiTime is the wait before
        /// the next step. curAiTimeChanged blocks a new random interval from being drawn again in
        /// the same frame sequence.
        /// </summary>
        float curTime = 0;
        float curAiTime = aiTime;
        bool curAiTimeChanged = false;

        /// <summary>
        /// Base permission for skills; Update copies it into a local and may turn the copy off for
        /// other characters.
        /// </summary>
        protected bool _canUseSkill = true;
        // 上次寻找的时间 ，防止 寻敌太快 卡死
        protected float m_FindEnemyLastTime = 0f;
        // 寻找敌人的间隔
        protected const float FIND_ENEMY_TIME = 5f;
        /// <summary>
        /// Current locked target; RemoveDisplay sets it to null when that display is removed.
        /// </summary>
        public ActionDisplay nearestEnemy;

        /// <summary>
        /// Spawn position, captured in Start; ReturnToBornPoint and the GuardMode range check
        /// measure from it.
        /// </summary>
        Vector3 bornPoint;

        /// <summary>
        /// True when this controller's PlayerVo is the MeVo.instance object; set in Start or lazily
        /// in AddHudView.
        /// </summary>
        private bool isMe = false;

        //机器人离开战斗一段时间后离开气宗状态
        private float LastFightTime = 0;

        /// <summary>
        /// True while the charger effect is shown; Update hides it after 7 seconds with no fight
        /// state.
        /// </summary>
        private bool isShowChanger = false;

        /// <summary>
        /// A single Damage object shared by IsSkillCover, RequestUseSkill and TryToUseSkill. Each
        /// call overwrites skillVo, actionVo, transform and checkedTime before passing it to
        /// DamageCheck.
        /// </summary>
        private Damage damage = new Damage();

        /// <summary>
        /// 将本控制器 添加到 指定的目标 容器中
        /// </summary>
        /// <param name="display"></param>
        /// <returns></returns>
        public void AddTargetToDic(BaseDisplay display)
        {
            // Finds or creates the list of controllers for this target, then adds this controller
            // once. Entries leave the dictionary only through RemoveDisplay.
            List<JianShiAiController> list = null;
            if (targetDic.ContainsKey(display))
            {
                list = targetDic[display];
            }
            else
            {
                list = new List<JianShiAiController>();
                targetDic[display] = list;
            }

            // The IndexOf check keeps a controller from appearing twice when it locks the same
            // target again on later frames.
            if (list.IndexOf(this) == -1)
                list.Add(this);
        }


        public static void RemoveDisplay(BaseDisplay display)
        {
            // Removes the whole entry first, then clears nearestEnemy only on those controllers
            // still pointing at this display. A controller that has already moved on keeps its
            // newer target.
            if (targetDic.ContainsKey(display))
            {
                List<JianShiAiController> list = targetDic[display];
                targetDic.Remove(display);
                foreach (JianShiAiController ai in list)
                {
                    if (ai.nearestEnemy == display)
                    {
                        ai.nearestEnemy = null;
                    }
                }
            }
        
        }
        void Start ()
        {

            // Caches the role data and transform. The spawn point is taken from the current
            // position, so the character must already be placed when Start runs. Init runs last so
            // subclasses can rely on these fields.
            _mePlayerVo = MeController.Me.GetMeVoByType<PlayerVo>();
            _hasAiTask = false;
            BaseRoleVo = _mePlayerVo;
            _meTransform = this.transform;
            _normalAttackRange = 2f;

            isMe = _mePlayerVo == MeVo.instance;
            bornPoint = MeController.transform.position;

            Init();
        }
        private IEnumerator FightSpiritWork()
        {
            // A coroutine that waits 10 seconds before allowing the auto fight-spirit trigger in
            // Update to fire again.
            yield return new WaitForSeconds(10f);
            FightAwakeMode.Instance.isFightSpiritWork = true;
        }

        private void FightSpiritWorknewJianShiAiController()
        {
            // Re-enables the fight-spirit trigger at once; Update schedules this 1.5 seconds after
            // it fires.
            FightAwakeMode.Instance.isFightSpiritWork = true;
        }
        /// <summary>
        /// 经过一段时间离开气宗
        /// </summary>
        public void SetChargerState()
        {
            // Clears the flag as well as the effect, so the next fight state in Update creates the
            // effect again.
            isShowChanger = false;
            AppMap.Instance.me.DestoryChargerEffect();
        }

        protected virtual void Update()
        {
            // When a fight state appears, such as attack, being hit, a control effect or a
            // treasure action, shows the charger effect and starts the 7-second timer.
            if (!isShowChanger)
            {
                if (MeController.ACTControler.State == (int)ActionType.ACT_ATTACK ||
                   MeController.ACTControler.State == (int)ActionType.ACT_BEATBACKED ||
                   MeController.ACTControler.State == (int)ActionType.ACT_CHILL ||
                   MeController.ACTControler.State == (int)ActionType.ACT_DIZZ ||
                   MeController.ACTControler.State == (int)ActionType.ACT_KNEEL ||
                   MeController.ACTControler.State == (int)ActionType.ACT_TREASURE ||
                   MeController.ACTControler.State == (int)ActionType.ACT_HURT ||
                   MeController.ACTControler.State == (int)ActionType.ACT_MATTACK)
                {
                    isShowChanger = true;
                    LastFightTime = Time.time;
                    _mePlayerVo.Controller.GetMeByType<PlayerDisplay>().CreatChargerEffect(_mePlayerVo.ChargerModelId);
                } 
            }

            // Once 7 seconds have passed since the last recorded fight, the timer restarts if a
            // fight state is still active; otherwise the effect is removed. Example: fighting ends
            // at t=20, the state becomes idle, and the effect is hidden on the first frame after
            // t=27.
            if (Time.time - 7 > LastFightTime && isShowChanger)
            {
                if (MeController.ACTControler.State == (int)ActionType.ACT_ATTACK ||
                   MeController.ACTControler.State == (int)ActionType.ACT_BEATBACKED ||
                   MeController.ACTControler.State == (int)ActionType.ACT_CHILL ||
                   MeController.ACTControler.State == (int)ActionType.ACT_DIZZ ||
                   MeController.ACTControler.State == (int)ActionType.ACT_KNEEL ||
                   MeController.ACTControler.State == (int)ActionType.ACT_MATTACK ||
                   MeController.ACTControler.State == (int)ActionType.ACT_TREASURE ||
                   MeController.ACTControler.State == (int)ActionType.ACT_HURT)
                {
                    isShowChanger = true;
                    LastFightTime = Time.time;
                }
                else
                {
                    isShowChanger = false;
                    _mePlayerVo.Controller.GetMeByType<PlayerDisplay>().DestoryChargerEffect();
                 }
            }

            // Everything below this check is skipped while the map pauses AI. The charger effect
            // above still updates.
            if (MapMode.AIPause) return;

            //处理脱离卡住优先于战斗AI
            UpdateOther();

            if (MeController.ACTControler == null)
                return;
           
            // Applies only when the character is not charmed. If the AI may not act, the next
            // search is allowed about one second later: with the last search at now-4 and a
            // 5-second interval, 4 > 5 fails until one second passes. A meditating character
            // continues to the code below even in this case.
            if (!_mePlayerVo.IsCharm())
            if (!CanUseAi() || MeController.dismissMove)
            {
                m_FindEnemyLastTime = Time.time - 4f; //防止寻敌太快
                if (!_mePlayerVo.IsMeditation())
                return;
            }

            // Attacking states use the 0.2-second interval. Otherwise, each character other than
            // the local player draws a random interval of 0.8 to 1.1 seconds. On every frame that
            // fails the time gate, curAiTimeChanged is cleared, so the interval is drawn again
            // until a step runs.
            if(MeController.ACTControler.State == (int)ActionType.ACT_ATTACK ||
                MeController.ACTControler.State == (int)ActionType.ACT_MATTACK ||
                MeController.ACTControler.State == (int)ActionType.ACT_TREASURE
                )
            {
                curAiTime = aiTime;
            }else if(!curAiTimeChanged && !isMe)
            {
                curAiTime = UnityEngine.Random.Range(0.8f, 1.1f);
                curAiTimeChanged = true;
            }
            //自己在技能状态
            if (isMe && MeController.ACTControler.State == (int)ActionType.ACT_SKILL)
                 return;
            // Despite its name, deltTime holds the absolute time. A step runs only when more than
            // curAiTime has passed since curTime. Example: curTime 10.0 and curAiTime 0.2 means
            // the next step runs on the first frame after 10.2.
            float deltTime = Time.time;
            if (deltTime > curTime + curAiTime)
            {
                curTime = deltTime;
            }else 
            {
                curAiTimeChanged = false;
                return;
            }

            int enemyNum = 0;
            
            // Searches again when the current target is gone, has no object or controller, has 0
            // HP, or stands where MapParser reports no movement is possible. The search also
            // returns enemyNum, the count of valid candidates.
            if(nearestEnemy == null || nearestEnemy.GoBase == null || nearestEnemy.Controller == null || nearestEnemy.GetMeVoByType<BaseRoleVo>().CurHp == 0 || !global::com.game.MapParser.Instance.isCanMove(nearestEnemy.Controller.transform.position.x, nearestEnemy.Controller.transform.position.z))
            {
					nearestEnemy = FindNearestEnemyInMapRange(out enemyNum);

				if (nearestEnemy != null)
				{
					AddTargetToDic (nearestEnemy);
				}
            }

            // While charmed, the charm target always replaces whatever was found above.
            if (_mePlayerVo.IsCharm())
            {
               nearestEnemy = GetCharmTarget();
               if (nearestEnemy != null)
               {
					AddTargetToDic (nearestEnemy);
               }
            }

            // When there is no target: wild-boss copies wait in place. Otherwise, a search runs at
            // most once per interval. Because the last search time is set to now+5, the next one
            // becomes due 10 seconds later.
            if (nearestEnemy == null)  // 如果没有找到敌人
            {
                if (MapParser.Instance.IsWildBossCopy)
                    return;

                // 寻敌...
                if (Time.time - m_FindEnemyLastTime > FIND_ENEMY_TIME)
                {
                    m_FindEnemyLastTime = Time.time + FIND_ENEMY_TIME;
                    // With no task monster, the map control is asked where enemies are and the
                    // step ends. With a task monster, the character heads for the monster's map
                    // cell, converted by MoveToPosition.
                    if (taskMonster == null)
                    {
                        MapControl.Instance.WhereEnemy();
                        return;
                    }
                    else
                        MoveToPosition((int)taskMonster.monsterPos.x, (int)taskMonster.monsterPos.z);
                }

                // The local player, during a monster wave, also heads for the currently open
                // barrier point with cut 0.
                if (isMe && MeVo.instance.monWave != 0)
                {
                    MapElementVo ele = MapParser.Instance.GetCurrentOpenBarrier();
                    if (ele != null)
                    {
                        MoveToAttackRange(new Vector3(ele.openPtX, 0f, ele.openPtZ), 0);
                    }
                }

                return;
            }
            
            // Having a target resets the search timer, so losing the target later waits a full
            // interval before a new search.
            m_FindEnemyLastTime = Time.time;

            if (com.game.module.map.MapMode.StartAutoMove)
            {
                return;
            }

            bool canUseSkill = _canUseSkill;
            // Characters other than the local player may use skills only when a random value in
            // 0..1 is at most 0.2, the same constant as aiTime. That gives about one AI step in
            // five.
            if (MeController.Me.GetVo().Id != MeVo.instance.Id)//机器人概率使用技能
            {
                if (UnityEngine.Random.Range(0f, 1f) > aiTime)//机器人概率使用技能
                {
                    canUseSkill = false;
                }
            }

            // In half-AI mode, a subclass can stop the step here, before any skill, attack or
            // movement.
            if (isHalfAi && !CheckCanHalfAi())
            {
                return;
            }

            // Fires the fight-spirit skill automatically when every condition holds: the setting
            // is on, the trigger is enabled, spirit anger is at least 300 (300/300 = 1), there is
            // no active fight spirit, half-auto is active, and the level is at least 60. The
            // trigger flag is cleared at once and set again 1.5 seconds later, so it cannot fire
            // twice in that window.
            if (SystemSettingMode.Instance.sysAutoChange && FightAwakeMode.Instance.isFightSpiritWork && FightAwakeMode.Instance.SpiritAnger / 300f >= 1f && MeVo.instance.FightSpirit == null && BattleMode.Instance.IsHalfAutoSystem && MeVo.instance.Level >= 60)
            {
                FightAwakeMode.Instance.isFightSpiritWork = false;
                FightAwakeControl.Instance.SetWork(1);
                vp_Timer.In(1.5f, () =>
                {
                    FightSpiritWorknewJianShiAiController();
                });//间隔不能过小，等斗技反馈后再调斗气技能
            }
            if (canUseSkill && !_mePlayerVo.IsCharm() && !_mePlayerVo.IsMeditation())
            {
                // A treasure target counts as its master for the check below.
                PlayerDisplay playerDis = nearestEnemy as PlayerDisplay;
                if (playerDis == null && nearestEnemy.Type == (int)SceneObjectType.TRUMP)
                {
                    playerDis = nearestEnemy.GetMeVoByType<TrumpVo>().MasterDisplay;
                }
                // When the target, or the treasure's master, is the local player kneeling, every
                // learned skill from slot 3 (with a fight spirit) or slot 4 upward is requested in
                // turn. Then the last slot is requested. The step ends at the first request that
                // returns a positive value.
                if (playerDis != null && playerDis == AppMap.Instance.me && playerDis.Controller != null && playerDis.Controller.ACTControler.State == (int)ActionType.ACT_KNEEL)
                {
                    SkillController skillCtrl = MeController.SkillController;
                    int beginIndex = MeVo.instance.FightSpirit != null ? 3 : 4;
                    for (int i = beginIndex; i < skillCtrl.LearnedSkillList.Count; i++)
                    { 
                        //遍历技能列表
                        if (skillCtrl.LearnedSkillList[i] == 0)
                            continue;

                        SysSkillBaseVo skillBase = global::com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(skillCtrl.LearnedSkillList[i]);
                        SysSkillActionVo skillAction = global::com.game.manager.BaseDataMgr.instance.GetSysSkillActionVo(skillBase.skill_group);
                        if (skillCtrl.RequestUseSkill(i) > 0)
                        {
                            return;
                        }
                    }
                    if (skillCtrl.RequestUseSkill(MeController.SkillController.LearnedSkillList.Count - 1) > 0)
                    {
                        return;
                    }
                }
                // With no pending skill, a new skill is chosen. Otherwise, the pending skill is
                // retried, and it is cleared once it fires in range.
                if (!hasChooseSkill)
                {
                    if (TryToUseSkill(nearestEnemy, enemyNum))
                        return;
                }
                else
                {
                    if (RequestUseSkill(nearestEnemy, chooseSkillIndex))
                    {
                        hasChooseSkill = false;
                        return;
                    }
                }
            }

            // The normal attack is skipped while a skill is pending, so the character walks into
            // range for that skill instead.
            if (!hasChooseSkill && CommonAttack(nearestEnemy))
                return;

            // The local player always chases its target. Other characters chase only if GuardMode
            // allows going from the spawn point to the target's position; otherwise they head back
            // to spawn.
            if (_mePlayerVo.Id == MeVo.instance.Id || GuardMode.Instance.CheckRoleCanGo(bornPoint, nearestEnemy.Controller.transform.position))
            {
                MoveToAttackRange(nearestEnemy);
            }
            else
            {
                ReturnToBornPoint();
            }

        }
        /// <summary>
        /// 目标在普通攻击范围内时发起普通攻击
        /// </summary>
        /// <param name="nearestEnemy"></param>
        /// <returns></returns>
        private bool CommonAttack(ActionDisplay nearestEnemy)
        {
            
            // Slot 0 of the learned skill list serves as the normal attack. When it reaches the
            // enemy, an "attack" action aimed at the enemy's position is queued.
            if(IsSkillCover(nearestEnemy, 0))
            {
                ActionVo actionVo = new ActionVo();
                actionVo.ActionType = "attack";
                actionVo.TargetPoint = nearestEnemy.GoBase.transform.position;
                MeController.AttackController.AddAttackList(actionVo, false);
                return true;
            }

            return false;
        }

        //是否可以使用AI
        bool CanUseAi()
        {
            // AI may not act when neither full nor half AI is on, when _hasAiTask is set, or at 0
            // HP.
            if (!IsAi && !isHalfAi || _hasAiTask)  
                return false;

            if (_mePlayerVo.CurHp == 0)
            {
                return false;
            }

            int curState = MeController.ACTControler.State;

            // A job 1 character without a fight spirit may still act while in the chill state.
            if (_mePlayerVo.FightSpirit == null && curState == (int)ActionType.ACT_CHILL && _mePlayerVo.job == 1)
                return true;

            // Otherwise the AI acts only while idle, moving, attacking, mattacking, using a
            // treasure, or hurt.
            if (curState != (int)ActionType.ACT_IDLE && curState != (int)ActionType.ACT_MOVE && curState != (int)ActionType.ACT_ATTACK && curState != (int)ActionType.ACT_MATTACK && curState != (int)ActionType.ACT_TREASURE && curState != (int)ActionType.ACT_HURT)
			{
                return false;
			}

            return true;
        }
		//寻找最近的怪
        private ActionDisplay FindNearestEnemyInMapRange(out int enemyNum)
        {
            // Starts with a squared distance of 1,000,000, so only enemies closer than 1000 units
            // can be picked. Each candidate that passes the filters is counted in enemyNum,
            // whether or not it is the nearest.
            ActionDisplay lockedTarget = null;
            float minSqrDis = 1000000;
            var enemys = MeController.SkillController.GetEnemyDisplay();
            enemyNum = 0;
            foreach (var enemy in enemys)
            {
                if (enemy.Controller == null)
                    continue;

                if (!global::com.game.MapParser.Instance.isCanMove(enemy.Controller.transform.position.x, enemy.Controller.transform.position.z))
                    continue;

                if (enemy.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                    continue;

                // While a task monster is set, monsters of other ids are skipped. Non-monster
                // enemies are still considered.
                if (enemy is MonsterDisplay && taskMonster != null && taskMonster.monsterId != enemy.GetMeVoByType<MonsterVo>().monsterId)
                    continue;

                enemyNum++;

                float sqrMag = (enemy.Controller.transform.position - _meTransform.position).sqrMagnitude;
                if (sqrMag < minSqrDis)
                {
                    lockedTarget = enemy;
                    minSqrDis = sqrMag;
                }
            }

            return lockedTarget;
        }
        /// <summary>
        /// 释放技能
        /// </summary>
        /// <params name="enemyNum">附近的敌人数</params>
        /// <returns></returns>
        bool hasChooseSkill = false;
        /// <summary>
        /// hasChooseSkill and chooseSkillIndex keep a skill that was chosen when the target was out
        /// of range, so later Update steps retry the same slot.
        /// </summary>
        int chooseSkillIndex = 0;
        private bool TryToUseSkill(ActionDisplay nearestEnemy, int enemyNum)
        {
            // Turns to face the enemy only when idle, so an ongoing move or attack is not
            // disturbed.
            SkillController skillCtrl = MeController.SkillController;
            if (MeController.ACTControler.State == (int)ActionType.ACT_IDLE)
            {
                LookAtPoint(transform, nearestEnemy);
            }

            int skillIndex = -1;
            SysSkillActionVo selectActionVo = null;
            SysSkillBaseVo selectSkillVo = null;

            // Skill slots start at 4, or at 3 for MeAiController when a fight spirit is active.
            // They are scanned from the last slot down. Example: with 8 slots and no spirit, the
            // order is 7, 6, 5, 4.
            int beginIndex = 4;
            int endIndex = skillCtrl.LearnedSkillList.Count;
            if(this is MeAiController)
            {
                beginIndex = MeVo.instance.FightSpirit != null ? 3 : 4;
                endIndex = skillCtrl.LearnedSkillList.Count;
            }
            //遍历技能列表
            for (int i = endIndex - 1; i >= beginIndex; i--)
            {
                //遍历技能列表
                if (skillCtrl.LearnedSkillList[i] == 0)
                    continue;

                // Empty slots, slots without enough MP and slots on cooldown are skipped.
                if (!skillCtrl.IsHaveMP(i))//判断蓝量
                {
                    continue;
                }

                // 判断技能cd
                if (skillCtrl.IsSkillCanUse(i))
                {
                    // For the local AI without a fight spirit, slot i is allowed only once guide
                    // skill i-3 is open; for example, slot 5 needs guide skill 2.
                    if (this is MeAiController && MeVo.instance.FightSpirit == null && !GuideSkillOpen.Instance.IsSkillOpen(i - 3))
                    {
                        continue;
                    }

                    SysSkillBaseVo skillBase = global::com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(skillCtrl.LearnedSkillList[i]);
                    SysSkillActionVo skillAction = global::com.game.manager.BaseDataMgr.instance.GetSysSkillActionVo(skillBase.skill_group);

                    // Takes the first usable skill with need_type 1 and type 1 that is a bullet or
                    // has subtype 0, 1, 9, 11 or 12. With an active fight spirit, the first usable
                    // skill is taken regardless of these fields.
                    if (skillBase.need_type == 1 && skillBase.type == 1)
                    {
                        if (skillAction.IsBullet || skillBase.subtype == 0 || skillBase.subtype == 1 || skillBase.subtype == 9 || skillBase.subtype == 11 || skillBase.subtype == 12)
                        {
                            skillIndex = i;
                            selectActionVo = skillAction;
                            selectSkillVo = skillBase;
                            break;
                        }
                    }

                    if (MeVo.instance.FightSpirit != null)
                    {
                        skillIndex = i;
                        selectActionVo = skillAction;
                        selectSkillVo = skillBase;
                        break;
                    }
                }

                
            }

            // A skill was found only if skillIndex reached beginIndex, since it starts at -1. If
            // it is out of range, it is stored as pending and false is returned, so Update falls
            // through to movement.
            if (skillIndex >= beginIndex)
            {
                damage.skillVo = selectSkillVo;
                damage.actionVo = selectActionVo;
                damage.transform = transform;
                damage.checkedTime = 0;

                if (!RequestUseSkill(nearestEnemy, skillIndex))
                {
                    hasChooseSkill = true;
                    chooseSkillIndex = skillIndex;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsSkillCover(ActionDisplay enemy, int skillIndex)
        {
            // Loads the base and action data of the skill in the given slot into the shared Damage
            // and asks DamageCheck whether the enemy is inside its area.
            SysSkillBaseVo skillVo = global::com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(MeController.SkillController.LearnedSkillList[skillIndex]);
            SysSkillActionVo skillAction = global::com.game.manager.BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);
            damage.skillVo = skillVo;
            damage.actionVo = skillAction;
            damage.transform = transform;
            damage.checkedTime = 0;

            if (DamageCheck.Instance.IsSkillCovered(damage, transform, enemy,true))
            {
                return true;
            }

            return false;
        }

        private bool RequestUseSkill(ActionDisplay enemy, int skillIndex)
        {
            // Performs the same coverage check as IsSkillCover, but sends the skill request only
            // when the enemy is covered. The return value reports coverage, not whether the
            // request succeeded.
            SysSkillBaseVo skillVo = global::com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(MeController.SkillController.LearnedSkillList[skillIndex]);
            SysSkillActionVo skillAction = global::com.game.manager.BaseDataMgr.instance.GetSysSkillActionVo(skillVo.skill_group);
            damage.skillVo = skillVo;
            damage.actionVo = skillAction;
            damage.transform = transform;
            damage.checkedTime = 0;
            
            if (DamageCheck.Instance.IsSkillCovered(damage, transform, enemy,true))
            {
                MeController.SkillController.RequestUseSkill(skillIndex);
                return true;
            }
            return false;

        }

        private void LookAtPoint(Transform transform, ActionDisplay enemy)
        {
            DamageCheck.Instance.LookAt(transform, enemy);
        }

        //靠近敌人
        private void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            // Targets the enemy's current position with cut 1.
            MoveToAttackRange(enemyDisplay.GoBase.transform.position , 1);
        }

		//强制寻路向指定地图坐标靠近
		public void MoveToPosition(int orgx , int orgy)
		{
			// Converts map cell indexes to a world position, with y of the map mapped to z.
			// Example: orgx 10 gives (10+0.5)*0.62225395 ≈ 6.53.
			float x = (orgx + 0.5f) * 0.62225395f;
			float y = (orgy+ 0.5f) * 0.62225395f;
            MoveToAttackRange(new Vector3(x,0f,y),1);
		}

        private void MoveToAttackRange(Vector3 position, int cut)
        {
			// Movement starts only from idle or chill. Any other state, or a move already in
			// progress, leaves things as they are, so an active path is not restarted every step.
			int curState = MeController.ACTControler.State;
			if (curState != (int)ActionType.ACT_IDLE && curState != (int)ActionType.ACT_MOVE && curState != (int)ActionType.ACT_CHILL)
			{
				
				return;
            }

            if (curState == (int)ActionType.ACT_MOVE)
            {
                return;
            }

            // 打开开关的情况，不自动走
            if (!MeController.isCanMove())
                return;    

            AutoRoad.intance.moveTo(MeController, position, cut);
        }

        /// <summary>
        /// Applies only on guard maps. It walks back only from idle or chill, and only when more
        /// than 2 units from spawn, since the squared distance must exceed 4.
        /// </summary>
        private void ReturnToBornPoint()
        {
            if (!GuardMode.Instance.bGuardMap)
                return;   

            int curState = MeController.ACTControler.State;
            if (curState != (int)ActionType.ACT_IDLE && curState != (int)ActionType.ACT_MOVE && curState != (int)ActionType.ACT_CHILL)
            { 
                return;
            }

            if (curState == (int)ActionType.ACT_MOVE)
            {
                return;
            }

            Vector3 dis = MeController.transform.position - bornPoint;
            if (dis.sqrMagnitude > 4f)
            {
                if (MeController.isCanMove())
                {
                    AutoRoad.intance.moveTo(MeController, bornPoint);
                }
            }
        }

        IList<ActionDisplay> GetEnemyDisplay()
        {
            // Builds a new list from the monster list, so adding players does not change AppMap's
            // monsterList.
            IList<ActionDisplay> enemies = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();

            // When this controller drives the local player, its enemies are the monsters and every
            // other player. For any other character, they are the monsters and the local player.
            if (MeController.GetMeVo().Id == AppMap.Instance.me.GetVo().Id)
            {
                foreach (PlayerDisplay display in AppMap.Instance.playerList)
                {
                    if (display != AppMap.Instance.me)
                    {
                        enemies.Add(display);
                    }
                }
            }else
            {
                enemies.Add(AppMap.Instance.me);
            }

            return enemies;
        }

        public override void AddHudView(bool isDodge, bool isCrit, bool isParry, long cutHp, long curHp, UnityEngine.Color color, bool isMe = false, bool split = false,bool isLuckAtt = false)
        {

            base.AddHudView(isDodge, isCrit, isParry, cutHp, curHp, color, isMe, split, isLuckAtt);

            // Fills in the role data if this runs before Start has cached it. Then, for the local
            // player, it raises the HP/MP update so the displayed values refresh.
            if (_mePlayerVo == null)
            {
                _mePlayerVo = MeController.Me.GetMeVoByType<PlayerVo>();
                BaseRoleVo = _mePlayerVo;
                isMe = _mePlayerVo == MeVo.instance;
            }
            if (_mePlayerVo.Id == MeVo.instance.Id)
            {
                MeVo.instance.DataUpdate(MeVo.DataHpMpUpdate);
            }

        }

        /// <summary>
        /// Hook run on every frame that the map does not pause AI, before the AI gates; the base
        /// does nothing.
        /// </summary>
        public virtual void UpdateOther()
        {

        }

        
        /// <summary>
        /// Extra half-AI gate for subclasses; returning false ends the AI step before skills,
        /// attacks and movement.
        /// </summary>
        protected virtual bool CheckCanHalfAi()
        {
            return true;
        }


        /// <summary>
        /// Called at the end of Start, after the role data, transform and spawn point are cached.
        /// </summary>
        public virtual void Init()
        {
        }
    }
}
