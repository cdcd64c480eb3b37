/*
 * Lists the love seeking posts held by LoveSeekingMode and lets the player send or cancel their
 * own post through LoveSeekingController. Opening asks the controller for the posts with arguments
 * 1 and 1. The mode's dataUpdated event then redraws the list on the info and unfollow codes, and
 * clears the note input once sending or cancelling is answered. Rows are the grid's children after
 * the first; they are reused on each redraw and cloned from the hidden template when too few.
 */
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;

namespace com.game.module.Love
{
    /// <summary>
    /// The love seeking board, a page of the love screen: the posts (name and note), a follow
    /// button on each (unfollow once followed), and the player's own post with its send and
    /// cancel buttons.
    /// </summary>
    class LoveSeekingView : BaseView<LoveSeekingView>
    {
        private UIPanel panel;
        private UIGrid grid;
        private GameObject template;
        private UIInput noteInput;

        public override string url
        {
            get { return "UI/Love/LoveSeekingView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// The panel must be set before OpenView, since Init parents the view under it; without one
        /// the view keeps its own parent.
        /// </summary>
        public void OpenView(UIPanel panel)
        {
            this.panel = panel;
            OpenView();
        }

        protected override void Init()
        {
            if (panel != null)
                transform.parent = panel.transform;
            grid = FindInChild<UIGrid>("list/grid");
            template = FindChild("list/grid/item");
            template.SetActive(false);
            noteInput = FindInChild<UIInput>("my/input");
            // Reads the note input at click time, not when Init runs.
            FindInChild<Button>("my/btn_send").onClick = go => Singleton<LoveSeekingController>.Instance.SendSeekingInfo(noteInput.value);
            FindInChild<Button>("my/btn_cancel").onClick = go => Singleton<LoveSeekingController>.Instance.CancelSend();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveSeekingMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveSeekingMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<LoveSeekingController>.Instance.GetSeekingInfo(1, 1);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == LoveSeekingMode.UPDATE_INFO || code == LoveSeekingMode.UPDATE_CANCELGUANZHU)
                ShowList();
            else if (code == LoveSeekingMode.UPDATE_SENDSEEKING || code == LoveSeekingMode.UPDATE_CANCELSEND)
                noteInput.value = string.Empty;
        }

        private void ShowList()
        {
            List<PMarriageSeekingInfo> list = Singleton<LoveSeekingMode>.Instance.SeekingList;
            int i = 0;
            // Entry i uses the grid's child i+1, so the first child is never taken as a row; with
            // 3 children, entries 0 and 1 reuse children 1 and 2, and entry 2 is cloned.
            for (; i < list.Count; i++)
            {
                PMarriageSeekingInfo info = list[i];
                GameObject item = i + 1 < grid.transform.childCount
                    ? grid.transform.GetChild(i + 1).gameObject
                    : NGUITools.AddChild(grid.gameObject, template);
                // {0:d4} gives 0000, 0001 and so on, names that sort as strings in list order.
                item.name = string.Format("{0:d4}", i);
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "name").text = info.name;
                NGUITools.FindInChild<UILabel>(item, "note").text = info.note;
                // The closure reads info.isHeartbeat when clicked: 1 unfollows, anything else
                // follows.
                NGUITools.FindInChild<Button>(item, "btn_follow").onClick = go =>
                {
                    if (info.isHeartbeat == 1)
                        Singleton<LoveSeekingController>.Instance.CancelAttention(info.id);
                    else
                        Singleton<LoveSeekingController>.Instance.Attention(info.id);
                };
            }
            // After the fill loop i equals the entry count, so i + 1 is the first child not used
            // as a row; it and all later children are hidden.
            for (i = i + 1; i < grid.transform.childCount; i++)
                grid.transform.GetChild(i).gameObject.SetActive(false);
            grid.Reposition();
        }
    }
}
