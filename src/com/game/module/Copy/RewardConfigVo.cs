/*
 * Holds one dungeon reward's name, price, gold, experience and goods IDs, and prices doubling it
 * in diamonds from the SysPriceVo row found by priceID.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Copy
{
    //副本奖励配置
    public class RewardConfigVo
    {
        public string rewardName = string.Empty;

        public uint priceID;

        public uint goldID;

        public uint ExpID;

        public List<uint> goodsIDList;

        public RewardConfigVo(string rewardName, uint priceID, uint goldID, uint ExpID, List<uint> list)
        {
            this.rewardName = rewardName;
            this.priceID = priceID;
            this.goldID = goldID;
            this.ExpID = ExpID;
            goodsIDList = list;
        }

        public uint GetDoublePrice(uint rewardGetAll)
        {
            var sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            // For this price ID the cost scales with rewardGetAll, rounded: 25 with diam[0] of 8
            // gives 25 / 10 * 8 = 20.
            if (priceID == 4703)
            {
                return (uint)System.Math.Round(rewardGetAll / 10F * sysPriceVo.diam[0]);
            }
            // Other price IDs read a fixed diam entry chosen by the daily dungeon mode's currentN.
            return sysPriceVo.diam[Singleton<DailyDungeonMode>.Instance.currentN];
        }
    }
}
