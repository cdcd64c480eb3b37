using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.GiftLuckyRoulette
{
    /// <summary>
    /// Holds the lucky roulette activities, the one shown, the draws not yet shown and each
    /// activity's draw log; tells the view with DataUpdateWithParam: 1002 spins left changed,
    /// 1003 a draw came in, 1004 the log grew, 5 the log is there.
    /// </summary>
    public class GiftLuckyRouletteMode : BaseMode<GiftLuckyRouletteMode>
    {
        private const int LOG_MAX = 12;

        public List<PLuckyRoulette> infoList = new List<PLuckyRoulette>();
        public PLuckyRoulette currRouletteVO;
        /// <summary>
        /// Draws that the view has still to put in its log.
        /// </summary>
        public List<GiftLuckyRouletteOpenMsg_29_36> rewardList = new List<GiftLuckyRouletteOpenMsg_29_36>();
        /// <summary>
        /// The draw the wheel turns to (GetNextReward).
        /// </summary>
        public GiftLuckyRouletteOpenMsg_29_36 currReward;
        public Dictionary<uint, List<PLuckyRouletteLog>> dicLog = new Dictionary<uint, List<PLuckyRouletteLog>>();
        private Queue<GiftLuckyRouletteOpenMsg_29_36> nextRewards = new Queue<GiftLuckyRouletteOpenMsg_29_36>();

        public void UpdateOpen(GiftLuckyRouletteOpenMsg_29_36 msg)
        {
            PLuckyRoulette vo = infoList.Find(r => r.id == msg.id);
            if (vo != null)
            {
                if (vo.free > 0)
                    vo.free--;
                else if (vo.count > 0)
                    vo.count--;
                DataUpdateWithParam(1002);
            }
            rewardList.Add(msg);
            nextRewards.Enqueue(msg);
            DataUpdateWithParam(1003);
        }

        public GiftLuckyRouletteOpenMsg_29_36 GetNextReward()
        {
            if (nextRewards.Count > 0)
                currReward = nextRewards.Dequeue();
            return currReward;
        }

        /// <summary>
        /// The prize slot of goods id and count in the activity's prizes, 0 when none matches.
        /// </summary>
        public int getRewardIndexById(PLuckyRoulette vo, uint goodsId, uint num)
        {
            for (int i = 0; i < vo.reward.Count; i++)
            {
                if (vo.reward[i].id == goodsId && vo.reward[i].count == num)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Puts a draw at the head of the shown activity's log, which keeps the last 12.
        /// </summary>
        public void AddLog(string name, uint goodsId, uint num)
        {
            if (currRouletteVO == null)
                return;
            List<PLuckyRouletteLog> list;
            if (!dicLog.TryGetValue(currRouletteVO.id, out list))
            {
                list = new List<PLuckyRouletteLog>();
                dicLog.Add(currRouletteVO.id, list);
            }
            PLuckyRouletteLog log = new PLuckyRouletteLog();
            log.name = name;
            log.goodsId = goodsId;
            log.num = num;
            list.Insert(0, log);
            if (list.Count > LOG_MAX)
                list.RemoveAt(LOG_MAX);
            DataUpdateWithParam(1004);
        }

        /// <summary>
        /// The code names no log request: the log kept from the draws is the one shown.
        /// </summary>
        public void UpdateLog()
        {
            DataUpdateWithParam(5);
        }

        /// <summary>
        /// The mode starts no timer of its own: there is none to stop.
        /// </summary>
        public void StopRandomLogInterval()
        {
        }
    }
}
