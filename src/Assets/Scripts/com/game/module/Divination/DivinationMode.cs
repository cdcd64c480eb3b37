/*
 * Keeps the client copy of the fortune-draw board and tells listeners about each change. Info and
 * refresh replies replace the item list and then call updateOpenCountAndPos, so the draw count and
 * the open and closed position lists match the new board. Draw replies only set the grand-reward
 * flag and forward the reward. Each change raises one of the three update codes through
 * DataUpdateWithParam.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Divination
{
    /// <summary>
    /// Holds the fortune-draw board state. hadDrawCount, list_openPos and list_closePos are derived
    /// from list_items and are rebuilt whenever list_items is replaced.
    /// </summary>
    public class DivinationMode : BaseMode<DivinationMode>
    {
        /// <summary>
        /// Update codes sent to listeners: 1 has no payload, 2 carries the draw reward and 3
        /// carries the new item list.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_DIVINATION = 2;
        public const int UPDATE_FLASH = 3;

        public  uint bonous_pool;
        public  List<PDivineItem> list_items;
        public  List<PDivineLog> list_lastWinner;
        public  List<PDivineLog> list_log;
        public  int hadDrawCount;
        public  List<byte> list_openPos;
        public  List<byte> list_closePos;
        public  bool isMy_grandReward;
        public ushort refreshCount;
        public ushort refreshFreeCount;

        public DivinationMode()
        {
            list_items = new List<PDivineItem>();
            list_lastWinner = new List<PDivineLog>();
            list_log = new List<PDivineLog>();
            list_openPos = new List<byte>();
            list_closePos = new List<byte>();
        }

        public override bool ShowTips
        {
            get
            {
                // True only while the open-level check passes and fewer than two draws have been
                // made.
                return OpenLevelLimitManager.CheckOpenState(170, false) && hadDrawCount < 2;
            }
        }

        public bool CanDraw
        {
            get
            {
                // The limit of 12 matches the twelve positions that updateOpenCountAndPos starts
                // from.
                return hadDrawCount < 12;
            }
        }

        public void getDivinationInfo(DivineInfoMsg_79_1 msg)
        {
            bonous_pool = msg.bonousPool;
            // The message's lists are stored by reference, not copied.
            this.list_items = msg.itemList;
            list_lastWinner = msg.lastWinner;
            list_log = msg.logList;
            refreshCount = msg.refreshCount;
            refreshFreeCount = msg.freeRefreshCount;
            updateOpenCountAndPos();

            DataUpdateWithParam(UPDATE_INFO, null);
        }

        public void onFlash(List<PDivineItem> itemList, ushort refreshCount, ushort refreshFreeCount)
        {
            this.list_items = itemList;
            this.refreshCount = refreshCount;
            this.refreshFreeCount = refreshFreeCount;
            updateOpenCountAndPos();
            DataUpdateWithParam(UPDATE_FLASH, itemList);
        }

        public void getDivinationReward(DivineDivineMsg_79_2 msg)
        {
            if (msg.grandReward.Count > 0)
            {
                isMy_grandReward = true;
            }
            else
            {
                isMy_grandReward = false;
            }
            DataUpdateWithParam(UPDATE_DIVINATION,msg.reward);
        }
        private void updateOpenCountAndPos()
        {
            list_openPos.Clear();
            // The closed list is rebuilt from all twelve positions as a new list, while
            // list_openPos is cleared in place, so code holding the old closed list does not see
            // this update.
            list_closePos = new List<byte>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            int openCount = 0;
            foreach (PDivineItem itemInfo in list_items)
            {
                // An item with pos 0 is unopened. Example: positions 0, 3, 3, 7 give hadDrawCount
                // 3, list_openPos {3, 7} and ten closed positions, because duplicates count as
                // draws but are listed once.
                if (itemInfo.pos>0)
                {
                    openCount++;
                    if (!list_openPos.Contains(itemInfo.pos))
                    {
                        list_openPos.Add(itemInfo.pos);
                    }
                    list_closePos.Remove(itemInfo.pos);
                }
            }
            this.hadDrawCount = openCount;
        }
        public List<PDivineItem> GetShowlistItems()
        {
            Random ran = new Random();
            List<PDivineItem> list_ = new List<PDivineItem>();
            for (int i = list_items.Count - 1; i >= 0; i--)
            {
                // Random.Next(n) returns 0 to n-1, so each item is inserted in front of an
                // existing one; list_items itself keeps its order.
                list_.Insert(ran.Next(list_.Count), list_items[i]);
            }

            return list_;
        }
    }



}
