/*
 * Shows the personal slay ranking as a popup. Opening it resets the stored page and asks
 * GuildSlayControl for rank data. When GuildSlayMode raises UPDATE_PERSONALRANK, UpdateRank fills
 * pooled rows starting at Personal_FlashIndex and clones more rows as the list grows. The "z"
 * entry requests further pages and stays visible only while pages remain.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayPersonalRankView : BaseView<GuildSlayPersonalRankView>
    {
        public override string url
        {
            get { return "UI/GuildSlay/GuildSlayPersonalRankView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        private List<GuildSlayPersonalRankItem> items = new List<GuildSlayPersonalRankItem>();

        private GameObject none;
        private UITable table;
        private UIWidgetContainer AddMore;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (btn) =>
            {
                CloseView();
            };

            items.Clear();
            table = FindInChild<UITable>("container/tb");
            // The loop stops one short of childCount, leaving one table child out of the row pool.
            // The pooled children must be named "0", "1", ... because each is looked up by its
            // index.
            for (int i = 0; i < table.transform.childCount - 1; i++)
            {
                GuildSlayPersonalRankItem rankItem = new GuildSlayPersonalRankItem();
                rankItem.buildView(table.transform.Find(i.ToString()).gameObject);
                rankItem.Hide();
                items.Add(rankItem);
            }
            none = FindChild("none");
            none.SetActive(true);

            AddMore = FindInChild<UIWidgetContainer>("container/tb/z");
            AddMore.onClick = OnMore;
            AddMore.SetActive(false);
        }

        private void OnMore(GameObject go)
        {
            Singleton<GuildSlayControl>.Instance.GetPersonalRank();
        }

        protected override void HandleAfterOpenView()
        {
            // Clears the stored page before the first request made on each opening.
            Singleton<GuildSlayMode>.Instance.Personal_Page = 0;
            Singleton<GuildSlayControl>.Instance.GetPersonalRank();
        }

        /// <summary>
        /// This subscription and the removal in CancelUpdateHandler must stay paired, or the view
        /// keeps receiving updates after it is gone.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (GuildSlayMode.UPDATE_PERSONALRANK == code)
            {
                UpdateRank();
            }
        }

        private void UpdateRank()
        {
            var rankList = Singleton<GuildSlayMode>.Instance.PersonalRankList;
            none.SetActive(rankList.Count <= 0);

            // Runs up to whichever is larger, the row count or the pool size. For example, with
            // flash index 10, 20 rows and 12 pooled items, i goes from 10 to 19, and items 12 to
            // 19 are cloned on the way. After a shorter first page, the loop starts at 0 and hides
            // the leftover items.
            for (int i = Singleton<GuildSlayMode>.Instance.Personal_FlashIndex; i < rankList.Count || i < items.Count; i++)
            {
                if (i >= items.Count)
                {
                    GuildSlayPersonalRankItem rankItem = new GuildSlayPersonalRankItem();
                    // A new row is cloned from the last pooled row's view, so the pool must
                    // already hold at least one item.
                    rankItem.buildView(NGUITools.AddChild(table.gameObject, items[items.Count - 1].view));
                    items.Add(rankItem);
                }
                if (i < rankList.Count)
                {
                    var rankVo = rankList[i];
                    items[i].SetInfo(rankVo);
                    items[i].Show();
                }
                else {
                    items[i].Hide();
                }
            }
            // The load-more entry is shown only while the current page is below the total page
            // count.
            AddMore.SetActive(Singleton<GuildSlayMode>.Instance.Personal_Page < Singleton<GuildSlayMode>.Instance.Personal_PageSum);
            // Rows were shown or hidden above, so the table is laid out again.
            table.Reposition();
        }
    }
}
