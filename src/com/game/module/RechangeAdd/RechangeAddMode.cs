/*
 * Keeps the recharge gift entries, close time and charged value received from the server, and
 * derives display flags from them. UpdateAllInfo replaces the list, appends the indexes of state-1
 * entries to _canUseList, and recomputes CanNotReward and isShowHHHd. UpdateInfoInALL sets state 2
 * on the rewarded entry and refreshes isShowHHHd. Each update raises DataUpdate with its own code.
 */
using System;
using System.Collections.Generic;
using Com.Game.Utils;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Music;
using Com.Game.Module;
using com.game;
using PCustomDataType;

namespace Com.Game.Module.RechangeAdd
{
    public class RechangeAddMode : BaseMode<RechangeAddMode>
    {
        public static byte UPDATERECHANGE_INFO = 1;
        public static byte UPDATENEW_INFO = 2;
        public static byte UPDATEMODEL = 3;

        public List<PGiftRecharge> InfoList;

        public long CloseTime;
        public uint ChargeValue;
        public bool isShowHHHd = false;

        public byte isGetFirstPay;

        public List<int> _canUseList;

        public bool NowCanGetReward=false;
        public RechangeAddMode()
        {
            _canUseList = new List<int>();
        }

        public bool isOpenRecharge
        {
            get 
            {
                if (InfoList != null)
                {
                    // False while the list is null, and also for an empty list, because zero
                    // state-2 entries equals a count of zero.
                    return CloseTime > 0 && OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitEnum.SIGNIN, false) &&  !(InfoList.FindAll(o => o.state == 2).Count==InfoList.Count);
                }
                return false;
            }
        }

        public List<SysRechargeVo> AllInfo
        {
            get { return GetAllInfo(); }
        }

        public bool isShow;

        public int CanReward, CanNotReward;
         
        private List<SysRechargeVo> GetAllInfo()
        {
            return BaseDataMgr.instance.GetDataListByType<SysRechargeVo>();
        }

        public void UpdateAllInfo(GiftRechargeInfoMsg_29_85 msg)
        {
            InfoList = msg.list;
            CloseTime = msg.time; 
            ChargeValue = msg.value;
            for (int i = 0; i < InfoList.Count; i++)
            {
                if (InfoList[i].state == 1)
                    _canUseList.Add(i);
            }

            CanNotReward = GetCanNotRewardCount();
            isShowHHHd = InfoList.FindAll(o => o.state == 1).Count > 0;
            DataUpdate(UPDATERECHANGE_INFO);
        }

        /// <summary>
        /// Only works when ChargeValue is positive. If isGetFirstPay is 2, CanReward becomes 0. If
        /// it is 3, CanReward becomes the 1-based position of the first entry in the GetReward
        /// state, for example 3 for the third entry. Otherwise it returns false and leaves
        /// CanReward as it was.
        /// </summary>
        public bool GetNowCanReward(List<PGiftRecharge> list)
        {
            if (ChargeValue > 0)
            {
                if (isGetFirstPay == 2)
                {
                    CanReward = 0;
                    return true;
                }
                else if (isGetFirstPay == 3)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].state == (int)RechargeEnum.GetReward)
                        {
                            CanReward = i+1;
                            return true;
                        }    
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the 1-based position of the first state-0 entry, for example 3 for states
        /// [2,1,0], but only when charged and isGetFirstPay is 3; otherwise it returns 0. InfoList
        /// must be set before this runs.
        /// </summary>
        public int GetCanNotRewardCount()
        {
            var sum = 0;
            if (ChargeValue > 0 && isGetFirstPay == 3)
            {
                for (int i = 0; i < InfoList.Count; i++)
                {
                    if (InfoList[i].state == 0)
                        return i+1;
                }
            }
            return sum;
                
        }

        /// <summary>
        /// A reward reply that arrives before any info message is ignored; otherwise every entry
        /// with a matching id is set to state 2.
        /// </summary>
        public void UpdateInfoInALL(GiftRechargeRewardMsg_29_86 msg)
        {
            if (InfoList == null)
                return;
         
            foreach (var e in InfoList)
            {
                if (e.id == msg.id)
                {
                    e.state = 2;
                }
            }
            isShowHHHd = InfoList.FindAll(o => o.state == 1).Count > 0;
            DataUpdate(UPDATENEW_INFO);
        }
    }
}
