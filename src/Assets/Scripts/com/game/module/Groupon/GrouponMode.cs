/*
 * Holds the client-side list of Groupon entries sent by the server and derives view state from it:
 * per-type lookups, the distinct totalCnt values per type, whether any entry has status 1
 * (ShowHhhd) and whether the button is shown (IsOpen). UpdateInfo replaces the whole list, and
 * UpdateGrouponByStatus changes one entry. Both broadcast through DataUpdateWithParam with
 * UPDATE_ALL, UPDATE_CELL or UPDATE_BTN, so listeners know how much to redraw. ShowHhhd has to be
 * recomputed before showBtn runs, because showBtn sends its current value together with the button
 * flag.
 */
using com.game.manager;
using com.game.module.test;
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.data;
using com.game.utils;
namespace Assets.Scripts.com.game.module.Groupon
{
    class GrouponMode:BaseMode<GrouponMode>
    {
        public const int UPDATE_CELL = 1;
        public const int UPDATE_ALL = 2;
        public const int UPDATE_BTN = 3;
        private List<PCustomDataType.PGroupon> _grouponList = new List<PCustomDataType.PGroupon>();
        public List<PCustomDataType.PGroupon> GrouponList
        {
            get { return _grouponList; }
            set { _grouponList = value; }
        }

        bool _show_hhd = false;
        public bool ShowHhhd
        {
            get { return _show_hhd; }
            private set { _show_hhd = value; }
        }

        bool _show_btn = false;
        public bool IsOpen
        {
            get { return _show_btn; }
            private set { _show_btn = value; }
        }

        /// <summary>
        /// The result is keyed by id, so if two entries of this type share an id, the later one in
        /// GrouponList wins. It returns an empty dictionary when no entry matches.
        /// </summary>
        public Dictionary<uint, PCustomDataType.PGroupon> getGrouponList(byte type)
        {
            Dictionary<uint, PCustomDataType.PGroupon> sGrouponList = new Dictionary<uint, PCustomDataType.PGroupon>();
            foreach (PCustomDataType.PGroupon gp in GrouponList)
            {
                if (gp.type == type)
                {
                    sGrouponList[gp.id] = gp;
                }
            }
            return sGrouponList;
        }

        /// <summary>
        /// Returns the distinct totalCnt values in first-seen order. For example, counts 5, 10, 5
        /// for this type give [5, 10].
        /// </summary>
        public List<uint> getTypesByCnt(byte type)
        {
            List<uint> list = new List<uint>();
            foreach (PCustomDataType.PGroupon gp in GrouponList)
            {
                if (type == gp.type && !list.Contains(gp.totalCnt))
                {
                    list.Add(gp.totalCnt);
                }
            }
            return list;
        }

        public bool ShowTagByType(byte type)
        {
            foreach (PCustomDataType.PGroupon gp in GrouponList)
            {
                if (gp.type == type)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Linear search that returns the first entry with this id, or null when none exists.
        /// </summary>
        public PCustomDataType.PGroupon GetGrouponById(uint id)
        {
            foreach (PCustomDataType.PGroupon gp in GrouponList)
            {
                if (gp.id == id)
                    return gp;
            }
            return null;
        }

        public List<string> firstOpenList = new List<string>();//第一次打开的类型
        public bool isFirstOpen = true;
        /// <summary>
        /// The list is stored by reference, not copied. Order matters: UPDATE_ALL goes out first,
        /// then ShowHhhd is recomputed, then showBtn sends UPDATE_BTN carrying the fresh ShowHhhd.
        /// </summary>
        internal void UpdateInfo(List<PCustomDataType.PGroupon> list)
        {
            this.GrouponList = list;
            
            DataUpdateWithParam(UPDATE_ALL,null);
            CheckShowBtnHHHd();
            showBtn();
        }

        /// <summary>
        /// Changes the matching entry in place, recomputes ShowHhhd and sends UPDATE_CELL with the
        /// id, then returns without calling showBtn. showBtn runs only when no entry has this id.
        /// </summary>
        internal void UpdateGrouponByStatus(uint id)
        {
            foreach (PCustomDataType.PGroupon gp in GrouponList)
            {
                if (gp.id == id)
                {
                    gp.status = 2;
                    CheckShowBtnHHHd();
                    DataUpdateWithParam(UPDATE_CELL, id);
                    return;
                }
            }
            showBtn();
        }

        private void CheckShowBtnHHHd()
        {
            foreach (PCustomDataType.PGroupon gp in GrouponList)
            {
                if (gp.status == 1)
                {
                    ShowHhhd = true;
                    return;
                }
            }
            ShowHhhd = false;
        }

        public void showBtn()
        {
            // The button is shown only when the open check for 297 passes and the list has at
            // least one entry.
            if(OpenLevelLimitManager.CheckOpenState(297,false)&&GrouponList.Count>0)
            {
                _show_btn = true;
            }
            else
            {
                _show_btn = false;
            }
            // The payload is an object array holding the button flag first and ShowHhhd second.
            DataUpdateWithParam(UPDATE_BTN, new object[] { _show_btn, ShowHhhd });
        }
    }
}
