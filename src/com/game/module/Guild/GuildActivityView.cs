/*
 * Shows a scrollable NGUI list of guild activities from GuildMode, one row per entry returned by
 * GetGuildListByType(2). Init takes the grid's child named item as both the clone template and the
 * first row, then hides it. Each open rebuilds the rows through UpdateActivityItems, while
 * GuildMode's dataUpdated event refreshes a single row in place through UpdateActivityItem.
 */
using com.game.module.test;
using Com.Game.Module.Guild;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.module.map;
using com.game.vo;
using com.game.utils;

namespace Com.Game.Module.Guild
{
    public class GuildActivityView : BaseView<GuildActivityView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        private List<GuildActivityItem> itemList;
        private GameObject itemObj;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("ScrolView");
            // Each time the grid lays out its children, the scroll view is reset to its start, so
            // a rebuilt list is not left scrolled past its end.
            grid.onReposition = scrollView.ResetPosition;
            itemList = new List<GuildActivityItem>();

            // The template object doubles as the first row, so itemList holds this one entry
            // before any data is applied.
            itemObj = grid.transform.Find("item").gameObject;
            GuildActivityItem item = new GuildActivityItem();
            item.Init(itemObj);
            itemList.Add(item);

            itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateActivityItems();
        }

        public override void RegisterUpdateHandler()
        {
            // Must be balanced by CancelUpdateHandler, because the GuildMode singleton's event
            // otherwise keeps calling this view's handler.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateLuckDiceHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateLuckDiceHandle;
        }

        private void UpdateLuckDiceHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_LUCK_DICE == type)
            {
                UpdateActivityItem(7);
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_QIFU == type)
            {
                UpdateActivityItem(6);
            }
        }

        private void UpdateActivityItems()
        {
            List<SysGuildListVo> guildList = Singleton<GuildMode>.Instance.GetGuildListByType(2);

            if (guildList == null)
            {
                return;
            }
            int count = itemList.Count;
            int activityCount = guildList.Count;

            // Rows are only added here, never destroyed. The loop runs activityCount - count
            // times: 1 row and 5 activities gives 4 clones, while 5 rows and 3 activities gives
            // none.
            for (int i = 0; i < activityCount - count; i++)
            {
                GameObject go = GameObject.Instantiate(itemObj);
                GuildActivityItem item = new GuildActivityItem();
                item.Init(go);
                go.gameObject.name = itemObj.gameObject.name;
                // Assigning parent this way keeps the world transform, so local position, rotation
                // and scale are reset and left to grid.Reposition to arrange.
                go.transform.parent = itemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                itemList.Add(item);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < activityCount)
                {
                    itemList[i].SetInfo(guildList[i]);
                }
                else
                {
                    // Surplus rows from an earlier, longer list are hidden rather than removed;
                    // for example, rows 3 and 4 are hidden when the list shrinks from 5 to 3.
                    itemList[i].guildMemberGameObejct.SetActive(false);
                }
            }

            grid.Reposition();
        }

        private void UpdateActivityItem(uint Id)
        {
            // Applies the fresh config row only to the first visible row whose current id matches.
            // Hidden rows are skipped, and if nothing matches, nothing changes.
            SysGuildListVo s = BaseDataMgr.instance.GetDataById<SysGuildListVo>(Id);
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].memberInfo.id == Id && itemList[i].guildMemberGameObejct.activeSelf == true)
                {
                    itemList[i].SetInfo(s);
                    break;
                }
            }
        }
    }
}
