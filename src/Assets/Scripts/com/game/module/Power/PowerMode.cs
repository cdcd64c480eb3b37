/*
 * Keeps the client-side state for power items: the bag list, and ten parts that each have five
 * embed slots. It also tells listeners when that state changes, through the DataUpdate codes from
 * the base class. Server data comes in through UpdateAllBagData, UpdatePartData and
 * DeletePowerData. Entries with repos 0 change the bag list, and other repos values touch the
 * equipped slots or only send UPDATE_CODE_1_2. The slot dictionary is created lazily on first
 * access. Later lookups, totals and suit counts read that dictionary. The tip state is cached and
 * is worked out again only after NeedReCheckTips is set.
 */
using System.Collections.Generic;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;
using com.game.module.Growth;
using com.game.utils;
using UnityEngine;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerMode : BaseMode<PowerMode>
    {
       /// <summary>
       /// Update codes sent to listeners: 1 for bag changes with repos 0, 2 for changes under any
       /// other repos, 4 and 5 for the two embed replies, and 520 for a list of gained items sent
       /// as {powerId, added count} pairs.
       /// </summary>
       public readonly int UPDATE_CODE_1 = 1;
       public readonly int UPDATE_CODE_1_2 = 2;
       public readonly int UPDATE_CODE_4 = 4;
       public readonly int UPDATE_CODE_5 = 5;
       public readonly int UPDATE_ADD_ITEM = 520;


        public override bool ShowTips
        {
            get
            {
                // The cached result is reused until someone sets NeedReCheckTips to true, so the
                // part and slot scan runs at most once per invalidation.
                if (NeedReCheckTips)
                {
                    _isShowTips = this.checkPowerTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        bool _isShowTips;
        bool _needReCheckTips = true;
        

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;
            }
        }

        List<PCustomDataType.PPower> _bagList = new List<PCustomDataType.PPower>();

        public List<PCustomDataType.PPower> bagList
        {
            get { return _bagList; }
            private set { _bagList = value; }
        }

        /// <summary>
        /// Keyed by part id 1 to 10, and each list always holds five slots. A null slot means
        /// nothing is embedded there.
        /// </summary>
        private Dictionary<uint, List<PCustomDataType.PPower>> _booldPowerDic;
        private bool hadInitDic = false;

        public Dictionary<uint, List<PCustomDataType.PPower>> booldPowerDic
        {
            get
            {
                // Lazy creation means the first reader, including RemoveEquipPowerById and
                // GetEquipPowerById, builds the empty ten-by-five layout.
                if (!hadInitDic) InitBooldPowerDic();
                return _booldPowerDic;
            }
        }

        private void InitBooldPowerDic()
        {
            _booldPowerDic = new Dictionary<uint, List<PCustomDataType.PPower>>();
            // Part ids start at 1, so i = 0..9 gives keys 1..10. These match the range that
            // checkPowerTips loops over.
            for (int i = 0; i < 10; i++)
            {
                uint id = (uint)(i + 1);
                List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();
                for (int j = 0; j < 5; j++)
                {
                    // The slots are filled with null rather than left empty, so that indexes 0 to
                    // 4 can be read and assigned directly.
                    list.Add(null);
                }
                _booldPowerDic.Add(id, list);
            }
            hadInitDic = true;
        }

        public void UpdateAllBagData(List<PCustomDataType.PPower> dataList)
        {
            // Replaces the whole list reference instead of merging, so every existing entry is
            // dropped.
            this.bagList = dataList;
            base.DataUpdate(UPDATE_CODE_1);
        }

        public void UpdatePartData(List<PCustomDataType.PPower> dataList)
        {
            bool changed = false;
            bool changed2 = false;
            List<uint[]> listParam = new List<uint[]>();
            foreach (var item in dataList)
            {
                // Only repos 0 entries are merged into bagList. Entries with any other repos just
                // mark changed2 and are not stored here.
                if (item.repos == 0)
                {
                    changed = true;
                    int index = GetBagPowerIndexById(item.id);
                    if (index >= 0)
                    {
                        // Only an increase is reported, and the check comes before the subtraction
                        // so the uint result never wraps. For example, an old count of 3 and a new
                        // count of 5 adds {powerId, 2}, while a new count of 2 adds nothing.
                        if (item.count > bagList[index].count)
                        {
                            listParam.Add(new uint[] { item.powerId, item.count - bagList[index].count });
                        }
                        // A count of zero removes the entry. Any other count replaces the stored
                        // object with the incoming one.
                        if (item.count == 0)
                        {
                            bagList.RemoveAt(index);
                        }
                        else
                        {
                            bagList[index] = item;
                        }
                    }
                    else
                    {
                        // An id not yet in the bag counts entirely as gained. For example, a new
                        // entry with count 4 adds {powerId, 4}.
                        listParam.Add(new uint[] { item.powerId, item.count });
                        bagList.Add(item);
                    }
                }
                else
                {
                    changed2 = true;
                }
            }
            if (changed)
            {
                DataUpdate(UPDATE_CODE_1);
                // Sent even when listParam is empty, for example when every bag entry in the batch
                // only went down in count.
                DataUpdateWithParam(UPDATE_ADD_ITEM, listParam);
            }
            if (changed2)
            {
                DataUpdate(UPDATE_CODE_1_2);
            }
        }

        public void DeletePowerData(PowerRemoveMsg_56_3 msg)
        {
            bool changed = false;
            bool changed2 = false;
            // A repos of 0 means the ids refer to bag entries, and any other value means they
            // refer to equipped slots.
            if (msg.repos == 0)
            {
                changed = true;
                foreach (uint id in msg.list)
                {
                    // Walking backwards keeps RemoveAt from shifting entries that have not been
                    // checked yet, so every entry with that id is removed.
                    for (int i = bagList.Count - 1; i >= 0; i--)
                    {
                        if (bagList[i].id == id)
                            bagList.RemoveAt(i);
                    }
                }
                DataUpdate(UPDATE_CODE_1);
            }
            else
            {
                changed2 = true;
                foreach (uint id in msg.list)
                {
                    // Equipped items are cleared by setting their slot to null, which keeps each
                    // part's list at five entries.
                    RemoveEquipPowerById(id);
                }
            }
            if (changed)
            {
                DataUpdate(UPDATE_CODE_1);
            }
            if (changed2)
            {
                DataUpdate(UPDATE_CODE_1_2);
            }
        }

        public void embedSucced()
        {
            DataUpdate(UPDATE_CODE_4);
        }

        public void embedAllSucced()
        {
            DataUpdate(UPDATE_CODE_5);
        }

        public PCustomDataType.PPower GetBagPowerByPowerId(uint powerId)
        {
            foreach (var item in bagList)
            {
                // Returns the first entry in bag order whose powerId matches, or null if there is
                // none.
                if (item.powerId == powerId) return item;
            }
            return null;
        }

        public PCustomDataType.PPower GetBagPowerById(uint id)
        {
            foreach (var item in bagList)
            {
                if (item.id == id) return item;
            }
            return null;
        }

        /// <summary>
        /// Returns the position in bagList, or -1 if there is none. UpdatePartData uses that -1 to
        /// decide between adding and replacing an entry.
        /// </summary>
        public int GetBagPowerIndexById(uint id)
        {
            for (int i = 0; i < bagList.Count; i++)
            {
                if (bagList[i].id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public PCustomDataType.PPower GetEquipPowerById(uint id)
        {
            foreach (var list in booldPowerDic.Values)
            {
                foreach (var vo in list)
                {
                    // The null check skips empty slots. The search covers every part and returns
                    // the first slot whose id matches.
                    if (vo != null && vo.id == id) return vo;
                }
            }
            return null;
        }

        private void RemoveEquipPowerById(uint id)
        {
            foreach (var list in booldPowerDic.Values)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null && list[i].id == id)
                    {
                        list[i] = null;
                    }
                }
            }
        }

        public uint GetBooldPowerTotalValue()
        {
            uint value = 0;
            foreach (var list in booldPowerDic.Values)
            {
                foreach (var vo in list)
                {
                    // Adds up fight over the filled slots of all ten parts, using uint arithmetic.
                    if (vo != null) value += vo.fight;
                }
                
            }
            return value;
        }

        /// <summary>
        /// 计算当前一套部位对应套装在该部位达成数量
        /// </summary>      
        public int CalcSuitAchieveCount(uint suitId,uint booldId)
        {
            // The suit's group string is parsed into a list of powerIds, and each one is matched
            // against a copy of the part's embedded powerIds.
            var data = BaseDataMgr.instance.GetDataById<SysPowerSuit>(suitId);
            int[] groups = StringUtils.GetStringToInt(data.group);
            List<uint> equipId = GetEquipEmbedIdList(booldId);
            int count = 0;
            for(int i=0;i<groups.Length;i++)
            {
                if (equipId.Contains((uint)groups[i]))
                {
                    count++;
                    // Removing a matched id lets each embedded item count only once. For example,
                    // with group [3,3,7] and embedded [3,7] the result is 2, not 3.
                    equipId.Remove((uint)groups[i]);
                }
            }   
            return count;
        }

        public List<uint> GetEquipEmbedIdList(uint booldId)
        {
            // booldId must be a key from 1 to 10, because the dictionary indexer throws for any
            // other key. The result is a new list, so callers may change it.
            var list = Singleton<PowerMode>.Instance.booldPowerDic[booldId];
            List<uint> equipId = new List<uint>();
            foreach (var item in list)
            {
                if(item != null)
                    equipId.Add(item.powerId);
            }
            return equipId;
        }


        public bool checkPowerTips()
        {
            for (uint i = 1; i <= 10; i++)
            {
                // Part i maps to open element Elem_ForceParts + i - 1, so part 3 checks
                // Elem_ForceParts + 2. Locked parts are skipped.
                if (OpenLevelLimitManager.CheckOpenState((int)OpenElementId.Elem_ForceParts + (int)i - 1, false) == false) continue;
                if (this.equipCanEmbed(i))
                {
                    return true;
                }
            }
            return false;
        }

        public bool equipCanEmbed(uint booldId)
        {
            var list = booldPowerDic[booldId];
            for (int i = 0; i < 5; i++)
            {
                // Hole indexes passed on are 1-based, so slot list[0] is hole 1.
                if (this.powerHoleCanEmbed(list[i], i + 1))
                    return true;
            }
            return false;
        }

        public bool powerHoleCanEmbed(PCustomDataType.PPower vo, int holeIndex)
        {
            return false;
        }

        public int getPowerUpLvNeedExp(int curLv, uint powerId)
        {
            return 0;
        }

        public bool GetPartsUpTipShow(PCustomDataType.PGoods parts)
        {
            // The equipment's pos serves both as the open-element offset and as the part id for
            // equipCanEmbed, so it must lie between 1 and 10.
            int posi = VoUtils.GetEquiptVo(parts).pos;
            bool openType = OpenLevelLimitManager.CheckOpenState((int)OpenElementId.Elem_ForceParts + posi - 1,false);
            return openType && Singleton<PowerMode>.Instance.equipCanEmbed((uint)posi);
        }
    }
}
