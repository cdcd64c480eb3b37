/*
 * Shows the blocked-player list as rows in a scrollable grid, reusing rows from one refresh to the
 * next. Show hides every row and asks for page 1. When FriendMode raises code 17, UpdateList fills
 * one row per BlockList entry. The "more" button asks FriendMode for further pages. The handler is
 * attached in OnRegiest and detached in OnRemove, so each registration needs a matching removal or
 * refreshes run twice.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using PCustomDataType;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Confirm;
using Proto;
using Com.Game;
using Com.Game.Module.Friend;
using com.game.module.main;
using XLua;

namespace Assets.Scripts.com.game.module.Friend
{
    [Hotfix]
    public class BlackView : SimpleView
    {
        private GameObject template;

        private UIGrid grid;
        private UIScrollView scrollView;

        private GameObject addMore;

        /// <summary>
        /// The template and the "more" button start hidden; only UpdateList makes rows visible.
        /// </summary>
        protected override void Init()
        {
            addMore = FindChild("panel/grid/z");
            addMore.SetActive(false);
            NGUITools.FindInChild<UIWidgetContainer>(addMore, "btn").onClick = AddMore;

            template = FindChild("panel/grid/0");
            template.SetActive(false);

            grid = FindInChild<UIGrid>("panel/grid");
            scrollView = FindInChild<UIScrollView>("panel");
        }

        private void AddMore(GameObject go)
        {
            Singleton<FriendMode>.Instance.RequestMoreBlock();
        }

        public override void Show()
        {
            base.Show();
            // Rows from an earlier opening are hidden before the request, so old entries don't
            // show while page 1 loads.
            HideAllItems();

            Singleton<FriendControl>.Instance.RequestBlockInfo(1);
        }

        private void HideAllItems()
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
            Singleton<FriendMode>.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            Singleton<FriendMode>.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// Only code 17 is handled; FriendMode's other codes are ignored. Reposition lays out the
        /// changed rows, and the scroll resets only on page 1, so loading later pages keeps the
        /// user's place.
        /// </summary>
        void DataUpdate(object send, int code)
        {
            switch (code)
            {
                case 17:
                    UpdateList();
                    grid.Reposition();
                    if (Singleton<FriendMode>.Instance.BlockPage == 1)
                        scrollView.ResetPosition();
                    break;
            }
        }

        void UpdateList()
        {
            List<PRelationBlack> blocked = Singleton<FriendMode>.Instance.BlockList;
            int count = 0;


            // The button is detached while rows are filled so grid child indices match row
            // indices. It is reattached at the end, after the rows, and shows only for a non-empty
            // list that hasn't reached the last page.
            addMore.transform.parent = null;
            addMore.SetActive(blocked.Count > 0 && !Singleton<FriendMode>.Instance.IsMaxBlockPage);

            count = 0;
            for (; count < blocked.Count; count++)
            {
                PRelationBlack black = blocked[count];

                GameObject go = null;

                // A child is reused by its index; a template clone is added only when the grid has
                // no child at this index yet.
                if (grid.transform.childCount <= count)
                {
                    go = NGUITools.AddChild(grid.transform.gameObject, template);
                }
                else
                {
                    go = grid.transform.GetChild(count).gameObject;
                }

                // Zero-padded names keep rows in order when sorted by name, e.g. row 7 becomes
                // "0007".
                go.name = string.Format("{0:d4}", count);
                go.SetActive(true);

                NGUITools.FindInChild<UILabel>(go, "name").text = black.name;
                NGUITools.FindInChild<UILabel>(go, "guilde").text = string.IsNullOrEmpty(black.guildName)
                    ? LanguageManager.GetWord("BlackView_100")
                    : black.guildName;
                NGUITools.FindInChild<UILabel>(go, "time").text = TimeUtil.GetTimeYyyymmddHhmm(black.time);

                // black is declared inside the loop body, so each button's closure keeps its own
                // entry. Removal is sent only after the player confirms.
                NGUITools.FindInChild<Button>(go, "btn").onClick = delegate(GameObject obj)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("BlackView_200"), black.name),
                        "OK_CANCEL",
                        delegate { Singleton<Com.Game.Module.Chat.ChatMode>.Instance.SendRemoveBlockPlayer(black.roleId, true); });
                };

                NGUITools.FindInChild<UISprite>(go).spriteName = count % 2 == 0 ? "liebiaodi1" : "liebiaodi2";

                HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(go, "btn_head/background"));

                icon.SetInfo(black.roleId, black.job, null, true);
            }

            // Hides the one child at index count, just past the last filled row.
            if (grid.transform.childCount > count)
            {
                grid.transform.GetChild(count).gameObject.SetActive(false);
            }


            addMore.transform.parent = grid.transform;
        }
    }
}
