/*
 * Plain record of one dungeon result, filled by AwardMode.UpdateAwardData; the constructor creates
 * only firstRewardList, so cardList and dropList stay null until they are assigned.
 */
using System.Collections.Generic;
using PCustomDataType;

namespace Com.Game.Module.Copy
{
    public class AwardVo
    {
        public uint copyId;   //副本Id；
        public byte grade;    //通关评分
        public uint time;     //用时
        public uint exp;     //获得经验
        public int trump_exp;   //法宝经验
        public uint gold;    //获得金币
        public int soul;    //灵魂碎片数量
        public bool canDraw;   // 是否可以翻牌
        /// <summary>
        /// Equals grade plus the server's extra times when canDraw is true, and 0 otherwise.
        /// </summary>
        public int canDrawCount;  //可翻牌的次数
        public bool isFirstPass;  //是否首次通关
        public bool isFirstThreeStarPass;  //是否首次三星通关
        public List<PGoodsSimple> cardList;   //额外的翻牌物品
        public List<PGoodsSimple> dropList;   //掉落物品
        public List<PGoodsSimple> firstRewardList;  //首次通关奖励列表
        public AwardVo()
        {
            firstRewardList = new List<PGoodsSimple>();
        }
    }
}
