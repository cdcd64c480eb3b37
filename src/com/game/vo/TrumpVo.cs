/*
 * Holds a trump role's state: the server record pTrump, its config and rebirth records, skill
 * lists, attributes, fight value and effect tuning fields. Assigning pTrump is the central step:
 * it sets AttType from the config, rebuilds both skill lists, and either applies attr or computes
 * fight from calculated properties. So attr must be set before pTrump for the server fight value
 * to be used. The CurHp setter pushes hp changes to data listeners and, when a controller exists,
 * to the skill controller and action state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.manager;
using com.elrinia.bases.display.character;
using PCustomDataType;

namespace com.game.vo
{
    [Serializable]
    public class TrumpVo : BaseRoleVo
    {

        private SysTrumpVo _sysTrump;
        private SysTrumpRebirthVo _sysTrumpRe;
        private PTrump _pTrump;
        private uint _talentSkill;
        /// <summary>
        /// Owner; when its Id is the local player's Id, hp changes also notify MeVo.
        /// </summary>
        public PlayerVo MasterVo;

        public PlayerDisplay MasterDisplay;

        public List<uint> assist = new List<uint>();

        public ulong PlayerRoleId;

        /// <summary>
        /// 被动技能 暴击伤害系数
        /// </summary>
        public float critRatio = 1.0f;

        /// <summary>
        /// 特殊效果暴击类型
        /// </summary>
        public int critType = 0;

        /// <summary>
        /// 特殊效果额外伤害数值
        /// </summary>
        public int attackByHurt = 0;

        /// <summary>
        /// 伤害加深比例，万分比
        /// </summary>
        public int attackByHurtPer = 0;

        /// <summary>
        /// 受到中毒持续伤害增加
        /// </summary>
        public int poisonHurt = 0;

        /// <summary>
        /// 法术类攻击，额外恢复主角mp
        /// </summary>
        public uint addMasterMpRecover = 0;

        public byte group = 0;
        public byte set = 0;

        public Dictionary<int, List<Com.Game.Module.Trump.TrumpSpecialEffectVo>> trumpSpecialEffects = new Dictionary<int, List<Com.Game.Module.Trump.TrumpSpecialEffectVo>>();

        /// <summary>
        /// Keeps only the low 32 bits, so 0x100000005 becomes 5.
        /// </summary>
        public static uint long2int(ulong id)
        {
            return (uint)id;
        }

        override public ulong CurHp
        {
            get
            {
                return base.CurHp;
            }

            set
            {
                // Equal values are ignored, so listeners fire only on real changes.
                if (value != CurHp)
                {
                    base.CurHp = value;

                    // && binds tighter than ||, so this reads as (MasterVo set and owned by the
                    // local player) or this role is the local player's first pet.
                    if (MasterVo != null && MeVo.instance.Id == MasterVo.Id || IsMyBattlePet())

                        MeVo.instance.DataUpdate(MeVo.DataMyPetHpUpdate);

                    this.DataUpdate(DATA_HP_UPDATE);

                    if (Controller != null)
                    {
                        // Passes the lost share of max Hp in ten-thousandths: Hp 2000 and CurHp
                        // 500 give 1500 * 10000 / 2000 = 7500.
                        Controller.trumpSkillController.CheckAddAttackByHurt((uint)((Hp - CurHp) * 10000f / Hp));
                        // With hp above zero and the action controller in state 11, the role is
                        // put back to "idel", its foot shadow shown and its around-skill effect
                        // re-added.
                        if (CurHp > 0
                            && Controller.ACTControler != null
                            && Controller.ACTControler.State == 11)
                        {
                            Controller.ACTControler.SetImmediately("idel");
                            Controller.Me.ShowFootShadow(true);
                            Controller.trumpSkillController.AddAroundSkillEffect();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when the local player exists, has at least one pet and the first pet's Id
        /// equals this role's Id; later pets are not checked.
        /// </summary>
        private bool IsMyBattlePet()
        {
            if (AppMap.Instance.me == null)
            {
                return false;
            }
            List<PetDisplay> petList = AppMap.Instance.me.PetList;
            if (petList.Count > 0)
            {
                return petList[0].GetVo().Id == this.Id;
            }
            return false;
        }

        public uint trumpId
        {
            get
            {
                // Reads through pTrump, so pTrump must be assigned before trumpId or SysTrump is
                // used.
                return pTrump.trumpId;
            }
        }

        public uint talentSkill
        {
            get
            {
                return 0;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ulong _fight;
        public ulong fight
        {
            get
            {
                return _fight;
            }
            set
            {
                _fight = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PBaseAttr _attr;
        public PBaseAttr attr
        {
            get
            {
                return _attr;
            }
            set
            {
                _attr = value;
            }
        }

        public PTrump pTrump
        {
            get
            {
                return _pTrump;
            }
            set
            {
                _pTrump = value;
                // SysTrump resolves through trumpId, which now reads the record just stored if no
                // config is cached yet.
                AttType = (AttType)(SysTrump.type);
                _normalskillList = TrumpLogic.CreateTrumpNormalSkillList(_pTrump);
                _transkillList = TrumpLogic.CreateTrumpTransSkillList(_pTrump);
                // With server attributes present they are applied and their fightPoint is taken;
                // otherwise fight is computed from all calculated properties at the trump's level.
                if (attr != null)
                {
                    setAttrByPBase(attr, true);
                    fight = attr.fightPoint;
                }
                else
                {
                    Dictionary<PropertyConst, int> property = TrumpLogic.calcTrumpAllProperty(this);
                    fight = com.game.consts.GoodsConst.CalcFightPoint(property, AttType, (this._pTrump.level), false, false);
                }
            }
        }

        private List<TrumpNormalSkillVo> _normalskillList;
        public List<TrumpNormalSkillVo> normalSkillList
        {
            get
            {
                return _normalskillList;
            }
        }

        private List<TrumpNormalSkillVo> _transkillList;
        public List<TrumpNormalSkillVo> transkillList
        {
            get
            {
                return _transkillList;
            }
        }

        public com.game.data.SysTrumpRebirthVo SysTrumpReborn
        {
            get
            {
                return GetRebornInfo();
            }
        }

        public com.game.data.SysTrumpRebirthVo GetRebornInfo()
        {
            // Integer division maps quality to a rebirth id: quality 14 gives 0 and so null,
            // quality 30 gives id 2.
            if (_pTrump != null && _pTrump.quality / 15 > 0)
            {
                return com.game.manager.BaseDataMgr.instance.GetDataById<SysTrumpRebirthVo>((uint)(_pTrump.quality / 15));
            }
            return null;
        }

        public com.game.data.SysTrumpVo SysTrump
        {
            get
            {
                // Loaded once by trumpId; assigning a new pTrump does not clear this value.
                if (_sysTrump == null)
                {
                    _sysTrump = com.game.manager.BaseDataMgr.instance.GetSysTrump(trumpId);
                }
                return _sysTrump;
            }
        }

        public void setUnEmbedMarks(ushort markId)
        {
            if (pTrump == null)
            {
                return;
            }
        }
    }
}
