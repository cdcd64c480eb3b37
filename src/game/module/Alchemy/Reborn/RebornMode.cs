/*
 * Works out equipment reborn results and red-dot state from the SysEquipTrans table, read as one
 * row per reborn level whose exp is the total experience at which that level starts. TryReborn
 * merges two items by summing their totals from GetRebornExp and walking the table, while
 * ReturnGrade does a similar lookup for a raw total. CheckEquipCanReborn pairs an item with the
 * lowest-experience bag item of the same slot and color, and ShowRedPoint runs it over bag, role
 * and constellation equipment to drive SetRedTips. OnReborn, called by RebornControl after a
 * successful reply, broadcasts UPDATE_REBORN with the equipment id.
 */
using com.game.data;
using com.game.module.Constellation;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using com.game.manager;

namespace game.module.Alchemy.Reborn
{
    class RebornMode : BaseMode<RebornMode>
    {
        /// <summary>
        /// Update code passed to DataUpdate by SetRedTips so listeners refresh the reborn red dot.
        /// </summary>
        public static int CHECK_RED_TIPS_REBORN = 20;
        /// <summary>
        /// Compared with SysEquipVo.grade in ListCountEnough; an item at this grade is never
        /// paired.
        /// </summary>
        public const int REBORN_MAX = 20;
        /// <summary>
        /// Broadcast by OnReborn together with the reborned equipment id.
        /// </summary>
        public const byte UPDATE_REBORN = 111;
        public const byte RRBORN_THE_SAME_EQUIP = 233;

        public RebornMode()
        {

        }


        /**重生进化最大等级*/
        public readonly int REBORN_MAXLVL = BaseDataMgr.instance.GetDataListByType<SysEquipTrans>().Count;

        /**是否以显示重生红点*/
        public bool isShowReborn = false;
        public bool HasOpen = false;
        /**是否可重生提示*/
        public void SetRedTips()
        {
            // When the open check fails, the flag is cleared and no DataUpdate is sent.
            if (!OpenLevelLimitManager.CheckOpenState(126, false))
            {
                isShowReborn = false;
                return;
            }
            // ShowTips runs the full ShowRedPoint scan, so it is read once and the same value
            // drives both the bubble and the flag.
            bool showTips = ShowTips;
            // The bubble effect is switched on only when the dot goes from hidden to shown, not on
            // every refresh while it stays lit.
            if (!isShowReborn && showTips)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowReborn = showTips;
            DataUpdate(CHECK_RED_TIPS_REBORN);
        }
        public override bool ShowTips => ShowRedPoint();

