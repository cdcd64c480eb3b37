/*
 * Plain data holder for the right-hand panel of the boss-summon screen, with no behavior of its
 * own. Its reward, boss and bet lists stay null until a caller assigns them, id starts at 1 and
 * the other numbers start at 0.
 */
using System.Collections.Generic;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// 右侧界面数据
    /// </summary>
    public class RightInfo
    {
        public ushort id = 1;
        public ushort boss_time = 0;                                        //boss存活时间
        public ushort boss_hp = 0;                                          //boss剩余血量  
        public uint mapId = 0;                                              //场景id
        public List<PCustomDataType.PGoodsSimple> fail_reward = null;       //失败奖励 
        public List<PCustomDataType.PGoodsSimple> win_reward = null;        //胜利奖励  
        public List<uint> list_boss = null;                                 //怪物列表
        public List<PCustomDataType.PKeyValue> list_betMoney = null;        //投注金额列表
    }
}
