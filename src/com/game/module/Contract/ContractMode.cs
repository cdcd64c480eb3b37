/*
 * Holds the client-side contract state and the material arithmetic behind the contract and
 * gem-merge red points. dic caches server progress by contract type and level and is filled by
 * ContractControl. CheckRedPoint compares that cache with the contract table and uses
 * CalcCompMatNeed to check whether the bag and gold can cover an unfinished level, recording the
 * result per type in redPointDic. ShowTips reuses that result until IsNeedUpdateTips is set again.
 * GetGoodsLevelDic and GetGemUpgradeList plan cascading one-key gem merges from a goods list, and
 * IsGemUpgradeList applies that plan to the gems that fit one equipped slot.
 */
namespace com.game.module.Contract
{
    using com.game.data;
    using com.game.manager;
    using Assets.Scripts.com.game.module.Alchemy.Polish;
    using Com.Game.Module.Role;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using PCustomDataType;
    using System.Collections.Generic;

    public class ContractMode : BaseMode<ContractMode>
    {
        /// <summary>
        /// The last result of CheckRedPoint, returned as long as IsNeedUpdateTips stays false.
        /// </summary>
        private bool _ShowTips;
        public bool IsNeedUpdateTips = true;
        /// <summary>
        /// Server progress keyed by contract type, then by level, mapping to the PContract whose n
        /// is the count completed.
        /// </summary>
        public Dictionary<ContractType, Dictionary<int, PContract>> dic = new Dictionary<ContractType, Dictionary<int, PContract>>();
        /// <summary>
        /// For each type, the level CheckRedPoint found affordable, or 0 when there is none; the
        /// view shows a tab dot for any nonzero value.
        /// </summary>
        public Dictionary<ContractType, uint> redPointDic = new Dictionary<ContractType, uint>();
        public const int UPDATE_CONTRACT_INFO = 0x3e8;
        public const int VipLimit = 6;

        public override bool ShowTips
        {
            get
            {
                // When the feature is closed this returns false without touching the cached value
                // or the flag.
                if (!GameConfig.isFuncOpen(186))
                {
                    return false;
                }
                if (!this.IsNeedUpdateTips)
                {
                    return this._ShowTips;
                }
                // Clearing the flag before computing means the check runs once per invalidation,
                // and later reads reuse _ShowTips.
                this.IsNeedUpdateTips = false;
                this._ShowTips = this.CheckRedPoint();
                return this._ShowTips;
            }
        }

        /// <summary>
        /// Groups goods by level and merges duplicates. The key is the item's value parsed as an
        /// int when isValue is true, otherwise its lvl, and entries with the same goodsId add their
        /// counts into one PKeyValue. For example, two stacks of one gem holding 3 and 4 give a
        /// single entry with val 7.
        /// </summary>
        public Dictionary<int, Dictionary<uint, PKeyValue>> GetGoodsLevelDic(List<PGoods> PGoodsList, bool isValue = true)
        {
            PGoods goods;
            PKeyValue entry;
            Dictionary<int, Dictionary<uint, PKeyValue>> levelDic = new Dictionary<int, Dictionary<uint, PKeyValue>>();
            for (int i = 0; i < PGoodsList.Count; i++)
            {
                goods = PGoodsList[i];
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                int key = int.Parse(dataById.value);
                if (isValue)
                {
                    key = int.Parse(dataById.value);
                }
                else
                {
                    key = dataById.lvl;
                }
                if (levelDic.ContainsKey(key))
                {
                    Dictionary<uint, PKeyValue> group = levelDic[key];
                    if (group.ContainsKey(goods.goodsId))
                    {
                        group[goods.goodsId].val += goods.count;
                        continue;
                    }
                    entry = new PKeyValue();
                    entry.key = goods.goodsId;
                    entry.val = goods.count;
                    group.Add(goods.goodsId, entry);
                    continue;
                }
                Dictionary<uint, PKeyValue> newGroup = new Dictionary<uint, PKeyValue>();
                PKeyValue firstEntry = new PKeyValue();
                firstEntry.key = goods.goodsId;
                firstEntry.val = goods.count;
                newGroup.Add(goods.goodsId, firstEntry);
                levelDic.Add(key, newGroup);
            }
            return levelDic;
        }

