/*
 * Shows the revenge list as rows in an NGUI grid. Show hides every row and asks FriendControl for
 * the revenge data. The view then waits for FriendMode's dataUpdated event, and codes 7 and 8
 * rebuild the rows from FriendMode.revengeList. Rows are reused across rebuilds, and a new one is
 * cloned from a template only when the grid has fewer children than there are entries.
 */
using Com.Game.Module.Friend;
using com.game.module.main;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Friend
{
    public class RevengeView : SimpleView
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject template;

        protected override void Init()
        {
            // The template sits inside the grid as child 0, so UpdateList reuses it as the first
            // row and clones it for later rows. It stays hidden until data arrives.
            template = FindChild("panel/grid/0");
            template.SetActive(false);

            grid = FindInChild<UIGrid>("panel/grid");
            scrollView = FindInChild<UIScrollView>("panel");
        }

        public override void Show()
        {
            base.Show();

            HideAllItems();
            Singleton<FriendControl>.Instance.RequestRevengeInfo();
        }

        private void HideAllItems()
        {
            for (var i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();

            // This subscription is paired with the removal in OnRemove. Without that removal, a
            // view that has been taken off would keep rebuilding rows on every model update.
            Singleton<FriendMode>.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            base.OnRemove();

            Singleton<FriendMode>.Instance.dataUpdated -= DataUpdate;
        }

        private void DataUpdate(object send, int code)
        {
            switch (code)
            {
                // Both codes rebuild the rows and reposition the grid. Only code 7 also scrolls
                // back to the top; code 8 keeps the current scroll position.
                case 7:
                    UpdateList();
                    grid.Reposition();

                    scrollView.ResetPosition();
                    break;

                case 8:
                    UpdateList();
                    grid.Reposition();
                    break;
            }
        }

        private void UpdateList()
        {
            var list = Singleton<FriendMode>.Instance.revengeList;

            var index = 0;
            for (index = 0; index < list.Count; index++)
            {
                var p = list[index];
                GameObject item = null;

                // A row is created only when the grid has fewer children than entries. For
                // example, 3 entries and 2 children reuse rows 0 and 1 and clone one more.
                if (grid.transform.childCount <= index)
                {
                    item = NGUITools.AddChild(grid.transform.gameObject, template);
                }
                else
                    item = grid.transform.GetChild(index).gameObject;

                item.SetActive(true);

                NGUITools.FindInChild<UILabel>(item, "name").text = p.name;
                NGUITools.FindInChild<UILabel>(item, "guilde").text = string.IsNullOrEmpty(p.guildName) ? LanguageManager.GetWord("RevengeView_100") : p.guildName;
                NGUITools.FindInChild<UILabel>(item, "value").text = p.hate.ToString();
                NGUITools.FindInChild<UILabel>(item, "killTime").text = TimeUtil.GetTimeYyyymmddHhmm(p.killTime);

                // p is declared inside the loop, so each button captures its own entry. The delete
                // request is sent only after the player confirms the alert.
                NGUITools.FindInChild<Button>(item, "btn").onClick = obj =>
                {
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("RevengeView_200"), p.name), "OK_CANCEL", () =>
                    {
                        Singleton<FriendControl>.Instance.RequestDeleteRevenge(p.roleId);
                    });
                };

                // Row backgrounds alternate: even indexes get the first sprite and odd indexes the
                // second, so row 0 is liebiaodi1 and row 1 is liebiaodi2.
                NGUITools.FindInChild<UISprite>(item, null).spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";

                // AddMissingComponent keeps a reused row from getting a second icon component.
                var icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(item, "btn_head/background"));
                icon.SetInfo(p.roleId, p.job, null, true);
            }

            // After the loop, index equals the list length, so this hides the row directly after
            // the last filled one.
            if (grid.transform.childCount > index)
                grid.transform.GetChild(index).gameObject.SetActive(false);
        }
    }
}
