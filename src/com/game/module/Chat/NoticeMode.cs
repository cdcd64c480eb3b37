/*
 * NoticeMode keeps two bounded FIFO queues, one for NoticeType.Notice items and one for every
 * other type, and raises UPDATE_NOTICE through DataUpdate whenever an item is added. GetNotice
 * drains the notice queue before it touches the rumor queue.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;
using com.game.module.main;

namespace com.game.module.Chat
{
    public class NoticeMode : BaseMode<NoticeMode>
    {
        public static int MAX_NOTICE_COUNT = 10;
        public readonly int UPDATE_NOTICE = 1;

        private List<NoticeItemVO> _noticeList = new List<NoticeItemVO>();
        private List<NoticeItemVO> _rumorList = new List<NoticeItemVO>();

        public List<NoticeItemVO> noticeList
        {
            get
            {
                return _noticeList;
            }
        }

        public List<NoticeItemVO> rumorList
        {
            get
            {
                return _rumorList;
            }
        }

        public void AddNotice(NoticeType type, string content)
        {
            NoticeItemVO noticeVO = new NoticeItemVO(type, content);

            List<NoticeItemVO> list = null;

            if (noticeVO.type == NoticeType.Notice)
            {
                list = noticeList;
            }
            else
            {
                list = rumorList;
            }

            // Caps each queue at MAX_NOTICE_COUNT by dropping the oldest: with 10 queued, an 11th
            // add first removes index 0, so the count stays at 10.
            if (list.Count >= MAX_NOTICE_COUNT)
            {
                list.RemoveAt(0);
            }

            list.Add(noticeVO);

            DataUpdate(UPDATE_NOTICE);
        }

        /// <summary>
        /// Returns and removes the oldest notice, or the oldest rumor only when no notice is
        /// waiting; returns null when both queues are empty.
        /// </summary>
        public NoticeItemVO GetNotice()
        {
            NoticeItemVO noticeVO = null;
            if (noticeList.Count > 0)
            {
                noticeVO = noticeList[0];
                noticeList.RemoveAt(0);
            }
            else if (rumorList.Count > 0)
            {
                noticeVO = rumorList[0];
                rumorList.RemoveAt(0);
            }
            return noticeVO;
        }

        public int AllSize
        {
            get
            {
                return rumorList.Count + noticeList.Count;
            }
        }

        public void ClearList()
        {
            noticeList.Clear();
            rumorList.Clear();
        }
    }
}
