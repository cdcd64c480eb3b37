/*
 * Client-side state for the Gami feature: its level, experience, unlocked display ids, activity
 * points, two task lists and the reward and red-dot flags. Network handlers call the Update
 * methods. These overwrite fields, re-sort the task lists and call DataUpdate with one of the byte
 * codes below so views can refresh. Each task list is built once from a config table with zeroed
 * counters, then server data is merged in by id. Most visibility flags also depend on open-state
 * 305, and on the active threshold of the SysShiShenVo row for the current GamiLvl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using System.Reflection;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.net;
using com.game.sound;
namespace Com.Game.Module.ActivitySystem
{
    public class GamiMode : BaseMode<GamiMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate. Listeners switch on them to learn which part of the
        /// state changed. Several Update methods raise more than one code in a fixed order.
        /// </summary>
        public static byte UPDATE_GAMI_INFO = 1;
        public static byte UPDATE_ACTIVITY = 2;
        public static byte UPDATE_DEVOLOP = 3;
        public static byte UPDATE_GAMI_TRAIN = 4;
        public static byte UPDATE_GAMI_FOLLOW = 5;
        public static byte UPDATE_GAMI_TASK = 6;
        public static byte ON_GAMI_TRAIN_FAIL = 7;
        public static byte UPDATE_GAMI_POINT = 8;
        public static byte CHECK_STRONGBTN_INMAINVIEW = 10;
        public static int CHECK_RED_TIPS_GAMI = 11;
        public static uint TheFistGamiID = 70001;
        public static uint TheLastGamiID = 70012;
        /// <summary>
        /// Cultivate task entries, one per SysCultivateActivity row, built by
        /// UpdateCulActivityAllInfo and kept sorted by SortCulList. It is null until the first
        /// cultivate update arrives.
        /// </summary>
        public List<PLiveness> info;
        
        public List<ActivitySystemItem> C_Act = new List<ActivitySystemItem>();
        public List<uint> C_ID = new List<uint>();
        /// <summary>
        /// Daily task entries, one per SysDailyActivityVo row whose show and max are both nonzero.
        /// Built by UpdateDayActivityAllInfo and kept sorted by SortDaiList.
        /// </summary>
        public List<PLiveness> info2;
        
        public List<ActivitySystemItem> D_Act = new List<ActivitySystemItem>();
        public List<uint> D_ID = new List<uint>();
        /// <summary>
        /// Also used as the id of the SysShiShenVo row whose active value is the point threshold
        /// for isShowHHHD.
        /// </summary>
        public uint GamiLvl = 0;
        public uint GamiExp = 0;
        /// <summary>
        /// Set by UpdateGamiInfo and UpdateTrainInfo. UpdateTrainInfo compares its length with the
        /// incoming list to decide whether to show the unlock view.
        /// </summary>
        public List<uint> disList;
        public uint AllActivityPoint;
        public bool HaveCultureReward { get; private set; }
        public bool HaveActivityReward { get; private set; }
        /// <summary>
        /// True when either task list holds an entry with rewardState 1. CheckHaveReward recomputes
        /// it after each list change.
        /// </summary>
        public bool HaveReward { get; private set; }
        public bool isAutoTrain = false;
        public bool isInDouble = false;
        public bool ShowFolllow = false;
        public uint NowFollowId = 0;
        public GamiTrainMsg_117_5 TrainInfo;
        /// <summary>
        /// True when AllActivityPoint is above the current level's active value and feature 305 is
        /// open. SetRedTips copies it into isShowGami.
        /// </summary>
        public bool isShowHHHD = false;
        public bool isShowGami = false;
        /// <summary>
        /// Two slots filled by GetShowGamiTask: slot 0 holds the chosen daily task and slot 1 the
        /// chosen cultivate task. TryToGetReward reads these slots.
        /// </summary>
        private PLiveness[] taskArr;
        public bool ShowHaveRewardRedPoint
        {
            get
            {
                // 305 is the open-state id that gates the whole feature in this class.
                if (!OpenLevelLimitManager.CheckOpenState(305, false))
                {
                    return false;
                }
                return HaveReward;
            }
        }
        /// <summary>
        /// Type 1 picks the daily slot; any other value picks the cultivate slot. A rewardState of
        /// 1 sends a claim request and returns true. A state of 2 returns true with no request.
        /// State 0, an empty slot or an unfilled cache returns false. Example: type 2 with a slot-1
        /// task in state 1 calls RequestGamieReward(2, id).
        /// </summary>
        public bool TryToGetReward(int type)
        {
            if (taskArr == null)
            {
                return false;
            }
            PLiveness info = type == 1 ? taskArr[0] : taskArr[1];
            if (info == null)
            {
                return false;
            }
            if (info.rewardState == 1)
            {
                Singleton<GamiControl>.Instance.RequestGamieReward((byte)type, info.id);
                return true;
            }
            else if (info.rewardState == 2)
            {
                return true;
            }
            return false;
        }
        public PLiveness[] GetShowGamiTask()
        {
            if (taskArr == null)
            {
                taskArr = new PLiveness[2];
            }
            // Both slots are cleared on every call, so a task that was claimed or closed since the
            // last call does not stay shown.
            taskArr[0] = null;
            taskArr[1] = null;
            if (OpenLevelLimitManager.CheckOpenState(305, false))
            {
                // Both lists are sorted with open and claimable entries first, so the first open,
                // unclaimed entry is the highest-priority one. This branch expects info2 and info
                // to be built already.
                if (info2.Count > 0)
                {
                    foreach (PLiveness liveness in info2)
                    {
                        if (liveness.rewardState == 2)
                        {
                            continue;
                        }
                        SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(liveness.id);
                        // Daily entries use their own id as the open-state key, while the
                        // cultivate loop below uses the row's guide_id.
                        if (OpenLevelLimitManager.CheckOpenState((int)liveness.id, false))
                        {
                            taskArr[0] = liveness;
                            break;
                        }
                    }
                }
                if (info.Count > 0)
                {
                    foreach (PLiveness liveness in info)
                    {
                        if (liveness.rewardState == 2)
                        {
                            continue;
                        }
                        SysCultivateActivity vo = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(liveness.id);
                        if (OpenLevelLimitManager.CheckOpenState((int)vo.guide_id, false))
                        {
                            taskArr[1] = liveness;
                            break;
                        }
                    }
                }
            }

            return taskArr;
        }
        /// <summary>
        /// Sets the GoodsMode bubble effect only when the flag changes from hidden to shown. It
        /// then mirrors isShowHHHD into isShowGami and raises CHECK_RED_TIPS_GAMI. While 305 is
        /// closed it clears isShowGami without raising any event.
        /// </summary>
        public void SetRedTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(305, false))
            {
                isShowGami = false;
                return;
            }
            bool show = isShowHHHD;
            if(!isShowGami && isShowHHHD)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowGami = show;
            DataUpdate(CHECK_RED_TIPS_GAMI);
        }
        /// <summary>
        /// Fetches the table on every access, so GamiIDList and GamiCount rebuild their results
        /// each time they are read.
        /// </summary>
        public List<SysShiShenVo> all
        {
            get
            {
                return BaseDataMgr.instance.GetDataListByType<SysShiShenVo>();
            }
        }
        public List<uint> GamiIDList
        {
            get
            {
                return GetAllGamiID();
            }
        }
        public int GamiCount
        {
            get
            {
                return GamiIDList.Count;
            }
        }
        /// <summary>
        /// Points must be strictly above the threshold. Example: 120 points against active 100 sets
        /// isShowHHHD; exactly 100 clears it. Red tips are then refreshed before UPDATE_GAMI_POINT
        /// is raised.
        /// </summary>
        public void UpdateActivity(uint count)
        {
            AllActivityPoint = count;
            SysShiShenVo vo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(GamiLvl);
            if (AllActivityPoint > vo.active && OpenLevelLimitManager.CheckOpenState(305, false))
            {
                isShowHHHD = true;
            }
            else
            {
                isShowHHHD = false;
            }
            SetRedTips();
            DataUpdate(UPDATE_GAMI_POINT);
        }
        public void OnTrainFail()
        {
            DataUpdate(ON_GAMI_TRAIN_FAIL);
        }
        public void UpdateTrainInfo(GamiTrainMsg_117_5 msg)
        {
            isInDouble = msg.isDouble;
            AllActivityPoint = msg.point;
            GamiExp = msg.exp;
            GamiLvl = msg.lvl;
            // A change in list length shows the treasure view for the new level. The comparison
            // has to run before disList is overwritten on the next line, and it needs disList set
            // earlier by UpdateGamiInfo.
            if (disList.Count != msg.displayList.Count)
            {
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowGami(GamiLvl);
            }
            disList = msg.displayList;
            TrainInfo = msg;
            foreach (uint dis in msg.displayList)
            {
                if (!disList.Contains(dis))
                {
                    disList.Add(dis);
                }
            }
            SysShiShenVo vo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(GamiLvl);
            if(AllActivityPoint > vo.active && OpenLevelLimitManager.CheckOpenState(305, false))
            {
                isShowHHHD = true;
            }
            else
            {
                isShowHHHD = false;
            }
            SetRedTips();
            DataUpdate(UPDATE_GAMI_TRAIN);
        }
        /// <summary>
        /// Collects distinct display values in table order, so several levels sharing one display
        /// count once. Example: rows with displays 1, 1, 2 give [1, 2].
        /// </summary>
        public List<uint> GetAllGamiID()
        {
            if (all == null)
            {
                return null;
            }
            List<uint> res = new List<uint>();
            foreach (SysShiShenVo vo in all)
            {
                if (!res.Contains(vo.display))
                {
                    res.Add(vo.display);
                }

            }
            return res;
        }
        /// <summary>
        /// Returns the first row in table order with that display, which is the earliest level
        /// entry using it. Returns null when no row matches or the table is missing.
        /// </summary>
        public SysShiShenVo GetGamiOpenlvl(uint id)
        {
            if (all == null)
            {
                return null;
            }
            foreach (SysShiShenVo one in all)
            {
                if (one.display == id)
                {
                    return one;
                }
            }
            return null;
        }
        /// <summary>
        /// Replaces level, experience and display list wholesale, without recomputing red tips.
        /// </summary>
        public void UpdateGamiInfo(GamiInfoMsg_117_4 msg)
        {
            GamiLvl = msg.lvl;
            GamiExp = msg.exp;
            disList = msg.displayList;
            DataUpdate(UPDATE_GAMI_INFO);
        }
        public void UpdateNowFollow(uint id)
        {
            NowFollowId = id;
            DataUpdate(UPDATE_GAMI_FOLLOW);
        }
        /// <summary>
        /// Builds the list only when info is null, so later calls do nothing. Counters start at
        /// zero and rewardState keeps its default value.
        /// </summary>
        public void UpdateCulActivityAllInfo()
        {
            if (info == null)
            {

                List<SysCultivateActivity> allGami = BaseDataMgr.instance.GetDataListByType<SysCultivateActivity>();
                List<PLiveness> temp = new List<PLiveness>();
                foreach (SysCultivateActivity vo in allGami)
                {
                    PLiveness one = new PLiveness();
                    one.count = 0;
                    one.id = vo.unikey;
                    one.value = 0;
                    temp.Add(one);
                }
                info = temp;
            }

        }
        /// <summary>
        /// Full refresh. Every entry is first reset to zero, then overwritten from the entry in
        /// change with the same id. Ids in change that have no table row are ignored. After
        /// sorting, UPDATE_DEVOLOP is raised, reward flags are recomputed, and UPDATE_GAMI_TASK is
        /// raised.
        /// </summary>
        public void UpdateCulActivityInfo(List<PLiveness> change)
        {
            UpdateCulActivityAllInfo();
            foreach (PLiveness one in info)
            {
                one.value = 0;
                one.rewardState = 0;
                one.count = 0;
                foreach (PLiveness change_one in change)
                {
                    if (one.id == change_one.id)
                    {
                        one.value = change_one.value;
                        one.count = change_one.count;
                        one.rewardState = change_one.rewardState;
                        break;
                    }
                }
            }

            info.Sort(SortCulList);
            DataUpdate(UPDATE_DEVOLOP);
            CheckHaveReward();
            DataUpdate(UPDATE_GAMI_TASK);
        }
        /// <summary>
        /// Callers run this before raising UPDATE_GAMI_TASK, so listeners handling that event read
        /// current reward flags.
        /// </summary>
        void CheckHaveReward()
        {
            HaveActivityReward = CheckHaveReward(info2);
            HaveCultureReward = CheckHaveReward(info);
            HaveReward = HaveActivityReward || HaveCultureReward;
            if(HaveReward)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
        }
        /// <summary>
        /// Returns true at the first entry with rewardState 1. A null or empty list gives false.
        /// </summary>
        bool CheckHaveReward(List<PLiveness> list)
        {
            if (list != null)
            {
                foreach (PLiveness info in list)
                {
                    if (info.rewardState == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Marks the entry with this id as claimed (state 2) in the daily list for type 1, or the
        /// cultivate list otherwise. It then re-sorts so the entry drops below unclaimed ones and
        /// raises the matching events. An unknown id or an unbuilt list changes nothing.
        /// </summary>
        public void UpdatePLiveRewardState(byte type, uint id)
        {
            // The local variable named info shadows the field, hence this.info here.
            List<PLiveness> list = type == 1 ? info2 : this.info;
            if (list == null)
            {
                return;
            }
            PLiveness info = null;
            for (int i = 0; i < list.Count; i++)
            {
                info = list[i];
                if (info.id == id)
                {
                    info.rewardState = 2;
                    if (type == 1)
                    {
                        list.Sort(SortDaiList);
                        DataUpdate(UPDATE_ACTIVITY);
                    }
                    else
                    {
                        list.Sort(SortCulList);
                        DataUpdate(UPDATE_DEVOLOP);
                    }
                    CheckHaveReward();
                    DataUpdate(UPDATE_GAMI_TASK);
                    break;
                }
            }
        }
        /// <summary>
        /// Replaces the stored object with the incoming one instead of copying fields, so the list
        /// then holds the caller's instance. An id not found leaves the entries unchanged, but the
        /// list is still re-sorted and events are still raised.
        /// </summary>
        public void UpdateCulActivityInfo(PLiveness one)
        {
            UpdateCulActivityAllInfo();
            for (int i = 0; i < info.Count; i++)
            {
                if (info[i].id == one.id)
                {
                    info[i] = one;
                    break;
                }
            }
            info.Sort(SortCulList);

            DataUpdate(UPDATE_DEVOLOP);
            CheckHaveReward();
            DataUpdate(UPDATE_GAMI_TASK);
        }
        /// <summary>
        /// Sort keys in order: open before closed, then higher GetWeigth, then shishen_order
        /// ascending, then id ascending. Example: two open tasks with A claimable and B unclaimed
        /// put A first, since 100 &gt; 10.
        /// </summary>
        public int SortDaiList(PLiveness a, PLiveness b)
        {
            SysDailyActivityVo vo_a = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(a.id);
            SysDailyActivityVo vo_b = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(b.id);
            bool Checka = OpenLevelLimitManager.CheckOpenState(vo_a.id, false);
            bool Checkb = OpenLevelLimitManager.CheckOpenState(vo_b.id, false);
            if (Checka != Checkb)
            {
                return Checka ? -1 : 1;
            }
            if (a.rewardState == b.rewardState)
            {
                if (vo_a.shishen_order == vo_b.shishen_order)
                {
                    return vo_a.id < vo_b.id ? -1 : 1;
                }
                else
                {
                    return vo_a.shishen_order < vo_b.shishen_order ? -1 : 1;
                }
            }
            else
            {
                return GetWeigth(a.rewardState) > GetWeigth(b.rewardState) ? -1 : 1;
            }
        }
        /// <summary>
        /// Same ordering as SortDaiList, except open state comes from guide_id and the final key is
        /// paixu. Equal paixu returns 0, and List.Sort is not stable, so such entries may swap
        /// between sorts.
        /// </summary>
        public int SortCulList(PLiveness a, PLiveness b)
        {
            SysCultivateActivity vo_a = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(a.id);
            SysCultivateActivity vo_b = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(b.id);
            bool Checka = OpenLevelLimitManager.CheckOpenState((int)vo_a.guide_id, false);
            bool Checkb = OpenLevelLimitManager.CheckOpenState((int)vo_b.guide_id, false);
            if (Checka != Checkb)
            {
                return Checka ? -1 : 1;
            }
            if (a.rewardState == b.rewardState)
            {
                if (vo_a.paixu == vo_b.paixu)
                {
                    return 0;
                }
                else
                {
                    
                    return vo_a.paixu < vo_b.paixu ? -1 : 1;
                }
            }
            else
            {
                return GetWeigth(a.rewardState) > GetWeigth(b.rewardState) ? -1 : 1;
            }
        }
        /// <summary>
        /// Maps claimable (1) to 100 and unclaimed (0) to 10. Claimed (2) and any other value map
        /// to 1, so claimed tasks sort last among open ones.
        /// </summary>
        private int GetWeigth(byte state)
        {
            if(state == 1)
            {
                return 100;
            }
            else if(state == 0)
            {
                return 10;
            }
            return 1;
        }
        /// <summary>
        /// Skips rows whose show or max is zero, so those ids never appear in info2 and updates for
        /// them are dropped.
        /// </summary>
        public void UpdateDayActivityAllInfo()
        {
            if (info2 == null)
            {

                List<SysDailyActivityVo> allGami = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
                List<PLiveness> temp = new List<PLiveness>();
                foreach (SysDailyActivityVo vo in allGami)
                {
                    if (vo.show == 0)
                    {
                        continue;
                    }
                    if (vo.max == 0)
                    {
                        continue;
                    }

                    PLiveness one = new PLiveness();
                    one.count = 0;
                    one.id = (uint)vo.id;
                    one.value = 0;
                    temp.Add(one);
                }
                info2 = temp;
            }

        }
        /// <summary>
        /// Count is derived rather than copied: value divided by the row's each, using integer
        /// division. Example: value 25 with each 10 gives count 2. Unlike the cultivate refresh,
        /// this also recomputes isShowHHHD before raising events.
        /// </summary>
        public void UpdateDayActivityInfo(List<PLiveness> change)
        {
            UpdateDayActivityAllInfo();
            foreach (PLiveness one in info2)
            {
                one.value = 0;
                one.rewardState = 0;
                one.count = 0;
                foreach (PLiveness change_one in change)
                {
                    if (one.id == change_one.id)
                    {
                        SysDailyActivityVo tempVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(one.id);
                        one.value = change_one.value;
                        one.count = (ushort)(change_one.value / tempVo.each);
                        one.rewardState = change_one.rewardState;
                        break;
                    }
                }
            }
            info2.Sort(SortDaiList);
            SysShiShenVo vo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(GamiLvl);
            if (AllActivityPoint > vo.active && OpenLevelLimitManager.CheckOpenState(305, false))
            {
                isShowHHHD = true;
            }
            else
            {
                isShowHHHD = false;
            }
            SetRedTips();

            DataUpdate(UPDATE_ACTIVITY);
            CheckHaveReward();
            DataUpdate(UPDATE_GAMI_TASK);
        }
        /// <summary>
        /// Sets the point total and refreshes red tips from the current isShowHHHD, which is not
        /// recomputed here. It then copies the one message entry into the matching existing entry.
        /// An id absent from info2 leaves every entry unchanged.
        /// </summary>
        public void UpdateDayActivityInfo(LivenessInfoUpdateMsg_53_2 msg)
        {
            AllActivityPoint = msg.gamiPoint;
            SetRedTips();
            UpdateDayActivityAllInfo();
            foreach (PLiveness one in info2)
            {
                if (one.id == msg.info.id)
                {
                    one.count = msg.info.count;
                    one.value = msg.info.value;
                    one.rewardState = msg.info.rewardState;
                    break;
                }
            }
            info2.Sort(SortDaiList);

            DataUpdate(UPDATE_ACTIVITY);
            CheckHaveReward();
            DataUpdate(UPDATE_GAMI_TASK);
        }
        /// <summary>
        /// Linear search of the cultivate list. Returns 0 when the id is absent, and needs info to
        /// be built first.
        /// </summary>
        public int GetCultureCount(uint id)
        {
            foreach (PLiveness one in info)
            {
                if (one.id == id)
                {
                    return one.count;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same lookup over the daily list. The count here comes from value / each or from the
        /// message, depending on which update filled it.
        /// </summary>
        public int GetActivityCount(uint id)
        {
            foreach (PLiveness one in info2)
            {
                if (one.id == id)
                {
                    return one.count;
                }
            }
            return 0;
        }
    }
}
