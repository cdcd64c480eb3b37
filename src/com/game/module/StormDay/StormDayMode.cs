/*
 * Holds the storm-day activity list received from the server and raises change events for the
 * view. UpdateInfo replaces the whole list, storing null for a missing or empty one, and raises
 * UPDATE_INFO. UpdateReward and UpdateValue change matching entries in place, and both raise
 * UPDATE_REWARD.
 */
using Proto;
using System;
using System.Collections.Generic;
using com.game.module.test;

namespace Com.Game.Module.StormDay
{
    public class StormDayMode : BaseMode<StormDayMode>
    {
        public static readonly int UPDATE_INFO = 1;
        public static readonly int UPDATE_REWARD = 2;
        public static readonly int UPDATE_GET_REWARD = 3;

        public bool isShow
        {
            get
            {
                return m_InfoList != null && m_InfoList.Count > 0;
            }
        }
        public List<PCustomDataType.PStormDay> m_InfoList;

        public void UpdateInfo(GiftStormDayInfoMsg_29_93 msg)
        {
            if (msg.list == null || msg.list.Count <= 0)
            {
                m_InfoList = null;
            }
            else
            {
                m_InfoList = msg.list;
            }
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateReward(uint id, byte index)
        {
            // Appends the claimed tier index to every entry with this id; the view then treats
            // that tier as claimed and hides its row.
            foreach (var item in m_InfoList)
            {
                if (item.id == id)
                {
                    item.rewardIndexList.Add(index);
                }
            }
            DataUpdate(UPDATE_REWARD);
        }

        public void UpdateValue(uint id, uint n)
        {
            // Progress pushed before any list has arrived is dropped.
            if (m_InfoList == null)
            {
                return;
            }
            foreach (var item in m_InfoList)
            {
                if (item.id == id)
                {
                    item.n = n;
                }
            }
            DataUpdate(UPDATE_REWARD);
        }
    }
}
