using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// Adventure (expedition) state: the stages with their opponents, the tries left, the reset
    /// price, the hero's carried hp, the level the chest gold is counted at, and whether sweeping
    /// is allowed. The views of AdventureView read it; its changes are pushed to
    /// AdventureMainView. The code names no adventure protocol module, so the Apply* requests
    /// work on this state and tell the views.
    /// </summary>
    public class AdventureMode : BaseMode<AdventureMode>
    {
        public List<PAdventureInfo> Adventures = new List<PAdventureInfo>();
        public byte RestTimes;
        public uint Price;
        public uint CurHp;
        public int OldLevel = 1;
        public bool CanMopUp;
        /// <summary>
        /// 1 while a stage fight is being entered, 2 while the tries are used up; 0 otherwise.
        /// </summary>
        public int AdventureState;
        public uint RemainTime;

        public void SetInfo(List<PAdventureInfo> adventures, byte restTimes, uint price, uint curHp, uint remainTime)
        {
            Adventures = adventures;
            RestTimes = restTimes;
            Price = price;
            CurHp = curHp;
            RemainTime = remainTime;
            CanMopUp = adventures.Exists(a => a.status == (byte)ENAdventureStatus.ADVENTURE_STATUS_DONE_REWARD);
            AdventureMainView.Instance.UpdteRestTimes(RestTimes);
            AdventureMainView.Instance.UpdateRemainTimeValue(RemainTime);
            AdventureMainView.Instance.UpdateHp();
            AdventureMainView.Instance.UpdateAdventures(Adventures);
        }

        public void ApplyAdventureInfo()
        {
            SetInfo(Adventures, RestTimes, Price, CurHp, RemainTime);
        }

        public void ApplyAdventureReset()
        {
            if (RestTimes == 0)
            {
                return;
            }
            RestTimes--;
            foreach (PAdventureInfo info in Adventures)
            {
                info.status = (byte)ENAdventureStatus.ADVENTURE_STATUS_NOT_ACTIVE;
            }
            if (Adventures.Count > 0)
            {
                Adventures[0].status = (byte)ENAdventureStatus.ADVENTURE_STATUS_CAN_FIGHT;
            }
            ApplyAdventureInfo();
        }

        public void ApplyAdventureDo(int adventureId)
        {
            AdventureState = RestTimes > 0 ? 1 : 2;
        }

        public void ApplyAdventureReward(uint adventureId)
        {
            PAdventureInfo info = Adventures.Find(a => a.adventureId == adventureId);
            if (info != null)
            {
                info.rewardState = (byte)com.game.Public.Tip.ENPrizeType.PI_PRIZE_STATUS_CLAIMED;
                ApplyAdventureInfo();
            }
        }

        /// <summary>
        /// Type 0 sweeps the current stage, 1 every stage left.
        /// </summary>
        public void Sweep(byte type)
        {
            foreach (PAdventureInfo info in Adventures)
            {
                if (info.status == (byte)ENAdventureStatus.ADVENTURE_STATUS_CAN_FIGHT)
                {
                    info.status = (byte)ENAdventureStatus.ADVENTURE_STATUS_DONE_REWARD;
                    if (type == 0)
                    {
                        break;
                    }
                }
            }
            ApplyAdventureInfo();
        }
    }
}
