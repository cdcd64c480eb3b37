/*
 * Holds the client-side state of owned mounts: the latest info reply, the IDs of owned mounts, the
 * current stage and model IDs, and the auto-train and auto-advance flags. ChargerControl passes
 * the info, choose, train and advance replies in, and each one updates this state and raises a
 * DataUpdate event tagged with one of the UPDATE_ constants. Train and advance also send a
 * PKeyValue holding the gain and the multiplier. After the info, train and advance updates,
 * SetChargerRedTips compares bag item counts with configured costs to decide the red point. Until
 * an info reply has arrived, AllChargerInfo is null, both checks return false, and train and
 * advance replies change no entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using PCustomDataType;
using Proto;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Role;

namespace Com.Game.Module.Charger
{
    public class ChargerMode : BaseMode<ChargerMode>
    {
        /// <summary>
        /// These codes are passed to DataUpdate so that listeners can tell which kind of change
        /// happened.
        /// </summary>
        public readonly int UPDATE_CHARGER_INFO = 1;
        public readonly int UPDATE_CHARGER_TRAIN = 2;
        public readonly int UPDATE_CHARGER_BREAK = 3;
        public readonly int UPDATE_CHOICE_CHARGER = 4;
        public readonly int UPDATE_NEW_CHARGER = 5;
        public readonly int UPDATE_CHARGER_RED_POINT = 6;
        public readonly int UPDAYE_CHARGER_RED_POINT_BACK = 7;
        /// 是否显示 红点
        public bool isShowCharger=false;
        //是否开启自动进行训练
        public bool isTrainAutoBuy = false;
        //是否开启自动进行进阶
        public bool isBreakAutoBuy = false;
        /// <summary>
        /// isAutoTrain is cleared when a train reply reaches star 10 and by every advance reply.
        /// isAutoBreak is cleared by every train reply and by an advance that changes stage.
        /// </summary>
        public bool isAutoTrain = false;

        public bool isAutoBreak = false;
        /// <summary>
        /// Holds the stage of the last entry in the info reply and is updated when an advance
        /// changes stage. UpdateChargerBreak compares against it to detect a stage change.
        /// </summary>
        private int NowLvl;
        /// <summary>
        /// 当前出战 战骑ID
        /// </summary>
        public uint NowOutChargerModelID;
        /// <summary>
        /// 我拥有的战骑
        /// </summary>
        public List<SysZhanqiVo> MyChargerList;
        /// <summary>
        /// 我拥有的战骑 等级
        /// </summary>
        public ChargerInfoMsg_124_1 AllChargerInfo = null;
        /// <summary>
        /// 当前展示的战骑模型ID
        /// </summary>
        public uint ShowModelID;

        ChargerTrainMsg_124_3 TrainBack;
        ChargerAdvanceMsg_124_4 BreakBack;
        /// <summary>
        /// 进阶升星是否切换模型
        /// </summary>
        public bool ShouldChangeModel = false;
        /// <summary>
        /// 已拥有战骑ID集合
        /// </summary>
        public List<uint> HaveChargerId = new List<uint>();
        /// <summary>
        /// Entries gathered across all info replies; duplicates are judged by List.Contains, that
        /// is by PCharger's Equals. This list is only added to.
        /// </summary>
        List<PCharger> All = new List<PCharger>();
        /// <summary>
        /// 人物信息界面传过来的战骑ID
        /// </summary>
        public uint OutSetChargerID;
        public ChargerMode()
        {
        }

        public void SetChargerRedTips()
        {
            // When the mount function is not open, the flag is cleared and the method returns
            // without posting the red-point event.
            if (!OpenLevelLimitManager.CheckOpenState((int)OpenFunctionType.OPEN_CHANGE_HORSE, false))
            {
                isShowCharger = false;
                return;
            }
            bool showCharger = isShowHHHD;
            // The bubble effect is switched on only on a change from hidden to shown. Staying
            // shown does not set it again, and nothing here turns it off.
            if (!isShowCharger && showCharger)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowCharger = showCharger;
            DataUpdate(UPDAYE_CHARGER_RED_POINT_BACK);
        }

        private bool isShowHHHD
        {
            get { return CanChargerTrain() || CanChargerBreak(); }
        }

        //此处为战骑判断
        bool CanChargerTrain()
        {
            if (AllChargerInfo != null && AllChargerInfo.list.Count > 0)
            {
                for (int i = 0; i < AllChargerInfo.list.Count; i++)
                {
                    // Training applies while star is below 10 and stage is not 10. The cost row is
                    // keyed by star*100+lvl, so star 3 at stage 2 looks up 302; cost[0] is the
                    // item checked in the bag and cost[1] is the count needed.
                    if (AllChargerInfo.list[i].star < 10 && AllChargerInfo.list[i].lvl != 10)
                    {
                        SysZhanqiStar info = BaseDataMgr.instance.GetDataById<SysZhanqiStar>(AllChargerInfo.list[i].star * 100u + AllChargerInfo.list[i].lvl);
                        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]) >= info.cost[1])
                        {
                            return true;
                        }
                    } 
                }
            }
            return false;
        }

        bool CanChargerBreak()
        {
            if (AllChargerInfo != null && AllChargerInfo.list.Count > 0)
            {
                for (int i = 0; i < AllChargerInfo.list.Count; i++)
                {
                    // Advancing applies only at exactly star 10 below stage 10, and its cost row
                    // is keyed by the stage alone. For example, stage 4 reads row 4 and is true
                    // when the bag holds at least cost[1] of item cost[0].
                    if (AllChargerInfo.list[i].star == 10 && AllChargerInfo.list[i].lvl != 10)
                    {
                        SysZhanqiBreak info = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>((uint)AllChargerInfo.list[i].lvl);
                        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]) >= info.cost[1])
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void UpdateMyChargerList()
        {
            // The list is loaded from config on the first call only; later calls keep the same
            // list.
            if (MyChargerList == null)
            {
                MyChargerList = BaseDataMgr.instance.GetDataListByType<SysZhanqiVo>();
            }
        }

        public void UpdateNowOutCharger(ChargerChooseMsg_124_2 info)
        {
            // The chosen stage is looked up in the advance config and its first zhanqi_id becomes
            // OutSetChargerID. When the row is missing the ID falls back to 0, and event 4 is
            // raised either way.
            SysZhanqiBreak data = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>((uint)info.lvl);
            if (data != null)
            {
                OutSetChargerID = data.zhanqi_id[0];
            }
            else
            {
                OutSetChargerID = 0;
            }
            DataUpdate(UPDATE_CHOICE_CHARGER);
        }

        public PCharger GetChargerById(uint id)
        {
            // This is a linear search; it returns null when no info reply has arrived or no entry
            // has the ID.
            if (AllChargerInfo != null)
            {
                for (int i = 0; i < AllChargerInfo.list.Count; i++)
                {
                    if (id == AllChargerInfo.list[i].chargerId)
                    {
                        return AllChargerInfo.list[i];
                    }
                }
            }
            return null;
        }

        public void UpdateChargerInfo(ChargerInfoMsg_124_1 msg)
        {
            // The reply replaces the stored reference, but All and HaveChargerId are never
            // cleared, so IDs from earlier replies remain even when the new list lacks them.
            AllChargerInfo = msg;
            for (int i = 0; i < msg.list.Count; i++)
            {
                if (!All.Contains(msg.list[i]))
                {
                    All.Add(msg.list[i]);
                }
                if (!HaveChargerId.Contains(msg.list[i].chargerId))
                {
                    HaveChargerId.Add(msg.list[i].chargerId);
                }
            }
            // The last list entry is taken as the current mount. An empty list leaves the current
            // mount as it was.
            if (msg.list.Count > 0)
            {
                NowLvl = msg.list[msg.list.Count - 1].lvl;
                ShowModelID = msg.list[msg.list.Count - 1].modelId;
                NowOutChargerModelID = msg.list[msg.list.Count - 1].modelId;
            }
            // Event 1 fires before the red point is recomputed; SetChargerRedTips then posts event
            // 7 with the new result.
            DataUpdate(UPDATE_CHARGER_INFO);//为了更新红点
            SetChargerRedTips();
        }

        public void UpdateChargerTrain(ChargerTrainMsg_124_3 Trainback)
        {
            // Any train reply stops auto-advance, even one whose mount is not found below.
            isAutoBreak = false;
            TrainBack = Trainback;
            if (AllChargerInfo != null)
            {
                for (int i = 0; i < AllChargerInfo.list.Count; i++)
                {
                    if (AllChargerInfo.list[i].chargerId == Trainback.chargerId)
                    {
                        // Reaching star 10 ends training at this stage, so auto-train stops;
                        // CanChargerBreak only accepts star 10 mounts, so advancing takes over.
                        if (Trainback.star == 10)
                        {
                            isAutoTrain = false;
                        }
                        // Only exp and star are copied; stage, blessing and model ID stay as they
                        // were.
                        AllChargerInfo.list[i].exp = Trainback.exp;
                        AllChargerInfo.list[i].star = Trainback.star;
                    }
                }
            }
            else
            {
                // With no info reply stored, no events fire, but TrainBack has already been
                // replaced and isAutoBreak cleared.
                return;
            }
            // key carries the added experience and val the multiplier. Listeners get the plain
            // event first and then this parameterised one under the same code.
            PKeyValue pkv = new PKeyValue();
            pkv.key = Trainback.addExp;
            pkv.val = Trainback.multi;
            DataUpdate(UPDATE_CHARGER_TRAIN);
            DataUpdateWithParam(UPDATE_CHARGER_TRAIN, pkv);
            SetChargerRedTips();
        }

        public void UpdateChargerBreak(ChargerAdvanceMsg_124_4 Breakback)
        {
            isAutoTrain = false;
            if (AllChargerInfo != null)
            {
                for (int i = 0; i < AllChargerInfo.list.Count; i++)
                {
                    if (AllChargerInfo.list[i].chargerId == Breakback.chargerId)
                    {
                        // NowLvl is set from the info reply and on each stage change, so a lvl
                        // that differs from it counts as moving to the next stage.
                        if (Breakback.lvl != NowLvl)//说明是升阶
                        {
                            isAutoBreak = false;
                            // Resetting star to 0 at a new stage lets training apply again.
                            // ShouldChangeModel is set only when the new model differs from
                            // ShowModelID, and it is not cleared here.
                            AllChargerInfo.list[i].star = 0;
                            AllChargerInfo.list[i].bless = Breakback.bless;
                            AllChargerInfo.list[i].lvl = Breakback.lvl;
                            NowLvl = Breakback.lvl;
                            if (ShowModelID != Breakback.modelId)
                            {
                                AllChargerInfo.list[i].modelId = Breakback.modelId;
                                ShouldChangeModel = true;
                            }
                        }
                        else
                        {
                            // At the same stage, blessing, stage and model ID are copied while
                            // star is kept.
                            AllChargerInfo.list[i].bless = Breakback.bless;
                            AllChargerInfo.list[i].lvl = Breakback.lvl;
                            AllChargerInfo.list[i].modelId = Breakback.modelId;
                        }
                    }
                }
            }
            else
            {
                return;
            }
            // key carries the added blessing and val the multiplier, sent after the plain advance
            // event.
            PKeyValue pkv = new PKeyValue();
            pkv.key = Breakback.addBless;
            pkv.val = Breakback.multi;
            DataUpdate(UPDATE_CHARGER_BREAK);
            DataUpdateWithParam(UPDATE_CHARGER_BREAK, pkv);
            SetChargerRedTips();
        }
    }
}
