/*
 * Tracks equipment polishing for the role's equipped items and turns it into tip and red-point
 * flags and update codes for listeners. The flags are computed on demand from
 * RoleMode.Instance.equipPos: checkEquipIsCanPolish checks the open state, player level, gold and
 * bag items for each equip, and HavePolish checks whether any polish slot already holds
 * attributes. SetRedTips combines these and raises CHECK_RED_TIPS_POLISH. Server replies arrive
 * through UpdatePolish, UpdateSmeltPolishUpgrade and updateEquipPolishLvl, which raise DataUpdate
 * with the matching code. SetDic must run once before the position gating in checkEquipIsCanPolish
 * takes effect.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using PCustomDataType;
using com.game.module.Role;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class PolishMode : BaseMode<PolishMode>
    {
        /// <summary>
        /// The update codes are readonly instance fields, so they are read through the singleton
        /// instance; the red-tip code below is static instead.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;//更新洗炼属性
        public readonly int UPDATE_CODE_2 = 2;//更新武器洗练消耗
        public readonly int UPDATE_CODE_3 = 3;//更新装备洗炼等级
        public readonly int UPDATE_CODE_4 = 4;//洗练洗炼返回
        public readonly int UPDATE_CODE_5 = 5;//返还灵魂晶石
        public readonly int UPDATE_CODE_6 = 6;//熔炼洗炼提升

        public static int CHECK_RED_TIPS_POLISH = 7;//红点检测(同代码相关检测(值无效果))
        /// <summary>
        /// Gold threshold used by isEnoughCost; checkEquipIsCanPolish uses the same amount as its
        /// own default price.
        /// </summary>
        private ulong polishCostGold = 10000;
        private uint polishItemID = 100012;
        private uint polishLockID = 100013;
        public bool isShowPolish = false;//浏览
        private bool _showTips;
        public bool HasOpen = false;//浏览过
        public bool isSaving = false;//是否长时间储存按键改变了值

        /// <summary>
        /// Stays empty until SetDic runs, and while it is empty checkEquipIsCanPolish skips the
        /// open-state check for every position.
        /// </summary>
        public Dictionary<int, uint> OpenDic = new Dictionary<int, uint>();//位置对应开启限制
        public bool autoBuyPolishTips = true;//自动购买洗炼提示
        public bool autoBuyUPTips = true;//自动购买灵魂晶石提示
        public bool autoBuyItem = false;
        public bool autoShow = false;
        public int autoSelectStar = 1;//自动洗星级
        public Dictionary<byte, List<uint>> equipAttrsDic = new Dictionary<byte, List<uint>>();//7个装备的洗练属性列表
        public byte pos = 0;//某一个装备
        public byte polishLvl = 1;//某一个装备洗练等级

        /// <summary>
        /// Maps equipment positions 1 to 10 to open-state ids. Dictionary.Add throws
        /// ArgumentException on a duplicate key, so a second call throws.
        /// </summary>
        public void SetDic()
        {
            OpenDic.Add(1, 334);
            OpenDic.Add(2, 335);
            OpenDic.Add(3, 336);
            OpenDic.Add(4, 337);
            OpenDic.Add(5, 338);
            OpenDic.Add(6, 339);
            OpenDic.Add(7, 340);
            OpenDic.Add(8, 341);
            OpenDic.Add(9, 342);
            OpenDic.Add(10, 343);
        }

        /// <summary>
        /// When the feature is closed, the flag is cleared and no update is raised. Otherwise the
        /// bubble effect is switched on only on a change from hidden to shown, and
        /// CHECK_RED_TIPS_POLISH is raised.
        /// </summary>
        public void SetRedTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(54, false))
            {
                isShowPolish = false;
                return;
            }

            HasOpen = false;
            bool tmpshowtips = ShowTips;
            if (!isShowPolish && tmpshowtips)
            {
                GoodsMode.Instance.ShowBubbleEffect = true;
            }

            isShowPolish = tmpshowtips;
            DataUpdate(CHECK_RED_TIPS_POLISH);
        }

        /// <summary>
        /// The getter recomputes the value on every read, so anything written through the setter,
        /// or by RedPointShowRule, is replaced on the next read.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                var equips = RoleMode.Instance.equipPos;
                _showTips = false;
                foreach (PEquipPos equip in equips)
                {
                    // The tip shows for an equip that can be polished but has no polish attributes
                    // yet; the loop stops at the first such equip.
                    if (checkEquipIsCanPolish(equip))
                        if (!HavePolish(equip))
                        {
                            _showTips = true;
                            break;
                        }
                }

                return _showTips && OpenLevelLimitManager.CheckOpenState(54, false);
            }
            set
            {
                _showTips = value;
            }
        }

        /// <summary>
        /// True only if some equip already has polish attributes and the player holds both the gold
        /// and at least one polish item.
        /// </summary>
        public bool ShowRedPoint
        {
            get
            {
                return RedPointShowRule() && isEnoughCost();
            }
        }

        //洗炼消耗是否足够
        private bool isEnoughCost()
        {
            // Needs at least 10000 gold and at least one item 100012 in the bag.
            if (MeVo.instance.gold >= polishCostGold && GoodsMode.Instance.getGoodsCountInBag(polishItemID, -1) >= 1)
                return true;
            return false;
        }

        private bool RedPointShowRule()
        {
            var equips = RoleMode.Instance.equipPos;
            foreach (PEquipPos p in equips)
            {
                if (HavePolish(p))
                {
                    // Side effect: sets the shared tip flag, which the ShowTips getter overwrites
                    // on its next read.
                    _showTips = true;
                    return true;
                }
            }

            return false;
        }

        private bool HavePolish(PEquipPos p)
        {
            // An equip counts as polished as soon as any slot has a non-empty polish list; an
            // empty polishAttrs returns false.
            foreach(PPolish pPolish in p.polishAttrs)
            {
                if (pPolish.polish.Count > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 接收服务端洗炼后更新
        /// </summary>
        /// <param name="iserror"></param>
        public void UpdatePolish(bool iserror)
        {
            // An error reply raises code 5 and a success raises code 4, so listeners can tell the
            // two apart.
            if (iserror) DataUpdate(UPDATE_CODE_5);//返还灵魂晶石
            else DataUpdate(UPDATE_CODE_4);
        }

        /// <summary>
        /// 接收服务端熔炼后更新
        /// </summary>
        public void UpdateSmeltPolishUpgrade()
        {
            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary>
        /// 某一装备更新其洗炼等级
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="_polishLvl"></param>
        public void updateEquipPolishLvl(byte pos, byte _polishLvl)
        {
			// The position and level are stored on the singleton before code 3 is raised, so
			// listeners read them from these fields.
			this.pos = pos;
			this.polishLvl = _polishLvl;
			DataUpdate(UPDATE_CODE_3);
        }

        /// <summary>
        /// 获取目标属性值
        /// </summary>
        /// <returns></returns>
        public Dictionary<PropertyConst, int> GetTargetProperty()
        {
            // Each target row whose id is at or below the total adds att[1] to the property
            // att[0], so rows that share a property are summed. For example, rows (id 1, att
            // 5/100) and (id 2, att 5/50) with a total of 2 give property 5 the value 150.
            int polishTotal = GetPolishLvTotal();
            Dictionary<PropertyConst, int> PropertyDic = new Dictionary<PropertyConst, int>();
            List<SysEquipPolishTargetVo> tDic = BaseDataMgr.instance.GetDataListByType<SysEquipPolishTargetVo>();
            foreach (var dic in tDic)
            {
                if (dic.id <= polishTotal)
                {
                    if (PropertyDic.ContainsKey((PropertyConst)dic.att[0]))
                    {
                        PropertyDic[(PropertyConst)dic.att[0]] += (int)dic.att[1];
                    }
                    else
                    {
                        PropertyDic[(PropertyConst)dic.att[0]] = (int)dic.att[1];
                    }
                }
            }
            return PropertyDic;
        }

        /// <summary>
        /// 获取洗炼总等级
        /// </summary>
        /// <returns></returns>
        public int GetPolishLvTotal()
        {
            var equips = RoleMode.Instance.equipPos;
            int totallevel = 0;
            return totallevel;
        }

        public int[] getPlishAttrArray(byte pos)
        {
            // Reads the refinery string of the row for this position and converts it to an int
            // array.
            var polishAttrVo = BaseDataMgr.instance.GetDataById<SysRefineryAttVo>(pos);
            string refinery = polishAttrVo.refinery;
            return refinery.GetArrayStringToInt();
        }

        private bool checkIsShengPin(PEquipPos equipPos)
        {
            return true;
        }

        public bool checkEquipIsCanPolish(PEquipPos equipPos)
        {
            if (equipPos == null)
                return false;

            #region 功能开启限制
            // Positions not in OpenDic are not gated here.
            if (OpenDic.Count > 0 && OpenDic.ContainsKey(equipPos.pos))
            {
                //根据当前等级 判断是否开启洗练位置

                if (!OpenLevelLimitManager.CheckOpenState((int)OpenDic[equipPos.pos], false))
                {
                    // 功能未开启
                    return false;
                }
            }
            #endregion

            int needSoulPrice = 0;
            int needPolishcount = 0;
            int needUpPolishCount = 0;
            int needPrice = 10000;
            int needHaveLevel = 0;
            int needHaveCount = 0;

            needSoulPrice = (int)MeVo.instance.gold;
            needPolishcount = GoodsMode.Instance.getGoodsCountInBag(polishItemID);
            needUpPolishCount = GoodsMode.Instance.getGoodsCountInBag(polishLockID);

            // 武器进入品质判断，情况等级判断，是否可洗
            int posId = 1;
            bool isCanLockType = false;

            // 查找最大槽
            byte i = 0;
            // Finds the highest slot number and whether any slot has isUpgrade equal to 0. For
            // example, slots 1, 2 and 3 with slot 3 not upgraded give posId 3 and isCanLockType
            // true.
            foreach (PPolish _pPolish in equipPos.polishAttrs)
            {
                i = _pPolish.slot > i ? _pPolish.slot : i;

                #region 有无锁属性
                if (0 == _pPolish.isUpgrade)
                {
                    isCanLockType = true;
                }
                #endregion
            }

            // 最大槽
            posId = i;

            // 有槽 且有锁
            if (posId > 1 && isCanLockType)
            {
                SysPolishControlVo vo = BaseDataMgr.instance.GetDataById<SysPolishControlVo>((uint)posId);

                if (MeVo.instance.Level < vo.lvl)
                {
                    return false;
                }

                needHaveCount = GoodsMode.Instance.getGoodsCountInBag(vo.goods[1][0]);
                needHaveLevel = (int)vo.goods[1][1];
                needPrice = (int)vo.goods[0][1];

                if (needHaveCount >= needHaveLevel && needSoulPrice >= needPrice)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (needSoulPrice >= needPrice)
                {
                    // In the plain case, 10000 gold is needed plus either the polish-stone buff or
                    // at least one polish item.
                    if (GlobalBuffMode.Instance.HavPolishStoneBuff() || needPolishcount >= 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the value of the polish row with this id, or 0 when no row is found.
        /// </summary>
        public static uint GetPropertyValue(uint id)
        {
            SysPolishVo vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
            if (vo != null)
                return vo.value;

            return 0;
        }
    }
}
