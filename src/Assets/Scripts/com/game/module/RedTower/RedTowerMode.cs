/*
 * Holds the tower activity's shared state, meaning its status, time, score and open flag, and
 * sends the activity's requests to the game server. RedTowerControl writes these fields from
 * server replies and raises the UPDATE_* codes through DataUpdateWithParam, which the fight view
 * reads. Each request method builds its message with Module_88 and sends it on the game
 * connection.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Proto;
using System.IO;
using com.game.module.SystemData;
using com.game.utils;
using System;
using com.game.module.map;


namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerMode : BaseMode<RedTowerMode>
    {
        //神之阶梯
        /// <summary>
        /// 神之阶梯 状态
        /// </summary>
        public readonly byte UPDATE_INFO = 1;

        /// <summary>
        /// 地图角色数量
        /// </summary>
        public readonly byte UPDATE_MAPPlayerCount = 2;

        /// <summary>
        /// 任务
        /// </summary>
        public readonly byte UPDATE_TASK = 3;
        /// <summary>
        /// 积分
        /// </summary>
        public readonly byte UPDATE_score = 4;

        /// <summary>
        /// Starts at 2, with isOpen false, so the activity counts as closed until an 88_1 reply
        /// arrives with state 0.
        /// </summary>
        public byte TowerState = 2;
        public uint time;

        /// <summary>
        /// 积分
        /// </summary>
        public uint score;

        /// <summary>
        /// 神之阶梯地图ID
        /// </summary>
        public const uint towerMapId = 98001;

        /// <summary>
        /// 活动开启
        /// </summary>
        public bool isOpen;

        //计算奖励单价
        public int GetDoubleRewardPirce(uint exp,uint gold)
        {
            // Returns 0 only when both amounts are 0.
            if (exp == 0&&gold==0)
            {
                return 0;
            }
            var expVo= BaseDataMgr.instance.GetDataById<SysPriceVo>(4750);
            var goldVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4751);
            // Each amount is divided by diam[0] of its own price row, rounded on its own, and then
            // the two are summed. For example, exp 1000 over 50 gives 20 and gold 3000 over 200
            // gives 15, for a total of 35. Math.Round rounds halves to even, so 2.5 becomes 2.
            return (int)System.Math.Round(exp / (float)expVo.diam[0])+(int)System.Math.Round(gold/(float)goldVo.diam[0]);
        }
        /// <summary>
        /// 请求 88_1
        /// </summary>
        public void request88_1()
        {
            MemoryStream stream = Module_88.write_88_1();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求 88_2
        /// </summary>
        public void request88_2()
        {
            MemoryStream stream = Module_88.write_88_2();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求 88_3
        /// </summary>
        public void request88_3()
        {
            MemoryStream stream = Module_88.write_88_3();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求 88_4
        /// </summary>
        public void request88_4()
        {
            MemoryStream stream = Module_88.write_88_4();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// num is 1 for confirm or 2 for cancel, as sent by the 88_5 reward dialog.
        /// </summary>
        public void requesGetReward(byte num)
        {
            MemoryStream stream = Module_88.write_88_6(num);
            AppNet.gameNet.send(stream);
        }
    }
}
