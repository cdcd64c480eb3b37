/*
 * Shows up to three daily gift entries in a fixed grid. On opening, it fills the entries from
 * gifts that DaysGiftMode already holds, or it asks DaysGiftControl for them. In the second case
 * the entries are filled when the mode reports UPDATE_DAILY_GIFT_INFO through the registered
 * handler.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftView : BaseView<DaysGiftView>
    {
        private Button btn_close;
        private UIGrid Grid;
        private List<DaysGiftItem> ItemList = new List<DaysGiftItem>();

        public override string url
        {
            get { return "UI/DaysGift/DaysGiftView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 368; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (e) => { this.CloseView(); };
            Grid = this.FindInChild<UIGrid>("Grid");
            ItemList.Clear();
            // The grid must have children named 0, 1 and 2, and each one gets a DaysGiftItem
            // component if it lacks one.
            for (int i = 0; i < 3; i++)
            {
                DaysGiftItem item =
                    NGUITools.AddMissingComponent<DaysGiftItem>(NGUITools.FindChild(Grid.gameObject, i.ToString()));
                item.Init();
                ItemList.Add(item);
            }
        }

        protected override void HandleAfterOpenView()
        {
            DaysGiftMode.Instance.IsOpenedView = true;

            // An empty list triggers a request, and DataUpdated fills the items later once the
            // mode reports new gift info.
            if (DaysGiftMode.Instance.GiftsList.Count == 0)
            {
                DaysGiftControl.Instance.GetInfo();
            }
            else
            {
                UpdateDaysGiftItem();
            }
        }

        public override void RegisterUpdateHandler()
        {
            DaysGiftMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            DaysGiftMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other senders and other codes are ignored.
            if (sender == DaysGiftMode.Instance && code == DaysGiftMode.Instance.UPDATE_DAILY_GIFT_INFO)
            {
                UpdateDaysGiftItem();
            }
        }

        // 更新连续签到的item
        private void UpdateDaysGiftItem()
        {
            // 关闭等待框
            if (WaitingView.Instance.IsOpened)
            {
                // Any open waiting view is closed first, whichever path led here.
                WaitingView.Instance.CloseView();
            }
            List<PCustomDataType.PDailyGiftItem> _list = DaysGiftMode.Instance.GiftsList;
            for (int i = 0; i < ItemList.Count; i++)
            {
                // Slots beyond the number of gifts are left as they were, and gifts beyond the
                // third are not shown.
                if (i < _list.Count)
                {
                    ItemList[i].SetInfo(_list[i]);
                }
            }
        }
    }
}
