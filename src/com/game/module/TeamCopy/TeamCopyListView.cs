/*
 * Shows the open teams for team dungeons and lets the player join one. On open it asks
 * TeamCopyMode for the list and schedules repeated requests on a 5-second timer. The mode answers
 * by raising dataUpdated with code 12, which rebuilds the rows. Rows are grid children that are
 * reused, and hidden when the list shrinks. Each row's name carries the team and map ids that its
 * join button reads back.
 */
using System;
using UnityEngine;
using com.game;
using com.game.module.test;
using System.Collections.Generic;
using PCustomDataType;
using com.game.Public.Message;

namespace Com.Game.Module.TeamCopy
{
    internal class TeamCopyListView : BaseView<TeamCopyListView>
    {
        private UIGrid grid;
        private GameObject goTemplate;
        private GameObject goNoItem;
        private UIScrollView sv;

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyListView.assetbundle";
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            base.Init();

            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            grid = FindInChild<UIGrid>("ScrollView/Grid");
            // The first row under the grid doubles as the clone template and is itself counted and
            // reused as a row.
            goTemplate = FindChild("ScrollView/Grid/0");

            goNoItem = FindChild("noItem");
            goNoItem.SetActive(false);

            sv = FindInChild<UIScrollView>("ScrollView");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            Singleton<TeamCopyMode>.Instance.GetTeamCopyList();
            // The immediate request above fills the list at once; the timer keeps asking again
            // from 5 seconds on while the view is open.
            vp_Timer.In(5, teamCopyListViewUpdateList, 10000000);
        }

        private void teamCopyListViewUpdateList()
        {
            Singleton<TeamCopyMode>.Instance.GetTeamCopyList();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            vp_Timer.CancelAll("teamCopyListViewUpdateList");
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Added here and removed in CancelUpdateHandler; the pair must stay matched or updates
            // would rebuild the list more than once.
            Singleton<TeamCopyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TeamCopyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Only code 12 from TeamCopyMode carries a new ListTeamList; other codes are ignored
            // here.
            if (sender == Singleton<TeamCopyMode>.Instance && code == 12)
            {
                updateTeamList(Singleton<TeamCopyMode>.Instance.ListTeamList);
            }
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        private void updateTeamList(List<PTeamListInfo> list)
        {
            var listCount = list.Count;
            var gridCount = grid.transform.childCount;
            // Walks up to the larger of list size and row count: with 5 teams and 3 rows, rows 0-2
            // are refilled and 2 clones added; with 2 teams and 4 rows, rows 2 and 3 are hidden.
            var count = Math.Max(listCount, gridCount);
            // An empty list shows the noItem hint, and the loop hides every existing row.
            goNoItem.SetActive(listCount == 0);
            for (int i = 0; i < count; i++)
            {
                if (i >= gridCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, goTemplate);
                    setInfo(go, list[i]);
                } 
                else if (i >= listCount)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, list[i]);
                }
            }
            // Repositioning after rows are added or hidden closes up the visible rows.
            grid.Reposition();

            // With fewer than 7 teams the scroll view is snapped back to its start.
            if (listCount < 7)
            {
                sv.ResetPosition();
            }

        }

        private void setInfo(GameObject go, PCustomDataType.PTeamListInfo vo)
        {
            go.SetActive(true);

            // The name follows the teamId_mapId format, which onJoin splits on '_'; the format and
            // the button sitting directly under the row must stay in step with onJoin.
            go.name = vo.teamId + "_" + vo.mapId;
            NGUITools.FindInChild<UILabel>(go, "copyName").text = MapParser.Instance.GetMapName(vo.mapId);
            NGUITools.FindInChild<UILabel>(go, "leaderName").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "fight").text = vo.fightPoint.ToString();
            NGUITools.FindInChild<UILabel>(go, "num").text = vo.memberNum + "/" + vo.memberSum;

            // Assigning onClick replaces any earlier handler, so reused rows never collect
            // duplicate join handlers.
            NGUITools.FindInChild<Button>(go, "btn").onClick = onJoin;
        }

        private void onJoin(GameObject go)
        {
            // Index 0 is the team id and index 1 the map id, both parsed as unsigned values for
            // AgreeInvite.
            var arr = go.transform.parent.name.Split('_');
            Singleton<TeamCopyMode>.Instance.AgreeInvite(uint.Parse(arr[0]), uint.Parse(arr[1]));
        }
    }
}
