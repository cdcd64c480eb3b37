/*
 * Computes strengthening numbers for equipment slots from the config tables: attribute gains,
 * success rate, gold and material costs, breakthrough cost and caps, and bonuses from total grade.
 * Strength rows are looked up by level id, and per-slot values inside a row are indexed by
 * position minus one, so positions count from 1. Most lookups read the row for the next level,
 * stren + 1, and return 0 once IsStrenMax is true. OnStren links the network reply to UI
 * listeners, raising UPDATE_STREN with the success flag.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    /// <summary>
    /// 强化功能类
    /// </summary>
    class StrengthenMode : BaseMode<StrengthenMode>
    {
     /// <summary>
     /// 装备突破属性
     /// </summary>
        public const int EQUIP_TU_PO = 100;
        /// <summary>
        /// UPDATE_STREN is raised by OnStren with the success flag; UPDATE_SHOW_TIPS is not raised
        /// in this class.
        /// </summary>
        public const int UPDATE_SHOW_TIPS = 10000;
        public const int UPDATE_STREN = 10001;
        //强化功能是否自动购买阶数
        public bool AutoBuyItem = false;

        /// <summary>
        /// 强化增加属性数值
        /// </summary>
        /// <param name="pGoods"></param>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public int GetStrenProperty(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            // A null slot counts as level 0, which returns 0 before equipPos is read.
            uint stren = (equipPos != null) ? equipPos.stren : 0u;
            if (stren == 0)
            {
                return 0;
            }
            int baseAttr = getStrenValue(vo);
            SysStrenthVo sysStrenthVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(stren);
            // The result is the gain over the base, which equals the table increment for this
            // level and slot; e.g. base 50 and increment 12 give 62 - 50 = 12.
            int val = ComputeByStrengthFormular(baseAttr, stren, equipPos.pos) - baseAttr;
            return val;
        }

        public int GetEquipStrenAdd(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            int baseAttr = 0;
            baseAttr = getStrenValue(vo);
            return baseAttr;
        }

        /// <summary>
        /// 基础属性
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        private int getStrenValue(SysEquipVo vo)
        {
            uint baseAttr = 0;
            // Only the first entry of stren_type picks the base attribute; any type not listed in
            // the switch yields 0.
            switch ((PropertyConst)vo.stren_type[0])
            {
                case PropertyConst.hp:
                    baseAttr = vo.hp;
                    break;
                case PropertyConst.def_m:
                    baseAttr = vo.def_m;
                    break;
                case PropertyConst.def_p:
                    baseAttr = vo.def_p;
                    break;
                case PropertyConst.att_p_max:
                    baseAttr = vo.att_p_max;
                    break;
                case PropertyConst.att_m_max:
                    baseAttr = vo.att_m_max;
                    break;
            }
            return (int)baseAttr;
        }

        /// <summary>
        /// 强化属性加成
        /// </summary>
        /// <param name="strenLvl"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private int getStrenIncrement(uint strenLvl, byte pos)
        {
            int incre = 0;
            SysStrenthVo sysStrenthVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl);
            if (sysStrenthVo != null)
            {
                // pos is the slot position counting from 1; a missing level row gives an increment
                // of 0.
                return sysStrenthVo.increment[pos - 1];
            }
            return incre;
        }

        /// <summary>
        /// 强化增加数值
        /// </summary>
        /// <param name="pGoods"></param>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public int getNextStrenAdd(PGoods pGoods, PEquipPos equipPos)
        {
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            int baseAttr = getStrenValue(vo);
            uint strenLvl = (equipPos != null) ? equipPos.stren : 0u;
            int curRate = 0;
            // At level 0 the current value is the plain base, with no table increment.
            if (strenLvl == 0)
            {
                curRate = baseAttr;
            }
            else
            {
                curRate = ComputeByStrengthFormular(baseAttr, strenLvl, equipPos.pos);
            }
            strenLvl++;
            // This is the gain to the next level, e.g. base 50 with increments 12 at level 3 and
            // 20 at level 4 gives 70 - 62 = 8.
            int nextRate = ComputeByStrengthFormular(baseAttr, strenLvl, equipPos.pos);
            return nextRate - curRate;
        }

        /// <summary>
        /// 强化算法
        /// </summary>
        /// <param name="baseAttr"></param>
        /// <param name="strenLvl"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private int ComputeByStrengthFormular(int baseAttr, uint strenLvl, byte pos)
        {
            int increAttr = getStrenIncrement(strenLvl, pos);
            int result = baseAttr + increAttr;
            return result;
        }

        /// <summary>
        /// 成功率
        /// </summary>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public int GetRate(PEquipPos equipPos)
        {
            int temp = 0;
            if (!IsStrenMax(equipPos.stren))
            {
                // The rate shown is for reaching the next level, so row stren + 1 is read; at max
                // it stays 0.
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(equipPos.stren + 1u);
                temp = vo.success;
            }
            return temp;
        }
        /// <summary>
        /// 是否达到配表强化最大等级
        /// </summary>
        /// <param name="stren"></param>
        /// <returns></returns>
        public bool IsStrenMax(ushort stren)
        {
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysStrenthVo>();
            //stren==dic.Count强化等级等于配表强化最大等级
            return stren >= dic.Count;
        }

        /// <summary>
        /// 是否达到当前等阶强化最大等级
        /// </summary>
        /// <param name="stren"></param>
        /// <returns></returns>
        public bool isCurStrenMax(ushort stren)
        {
            // The per-stage cap is twice the player level, e.g. player level 30 stops at 60,
            // unless the table runs out first.
            return stren >= (MeVo.instance.Level * 2) || IsStrenMax(stren);
        }

        /// <summary>
        /// 获得突破消耗
        /// </summary>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public int[][] GetUpCost(PEquipPos equipPos)
        {
            // Breakthrough rows sit at multiples of EQUIP_TU_PO: grade 0 reads row 100, grade 2
            // reads row 300.
            int grade = (equipPos.grade + 1) * EQUIP_TU_PO;
            SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)grade);
            return vo.goods_tu;
        }

        /// <summary>
        /// 强化目标属性值
        /// </summary>
        /// <returns></returns>
        public Dictionary<PropertyConst, int> GetTargetProperty()
        {
            int stren = GetStrengthLvTotal();
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            List<SysEquipStrTargetVo> voList = BaseDataMgr.instance.GetDataListByType<SysEquipStrTargetVo>();
            foreach (var vo in voList)
            {
                // Each target row whose id is at most the total grade adds att[1] to the attribute
                // in att[0]. Rows for the same attribute accumulate, e.g. two hp rows of 30 and 50
                // give hp 80.
                if (vo.id <= stren)
                {
                    if (dic.ContainsKey((PropertyConst)vo.att[0]))
                    {
                        dic[(PropertyConst)vo.att[0]] += (int)vo.att[1];
                    }
                    else
                    {
                        dic[(PropertyConst) vo.att[0]] = (int) vo.att[1];
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// 强化消耗
        /// </summary>
        /// <returns></returns>
        public int GetStrenGoldCost(PGoods pGoods, PEquipPos equipPos)
        {
            int result = 0;
            ushort stren = equipPos.stren;
            if (!IsStrenMax(stren))
            {
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(stren + 1u);
                // silver is parsed into a per-slot list of ints and indexed by the goods position
                // minus one, not by the slot's position.
                result = StringUtils.GetStringToInt(vo.silver)[pGoods.pos - 1];
            }
            return result;
        }

        /// <summary>
        /// 强化等级大于等阶则为可突破
        /// </summary>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public bool IsUp(PEquipPos equipPos)
        {
            bool result = false;
            // A breakthrough is due when the level reaches the next multiple of EQUIP_TU_PO: grade
            // 1 needs level 200.
            if (equipPos.stren >= (equipPos.grade + 1) * EQUIP_TU_PO)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 强化材料消耗
        /// </summary>
        /// <returns></returns>
        public int GetStrenItemCost(PGoods pGoods, PEquipPos equipPos)
        {
            int result = 0;
            ushort stren = equipPos.stren;
            if (!IsStrenMax(stren))
            {
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(stren + 1u);
                // This is the same lookup as the gold cost, reading the solid column instead.
                result = StringUtils.GetStringToInt(vo.solid)[pGoods.pos - 1];
            }
            return result;
        }

        /// <summary>
        /// 强化材料Id
        /// </summary>
        /// <returns></returns>
        public int getUseId(ushort strenLvl)
        {
            if (!IsStrenMax(strenLvl))
            {
                // Material id for the next level; 0 once the table maximum is reached.
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenLvl + 1u);
                return vo.use_id;
            }
            return 0;
        }

        /// <summary>
        /// 装备等阶总和
        /// </summary>
        /// <returns></returns>
        internal int GetStrengthLvTotal()
        {
            List<PEquipPos> posList = Singleton<RoleMode>.Instance.equipPos;
            int lvTotal = 0;
            foreach (var item in posList)
            {
                // Only common equipment positions count, and grade, not strengthen level, is
                // summed.
                if (!GoodsConst.IsCommonEquip(item.pos))
                    continue;

                lvTotal += item.grade;
            }

            return lvTotal;
        }
        
        /// <summary>
        /// 强化成功发送强化成功
        /// </summary>
        public void OnStren(bool isOk)
        {
            // Called by StrengthenControl after every strengthen reply, including errors.
            DataUpdateWithParam(UPDATE_STREN, isOk);
        }
    }
}
