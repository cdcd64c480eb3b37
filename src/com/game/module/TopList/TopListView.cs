/*
 * Runs the ranking screen. Each tab is named with a rank type code, and turning one on calls
 * ShowType. ShowType opens the pet, guild or role panel for that type, closes the other two, and
 * passes the open panel the cached RankInfoMsg_20_1 from RankMode. Further pages are requested
 * through RankControl by AddMore. When RankMode reports new data for the type on show, DataUpdated
 * closes the waiting view and redraws. The current type is held in type and is set only by
 * OpenView and ShowType, so AddMore and DataUpdated always follow the last type shown.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.TopList
{
    /// <summary>
    /// The ranking screen: a tab per ranking; pet and guild rankings show on their own panels,
    /// the others on the role panel. Each panel asks for its next page through AddMore and is
    /// filled when RankMode gets the page. isKaifuData marks the open-server rankings that the
    /// activities screen opens.
    /// </summary>
    class TopListView : BaseView<TopListView>
    {
        public GameObject noneObj;
        public bool isKaifuData;
        /// <summary>
        /// The rank type on show; LEVEL until the view is opened with another one.
        /// </summary>
        private ushort type = RankMode.LEVEL;
        private UIToggle[] tabs;

        public override string url
        {
            get { return "UI/TopList/TopListView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            // The true argument also collects tabs that are inactive at this moment.
            tabs = FindChild("tabs").GetComponentsInChildren<UIToggle>(true);
            foreach (UIToggle tab in tabs)
            {
                // A per-tab local, so each handler reads its own toggle.
                UIToggle t = tab;
                EventDelegate.Add(t.onChange, () =>
                {
                    // Only the toggle that turns on acts; the one turning off is ignored. The
                    // tab's name must parse as a ushort: a tab named "3" shows type 3, and any
                    // other name makes Parse throw.
                    if (t.value)
                        ShowType(ushort.Parse(t.name));
                });
            }
            // The three panel singletons get their children here, before any ShowType can open
            // them.
            Singleton<RoleRankView>.Instance.gameObject = FindChild("role");
            Singleton<PetRankView>.Instance.gameObject = FindChild("pet");
            Singleton<GuildRankView>.Instance.gameObject = FindChild("guild");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void OpenView()
        {
            OpenView(RankMode.LEVEL, false);
        }

        public void OpenView(int type, bool isKaifu)
        {
            // The type is kept so HandleAfterOpenView can show it once the view is open.
            this.type = (ushort)type;
            isKaifuData = isKaifu;
            base.OpenView();
        }

        /// <summary>The weekly flower ranking (flowers got).</summary>
        public void OpenWeekRank()
        {
            OpenView(RankMode.FLOWER_RECEIVE, false);
        }

        protected override void HandleAfterOpenView()
        {
            ShowType(type);
        }

        protected override void HandleBeforeCloseView()
        {
            // The three panels are separate views, so they are closed together with this one.
            Singleton<RoleRankView>.Instance.CloseView();
            Singleton<PetRankView>.Instance.CloseView();
            Singleton<GuildRankView>.Instance.CloseView();
        }

        private void ShowType(ushort type)
        {
            this.type = type;
            foreach (UIToggle tab in tabs)
            {
                // This turns on the tab of a type chosen from code (OpenView or DataUpdated). A
                // tab that is already on is left alone.
                if (tab.name == type.ToString() && !tab.value)
                    tab.value = true;
            }
            // This is null when no page of this type has arrived yet; the panel receives it as it
            // is.
            RankInfoMsg_20_1 msg = Singleton<RankMode>.Instance.GetRankInfo(type);
            if (type == RankMode.PET)
            {
                Singleton<RoleRankView>.Instance.CloseView();
                Singleton<GuildRankView>.Instance.CloseView();
                Singleton<PetRankView>.Instance.OpenView();
                Singleton<PetRankView>.Instance.SetRank(type, msg);
            }
            else if (type == RankMode.GUILD)
            {
                Singleton<RoleRankView>.Instance.CloseView();
                Singleton<PetRankView>.Instance.CloseView();
                Singleton<GuildRankView>.Instance.OpenView();
                Singleton<GuildRankView>.Instance.SetRank(type, msg);
            }
            else
            {
                Singleton<PetRankView>.Instance.CloseView();
                Singleton<GuildRankView>.Instance.CloseView();
                Singleton<RoleRankView>.Instance.OpenView();
                Singleton<RoleRankView>.Instance.SetRank(type, msg);
            }
        }

        /// <summary>Asks for the page after the last one shown (the first when none is).</summary>
        public void AddMore()
        {
            RankInfoMsg_20_1 msg = Singleton<RankMode>.Instance.GetRankInfo(type);
            // With no page cached this asks for page 1. After page 2 has arrived it asks for page
            // 3.
            ushort page = (ushort)(msg == null ? 1 : msg.page + 1);
            Singleton<RankControl>.Instance.RequestRank(type, page);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Updates for other rank types, and updates that arrive while the screen is closed,
            // are ignored.
            if (code == type && IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
                ShowType(type);
            }
        }
    }
}
