/*
 * Holds the client-side refine state and answers the refine UI's questions about cost, chance and
 * readiness. Gold cost, success chance, level gates, item costs and attribute bonuses come from
 * SysPurify rows keyed by refine star, and are checked against the player's gold, level and bag
 * counts. ListAddRate holds the added luck rate for each slot; UpdateAddRateList sets it, and
 * RefineControl patches entries in place. DataUpdate is raised with RefineUpdate or
 * UPDATE_ADD_RATE so listeners can tell which data changed. ShowPosRefineUpTip reuses the
 * needCosts field as scratch space.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineMode : BaseMode<RefineMode>
    {
        /// <summary>
        /// Raised after a refine result. It differs from UPDATE_ADD_RATE (1), so listeners can tell
        /// the two changes apart.
        /// </summary>
        public const int RefineUpdate = 100;
        public bool AutoBuyItem;
        public bool AutoBuyTips = true;
    
        public List<PKeyValue> ListAddRate;
        public byte UPDATE_ADD_RATE = 1; //概率更新

        public List<uint> itemList = new List<uint>();
        uint[][] needCosts;
        public int GetRate(uint star)
        {
            // Gives 0 when the star has no row.
            int rate = 0;
            SysPurify sysPurifyVO = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (sysPurifyVO != null)
            {
                rate = sysPurifyVO.chance;
            }
            return rate;
        }

        public bool EnoughMoney(PEquipPos equipPos)
        {

            // Uses the cost of the next star, the current refine + 1. With no row for that star,
            // GetCostMoney gives 0 and the check passes.
            if (MeVo.instance.gold >= GetCostMoney(equipPos.refine + 1)) //所需金币是否满足
            {
               return true;
            }
            return false;
        }
        /// <summary>
        /// Each cost row is [item id, count]. The check fails at the first item whose bag count is
        /// below the required count; an empty array passes.
        /// </summary>
        private bool EnoughGoods(uint[][] needCosts)
        {
            foreach (var item in needCosts)
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item[0]);
                if (item[1] > count)
                {
                    return false;
                }
            }
            return true;
        }

        public bool ShowPosRefineUpTip(PEquipPos equipPos)
        {
            if (equipPos == null)
            {
                return false;
            }
            // Nonzero multiples of 12 take the second branch. For example, refine 12 checks row
            // 12's goods_tu, while refine 0 or 13 checks goods_re for the next star (refine + 1).
            // In both branches the player's level must reach the row's level, or the tip is not
            // shown.
            if (equipPos.refine % 12 != 0 || equipPos.refine==0)
            {
                //金身不需要向上炼化道具
                SysPurify sysPurify1 = BaseDataMgr.instance.GetDataById<SysPurify>(equipPos.refine + 1);
                if (sysPurify1 == null || MeVo.instance.Level < sysPurify1.level)
                {
                    return false;
                }
                needCosts = GetItemCost(equipPos.refine+1);
                if (EnoughGoods(needCosts))
                {
                    return true;
                }
            }
            else if (equipPos.refine % 12 == 0 && equipPos.refine > 0)//金身需要同级炼化道具
            {
                SysPurify sysPurify = BaseDataMgr.instance.GetDataById<SysPurify>(equipPos.refine);
                if (sysPurify != null)
                {
                    if (MeVo.instance.Level < sysPurify.level)
                    {
                        return false;
                    }
                    needCosts = sysPurify.goods_tu;
                    if (EnoughGoods(needCosts))
                    {
                        return true;
                    }
                }
            } 
            return false;
        }

        /// <summary>
        /// 获得炼化强化属性加成
        /// </summary>
        /// <param name="equipId"></param>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public Dictionary<PropertyConst, int> GetAttrAddByPGoods(uint equipId, PEquipPos equipPos)
        {
            Dictionary<PropertyConst, int> dc = new Dictionary<PropertyConst, int>();
            if (equipPos == null) return dc;
            uint level = equipPos.refine;
            byte pos = equipPos.pos;

            SysPurify sysPurify = BaseDataMgr.instance.GetSysPurifyVoByStar(level);
            if (sysPurify != null)
            {
                // The effect array is indexed by slot, with pos 1 at index 0.
                if (pos - 1 < sysPurify.effect.Length)
                {
                    SysEquipVo sysEquipVo = BaseDataMgr.instance.getEquipVo(equipId);
                    foreach (var item in sysEquipVo.stren_type)
                    {
                        uint value = GoodsConst.GetEquipPropertyToInt(sysEquipVo, (PropertyConst)item);
                        if (value > 0)
                        {
                            // The bonus is 10% of the base stat per refine level plus the slot's
                            // flat effect, truncated to int. For example, base 200 at level 5 with
                            // effect 30 gives 200*0.1*5+30 = 130. Stats with a zero base value get
                            // no entry.
                            dc[(PropertyConst)item] = (int)(value * 0.1f * level + sysPurify.effect[pos - 1]);
                        }
                    }
                }
            }
            return dc;           
        }


        /// <summary>
        /// 计算装备炼化战力
        /// </summary>
        /// <param name="pGoods"></param>
        /// <returns></returns>
        public double GetEquipStrenPowerAdd(PGoods pGoods)
        {
            double power = 0;

            return power;
        }

        public int GetCostMoney(uint star)
        {
            int gold = 0;
            SysPurify sysPurifyVO = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (sysPurifyVO != null)
            {
                gold = sysPurifyVO.gold;
            }
            return gold;
        }

        public uint[][] GetItemCost(uint star)
        {
            SysPurify sysPurifyVO = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            
            // Null when the star has no row.
            return sysPurifyVO == null ? null :sysPurifyVO.goods_re;
        }

        internal void UpdateAddRateList(List<PKeyValue> list)
        {
            // The list is stored by reference, so RefineControl's later in-place edits change this
            // same list.
            this.ListAddRate = list;
            DataUpdate(UPDATE_ADD_RATE);
        }
    }
}
