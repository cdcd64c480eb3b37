/*
 * Holds temper state for the role's equipment and decides whether the temper red dot should show.
 * ShowTips caches two scans of the common equipment list, made through UpdateShowTips and
 * EquipTips, until NeedCheckTips is set true again. EquipTips walks slots 1 to TemperMaxLvl,
 * checking each slot's config against the equipment's current temper entry, the player's gold and
 * the bag items. GetEquipTemperValue applies the summed percentage temper values to a base
 * property plus the strengthen value. UpdateTemper compares a reply with m_lastID, m_lastPos and
 * m_lastVal, shows a message, clears them and broadcasts UPDATE_TEMPER_INFO.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.Alchemy;
using Proto;
using PCustomDataType;
using UnityEngine;
using Random = UnityEngine.Random;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Temper
{
    class TemperMode : BaseMode<TemperMode>
    {
        /// <summary>
        /// Equipment whose config color is below 4 is never reported by EquipTips.
        /// </summary>
        public const int TEMPER_MIN_COLOR = 4;
        // 主动使用数据变化
        public const int UPDATE_TEMPER_INFO = 10000;
        /// <summary>
        /// Cached highest SysTemper id, shared by every instance; 0 means it has not been computed
        /// yet.
        /// </summary>
        public static int _TemperMaxLvl = 0;

        /// <summary>
        /// _showTips holds the scan with OnItem false and _showTips2 the scan with OnItem true.
        /// </summary>
        private bool _showTips;
        private bool _showTips2;
        // 是否需要检测显示红点
        public bool NeedCheckTips = true;

        public bool _IsOpenTemper = false;

        // 上次无论成功失败的打造ID 和 位置
        public uint m_lastID;
        public uint m_lastPos;
        /// <summary>
        /// Compared with the returned slot value in UpdateTemper to pick between the two result
        /// messages.
        /// </summary>
        public uint m_lastVal;

        public bool IsOpenTemper
        {
            get
            {
                return _IsOpenTemper;
            }
            set
            {
                _IsOpenTemper = value;
            }
        }

        public override bool ShowTips
        {
            get
            {
                // If the open check for id 362 fails, no tip shows, whatever the cached values
                // are.
                if (OpenLevelLimitManager.CheckOpenState(362, false) == false)
                {
                    return false;
                }

                // Both scans are cached until something sets NeedCheckTips back to true.
                if (NeedCheckTips)
                {
					_showTips = UpdateShowTips ();
                    _showTips2 = UpdateShowTips(true);
                    NeedCheckTips = false;
                }

                // 背包红点判定或者小红点提示判定
                return !IsOpenTemper && _showTips2 || _showTips;
            }
            // The setter overwrites only _showTips, and the next recheck replaces it again.
            set
            {
                _showTips = value;
            }
        }

        // 是否有可用洗炼
        public bool UpdateShowTips(bool OnItem = false)
        {
            var list = Singleton<RoleMode>.Instance.getCommonEquipList();
            foreach (PGoods goods in list)
            {
                // Stops at the first equipment that qualifies.
                if (EquipTips(goods.id, OnItem))
                    return true;
            }
            return false;
        }

        // 某个装备是否有可用洗炼
        public bool EquipTips(uint id, bool OnItem = false)
        {
            PGoods _info = Singleton<RoleMode>.Instance.getEquipById(id);
            if (_info == null)
            {
                return false;
            }

            SysEquipVo goodsVo = BaseDataMgr.instance.getEquipVo(_info.goodsId);
            if (goodsVo.color < TEMPER_MIN_COLOR)
            {
                return false;
            }

            // 遍历所有洗炼
            for (int index = 1; index <= TemperMaxLvl(); index++)
            {
                SysTemper temper = BaseDataMgr.instance.GetDataById<SysTemper>((uint)index);
                // A missing entry for this slot gives null, which the checks below treat as an
                // untouched slot.
                PTemper pt = GetTemper(_info.equip[0].temper, (uint)index);
                // 洗炼槽次数用完了 寻找下一个洗炼槽
                if (pt != null && pt.val >= temper.percent_max)
                {
                    continue;
                }
                // 还没有洗炼的显示小红点
                if (OnItem == false && pt != null && pt.val > 0)
                {
                    continue;
                }
                // 要求的装备等级判断
                if (goodsVo.grade >= temper.lvl)
                {
                    // A slot qualifies only when gold is at least cost_2 and at least one cost_1
                    // item is in the bag.
                    if (MeVo.instance.gold < temper.cost_2)
                    {
                        continue; ;
                    }
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)temper.cost_1) <= 0)
                    {
                        continue;
                    }
                    return true;
                }
                // 等级不够 剩下的洗炼槽不用判定了
                else
                {
                    break;
                }
            }
            return false;
        }

        // 有多少洗炼孔
        public static int TemperMaxLvl()
        {
            // Computed once; if the table is empty the value stays 0 and the table is rescanned on
            // every call.
            if (_TemperMaxLvl <= 0)
            {
                List<SysTemper> list = BaseDataMgr.instance.GetDataListByType<SysTemper>();
                foreach (SysTemper temper in list)
                {
                    _TemperMaxLvl = Math.Max(temper.id, _TemperMaxLvl);
                }
            }
            return _TemperMaxLvl;
        }

        /// <summary>
        /// Returns false when the equipment position or config is missing; otherwise it returns
        /// true even if pc stays att and val stays 0.
        /// </summary>
        public static bool GetEquipTemperValue(PGoods _pGoodsInfo, out PropertyConst pc, out int val)
        {
            pc = PropertyConst.att;
            val = 0;
            uint valp = 0, vald = 0;
            foreach (PTemper i in _pGoodsInfo.equip[0].temper)
            {
                // Percentage entries are summed into valp, which is the only sum used below.
                if (i.isPerc) valp += i.val; else vald += i.val;
            }

            Dictionary<PropertyConst, int> prop = new Dictionary<PropertyConst, int>();
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);

            PEquipPos pEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(_pGoodsInfo.equip[0].pos);
            if (pEquipPos == null || vo == null)
            {
                return false;
            }

            // Type 4 takes its properties from wingAttr, type 6 leaves prop empty, and any other
            // type uses GoodsConst.GetEquipProperty.
            bool isWing = vo.type == 4;
            bool isTrinkets = false;
            prop.Clear();
            if (isWing)
            {
                isTrinkets = true;
                foreach (PKeyValue i in _pGoodsInfo.equip[0].wingAttr)
                {
                    // A duplicate key in wingAttr would make Dictionary.Add throw an
                    // ArgumentException.
                    prop.Add((PropertyConst)(int)i.key, (int)i.val);
                }
            }
            else if (vo.type == 6)
            {
                isTrinkets = true;
            }
            else
            {
                prop = global::com.game.consts.GoodsConst.GetEquipProperty(_pGoodsInfo);
            }
            // 获取强化的值
            int v1 = Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, pEquipPos);

            // pc and val are overwritten on each qualifying key, so the last one in enumeration
            // order wins.
            foreach (PropertyConst pc1 in prop.Keys)
            {
                // 洗练属性 大于0 才有服务器洗练数据
                if (prop[pc1] == 0 || pc1 == PropertyConst.att_p_max || pc1 == PropertyConst.att_p_min || pc1 == PropertyConst.att_m_max || pc1 == PropertyConst.att_m_min || pc1 == PropertyConst.att_max || pc1 == PropertyConst.att_min)
                {
                    continue;
                }
                pc = pc1;
                // valp is in ten-thousandths; for example, base 200, strengthen 50 and valp 1500
                // give 250 × 0.15 = 37.5, truncated to 37.
                val = (int)((prop[pc1] + v1) * ((float)valp / 10000));
            }


            // 物理在前
            if (GetPropVal(prop, PropertyConst.att_p_max) != 0 || GetPropVal(prop, PropertyConst.att_p_min) != 0)
            {
                pc = PropertyConst.att_p_max;
                val = (int)((GetPropVal(prop, PropertyConst.att_p_max) + v1) * ((float)valp / 10000));
            }
            else if (GetPropVal(prop, PropertyConst.att_m_max) != 0 || GetPropVal(prop, PropertyConst.att_m_min) != 0)
            {
                pc = PropertyConst.att_m_max;
                val = (int)((GetPropVal(prop, PropertyConst.att_m_max) + v1) * ((float)valp / 10000));
            }
            return true;
        }

        private static int GetPropVal(Dictionary<PropertyConst, int> prop, PropertyConst key)
        {
            int v;
            // A missing key reads as 0.
            return prop.TryGetValue(key, out v) ? v : 0;
        }

        #region 玩家操作 打造炼器  返回值 SmeltTemperMsg_14_50
        public void UpdateTemper(SmeltTemperMsg_14_50 msg)
        {
            if (m_lastID != 0)
            {
                // A message shows only when the reply matches the remembered equipment and slot.
                if (msg.id == m_lastID && msg.slotInfo.slot == m_lastPos)
                {
                    if (msg.slotInfo.val > m_lastVal)
                    {
                        // val / 100 is integer division; for example, 1550 shows as 15.
                        MessageManager.Show(string.Format(LanguageManager.GetWord("TemperMode_100"), msg.slotInfo.val / 100));
                    }
                    else
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("TemperMode_200"), msg.slotInfo.val / 100));
                    }
                }
                // The remembered values are cleared after any reply while m_lastID is set, even
                // when the reply does not match.
                m_lastID = 0;
                m_lastPos = m_lastVal = 0;

            }
            
            // Listeners are notified on every successful reply, whether or not a message was
            // shown.
            DataUpdate(TemperMode.UPDATE_TEMPER_INFO);
        }
        #endregion

        // 返回 装备洗炼信息
        public static PTemper GetTemper(List<PTemper> list, uint slot)
        {
            if (list == null)
            {
                return null;
            }
            foreach (PTemper temper in list)
            {
                if (temper.slot == slot)
                {
                    return temper;
                }
            }
            return null;
        }
    }
}
