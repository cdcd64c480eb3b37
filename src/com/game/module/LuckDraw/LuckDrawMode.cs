/*
 * Holds the treasure draw's state as LuckDrawControl hands it replies, and sends the draw, soul
 * chest and exchange requests. Each Update method replaces its field with the message or its parts
 * and fires one update code through DataUpdate, so views redraw from the fields. Free draw
 * cool-downs are stored as the server's seconds together with the time they arrived. The
 * GoldFreeCd and DiamFreeCd getters count them down locally.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// The kinds of treasure draw, as 33_2 sends and answers them.
    /// </summary>
    public enum LuckDrawTypeEnum
    {
        /// <summary>
        /// LuckDraw sends the value as a byte, so GoldTen goes as 3; HunXia is only set by
        /// BuyHunXia, which sends 33_4 instead.
        /// </summary>
        GoldFree = 1,
        GoldOnce = 2,
        GoldTen = 3,
        DiamFree = 4,
        DiamOnce = 5,
        DiamTen = 6,
        HunXia = 7
    }

    /// <summary>
    /// The treasure draw's data (module 33): free draws and their cool-downs, the soul chest of
    /// the day, the ranking, the exchange shop and its score. LuckDrawControl fills it.
    /// </summary>
    public class LuckDrawMode : BaseMode<LuckDrawMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; views compare the code they receive with these fields.
        /// </summary>
        public readonly int UPDATE_TODAYID = 1;
        public readonly int UPDATE_ZHENBAOQUAN = 2;
        public readonly int UPDATE_FIRST_TEN_TIMES = 3;
        public readonly int UPDATE_RANK = 4;
        public readonly int UPDATE_EXCHANGE_SHOP = 5;
        public readonly int UPDATE_CHOUJIANG_SCORE = 6;

        public ChoujiangInfoMsg_33_1 data = new ChoujiangInfoMsg_33_1();
        /// <summary>
        /// Time.time when the last 33_1 reply arrived, the base that GoldFreeCd and DiamFreeCd
        /// count from.
        /// </summary>
        private float dataTime;
        public ChoujiangSoulChestInfoMsg_33_3 HunXiaInfo = new ChoujiangSoulChestInfoMsg_33_3();
        /// <summary>The kind of the last draw asked for, so its result view can draw again.</summary>
        public LuckDrawTypeEnum LuckDrawType;
        public bool IsFirstTenTimes;
        public int Myzhenbaoquan;
        public int GlodNeedsForTheth;
        public int DiamondNeedsForTenth;
        public GameObject _effectBackgroundGo;

        public List<PDrawRank> RankList = new List<PDrawRank>();
        public uint Time_End;
        public uint Wing_Id;
        public string Player_Name = string.Empty;
        public uint Consume_Money;

        public List<PBetExchangeItem> listExchangeInfo = new List<PBetExchangeItem>();
        public uint ChoujiangScore;

        /// <summary>Seconds left before the next free gold draw.</summary>
        public uint GoldFreeCd
        {
            get { return LeftOf(data.goldFreeCd); }
        }

        public uint DiamFreeCd
        {
            get { return LeftOf(data.diamFreeCd); }
        }

        private uint LeftOf(uint cd)
        {
            // A uint minus a float is computed as float, so the result goes negative instead of
            // wrapping: cd 600 received at time 100 and read at 250 leaves 450; read at 800, it
            // gives -100, which becomes 0.
            float left = cd - (Time.time - dataTime);
            return left > 0 ? (uint)left : 0;
        }

        public void LuckDraw(LuckDrawTypeEnum type)
        {
            LuckDrawType = type;
            AppNet.gameNet.send(Module_33.write_33_2((byte)type));
        }

        public void GetHunxiaInfo()
        {
            AppNet.gameNet.send(Module_33.write_33_3());
        }

        public void BuyHunXia()
        {
            LuckDrawType = LuckDrawTypeEnum.HunXia;
            AppNet.gameNet.send(Module_33.write_33_4());
        }

        public void GetExchangeShopInfos()
        {
            AppNet.gameNet.send(Module_33.write_33_7());
        }

        public void exchange(uint id, uint goodsId)
        {
            AppNet.gameNet.send(Module_33.write_33_8(id, goodsId));
        }

        /// <summary>A trump among the rewards is shown by its own get-treasure view.</summary>
        public bool isShowSpecial(uint itemId)
        {
            return BaseDataMgr.instance.GetDataById<SysTrumpVo>(itemId) != null;
        }

        public void UpdateInfo(ChoujiangInfoMsg_33_1 msg)
        {
            data = msg;
            dataTime = Time.time;
            // The free draw info fires UPDATE_ZHENBAOQUAN, so listeners for cool-downs and counts
            // listen on that code.
            DataUpdate(UPDATE_ZHENBAOQUAN);
        }

        public void UpdateHunXiaInfo(ChoujiangSoulChestInfoMsg_33_3 msg)
        {
            HunXiaInfo = msg;
            // The soul chest info is announced as UPDATE_TODAYID.
            DataUpdate(UPDATE_TODAYID);
        }

        public void UpdateFirstTenTimes(ChoujiangFirstTenTimesMsg_33_5 msg)
        {
            // Any state other than 1 counts as false.
            IsFirstTenTimes = msg.state == 1;
            DataUpdate(UPDATE_FIRST_TEN_TIMES);
        }

        public void UpdateRank(ChoujiangRankMsg_33_5 msg)
        {
            Time_End = msg.sec;
            Consume_Money = msg.diam;
            Wing_Id = msg.wing;
            Player_Name = msg.oldFirst;
            // The message's list object is held, not copied, and replaces the old ranking as a
            // whole.
            RankList = msg.rankList;
            DataUpdate(UPDATE_RANK);
        }

        public void UpdateScore(ChoujiangScoreMsg_33_6 msg)
        {
            ChoujiangScore = msg.score;
            DataUpdate(UPDATE_CHOUJIANG_SCORE);
        }

        public void UpdateExchangeShop(ChoujiangShopMsg_33_7 msg)
        {
            // The shop list is likewise taken whole from the reply.
            listExchangeInfo = msg.list;
            DataUpdate(UPDATE_EXCHANGE_SHOP);
        }
    }
}