        /// <summary> 检查列表物品显示可重生 /// </summary>
        public bool ListCountEnough(List<PCustomDataType.PGoods> equips, int index)
        {
            // eqs always starts with the item at index, so it reaches two entries as soon as one
            // partner with the same pos and color, a different id, neither at grade REBORN_MAX,
            // and identified is found.
            List<PCustomDataType.PGoods> eqs = new List<PCustomDataType.PGoods>
                {
                    equips[index]
                };
            for (int i = 0; i < equips.Count; i++)
            {
                if (index + 1 > equips.Count) continue;
                SysEquipVo onevo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[i].goodsId);
                SysEquipVo twovo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[index].goodsId);
                SysEquipTrans onetueip = BaseDataMgr.instance.GetDataById<SysEquipTrans>(equips[index].equip[0].transLvl);
                SysEquipTrans nexttueip = BaseDataMgr.instance.GetDataById<SysEquipTrans>(equips[index].equip[0].transLvl + 1);
                if (onevo.grade != REBORN_MAX && twovo.grade != REBORN_MAX && onevo.pos == twovo.pos && equips[index].id != equips[i].id && onevo.color == twovo.color)
                {
                    if (IdentifyPGoods.IsIdentify(equips[i]))
                    {
                        // Gold is checked only when the two transExp values together reach the
                        // current level row's exp; below that the partner is accepted without a
                        // gold check.
                        if (equips[i].equip[0].transExp + equips[index].equip[0].transExp >= onetueip.exp)
                        {
                            if (MeVo.instance.gold < nexttueip.silver) continue;
                            if (MeVo.instance.gold < onetueip.silver) continue;
                        }
                        if (!eqs.Contains(equips[i]))
                            eqs.Add(equips[i]);
                        if (eqs.Count >= 2)
                        {
                            eqs.Clear(); return true;
                        }
                    }
                }
            }
            eqs.Clear();
            return false;
        }

        ///<summary> 排序规则 可重生装备优先----相同不可重生优先 </summary>

        public int SortEquipList(PCustomDataType.PGoods a, PCustomDataType.PGoods b)
        {
            // Items passing CheckEquipCanReborn come first; every other pair compares equal. Each
            // call may run CheckEquipCanReborn up to four times, and each run scans the bag.
            if (CheckEquipCanReborn(a) && !CheckEquipCanReborn(b))
            {
                return -1;
            }
            else if (!CheckEquipCanReborn(a) && CheckEquipCanReborn(b))
            {
                return 1;
            }
            else
            {
                if (CheckEquipCanReborn(a) && CheckEquipCanReborn(b))
                {
                    return 0;
                }
                else if (!CheckEquipCanReborn(a) && !CheckEquipCanReborn(b))
                {
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// 检查装备是否可重生
        /// </summary>
        /// <returns><c>true</c>, if equip can reborn was checked, <c>false</c> otherwise.</returns>
        /// <param name="goods">Goods.</param>
        public bool CheckEquipCanReborn(PCustomDataType.PGoods goods)
        {
            // Partners are taken from the bag only, even when goods itself is equipped.
            List<PCustomDataType.PGoods> all_equips = Singleton<GoodsMode>.Instance.GetEquipListCanRebornInBag();
            List<PCustomDataType.PGoods> tmp_list = new List<PCustomDataType.PGoods>();
            if (all_equips.Count >= 1)
            {
                for (int i = 0; i < all_equips.Count; i++)
                {
                    if (all_equips[i].id == goods.id)
                    {
                        continue;
                    }
                    SysEquipVo onevo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                    SysEquipVo twovo2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(all_equips[i].goodsId);
                    if (onevo1.pos != twovo2.pos)
                    {
                        continue;
                    }
                    if (onevo1.color != twovo2.color)
                    {
                        continue;
                    }
                    // Gold is compared with the silver of the row keyed by the item's grade, not
                    // by its trans level.
                    SysEquipTrans nextTrans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)onevo1.grade);
                    if (MeVo.instance.gold >= nextTrans.silver)
                    {
                        if (!tmp_list.Contains(all_equips[i]))
                        {
                            tmp_list.Add(all_equips[i]);
                        }
                    }
                }
                if (tmp_list.Count >= 1)
                {
                    // Ascending transExp puts the partner with the least experience at index 0.
                    tmp_list.Sort((PCustomDataType.PGoods a,
                                            PCustomDataType.PGoods b) => a.equip[0].transExp.CompareTo(b.equip[0].transExp));
                }
            }
            if (tmp_list.Count >= 1)
            {
                // Only the two leftover transExp values are summed, not the level rows' exp.
                // Example: rows of exp 0, 10, 20, transExp 5 and 3 give 8, ReturnGrade gives 0,
                // and at trans level 0 the id is unchanged. A negative step count also leaves the
                // id unchanged, because GetEquipID's loop does not run.
                uint ExpSum = goods.equip[0].transExp + tmp_list[0].equip[0].transExp;
                int upGrade = Singleton<RebornMode>.Instance.ReturnGrade(ExpSum);
                SysEquipVo twovo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GetEquipID(goods.goodsId, upGrade - goods.equip[0].transLvl));
                if (twovo.lvl <= MeVo.instance.Level)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 检查装备是否可重生
        /// </summary>
        /// <returns><c>true</c>, if equip can reborn was checked, <c>false</c> otherwise.</returns>
        public bool ShowRedPoint()
        {
            // Role and constellation equipment are added only when those lists are non-empty, and
            // at least two items in total are needed before any check runs.
            List<PCustomDataType.PGoods> all_equips = Singleton<GoodsMode>.Instance.GetEquipListCanRebornInBag();
            if (Singleton<RoleMode>.Instance.equipList.Count > 0)
            {
                List<PCustomDataType.PGoods> RoleEquipList = Singleton<GoodsMode>.Instance.GetEquipListCanRebornInMinr();
                all_equips.AddRange(RoleEquipList);
            }
            if (Singleton<ConstellationMode>.Instance.equipList.Count > 0)
            {
                List<PCustomDataType.PGoods> temp2 = Singleton<GoodsMode>.Instance.GetEquipListCanRebornInCon();
                all_equips.AddRange(temp2);
            }
            if (all_equips.Count > 1)
            {
                for (int k = 0; k < all_equips.Count; k++)
                {
                    if (CheckEquipCanReborn(all_equips[k]))
                    {
                        all_equips.Clear();
                        return true;
                    }
                }
            }
            all_equips.Clear();
            return false;
        }
        /// <summary>
        /// 显示重生
        /// </summary>
        /// <returns>重生物品.</returns>
        /// <param name="g1">重生1.</param>
        /// <param name="g2">重生2.</param>
        public PCustomDataType.PGoods TryReborn(PCustomDataType.PGoods g1, PCustomDataType.PGoods g2)
        {
            // 先取出 PGoods
            PCustomDataType.PGoods resultGoods = g1.DeepCopy();
            // When g2 is worn by the role and g1 is not, the worn g2 becomes the base, but it
            // keeps g1's appraiseAttr.
            if (Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipList.Contains(g2) && !Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipList.Contains(g1))
            {
                PCustomDataType.PGoods tmp = g2.DeepCopy();
                tmp.equip[0].appraiseAttr = resultGoods.equip[0].appraiseAttr;
                resultGoods = tmp;
            }
            PCustomDataType.PEquip resultEquip = resultGoods.equip[0];
            // Each GetRebornExp adds 1, so subtracting 2 gives the exact total. Example:
            // level rows of exp 0 and 10, both items at level 0 with transExp 3, gives 4 + 4 - 2 =
            // 6.
            uint totalExp = GetRebornExp(g1) + GetRebornExp(g2) - 2;
            Dictionary<uint, object> DataDic = BaseDataMgr.instance.GetDicByType<SysEquipTrans>();
            var lastSuitable = (SysEquipTrans)null;
            // Starts at the result's current level and stops at the first row whose exp exceeds
            // the total. Example: rows 0, 10, 20, level 0, total 15: rows 0 and 1 pass, and row 2
            // sets level 1 with 15 - 10 = 5 exp.
            for (uint i = resultEquip.transLvl; i < DataDic.Count; i++)
            {
                SysEquipTrans nextData = DataDic[i] as SysEquipTrans;
                if (nextData.exp > totalExp)
                {
                    resultEquip.transLvl = (byte)(i - 1);
                    resultEquip.transExp = (byte)(totalExp - lastSuitable.exp);
                    return resultGoods;
                }
                lastSuitable = nextData;
            }
            // 经验足够达到最高进化等级
            resultEquip.transLvl = (byte)(DataDic.Count - 1);
            resultEquip.transExp = 0;
            return resultGoods;

        }
        /// <summary> 计算物品重生经验  </summary>
        public static uint GetRebornExp(PCustomDataType.PGoods goods)
        {
            // A null item counts as 1, so a single item with TryReborn's minus 2 keeps its exact
            // experience.
            if (goods == null)
            {
                return 1;
            }
            // The total is the current level's starting exp plus the leftover transExp, plus the 1
            // that TryReborn removes.
            SysEquipTrans data = BaseDataMgr.instance.GetDataById<SysEquipTrans>(goods.equip[0].transLvl);
            return data.exp + goods.equip[0].transExp + 1;
        }

        /// <summary>
        /// 重生计算传入装备经验返回等级
        /// </summary>
        /// <param name="count">重生后的经验值.</param>
        public int ReturnGrade(uint count)
        {
            // Every row is checked, so the result is the last index whose exp fits, or 0 if none
            // does. With ascending rows 0, 10, 20, a count of 15 gives 1.
            int gradeNum = 0;
            List<SysEquipTrans> data_list = BaseDataMgr.instance.GetDataListByType<SysEquipTrans>();
            for (int i = 0; i < data_list.Count; i++)
            {
                if (data_list[i].exp <= count)
                {
                    gradeNum = i;
                }
            }
            return gradeNum;
        }
        /// <summary>
        /// 拿到装备id
        /// </summary>
        /// <returns>装备id.</returns>
        public uint GetEquipID(uint Nowid, int upGrade)
        {
            // Follows nextid upGrade times. If any lookup returns null, the starting id is
            // returned instead of a partial step. Zero or negative upGrade returns Nowid.
            uint id = Nowid;
            if (upGrade != 0)
            {
                for (int i = 0; i < upGrade; i++)
                {
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                    if (vo != null)
                    {
                        id = (uint)vo.nextid;
                    }
                    else
                    {
                        return Nowid;
                    }
                }
            }
            return id;

        }



        public void OnReborn(uint equipId)
        {
            // Listeners receive UPDATE_REBORN with the equipment id that the server returned.
            DataUpdateWithParam(UPDATE_REBORN, equipId);
        }

        /// <summary>
        /// 获取下一阶重生数据
        /// </summary>
        /// <returns>The next born info.</returns>
        public PCustomDataType.PGoods GetNextBornInfo(PCustomDataType.PGoods goods)
        {
            // Works on a copy, so goods is left as it was. REBORN_MAXLVL is the table's row count,
            // so the last level is one less; an item at that level comes back unchanged.
            PCustomDataType.PGoods temp = goods.DeepCopy();
            byte grade = temp.equip[0].transLvl;
            if (grade < (REBORN_MAXLVL - 1))
            {
                temp.equip[0].transExp = 0;
                temp.equip[0].transLvl = (byte)(grade + 1);
            }
            return temp;
        }

        /// <summary>
        /// 拿到最高等级数据
        /// </summary>
        /// <returns>The renovate max GRA de info.</returns>
        ///<param name="goods">Goods.</param>
        public PCustomDataType.PGoods GetRebornMaxLVLInfo(PCustomDataType.PGoods goods)
        {
            // Always sets the last level with zero exp on a copy, whatever the item's current
            // level is.
            PCustomDataType.PGoods temp = goods.DeepCopy();
            temp.equip[0].transExp = 0;
            temp.equip[0].transLvl = (byte)(REBORN_MAXLVL - 1);
            return temp;
        }


        /// <summary>
        /// 获取重生列表
        /// </summary>     
        public List<uint> getRebornAllLIst(List<PCustomDataType.PGoods> equipList = null)
        {
            // Defaults to the role's equipped list. Items of the excluded types are skipped, and
            // each remaining item above level 0 adds its level in list order, so repeated levels
            // are kept.
            if (equipList == null)
            {
                equipList = Singleton<RoleMode>.Instance.equipList;
            }
            List<uint> reBornlList = new List<uint>();
            uint grade = 0;
            foreach (PCustomDataType.PGoods equipdata in equipList)
            {
                grade = equipdata.equip[0].transLvl;
                SysEquipVo eqvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipdata.goodsId);
                if (eqvo.type == 4 && eqvo.subtype == 1)
                {
                    continue;
                }
                if (eqvo.type == 5)
                {
                    continue;
                }
                if (eqvo.type == 7)
                {
                    continue;
                }
                if (grade > 0)
                {
                    reBornlList.Add(grade);
                }
            }
            return reBornlList;
        }





    }
}
