/*
 * Window for browsing other guilds. It asks GuildMode for other-guild data whenever it opens, and
 * it redraws its list after opening and on each UPDATE_OTHERGUILD_LIST notification. Init keeps
 * the grid's template item as the first entry of applyItemList.
 */
namespace Com.Game.Module.Guild {
    using com.game.module.test;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class OtherGuildView : BaseView<OtherGuildView>
    {
        private Button btnClose;
        private UIGrid applyListGrid;
        private UIScrollView applyListScrollView;
        private List<GameObject> applyItemList;
        private GameObject applyItemObj;

        protected override void Init()
        {
            this.btnClose = base.FindInChild<Button>("btn_return");
            this.applyListGrid = base.FindInChild<UIGrid>("content/ScrolView/grid");
            this.applyListScrollView = base.FindInChild<UIScrollView>("content/ScrolView");
            // Delegate.Combine keeps any existing reposition callback and adds the scroll view's
            // ResetPosition, so the scroll view resets each time the grid lays out its children.
            this.applyListGrid.onReposition = (UIGrid.OnReposition) Delegate.Combine(this.applyListGrid.onReposition, new UIGrid.OnReposition(this.applyListScrollView.ResetPosition));
            this.applyItemList = new List<GameObject>();
            // Transform.Find returns null if no child named "item" exists, so Init throws in that
            // case.
            this.applyItemObj = this.applyListGrid.transform.Find("item").gameObject;
            this.applyItemList.Add(this.applyItemObj);
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateOtherGuildListHandle);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateOtherGuildListHandle);
        }

        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                this.UpdateOtherGuildList();
            }
        }

        private void UpdateOtherGuildList()
        {
        }

        protected override void HandleAfterOpenView()
        {
            // The base handler runs first, then the list is drawn from whatever GuildMode holds at
            // that moment.
            base.HandleAfterOpenView();
            this.UpdateOtherGuildList();
        }

        public override void OpenView()
        {
            // The request goes out before the base open runs.
            Singleton<GuildMode>.Instance.GetOtherGuildInfo(1, false);
            base.OpenView();
        }

        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        public override ViewLayer layerType =>
            ViewLayer.NoneLayer;
    }
}
