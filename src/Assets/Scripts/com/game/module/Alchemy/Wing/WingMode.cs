/*
 * Keeps the wing state received from the server (a WingInfoMsg_51_2 message plus per-wing bless
 * values) and answers queries about it. Incoming data goes through updateWingInfo and
 * updateWingBless. They replace or patch the stored message, then send a numbered update code
 * through DataUpdate so listeners can refresh. The red-tip result is cached: setting
 * NeedReCheckTips to true broadcasts UPDATA_RED_TIPS, and the next read of ShowTips runs
 * checkAdvancedRedTips once and clears the flag. Up_level stays empty until InitConfig has built
 * the wing id lists from the grow table. Attribute helpers merge table rows and message lists into
 * property dictionaries or a preview goods item.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.GetTrumpEffectView;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingMode : BaseMode<WingMode>
    {
        public static int CHECK_WING_RED_POINT = 50;
        public static int CHECK_RED_TIPS_WING = 51;

        /// <summary>
        /// Numbered update codes passed to DataUpdate: 1 after a wing is obtained, 2 after the wing
        /// info or level changes, 5 after equipping, 6 after a bless value changes.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;

        public readonly int UPDATE_CODE_2 = 2;

        public readonly int UPDATE_CODE_3 = 3;

        public readonly int UPDATE_CODE_4 = 4;

        public readonly int UPDATE_CODE_5 = 5;

        public readonly int UPDATE_CODE_6 = 6;

        public readonly int UPDATE_CODE_7 = 7;

        public readonly int UPDATE_CODE_8 = 8;

        // 主界面下方进阶图标显示状态
        public readonly int UPDATA_RED_TIPS = 100;
        /// <summary>
        /// Last red-tip state published by SetRedTips; comparing it with the new value detects a
        /// change from hidden to shown.
        /// </summary>
        public bool isShowWing = false;

        private bool _isShowTips = false;
        /// <summary>
        /// Starts true so the first read of ShowTips computes the value instead of returning the
        /// default false.
        /// </summary>
        private bool _needReCheckTips = true;
        private bool isCheck = true;
        public List<PKeyValue> list_TrainValue = new List<PKeyValue>();

        public override bool ShowTips
        {
            get
            {
                // Recompute only when marked dirty; otherwise the cached result is returned
                // without repeating the bag and table lookups.
                if (NeedReCheckTips)
                {
                    _isShowTips = checkAdvancedRedTips();
                    NeedReCheckTips = false;
                }

                return _isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;
                // Only a true assignment notifies listeners. ShowTips clearing the flag sends
                // nothing, so reading ShowTips inside an UPDATA_RED_TIPS handler does not trigger
                // another broadcast.
                if (_needReCheckTips)
                    DataUpdate(UPDATA_RED_TIPS);
            }


        }

        //设置红点
        public void SetRedTips()
        {
            // While open-state check 65 fails, the tip is forced off and no CHECK_RED_TIPS_WING
            // update is sent.
            if (!OpenLevelLimitManager.CheckOpenState(65))
            {
                isShowWing = false;
                return;
            }

            bool isShow = ShowTips;

            // The GoodsMode bubble effect is switched on only on a change from hidden to shown,
            // not on every call while the tip stays on.
            if (!isShowWing && isShow)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }

            isShowWing = isShow;
            DataUpdate(CHECK_RED_TIPS_WING);

        }

        // 可以进阶/替换的翅膀红点
        public Dictionary<int, uint> Up_level
        {
            get
            {
                // Built fresh on every read, so each test such as the one in updateWingInfo
                // repeats the table lookups.
                return GetWingLevelUpList();
            }
        }

        /// <summary>
        /// 通灵等级上限
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, uint> GetWingLevelUpList()
        {
            // Maps each wing's minimum level from GetWingMinlvl to that wing id. When two wings
            // share a minimum level, the earlier one in WingAdvancedIdList wins; for example, ids
            // [a, b] both at level 10 give {10: a}.
            Dictionary<int, uint> dic = new Dictionary<int, uint>();
            if (WingAdvancedIdList != null)
            {
                for (int i = 0; i < WingAdvancedIdList.Count; i++)
                {
                    uint maxLv = BaseDataMgr.instance.GetWingMinlvl(WingAdvancedIdList[i]);
                    if (!dic.ContainsKey((int)maxLv))
                    {
                        dic.Add((int)maxLv, WingAdvancedIdList[i]);
                    }

                }
            }

            return dic;
        }

        public void updateData() // 升级翅膀
        {
            DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// 可进阶的翅膀ID
        /// </summary>
        public List<uint> WingAdvancedIdList
        {
            get;
            private set;
        }

        /// <summary>
        /// 可替换的翅膀ID
        /// </summary>
        public List<uint> WingChangeIdList
        {
            get;
            private set;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public WingMode()
        {
        }

        public void InitConfig()
        {
            // The lists are recreated on each call, so calling InitConfig again does not duplicate
            // entries.
            WingAdvancedIdList = new List<uint>();
            WingChangeIdList = new List<uint>();

            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysWingGrowVo>();
            // Both lists end up with the same distinct wing ids in table iteration order. The
            // Contains checks keep each id once when several grow rows name the same wing.
            foreach (SysWingGrowVo item in dic.Values)
            {
                if (!WingAdvancedIdList.Contains((uint)item.wing))
                {
                    WingAdvancedIdList.Add((uint)item.wing);
                }

                if (!WingChangeIdList.Contains((uint)item.wing))
                {
                    WingChangeIdList.Add((uint)item.wing);
                }
            }
        }

        /// <summary>
        /// 翅膀信息
        /// </summary>
        private WingInfoMsg_51_2 wingInfoData;
        public WingInfoMsg_51_2 wingInfo
        {
            get
            {
                return wingInfoData;
            }
            private set
            {
                wingInfoData = value;
            }
        }

        // 获得通灵翅膀
        public void wingGetSuccsed()
        {
            DataUpdate(UPDATE_CODE_1);
        }

        // 装备翅膀
        public void wingEquipedSuccsed()
        {
            DataUpdate(UPDATE_CODE_5);
        }

        /// <summary>
        /// 更新灵値
        /// </summary>
        /// <param name="wingid"></param>
        /// <param name="bless"></param>
        public void updateWingBless(uint wingid, uint bless)
        {
            bool isAdd = true;
            // wingInfo must already be set by updateWingInfo. An existing entry for the wing is
            // overwritten; otherwise a new key/value pair is appended.
            for (int i = 0; i < wingInfo.awakeBlessList.Count; i++)
            {
                if (wingid == wingInfo.awakeBlessList[i].key)
                {
                    wingInfo.awakeBlessList[i].val = bless;
                    isAdd = false;
                    break;
                }
            }

            if (isAdd)
            {
                PKeyValue vo = new PKeyValue();
                vo.key = wingid;
                vo.val = bless;
                wingInfo.awakeBlessList.Add(vo);
            }

            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary>
        /// 更新翅膀数据
        /// </summary>
        /// <param name="info"></param>
        public void updateWingInfo(WingInfoMsg_51_2 info)
        {
            // The treasure popup shows only on a level rise from a non-zero previous level, so the
            // first message shows nothing. The new level must also be a key of Up_level, meaning
            // some wing's minimum level, and growList must hold at least two entries. The first
            // wing in growList is shown.
            if (wingInfo != null && info.level - wingInfo.level >= 1 && wingInfo.level > 0)
            {
                if (Singleton<WingMode>.Instance.Up_level.ContainsKey(info.level) && info.growList.Count >= 2)
                {
                    Singleton<CommonGetTreasureView>.Instance.ShowWing(info.growList[0].key, false, String.Empty
                      , String.Empty, String.Empty, String.Empty);
                }
            }
            wingInfo = info;
            // Marks the tip dirty, which broadcasts UPDATA_RED_TIPS before UPDATE_CODE_2 is sent.
            NeedReCheckTips = true;
            SysWingGrowVo growVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            DataUpdate(UPDATE_CODE_2);
        }

        public Dictionary<PropertyConst, int> GetWingAttr()
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            // att_min is always present at 0. growAdd positions 0, 1 and 2 map to att_max, def_p
            // and def_m, so growAdd may hold at most three entries. For example, [120, 40, 35]
            // gives att_max 120, def_p 40 and def_m 35, with awake and change bonuses added on
            // top.
            dic[PropertyConst.att_min] = 0;
            PropertyConst[] attList = new PropertyConst[]{ PropertyConst.att_max, PropertyConst.def_p, PropertyConst.def_m };
            for (int i = 0; i < wingInfo.growAdd.Count; i++)
            {
                dic[attList[i]] = (int)wingInfo.growAdd[i];
            }
            foreach (PKeyValue item in wingInfo.awakeAdd)
            {
                // Zero values are skipped; positive ones are summed through setAttr, so the same
                // property from awakeAdd and changeAdd accumulates.
                if (item.val <= 0)
                    continue;
                setAttr(dic, item);
            }
            foreach (PKeyValue item in wingInfo.changeAdd)
            {
                if (item.val <= 0)
                    continue;
                setAttr(dic, item);
            }

            return dic;
        }

        /// <summary>
        /// Creates the key at 0 when missing, then adds the value, so repeated keys sum instead of
        /// overwriting.
        /// </summary>
        private void setAttr(Dictionary<PropertyConst, int> dic, PKeyValue kv)
        {
            PropertyConst prop = (PropertyConst)kv.key;
            if (!dic.ContainsKey(prop))
            {
                dic[prop] = 0;
            }
            dic[prop] += (int)kv.val;
        }

        public bool autoBuyItem_advanced = false;
        public bool autoBuyItem_awaken = false;

        // 进阶红点
        public bool checkAdvancedRedTips()
        {
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            if (wingInfo == null || wingInfo.growList.Count <= 0)
                return false;

            SysWingGrowVo curVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(wingInfo.level);
            SysWingGrowVo nxtVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(wingInfo.level + 1);
            // No tip at the last grow level, where no next row exists, or once the wing level has
            // reached the player's level.
            if (nxtVo == null) return false;
            if (wingInfo.level >= MeVo.instance.Level)
                return false;
            // 先检测升级条件
            if (wingInfo.growAdd.Count > 0)
            {
                bool belowMax = false;
                for (int i = 0; i < wingInfo.growAdd.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (wingInfo.growAdd[i] < curVo.att_max)
                                belowMax = true;
                            break;

                        case 1:
                            if (wingInfo.growAdd[i] < curVo.def_p)
                                belowMax = true;
                            break;

                        case 2:
                            if (wingInfo.growAdd[i] < curVo.def_m)
                                belowMax = true;
                            break;
                        default:
                            break;
                    }
                }

                if (!belowMax) return true;
            }

            // goods[0] is the item id and goods[1] the required count. The tip shows when the
            // player's gold covers curVo.gold and the bag holds at least that many of the item.
            int[] goods = StringUtils.GetStringToInt(curVo.goods);
            SysItemVo p_item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int itemHasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)p_item.id);

            if (curVo.gold <= MeVo.instance.gold && goods[1] <= itemHasCount)
            {
                return true;
            }

            return false;
        }

        // 觉醒红点
        public bool checkAwakenRedTips()
        {
            // wingInfo must not be null here, unlike in FindOwnWing. Any owned wing that meets the
            // awaken cost turns the tip on.
            if (wingInfo.growList.Count <= 0)
                return false;

            foreach (PKeyValue item in wingInfo.growList)
            {
                if (checkWingCanWaken(item.key))
                {
                    return true;
                }
            }

            return false;
        }

        // 翅膀是否达到觉醒条件
        public bool checkWingCanWaken(uint wingId)
        {
            // The val of an owned wing entry is its star; a wing not owned can never awaken.
            PKeyValue wingHasItem = Singleton<WingMode>.Instance.FindOwnWing(wingId);
            byte wingStar = 0;
            if (wingHasItem != null)
                wingStar = (byte)wingHasItem.val;
            else
                return false;

            //下一级不存在
            if (BaseDataMgr.instance.GetWingAwakenVo(wingId, (byte)(wingStar + 1)) == null)
                return false;

            // Cost comes from the current star's row: goods[0] is the item id and goods[1] the
            // required count.
            SysWingAwakeVo item = BaseDataMgr.instance.GetWingAwakenVo(wingId, wingStar);  // 当前进度
            int[] goods = item.goods;    // 捬摸材料
            SysItemVo p_item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)p_item.id);
            return itemCount >= goods[1];
        }


        public byte GetWingStar(uint wingId)
        {
            PKeyValue vo = FindOwnWing(wingId);
            // A wing not owned reads as star 0.
            return (vo != null) ? (byte)vo.val : (byte)0;
        }

        /// <summary>
        /// Linear search of growList; returns null when there is no info yet or the wing is not
        /// owned.
        /// </summary>
        public PKeyValue FindOwnWing(uint wingId)
        {
            if (wingInfo == null)
                return null;

            foreach (PKeyValue item in wingInfo.growList)
            {
                if (wingId == item.key)
                {
                    return item;
                }
            }

            return null;
        }

        public int GetGrowWingCount()
        {
            if (wingInfo == null)
                return 0;
            else
                return wingInfo.growList.Count;
        }

        /// <summary>
        /// Bless value from awakeBlessList, or 0 when there is no info or no entry for the wing.
        /// </summary>
        public float FindWingBless(uint wingId)
        {
            if (wingInfo == null)
                return 0;

            foreach (PKeyValue item in wingInfo.awakeBlessList)
            {
                if (wingId == item.key)
                {
                    return item.val;
                }
            }

            return 0;
        }

        /// <summary>
        /// Subtype 1 checks growList and subtype 2 checks changeList. Any other subtype or a
        /// missing equip row gives false.
        /// </summary>
        public bool FindOwnWingAll(uint wingId)
        {
            SysEquipVo item = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
            if (item == null)
                return false;

            if (item.subtype == 1)
            {
                return Singleton<WingMode>.Instance.FindOwnWing(wingId) != null;
            }
            else if (item.subtype == 2)
            {
                return wingInfo.changeList.Contains(wingId);
            }

            return false;
        }

        /// <summary>
        /// Returns att_max, def_p and def_m in that order from the grow row for lv, the same order
        /// GetWingAttr uses for growAdd.
        /// </summary>
        public List<PKeyValue> GetWingGrowAttrs(uint lv = 0)
        {
            SysWingGrowVo vo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(lv);
            PKeyValue attVo = new PKeyValue();
            attVo.key = (uint)PropertyConst.att_max;
            attVo.val = (uint)vo.att_max;
            PKeyValue defVo = new PKeyValue();
            defVo.key = (uint)PropertyConst.def_p;
            defVo.val = (uint)vo.def_p;
            PKeyValue mdefVo = new PKeyValue();
            mdefVo.key = (uint)PropertyConst.def_m;
            mdefVo.val = (uint)vo.def_m;

            return new List<PKeyValue>() { attVo, defVo, mdefVo };
        }


        /// <summary>
        /// Builds a single-count PGoods in the wing slot with one PEquip. The PEquip's attributes
        /// are the grow values for lv, and its fight point is computed from those three values.
        /// </summary>
        public PGoods CreateSimpleWing(uint goodsId, uint lv = 0)
        {
            SysEquipVo mVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PGoods vo = new PGoods();
            vo.goodsId = goodsId;
            vo.pos = (int)GoodsPosition.GOODS_POS_WING;
            vo.count = 1;
            PEquip eq = new PEquip();
            eq.wingAttr = GetWingGrowAttrs(lv);
            vo.equip.Add(eq);

            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < eq.wingAttr.Count; i++)
            {
                dic[(PropertyConst)eq.wingAttr[i].key] = (int)eq.wingAttr[i].val;
            }
            eq.fightPoint = GoodsConst.CalcFightPoint(dic);
            return vo;
        }
    }
}
