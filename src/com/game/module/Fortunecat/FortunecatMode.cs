using System.Collections.Generic;
using com.game.module.SystemData;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.Fortunecat
{
    /// <summary>
    /// The lucky cat (diamond draws, 29_68-70) and the gold roulette (79_5-7). Codes told to the
    /// views: 1 the cat's info, 2 a cat draw, 3 the cat's log, 4 the roulette's spins, 5 the
    /// roulette's info, 6 a roulette spin.
    /// </summary>
    public class FortunecatMode : BaseMode<FortunecatMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;

        public GiftLuckyCatInfoMsg_29_68 pLuckyVo;
        public GiftDrawLuckyCatMsg_29_69 giftDrawLuckyCat;
        /// <summary>The rate won by the last cat draw (times 10000).</summary>
        public uint getrate;
        public List<PLuckyCatLog> PLuckyCatLoglist = new List<PLuckyCatLog>();

        public List<PGoldRoulette> m_LuckyGoldLoglist = new List<PGoldRoulette>();
        public DivineDrawGoldRouletteMsg_79_6 m_LuckyGoldRoulette;

        public bool IsPlayAnimation = true;
        public bool isFirstOpen = true;

        /// <summary>The cat is open while its info came and its end has not passed.</summary>
        public bool IsOpenDiam
        {
            get { return pLuckyVo != null && ServerTime.Instance.Timestamp < pLuckyVo.endTime; }
        }

        public bool IsOpenGold
        {
            get { return m_LuckyGoldLoglist != null && m_LuckyGoldLoglist.Count > 0; }
        }

        public void UpdataGiftLuckyCatInfoMsg(GiftLuckyCatInfoMsg_29_68 msg)
        {
            pLuckyVo = msg;
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdataGiftDrawLuckyCatMsg(GiftDrawLuckyCatMsg_29_69 msg)
        {
            giftDrawLuckyCat = msg;
            getrate = msg.rate;
            if (pLuckyVo != null && pLuckyVo.times < pLuckyVo.sumTimes)
            {
                pLuckyVo.times++;
            }
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdataGiftLuckyCatLogMsg(GiftLuckyCatLogMsg_29_70 msg)
        {
            PLuckyCatLoglist = msg.list;
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdataLuckyGoldLogMsg(DivineGoldRouletteInfoMsg_79_5 msg)
        {
            m_LuckyGoldLoglist = msg.list;
            DataUpdate(UPDATE_CODE_5);
        }

        /// <summary>A spin's reply carries the roulette's spins left, pool and log after it.</summary>
        public void UpdataLuckyGoldRoulette(DivineDrawGoldRouletteMsg_79_6 msg)
        {
            m_LuckyGoldRoulette = msg;
            PGoldRoulette roulette = m_LuckyGoldLoglist.Find(p => p.id == msg.id);
            if (roulette != null)
            {
                roulette.freeTimes = msg.freeTimes;
                roulette.firstTimes = msg.firstTimes;
                roulette.times = msg.times;
                roulette.pool = msg.pool;
                roulette.lastWinner = msg.lastWinner;
                roulette.logList = msg.logList;
            }
            DataUpdate(UPDATE_CODE_6);
        }

        public void UpdataLuckyGoldRouletteMsg(DivineGoldRouletteTimesMsg_79_7 msg)
        {
            DataUpdate(UPDATE_CODE_4);
        }
    }
}
