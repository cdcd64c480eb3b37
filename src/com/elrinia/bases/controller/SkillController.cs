using System.Collections.Generic;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A figure's skills: the learned skill ids by slot (a player's from its role data, a
    /// monster's from its config row, a pet's from its pet skills), each slot's cool-down and MP
    /// cost, casting a slot's skill (its action plays and its cool-down starts) and the hit check
    /// when the action's attack moment comes. A player's slots 0 to 3 are the attack combo (its
    /// normal attack, position 0), 4 to 7 the skills of positions 1 to 4 and 8 the roll; an empty
    /// slot holds 0.
    /// </summary>
    public class SkillController : MonoBehaviour
    {
        public ActionControler MeController;
        public List<uint> LearnedSkillList = new List<uint>();
        public float[] LeftCdTimes;
        public float[] TotalCdTimes;
        public float[] LeftCdTimeRadio;
        public float[] TotalCdTimeRadio;
        public int[] SkillMpCost;

        /// <summary>
        /// Which way the figure faces when the skill is cast (set from the joystick).
        /// </summary>
        public float moveAngle;

        /// <summary>
        /// True while the skill being cast lets the figure move.
        /// </summary>
        public bool SkillCanMove;

        /// <summary>
        /// The action of each slot: slots 0 to 3 the attack combo (attack1..4), 4 to 7 the skills
        /// (skill1..4), 8 the roll.
        /// </summary>
        private static readonly int[] SlotStates = { ActionState.ATTACK1, ActionState.ATTACK2, ActionState.ATTACK3, ActionState.ATTACK4, ActionState.SKILL1, ActionState.SKILL2, ActionState.SKILL3, ActionState.SKILL4, ActionState.ROLL };

        private const int PlayerSlotCount = 9;

        private SysSkillBaseVo _curSkill;
        private Damage _damage = new Damage();

        public void Init()
        {
            LearnedSkillList.Clear();
            BaseRoleVo vo = MeController == null ? null : MeController.GetMeVo();
            if (vo is PlayerVo)
            {
                for (int i = 0; i < PlayerSlotCount; i++)
                {
                    LearnedSkillList.Add(0);
                }
                foreach (uint id in (vo as PlayerVo).skills)
                {
                    SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                    if (skill == null)
                    {
                        continue;
                    }
                    if (skill.position == 0)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            LearnedSkillList[i] = id;
                        }
                    }
                    else
                    {
                        LearnedSkillList[Mathf.Min(skill.position + 3, PlayerSlotCount - 1)] = id;
                    }
                }
            }
            else if (vo is MonsterVo && (vo as MonsterVo).MonsterVO != null)
            {
                foreach (int id in StringUtils.GetArrayStringToInt((vo as MonsterVo).MonsterVO.skill_ids))
                {
                    LearnedSkillList.Add((uint)id);
                }
            }
            else if (vo is TrumpVo && (vo as TrumpVo).normalSkillList != null)
            {
                foreach (var skill in (vo as TrumpVo).normalSkillList)
                {
                    LearnedSkillList.Add(skill.isOpen ? skill.id : 0);
                }
            }
            InitTotalCdTime();
        }

        /// <summary>
        /// Sizes the cool-down tables to the learned slots and reads each slot's cool-down
        /// (config in milliseconds) and MP cost; running cool-downs are kept where the slot stays.
        /// </summary>
        public void InitTotalCdTime()
        {
            int count = LearnedSkillList.Count;
            float[] left = new float[count];
            if (LeftCdTimes != null)
            {
                System.Array.Copy(LeftCdTimes, left, Mathf.Min(count, LeftCdTimes.Length));
            }
            LeftCdTimes = left;
            TotalCdTimes = new float[count];
            LeftCdTimeRadio = new float[count];
            TotalCdTimeRadio = new float[count];
            SkillMpCost = new int[count];
            for (int i = 0; i < count; i++)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[i]);
                if (skill == null)
                {
                    continue;
                }
                TotalCdTimes[i] = skill.cd / 1000f;
                TotalCdTimeRadio[i] = 1f;
                SkillMpCost[i] = skill.need_value;
            }
        }

        public void ResetData()
        {
            _curSkill = null;
            SkillCanMove = false;
            if (LeftCdTimes != null)
            {
                for (int i = 0; i < LeftCdTimes.Length; i++)
                {
                    LeftCdTimes[i] = 0;
                    LeftCdTimeRadio[i] = 0;
                }
            }
        }

        private void Update()
        {
            if (LeftCdTimes == null)
            {
                return;
            }
            for (int i = 0; i < LeftCdTimes.Length; i++)
            {
                if (LeftCdTimes[i] > 0)
                {
                    LeftCdTimes[i] = Mathf.Max(0, LeftCdTimes[i] - Time.deltaTime);
                    LeftCdTimeRadio[i] = TotalCdTimes[i] > 0 ? LeftCdTimes[i] / TotalCdTimes[i] : 0;
                }
            }
        }

        public bool IsSkillCanUse(int index)
        {
            return index >= 0 && index < LearnedSkillList.Count && LearnedSkillList[index] != 0 && LeftCdTimes[index] <= 0;
        }

        public bool IsHaveMP(int index)
        {
            BaseRoleVo vo = MeController.GetMeVo();
            return !(vo is PlayerVo) || vo.CurMp >= SkillMpCost[index];
        }

        /// <summary>
        /// Casts the skill in the slot: 0 when it can't be cast now (no skill, cooling down, too
        /// little MP); otherwise its action plays, its MP is spent, its cool-down starts (the
        /// player's own cast goes to the server with where it stands and faces, in hundredths of a
        /// unit and degrees) and the cool-down is returned (at least one frame).
        /// </summary>
        public float RequestUseSkill(int index)
        {
            if (MeController == null || !IsSkillCanUse(index) || !IsHaveMP(index))
            {
                return 0;
            }
            SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[index]);
            if (skill == null)
            {
                return 0;
            }
            BaseRoleVo vo = MeController.GetMeVo();
            if (vo is PlayerVo)
            {
                vo.CurMp -= (uint)SkillMpCost[index];
            }
            _curSkill = skill;
            SkillCanMove = skill.can_move;
            LeftCdTimes[index] = TotalCdTimes[index];
            LeftCdTimeRadio[index] = TotalCdTimes[index] > 0 ? 1 : 0;
            if (MeController.ACTControler != null)
            {
                MeController.ACTControler.SetState(SlotStates[Mathf.Min(index, SlotStates.Length - 1)]);
            }
            if (vo == MeVo.instance)
            {
                Vector3 pos = MeController.transform.position;
                AppNet.gameNet.send(Module_13.write_13_1(LearnedSkillList[index], (ushort)(pos.x * 100), (ushort)(pos.z * 100), (ushort)MeController.transform.eulerAngles.y));
            }
            return Mathf.Max(TotalCdTimes[index], Time.deltaTime);
        }

        /// <summary>
        /// A pet casts its first skill that is ready (normal attack allowed or not).
        /// </summary>
        public void RequestUseTrumpSkill(bool withNormal)
        {
            for (int i = withNormal ? 0 : 1; i < LearnedSkillList.Count; i++)
            {
                if (RequestUseSkill(i) > 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// The action's effect moment: the skill's cast effects show on the caster.
        /// </summary>
        public void ShowEffect()
        {
            SysSkillActionVo action = _curSkill == null ? null : BaseDataMgr.instance.GetSysSkillActionVo((uint)_curSkill.id);
            if (action == null || action.use_eff == null || MeController.Me.GoBase == null)
            {
                return;
            }
            foreach (uint id in action.use_eff)
            {
                Effect effect = new Effect
                {
                    Id = id.ToString(),
                    URL = UrlUtils.GetSkillEffectUrl(id.ToString()),
                    Target = MeController.Me.GoBase,
                    SkillController = this,
                    AutoDestroy = true
                };
                EffectMgr.Instance.CreateSkillEffect(effect, false, false, true);
            }
        }

        public bool CanExeCheckDamage()
        {
            return _curSkill != null;
        }

        /// <summary>
        /// The action's attack moment: every enemy the skill covers is hit.
        /// </summary>
        public void CheckDamage(int attNum)
        {
            _damage.skillVo = _curSkill;
            _damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo((uint)_curSkill.id);
            _damage.transform = transform;
            _damage.checkedTime = 0;
            if (_damage.actionVo == null)
            {
                return;
            }
            foreach (ActionDisplay enemy in GetEnemyDisplay())
            {
                if (enemy.Controller == null || enemy.Controller.BeAttackedController == null)
                {
                    continue;
                }
                if (DamageCheck.Instance.IsSkillCovered(_damage, transform, enemy, true))
                {
                    ActionVo actionVo = new ActionVo();
                    actionVo.ActionType = "injured";
                    actionVo.SkillId = LearnedSkillList.IndexOf((uint)_curSkill.id) < 0 ? 0 : (uint)_curSkill.id;
                    actionVo.TargetPoint = transform.position;
                    enemy.Controller.BeAttackedController.BeAttacked(actionVo);
                }
            }
        }

        /// <summary>
        /// The figures this one may hit: for the player and its side the monsters (and, on the
        /// player's own controller, the other players), for a monster the player and its pets.
        /// </summary>
        public IList<ActionDisplay> GetEnemyDisplay(ActionDisplay target = null, bool onlyTarget = false)
        {
            List<ActionDisplay> enemies = new List<ActionDisplay>();
            if (onlyTarget && target != null)
            {
                enemies.Add(target);
                return enemies;
            }
            if (MeController != null && MeController.Me is MonsterDisplay)
            {
                if (AppMap.Instance.me != null)
                {
                    enemies.Add(AppMap.Instance.me);
                    enemies.AddRange(AppMap.Instance.me.PetList.ToArray());
                }
                return enemies;
            }
            foreach (MonsterDisplay monster in AppMap.Instance.monsterList)
            {
                enemies.Add(monster);
            }
            if (MeController != null && AppMap.Instance.me != null && MeController.Me == AppMap.Instance.me)
            {
                foreach (PlayerDisplay player in AppMap.Instance.playerList)
                {
                    if (player != AppMap.Instance.me)
                    {
                        enemies.Add(player);
                    }
                }
            }
            return enemies;
        }
    }
}
