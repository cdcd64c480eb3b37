/*
 * Keeps client-side state for a list of seeking entries and several sets of ids, and reports each
 * change by passing one of the UPDATE_ codes to DataUpdate from BaseMode. The Update methods
 * either replace the list or change entries in it, and each one ends with a DataUpdate call.
 * ChangeId and ChangeIdNew hold pending ids. HaveLookChangeId and HaveLookChangeIdNew hold ids to
 * drop from those lists at the next merge. Each merge removes those ids first and then empties the
 * HaveLook list.
 */
using Proto;
using System;
using System.Collections.Generic;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Love
{
    public class LoveSeekingMode : BaseMode<LoveSeekingMode>
    {
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_SENDSEEKING = 2;
        public const byte UPDATE_GUANZHU = 3;
        public const byte UPDATE_CANCELGUANZHU = 4;
        public const byte UPDATE_HHHD = 5;
        public const byte UPDATE_CANCELSEND = 6;

        public List<PCustomDataType.PMarriageSeekingInfo> SeekingList;
        public MarriageSeekingInfoMsg_122_1 SeekingInfo;
        public bool isAfterSend;
        public bool IsShowHHHD;
        public bool IsShowHHHDNew;

        /// <summary>
        /// ChangeId never holds the same id twice, because UpdateHHHD adds only ids it does not
        /// already contain.
        /// </summary>
        public List<ulong> ChangeId;
        public List<ulong> HaveLookChangeId;
        public List<ulong> ChangeIdNew;
        public List<ulong> HaveLookChangeIdNew;
        public int SendSeekingCD;
        public int BeSendFlowerCD;
        public int BeLookCD;

        public LoveSeekingMode()
        {
            SeekingList = new List<PCustomDataType.PMarriageSeekingInfo>();
            SeekingInfo = new MarriageSeekingInfoMsg_122_1();
            ChangeId = new List<ulong>();
            HaveLookChangeId = new List<ulong>();
            ChangeIdNew = new List<ulong>();
            HaveLookChangeIdNew = new List<ulong>();
        }

        public void UpdateSeekingInfo(List<PCustomDataType.PMarriageSeekingInfo> msgList)
        {
            SeekingList = msgList;
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateSeekingInfoAll(MarriageSeekingInfoMsg_122_1 msg)
        {
            SeekingInfo = msg;
            // SeekingList now refers to the same List object as msg.list, so changes made through
            // one are seen through the other.
            SeekingList = msg.list;
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateSendSeeking()
        {
            isAfterSend = true;
            DataUpdate(UPDATE_SENDSEEKING);
        }

        public void UpdateFollow(ulong id)
        {
            // The id must already be in SeekingList, since the flag is set on whatever Find
            // returns. Two codes are raised here, UPDATE_INFO first.
            SeekingList.Find(o=>o.id == id).isHeartbeat = 1;
            DataUpdate(UPDATE_INFO);

            DataUpdate(UPDATE_CANCELGUANZHU);
        }

        public void UpdateCancelFollow(ulong id)
        {
            SeekingList.Find(o => o.id == id).isHeartbeat = 0;
            DataUpdate(UPDATE_CANCELGUANZHU);
        }

        public void UpdateCancelSend()
        {
            DataUpdate(UPDATE_CANCELSEND);
        }

        public void UpdateHHHD(MarriageSeekingUpdateIdsMsg_122_6 msg)
        {

            // A null or empty list leaves all ids and IsShowHHHD unchanged, but UPDATE_HHHD is
            // still raised below.
            if (msg.list!=null&&msg.list.Count>0)
            {
                IsShowHHHD = true;
                // Example: with ChangeId {5,7}, HaveLookChangeId {7} and msg.list {7,9}, this loop
                // leaves {5}, the next loop gives {5,7,9}, and HaveLookChangeId is then emptied.
                for (int i = 0; i < HaveLookChangeId.Count; i++)
                {
                    if (ChangeId.Contains(HaveLookChangeId[i]))
                    {
                        ChangeId.Remove(HaveLookChangeId[i]);
                    }
                }

                for (int i = 0; i < msg.list.Count; i++)
                {
                    if (!ChangeId.Contains(msg.list[i]))
                    {
                        ChangeId.Add(msg.list[i]);
                    }
                }
                HaveLookChangeId = new List<ulong>();
            }
           
            DataUpdate(UPDATE_HHHD);
        }

        public void UpdateHHHDNew(ulong roleId)
        {
            IsShowHHHDNew = true;
            // This works like UpdateHHHD for a single roleId, except that IsShowHHHDNew is set
            // without any check on the input.
            for (int i = 0; i < HaveLookChangeIdNew.Count; i++)
            {
                if (ChangeIdNew.Contains(HaveLookChangeIdNew[i]))
                {
                    ChangeIdNew.Remove(HaveLookChangeIdNew[i]);
                }
            }
            if (!ChangeIdNew.Contains(roleId))
            {
                ChangeIdNew.Add(roleId);
            }
            HaveLookChangeIdNew = new List<ulong>();
            DataUpdate(UPDATE_HHHD);
        }

        public void UpdateHHHDNewCancel(ulong roleId)
        {
            for (int i = 0; i < HaveLookChangeIdNew.Count; i++)
            {
                if (ChangeIdNew.Contains(HaveLookChangeIdNew[i]))
                {
                    ChangeIdNew.Remove(HaveLookChangeIdNew[i]);
                }
            }

            // Unlike UpdateHHHDNew, this removes roleId after the purge instead of adding it.
            if (ChangeIdNew.Contains(roleId))
            {
                ChangeIdNew.Remove(roleId);
            }

            HaveLookChangeIdNew = new List<ulong>();
            DataUpdate(UPDATE_HHHD);
        }

        /// <summary>
        /// Drops id from ChangeIdNew, ChangeId and HaveLookChangeIdNew. Each Remove takes out only
        /// the first match, which is enough where the list holds no duplicates.
        /// </summary>
        public void UpdateCancelSeeking(ulong id)
        {
            if (ChangeIdNew.Contains(id))
            {
                ChangeIdNew.Remove(id);
            }

            if (ChangeId.Contains(id))
            {
                ChangeId.Remove(id);
            }

            if (HaveLookChangeIdNew.Contains(id))
            {
                HaveLookChangeIdNew.Remove(id);
            }
            DataUpdate(UPDATE_HHHD);
        }
    }
}
