/*
 * Works out the red-dot and highlight-arrow flags for the alchemy equipment screens: strengthen,
 * refine, polish, gem, soul and temper. ShowTips combines the strengthen tip, the rune and polish
 * modes' tips, and the refine check. SetRedTipsInStren and SetRedTipsInRefine first check
 * open-state ids 2 and 124. They then store the result in isShowStren or isShowRefine and send
 * DataUpdate with a check code. The strengthen tip is kept in _StrenShowTip, and the refine tip is
 * reused for half a second through lastCheckRefine.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Contract;
using Com.Game.Module.Role;
using com.game.module.test;
using Com.Game.Module.Soul;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{
    internal class AlchemyMode : BaseMode<AlchemyMode>
    {
        public bool haveClickPolish;
        /// <summary>
        /// Codes sent through DataUpdate; in this class only CHECK_RED_TIPS_STREN and
        /// CHECK_RED_POINT_REFINE are sent.
        /// </summary>
        public static int CHECK_RED_TIPS_STREN = 11;
        public static int CHECK_RED_POINT_REFINE = 12;
        public static int CHECK_STREN_RED_POINT = 5;
        public static int CHECK_GEM_RED_POINT = 6;
        public static int CHECK_REFINE_RED_POINT = 7;
        public static int CHECK_POLISH_RED_POINT = 8;
        public static int CHECK_SOUL_RED_POINT = 9;
        public static int CHECK_RED_POINT_ALL = 10;
        public const int StrenGoodsCount_Tips = 0;
        public bool isShowRefine;
        public bool isShowStren;
        /// <summary>
        /// While this is false, StrenShowTip skips the scan and returns the last stored
        /// _StrenShowTip, after the level check.
        /// </summary>
        public bool NeedStrenCheckTips = true;
        private bool _StrenShowTip;
        public bool RefineShowTipOpened;
        public bool RefineShowTip;
        /// <summary>
        /// Time.time of the last full refine scan, used to skip scans for 0.5 seconds; it starts at
        /// 0.
        /// </summary>
        private float lastCheckRefine;

        public override bool ShowTips
        {
            get
            {
                // The || stops at the first true term, so CheckRefineShowTip runs only when the
                // strengthen and rune tips are false. That call also updates RefineShowTip and
                // isShowRefine.
                return StrenShowTip || Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.RuneMode>.Instance.ShowTips 
                    || CheckRefineShowTip()
                    || Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.PolishMode>.Instance.ShowTips
                    ;
            }
        }

        public void SetRedTipsInStren()
        {
            // When the feature is locked, the flag is cleared and no DataUpdate is sent.
            if (!OpenLevelLimitManager.CheckOpenState(2, false))
            {
                isShowStren = false;
                return;
            }

            bool stShow = StrenShowTip;
            // The bag bubble effect is set only when the flag goes from false to true; a flag that
            // stays true does not set it again.
            if (isShowStren == false && stShow)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowStren = stShow;
            DataUpdate(CHECK_RED_TIPS_STREN);
        }

        public bool StrenShowTip
        {
            get
            {
                SysGuideLimitVo refineOpenUpVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(2u);
                // The level needed comes from SysGuideLimitVo id 2. Below that level the getter
                // returns false and leaves _StrenShowTip unchanged.
                if (refineOpenUpVo.lvl > MeVo.instance.Level) return false;
            

                if (NeedStrenCheckTips)
                {
                    _StrenShowTip = false;
                    // Both branches run the same scan; the buff's effect on cost is applied inside
                    // checkEquipCanStrenOrUp. The scan stops at the first slot that passes.
                    if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff())
                    {
                        List<PCustomDataType.PGoods> equips = Singleton<RoleMode>.Instance.getCommonEquipList();
                        foreach (var equip in equips)
                        {
                            PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equip.pos);
                            if (checkEquipCanStrenOrUp(equip,equipPos))
                            {
                                _StrenShowTip = true;
                                break;
                            }
                        }
                    }

                    else
                    {
                        List<PCustomDataType.PGoods> equips = Singleton<RoleMode>.Instance.getCommonEquipList();
                        foreach (var equip in equips)
                        {
                            PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equip.pos);
                            if (checkEquipCanStrenOrUp(equip,equipPos))
                            {
                                _StrenShowTip =  true;
                                break;
                            }
                        }
                    }
                    // StrengthenMode is notified with code 10000 after every scan, whatever the
                    // result, so reading this property has a side effect.
                    Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.DataUpdateWithParam(10000, null);
                }
                return _StrenShowTip;
            }
        }

        public bool checkEquipCanStrenOrUp(PCustomDataType.PGoods vo, PCustomDataType.PEquipPos equipPos)
        {
            bool enough = false;
            // A slot at an upgrade step is judged only on its upgrade material list; otherwise it
            // is judged on the strengthen cost.
            if (Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.IsUp(equipPos))
            {

                //升阶材料判定
                int[][] costList = Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.GetUpCost(equipPos);
                enough = GoodsConst.IsEnough(costList,false);
            }
            else
            {
                // A slot already at the highest strengthen level never shows the tip.
                if (Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.isCurStrenMax(equipPos.stren))
                    enough = false;
                else
                {
                    long value = Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.GetStrenGoldCost(vo, equipPos);
                    //判断神铸石
                    if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff())
                    {
                        // With the strengthen-stone buff, only gold is compared against the cost.
                        enough = MeVo.instance.gold >= value;
                    }

                    else
                    {
                        // Without the buff, the bag count of the item given by getUseId for the
                        // current level must also cover GetStrenItemCost. For example, with 5000
                        // gold against a cost of 4000, holding 2 items when 3 are needed gives
                        // false.
                        int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.getUseId(equipPos.stren), -1);
                        enough = MeVo.instance.gold >= value && count >= Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode>.Instance.GetStrenItemCost(vo, equipPos);
                    }

                }
            }
            return enough;
        }

        /// <summary>
        /// 获取当前页签中具体装备是否显示高亮箭头
        /// </summary>
        /// <param name="parts"></param>
        /// <param name="equipPos"></param>
        public bool GetPartsUpTipShow(PCustomDataType.PGoods parts, PCustomDataType.PEquipPos equipPos)
        {
            if (parts == null)
            {
                return false;
            }
            // Which check decides the arrow depends on the tab selected in AlchemyView.
            switch (Singleton<AlchemyView>.Instance.currentClickNavID)
            {
                case AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY: //强化系列
                    return checkEquipCanStrenOrUp(parts, equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_Gem: //宝石系统
                    return Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.RuneMode>.Instance.CheckEquiptGemShowTip(equipPos) || ContractMode.IsGemUpgradeList(equipPos, false);
                case AlchemyView.NAVIGATION_TYPE.NAV_POLISH: //洗练系统
                    // The polish arrow shows only when the slot can be polished and has no polish
                    // attributes yet.
                    return Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.PolishMode>.Instance.checkEquipIsCanPolish(equipPos) && (!HavePolish(equipPos));
                case AlchemyView.NAVIGATION_TYPE.NAV_REFINE: //炼制
                    // Refine needs both the slot's refine tip and enough money.
                    return Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.ShowPosRefineUpTip(equipPos) && Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.EnoughMoney(equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_SOUL: //精魄
                    return Singleton<SoulView>.Instance.IsSousUpTips(equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_Temper: //淬炼
                    // Temper looks the item up by its goods id, not by the equip position.
                    return Singleton<Assets.Scripts.com.game.module.Alchemy.Temper.TemperMode>.Instance.EquipTips(parts.id, false);
                default:
                    return false;
            }
        }

        private bool HavePolish(PCustomDataType.PEquipPos p)
        {
            // Returns true as soon as any polish attribute entry holds at least one value; an
            // empty polishAttrs gives false.
            foreach (var polish in p.polishAttrs)
            {
                if (polish.polish.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置炼制系统是否应该显示红点
        /// </summary>
        public void SetRedTipsInRefine()
        {
            // Open-state 124 is the same gate that CheckRefineShowTip uses.
            if (!OpenLevelLimitManager.CheckOpenState(124, false))
            {
                isShowRefine = false;
                return;
            }
            bool refineShow = CheckRefineShowTip();
            if (isShowRefine == false && refineShow)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowRefine = refineShow;
            DataUpdate(CHECK_RED_POINT_REFINE);
        }

        /// <summary>
        /// 炼制是否可以炼制红点
        /// </summary>
        /// <returns></returns>
        public bool CheckRefineShowTip()
        {
            if (!OpenLevelLimitManager.CheckOpenState(124, false))
            {
                return false;
            }
            // Calls within 0.5 seconds of the last scan reuse RefineShowTip. For example, a scan
            // at 10.0 followed by a call at 10.3 reuses the cached value, while a call at 10.6
            // scans again.
            if(Time.time - lastCheckRefine < 0.5f)
            {
                isShowRefine = RefineShowTip;
                return RefineShowTip;
            }
            // The timestamp is set before the scan, so any result found in the next 0.5 seconds is
            // the cached one.
            lastCheckRefine = Time.time;
            int toplvl = BaseDataMgr.instance.GetPurifyMaxLv();
            List<PGoods> equips = Singleton<RoleMode>.Instance.getCommonEquipList();
            foreach (var item in equips)
            {
                PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(item.pos);
                // With the refine-stone buff, every equipped slot is tested for money even if its
                // own refine tip is off.
                if (Singleton<GlobalBuffMode>.Instance.HavRefineStoneBuff() || Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.ShowPosRefineUpTip(equipPos))
                {
                    if (Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.EnoughMoney(equipPos))
                    {
                        // The first slot that passes ends the scan with true and keeps
                        // isShowRefine in step.
                        RefineShowTip = true;
                        isShowRefine = RefineShowTip;
                        return RefineShowTip;
                    }
                }
            }
            RefineShowTip = false;
            isShowRefine = RefineShowTip;
            return RefineShowTip;
        }

        public bool CheckEquiptRefineShowTip(PCustomDataType.PEquipPos equipPos)
        {
            // Costs are looked up for the level after the current one. With no cost table for that
            // level, null is returned and no tip is shown.
            uint nextRefine = equipPos.refine + 1;
            uint[][] costs = Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.GetItemCost(nextRefine);
            if (costs == null)
                return false;
            int cost = Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.GetCostMoney(nextRefine);
            uint gold = MeVo.instance.gold;
            // Not enough gold for the next refine level gives false before any items are counted.
            if (gold < cost)
                return false;
            // Each cost entry holds an item id at index 0 and a required count at index 1. Any one
            // item short in the bag gives false.
            foreach (uint[] item in costs)
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item[0], -1);
                if (count < item[1])
                    return false;
            }
            return true;
        }
    }
}