        /// <summary>
        /// Works out what must be crafted to obtain one item by walking the formula chain downward,
        /// where a formula's first number is the material id and its second is the count needed per
        /// craft. Each step is inserted at the front, so the list runs from the lowest material up
        /// to the target. needMatNum ends at 0 when the bag covers the chain, or at the shortfall
        /// of the last material reached. money totals the item's other field times its craft count.
        /// </summary>
        public List<POneKeyGemUpgrade> CalcCompMatNeed(uint id, ref int needMatNum, ref int money)
        {
            List<POneKeyGemUpgrade> list = new List<POneKeyGemUpgrade>();
            needMatNum = 1;
            money = 0;
            // Already owning one means there is nothing to craft and nothing missing.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(id, -1) >= needMatNum)
            {
                needMatNum = 0;
                return list;
            }
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            int craftNum = needMatNum;
            do
            {
                int[] formula = StringUtils.GetArrayStringToInt(vo.formula);
                if ((formula == null) || (formula.Length == 0))
                {
                    // With no formula the chain stops and needMatNum keeps the current shortfall;
                    // for example, it stays 1 when the target itself has no formula.
                    break;
                }
                uint key = (uint) formula[0];
                int bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(key, -1);
                // Trace: the target needs 3 of A and the bag holds 1 A, so needMatNum becomes
                // 1*3-1=2 and the target is crafted once. If A then needs 3 of B and the bag holds
                // 6 B, needMatNum becomes 2*3-6=0, A is crafted twice and the loop ends.
                needMatNum *= formula[1];
                needMatNum -= bagCount;
                POneKeyGemUpgrade item = new POneKeyGemUpgrade();
                PKeyValue gem = new PKeyValue();
                gem.key = (uint) vo.id;
                gem.val = (uint) craftNum;
                item.gems.Add(gem);
                list.Insert(0, item);
                money += int.Parse(vo.other) * ((int) gem.val);
                // The shortfall of this material becomes the craft count of the next step down.
                craftNum = needMatNum;
                if (needMatNum <= 0)
                {
                    needMatNum = 0;
                    break;
                }
                vo = BaseDataMgr.instance.GetDataById<SysItemVo>(key);
            }
            while (vo != null);
            return list;
        }

        /// <summary>
        /// For each contract type, scans the table levels in order and flags the first one that is
        /// unfinished (no server record, or n differing from the table's number) whose first goods
        /// can be fully crafted from the bag with enough gold. Each type's redPointDic entry is
        /// reset to 0 first, so a type with no such level clears its dot. Returns whether any type
        /// was flagged.
        /// </summary>
        public bool CheckRedPoint()
        {
            Dictionary<ContractType, List<SysContractVo>> contractDic = BaseDataMgr.instance.GetContractDic();
            bool hasRedPoint = false;
            foreach (ContractType ct in contractDic.Keys)
            {
                this.redPointDic[ct] = 0;
                List<SysContractVo> list = contractDic[ct];
                Dictionary<int, PContract> contracts = null;
                this.dic.TryGetValue(ct, out contracts);
                for (int index = 0; index < list.Count; index++)
                {
                    PContract contract;
                    SysContractVo vo = list[index];
                    if ((contracts != null) && contracts.ContainsKey((int) vo.lvl))
                    {
                        contract = contracts[(int) vo.lvl];
                    }
                    else
                    {
                        contract = null;
                    }
                    if ((contract == null) || (contract.n != vo.number))
                    {
                        int needMatNum = 0;
                        int money = 0;
                        this.CalcCompMatNeed(vo.goods[0], ref needMatNum, ref money);
                        if ((needMatNum == 0) && (MeVo.instance.gold >= money))
                        {
                            this.redPointDic[ct] = vo.lvl;
                            hasRedPoint = true;
                            // Only the first qualifying level of each type is recorded.
                            break;
                        }
                    }
                }
            }
            return hasRedPoint;
        }

