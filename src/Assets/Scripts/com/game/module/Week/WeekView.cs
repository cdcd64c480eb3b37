/*
 * Shows a list of timed weekly activities in a scrolling grid and scrolls it toward the row for
 * the current server time. Init loads the activity records, wraps the template row as the first
 * WeekItem and hooks setPos to the grid's reposition callback. On open, updateInfos fills one row
 * per record, cloning the template as needed and hiding spare rows, then repositions the grid,
 * which in turn calls setPos. Item is a smaller row helper that sets a background, a coloured
 * label and a click that opens an activity tip.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.elrinia.bases.debug;
using com.game.module.SystemData;
using com.game.module.Tips;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Week
{
    class WeekView : BaseView<WeekView>
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        /// <summary>
        /// After Init, the first entry wraps the template object itself; every later entry wraps a
        /// clone of it made in updateInfos.
        /// </summary>
        private List<WeekItem> listWeekItems = new List<WeekItem>();
        private List<SysWeekActivityVo> listVos;
        private UIGrid gridItems;
        private UIScrollView svItems;
        private GameObject goTemplate;
        /// <summary>
        /// Guards updateInfos so rows are filled once; Clear resets it together with the row list.
        /// </summary>
        private bool isInited = false;

        protected override void Init()
        {
            // Loaded only when still null, so later Init calls reuse the same record list.
            if (listVos == null)
                listVos = BaseDataMgr.instance.GetDataListByType<SysWeekActivityVo>();
            goTemplate = FindChild("items/Grid/item");
            var item = new WeekItem();
            item.Init(goTemplate);
            listWeekItems.Add(item);
            // Resets the static dt that is shared by every WeekItem before any row is filled.
            WeekItem.dt = DateTime.MinValue;

            gridItems = FindInChild<UIGrid>("items/Grid");
            svItems = FindInChild<UIScrollView>("items");
            // setPos runs after each Reposition, including the one at the end of updateInfos.
            gridItems.onReposition = setPos;
        }

        /// <summary>
        /// Runs after each grid reposition. Rows are assumed sorted by time, in seconds since
        /// midnight.
        /// </summary>
        void setPos()
        {

            float panelHeight = svItems.panel.height;
            float itemHeight = gridItems.cellHeight;
            // Only active rows count, so rows hidden by updateInfos add no height; if the content
            // fits in the panel there is nothing to scroll.
            float height = Tools.getActiveChildCount(gridItems.gameObject) * itemHeight;

            if (height <= panelHeight)
                return;

            int count = listVos.Count;
            byte matchIndex = 0;
            // Finds the last row whose time is at or before now. If none qualifies, matchIndex stays
            // 0. A byte index limits this to 255 rows.
            for (byte i = 0; i < count; i++)
            {
                SysWeekActivityVo vo = listVos[i];
                // Seconds since midnight of the server time, e.g. 14:30:05 gives 50400 + 1800 + 5
                // = 52205, compared against each record's time.
                var dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                int secs = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
                if (vo.time > secs)
                {
                    continue;
                }
                if (i == (count - 1))
                {
                    matchIndex = i;
                }
                else
                {
                    SysWeekActivityVo vo2 = listVos[i + 1];
                    if (vo2.time > secs)
                    {
                        matchIndex = i;
                        break;
                    }
                }
            }

            // Example: cellHeight 50, panel height 300, matchIndex 8 gives 400, so the list moves
            // by 100; a match whose offset is within the panel height leaves the scroll where it
            // is.
            float moveHeight = matchIndex * itemHeight;
            if (moveHeight <= panelHeight)
                return;

            Vector2 v = new Vector2(0, moveHeight - panelHeight);
            svItems.MoveRelative(v);
        }

        protected override void HandleAfterOpenView()
        {
            updateInfos();
        }

        public override void Clear()
        {
            base.Clear();
            isInited = false;
            listWeekItems.Clear();
        }

        void updateInfos()
        {
            if (isInited)
                return;
            isInited = true;

            int listCount = listVos.Count;
            int itemCount = listWeekItems.Count;
            // Loops over the larger of the record and row counts so that missing rows are created
            // and extra rows are hidden. Example: 3 records and 1 row clone two new rows; 1 record
            // and 3 rows hide the second and third rows.
            int count = listCount > itemCount ? listCount : itemCount;

            for (int i = 0; i < count; i++)
            {
                // No row exists at this index yet, so the template is cloned under the grid. i % 2
                // alternates the row style, and the last record gets no next record.
                if ((i + 1) > itemCount)
                {
                    var go = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    var item = new WeekItem();
                    item.Init(go);
                    listWeekItems.Add(item);
                    item.SetInfo(listVos[i], (byte)(i % 2), (i + 2) > listCount ? null : getNextDifferentTimeVO(listVos[i], i + 1));
                    continue;
                }
                if ((i + 1) > listCount)
                {
                    listWeekItems[i].SetActive(false);
                    continue;
                }
                else
                {
                    listWeekItems[i].SetInfo(listVos[i], (byte)(i % 2), (i + 2) > listCount ? null : getNextDifferentTimeVO(listVos[i], i + 1));
                }
            }

            // Triggers onReposition, so setPos scrolls only after the layout is updated.
            gridItems.Reposition();
        }

        /// <summary>
        /// Returns the first record from index onward whose time differs from cur's, recursing past
        /// equal times, or null when the list runs out. Example: times 100, 100, 200 with cur as
        /// the first record and index 1 returns the 200 record.
        /// </summary>
        SysWeekActivityVo getNextDifferentTimeVO(SysWeekActivityVo cur, int index)
        {
            uint id = cur.time;
            if (listVos.Count > index)
            {
                SysWeekActivityVo vo = listVos[index];
                return vo.time == id ? getNextDifferentTimeVO(cur, index + 1) : vo;
            }
            else
            {
                return null;
            }
        }
    }

    class Item
    {
        UISprite spBg;
        UILabel label;
        Button btn;
        public void Init(GameObject go)
        {
            spBg = go.GetComponent<UISprite>();
            label = NGUITools.FindInChild<UILabel>(go, "Label");
            btn = go.GetComponent<Button>();
        }

        public void SetInfo(string label, string clickId, byte index, bool dayMatch, bool timeMatch)
        {
            // A day match overrides the alternating background that index 0 or a non-zero index
            // would choose.
            spBg.spriteName = dayMatch ? "liebiaodi3" : (index == 0 ? "liebiaodi1" : "liebiaodi2");
            this.label.text = label;
            this.label.color = timeMatch ? ColorConst.Color1_color : ColorConst.Color4_color;
            // Reassigned on each SetInfo, so only the latest clickId is used; the tip is placed at
            // the background sprite's world position.
            btn.onClick = delegate(GameObject e)
            {
                Singleton<ActivityTipsView>.Instance.openViewByID(clickId, spBg.transform.position.x, spBg.transform.position.y);
            };
        }
    }
}
