/*
 * Keeps Silk Road state by role: the latest PSilkRoads for each role id in dicInfo, plus the
 * number of helps the local player has left. UpdateInfo stores incoming data, opens a view chosen
 * by the status and the isOpenView flag, then notifies listeners with UPDATE_INFO and the role id.
 * UpdateHelpTimeLeft sets the count that CanHelpAndTips checks.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.Waiting;
using com.game.vo;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadMode : global::com.game.module.test.BaseMode<SilkRoadMode> 
    {
        public enum Status : byte
        {
            Can = 1, //能完成
            Ing = 2,  //进行中
            Cd = 3,   //冷却
        }

        public enum IsHelp : byte
        {
            No = 0,  //不求助
            Yes = 1  //求助
        }

        public const int UPDATE_INFO = 0;

        /// <summary>
        /// Zero blocks helping. Only UpdateHelpTimeLeft sets this value.
        /// </summary>
        private byte helpTimeLeft;
        public Dictionary<ulong, PSilkRoads> dicInfo;

        public SilkRoadMode()
        {
            dicInfo = new Dictionary<ulong, PSilkRoads>();
        }

        private int LoadItemCount;

        public int LoadItemCount1
        {
            get { return LoadItemCount; }
            set { LoadItemCount = value; }
        }

        public bool CanHelpAndTips(bool needTips = true)
        {
            // With no helps left and needTips true, a localized message is shown. It returns false
            // in both cases.
            bool can = helpTimeLeft > 0;
            if ((!can) && needTips)
            {
                MessageManager.Show(LanguageManager.GetWord("SilkRoadMode_100"));
            }
            return can;
        }

        public PSilkRoads GetInfo(ulong roleId)
        {
            if (dicInfo.ContainsKey(roleId))
            {
                return dicInfo[roleId];
            }
            return null;
        }

        /// <summary>
        /// Counts the boxes whose nowNum has reached num, so boxes at 5/5 and 1/3 give 1. The
        /// result is a byte, so more than 255 loaded boxes would wrap.
        /// </summary>
        public byte GetLoadNum(PSilkRoads vo)
        {
            byte loadNum = 0;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                if (box.num <= box.nowNum)
                {
                    loadNum++;
                }
            }
            return loadNum;
        }

        internal void UpdateInfo(PSilkRoads vo, byte isOpenView)
        {
            Singleton<WaitingView>.Instance.CloseView();
            // Replaces any earlier entry for the same role.
            dicInfo[vo.roleId] = vo;
            // In-progress data opens SilkRoadView for any role. Other statuses act only when the
            // data belongs to the local player.
            if (vo.status == (byte)Status.Ing)
            {
                if (isOpenView == 1 && !Singleton<SilkRoadView>.Instance.IsOpened)
                {
                    Singleton<SilkRoadView>.Instance.Open(vo.roleId);
                }
            }
            else
            {
                if (vo.roleId == MeVo.instance.Id)
                {
                    if (isOpenView == 1 && !Singleton<SilkRoadBeginView>.Instance.IsOpened)
                    {
                        Singleton<SilkRoadBeginView>.Instance.Open(vo.roleId);
                    }
                    // Update code 10 is sent only for the local player's data when it is not in
                    // progress, whether or not a view was opened.
                    DataUpdate(10);
                }
            }
            DataUpdateWithParam(UPDATE_INFO, vo.roleId);
        }

        internal void UpdateHelpTimeLeft(byte count)
        {
            helpTimeLeft = count;
        }
    }
}
