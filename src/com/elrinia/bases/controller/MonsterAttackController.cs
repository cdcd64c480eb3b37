/*
 * Runs a monster's queued actions each frame and keeps its shield defence topped up. AddAttackList
 * filters incoming ActionVo entries into AttackList. Update takes the head entry only while the
 * action state is NONE or RUN, and handles it as a move, a death or a skill request.
 * loveCopyWaitingTag lasts across frames to order skill requests on love-copy maps, and it goes
 * back to 0 whenever the queue is empty.
 */
using System.Collections;
using com.game;
using com.game.module.fight;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.character.state;
using com.elrinia.bases.display.controler;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.map;
using com.elrinia.bases.display;
using com.game.consts;
using com.game.module.effect;
using com.game.data;

namespace com.elrinia.bases.controller
{
    public class MonsterAttackController : AttackControllerBase
    {
        /// <summary>
        /// Time.time after which the next once-per-second shield tick may run; it starts at 0, so
        /// the first Update ticks at once.
        /// </summary>
        private float shielTime;
        private int loveCopyWaitingTag = 0;

		public MonsterAttackController ()
		{
		}

		/// <summary>
		/// 恢复怪物的护盾
		/// </summary>
		public void RecoveryShieldDef()
		{
			StartCoroutine(_RecoveryShieldDef());
		}

		/// <summary>
		/// 怪物受击后被打断，自动补充护盾
		/// </summary>
		/// <returns>The recovery shield def.</returns>
		IEnumerator _RecoveryShieldDef()
		{
			MonsterVo _meEnemyVo = MeController.Me.GetVo() as MonsterVo;
			// SheldLock stays true for the whole refill and is cleared only once CurSheldDef has
			// reached shield_def.
			_meEnemyVo.SheldLock = true;

			int shieldd = 0;
			while (_meEnemyVo.CurSheldDef < _meEnemyVo.MonsterVO.shield_def) 
			{
				// Each frame adds one twentieth of the maximum, at least 1, clamped to the
				// maximum: with shield_def 100 an empty shield refills in 20 frames, while with
				// shield_def 10 the integer division gives 0, so it climbs by 1 per frame.
				shieldd = _meEnemyVo.CurSheldDef + Mathf.Max(1, _meEnemyVo.MonsterVO.shield_def/20);
				if (shieldd > _meEnemyVo.MonsterVO.shield_def)
					shieldd = _meEnemyVo.MonsterVO.shield_def;
				_meEnemyVo.CurSheldDef = shieldd;
				yield return 0;
			}
		
			_meEnemyVo.SheldLock = false;
		}

        void Update()
        {
            MonsterVo _meEnemyVo = MeController.Me.GetVo() as MonsterVo;
			
			//护盾每秒自动恢复值
			if (Time.time > shielTime)
			{
				shielTime = Time.time + 1;
				// A shield at exactly 0 is not regenerated by this tick.
				if (_meEnemyVo.CurSheldDef > 0)
				{
					_meEnemyVo.CurSheldDef += 5;
					if (_meEnemyVo.CurSheldDef > _meEnemyVo.MonsterVO.shield_def)
						_meEnemyVo.CurSheldDef = _meEnemyVo.MonsterVO.shield_def;
				}
			}

			if (AttackList.Count == 0) 
			{
				loveCopyWaitingTag = 0;
			}

            if (AttackList.Count > 0)
            {
                #region 状态为空闲或者移动时，才能进行下一个状态
                if (MeController.ACTControler.State == ACTION_TYPE.NONE
                    || MeController.ACTControler.State == ACTION_TYPE.RUN)
                {
                    CurVo = AttackList[0];
                    AttackList.RemoveAt(0);
                    switch (CurVo.ActionType)
                    {
                        case "run":
                            MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y, null);
                            break;
                        case "death":
                            MeController.DoDeath();
                            break;
                        case "attack":
						// Returning ends the whole Update for this frame and skips the DEAD check
						// below; the attack has already been removed from the queue and is not put
						// back.
						if (_meEnemyVo.isNoUseSkill() || MeController.bStiff)
							return;

						MeController.Me.GoBase.transform.LookAt(CurVo.TargetPoint);	
						(MeController.AiController as MonsterAiController).SetLastFightTime();
						// Each love-copy branch needs both an action state and a matching tag: tag
						// 0 requests skill 0 and sets 1, and SPELL1_3, SPELL1_4 and SPELL1_5 with
						// tags 1, 2 and 3 request skills 1, 2 and 3, with the last one setting the
						// tag back to 0.
						if (MapParser.Instance.isLoveCopy) {
							if (MeController.ACTControler.State == ACTION_TYPE.SPELL1_3 && loveCopyWaitingTag == 1) {
								MeController.SkillController.RequestUseSkill(1);
								loveCopyWaitingTag = 2;
							} else if (MeController.ACTControler.State == ACTION_TYPE.SPELL1_4 && loveCopyWaitingTag == 2) {
								MeController.SkillController.RequestUseSkill(2);
								loveCopyWaitingTag = 3;
							} else if (MeController.ACTControler.State == ACTION_TYPE.SPELL1_5 && loveCopyWaitingTag == 3) {
								MeController.SkillController.RequestUseSkill(3);
								loveCopyWaitingTag = 0;
							} else if (loveCopyWaitingTag == 0)
							{
								loveCopyWaitingTag = 1;
								float coolDown = MeController.SkillController.RequestUseSkill(0);
							}else
							{
								//强行重试攻击
								loveCopyWaitingTag = 0;
								// Any other state and tag mix resets the tag and puts the attack
								// back at the head, so a later frame tries it again.
								AttackList.Insert(0,CurVo);
							}
						} else {
							if (MeController.ACTControler.State != ACTION_TYPE.SPELL1)
							{
								MeController.SkillController.RequestUseSkill(0);
							}
							else
								MeController.SkillController.RequestUseSkill(1);
						}
						break;
                            
                    }
                }
                #endregion
			}

			// The dispatch above only runs in NONE or RUN, so a queued death would never be taken
			// while in DEAD; this block takes it directly and empties the queue.
			if (AttackList.Count > 0 && MeController.ACTControler.State == ACTION_TYPE.DEAD)
			{
				CurVo = AttackList[0];
				if (CurVo.ActionType == "death") 
				{
					AttackList.Clear ();
					MeController.DoDeath();
				}
			}
        }

        public override void AddAttackList(ActionVo vo, bool isPush = false)
        {
			MonsterVo _meEnemyVo = MeController.Me.GetVo() as MonsterVo;
			// Once HP is at or below zero, only death actions are accepted.
			if (_meEnemyVo != null && _meEnemyVo.CurHp <= 0 && vo.ActionType != "death")
				return;

			if (AttackList == null) AttackList = new List<ActionVo>();
          

			if (vo.ActionType == "death") 
			{
				AttackList.Clear();
				AttackList.Add(vo);
				return;
			}

            if (MeController.ACTControler.State == ACTION_TYPE.SUFFERD && vo.ActionType == "injured")
                return;
            if (isPush)
            {
                CurVo = null;
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }
            // In any state other than NONE or RUN, a normal action is dropped, not deferred.
            if (MeController.ACTControler.State == ACTION_TYPE.NONE
                || MeController.ACTControler.State == ACTION_TYPE.RUN)
                AttackList.Add(vo);
        }
    }
}