        /// <summary>
        /// Simulates one-key merging from level 1 up to maxLevel. Each goods with a composite
        /// target merges floor(count / formula count) times, and the products are added to the
        /// target's level group so a later level can merge them again. For example, 7 of a gem that
        /// needs 3 per merge gives 2 of the next gem, which then join that level's pool. money is
        /// added to and never reset, so callers should start it at 0.
        /// </summary>
        public static List<POneKeyGemUpgrade> GetGemUpgradeList(List<PGoods> PGoodsList, int maxLevel, ref int money, bool isValue = true)
        {
            List<POneKeyGemUpgrade> list = new List<POneKeyGemUpgrade>();
            if (PGoodsList.Count == 0)
            {
                return list;
            }
            Dictionary<uint, uint> compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            Dictionary<int, Dictionary<uint, PKeyValue>> levelDic = Singleton<ContractMode>.Instance.GetGoodsLevelDic(PGoodsList, isValue);
            for (int i = 1; i <= maxLevel; i++)
            {
                Dictionary<uint, PKeyValue> group;
                if (levelDic.ContainsKey(i))
                {
                    group = levelDic[i];
                }
                else
                {
                    group = null;
                }
                if (group == null)
                {
                    continue;
                }
                foreach (PKeyValue goodsKV in group.Values)
                {
                    SysItemVo target = null;
                    // Goods are skipped when they have no composite relation, their target item is
                    // missing, or there are too few to merge once.
                    if (!compositeRelations.ContainsKey(goodsKV.key))
                    {
                        continue;
                    }
                    target = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[goodsKV.key]);
                    if (target == null)
                    {
                        continue;
                    }
                    int needCount = StringUtils.GetArrayStringToInt(target.formula)[1];
                    if (goodsKV.val < needCount)
                    {
                        continue;
                    }
                    POneKeyGemUpgrade item = new POneKeyGemUpgrade();
                    PKeyValue gem = new PKeyValue();
                    gem.key = (uint) target.id;
                    gem.val = (uint) (goodsKV.val / needCount);
                    item.gems.Add(gem);
                    list.Add(item);
                    int targetLevel;
                    if (isValue)
                    {
                        targetLevel = int.Parse(target.value);
                    }
                    else
                    {
                        targetLevel = target.lvl;
                    }
                    if (levelDic.ContainsKey(targetLevel))
                    {
                        Dictionary<uint, PKeyValue> targetGroup = levelDic[targetLevel];
                        if (targetGroup.ContainsKey(gem.key))
                        {
                            targetGroup[gem.key].val += gem.val;
                        }
                        else
                        {
                            // The group gets a copy so that later += on it leaves the val of the
                            // gem in the request unchanged.
                            PKeyValue copy = gem.DeepCopy();
                            targetGroup.Add(copy.key, copy);
                        }
                    }
                    else
                    {
                        PKeyValue copy = gem.DeepCopy();
                        Dictionary<uint, PKeyValue> newGroup = new Dictionary<uint, PKeyValue>();
                        newGroup.Add(copy.key, copy);
                        levelDic.Add(targetLevel, newGroup);
                    }
                    money += int.Parse(target.other) * ((int) gem.val);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true when the gems matching the gem type of the equipment at ep's position can
        /// be merged at least once, up to level 15, and gold covers the cost. A null slot, an empty
        /// slot or missing equipment data all give false.
        /// </summary>
        public static bool IsGemUpgradeList(PEquipPos ep, bool allequp = false)
        {
            if (ep == null)
            {
                return false;
            }
            PGoods goods = Singleton<RoleMode>.Instance.getEquipByPos(ep.pos, MeVo.instance.EquipSet);
            if (goods == null)
            {
                return false;
            }
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (vo == null)
            {
                return false;
            }
            List<PGoods> gemListByPart = Singleton<RuneMode>.Instance.GetGemListByPart(vo.gem_type);
            int money = 0;
            if (GetGemUpgradeList(gemListByPart, 15, ref money, true).Count > 0)
            {
                return (MeVo.instance.gold >= money);
            }
            return false;
        }
    }
}
