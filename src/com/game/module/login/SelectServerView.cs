/*
 * Drives the login flow's server-selection window. It shows the last-used, newest and recommended
 * servers, a row of tabs that each cover a range of server ids, a paged server list, and a list of
 * servers the account has logged into before. Init wires every clickable entry to SelectServer and
 * then runs UpdateServerData once. UpdateServerData also runs whenever SelectServerMode raises
 * dataUpdated between RegisterUpdateHandler and CancelUpdateHandler; it builds the tabs and calls
 * InitCurPath, which fills the list for curPage. The chosen server is written into LoginView's
 * Info, so both views share it.
 */
using com.game.module.test;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.login
{
    public class SelectServerControl : BaseControl<SelectServerControl>
    {

    }

    public class SelectServerView : BaseView<SelectServerView>
    {
        /// <summary>
        /// Ten slots are allocated for previously used servers, but Init binds only the first
        /// eight; ShowLoginServer skips the unbound null slots.
        /// </summary>
        public SelectServerView()
        {
            severList = new List<GameObject>();
            loginServerList = new GameObject[10];
        }

        #region implementation
        public override string url
        {
            get { return "UI/ServerList/ServerListView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Reads and writes LoginView's selected server rather than a field here, so a server
        /// picked in this window is what LoginView holds after it closes.
        /// </summary>
        private ServerInfo Info
        {
            get { return Singleton<LoginView>.Instance.Info; }
            set { Singleton<LoginView>.Instance.Info = value; }
        }

        #region init
        protected override void Init()
        {
            severListScrollView = FindInChild<UIScrollView>("ServerListScrollView");
            severGrid = FindInChild<UIGrid>("ServerListScrollView/severList");

            FindInChild<Button>("btn_close").onClick = (go) => CloseView();

            // The three fixed entries show the last-used, newest and recommended servers;
            // UpdateServerData fills them, and SelectServer tells them apart only by their id
            // label.
            lastSVObj = FindChild("firstList/0");
            lastSVObj.GetComponent<Button>().onClick = SelectServer;
            newSVObj = FindChild("firstList/1");
            newSVObj.GetComponent<Button>().onClick = SelectServer;
            defaultSVObj = FindChild("firstList/2");
            defaultSVObj.GetComponent<Button>().onClick = SelectServer;

            // A list opened again is a new layout: the items of the one destroyed go.
            severList.Clear();
            // Binds up to ten list items that exist in the layout, named 0 to 9; gaps in the
            // numbering are skipped, so severList holds only the items found.
            for (var i = 0; i < 10; ++i)
            {
                if (FindChild("ServerListScrollView/severList/" + i) != null)
                {
                    FindChild("ServerListScrollView/severList/" + i).GetComponent<Button>().onClick = SelectServer;
                    severList.Add(FindChild("ServerListScrollView/severList/" + i));
                }
            }
            // Item 0 doubles as the template that InitCurPath clones when a page needs more items
            // than the layout provides.
            severGO = FindChild("ServerListScrollView/severList/" + 0); ;
            severGO.GetComponent<Button>().onClick = SelectServer;
            // Slots loginList/1 to loginList/8 go into indices 0 to 7 and start hidden until
            // ShowLoginServer has ids for them.
            for (var i = 0; i < 8; ++i)
            {
                loginServerList[i] = FindChild("loginList/" + (i + 1));
                loginServerList[i].SetActive(false);
                loginServerList[i].GetComponent<Button>().onClick = SelectServer;
            }

            chkLoginServer = FindInChild<UIToggle>("logined");
            chkLoginServer.startsActive = false;
            labLoginServer = FindInChild<UILabel>("loginList/login_server/name");
            // The handler fires on every change of the toggle; LoginServerOnClick acts only when
            // the toggle is switched on.
            EventDelegate.Add(chkLoginServer.onChange, LoginServerOnClick);

            grid = FindInChild<UIGrid>("left/Grid");
            tabModel = FindChild("left/Grid/0");
            // The tab template gets the five-digit name of tab 0, so when UpdateServerData looks
            // up "00000" it reuses this object as tab 0; the other tabs are clones of it.
            tabModel.name = "00000";
            tabModel.SetActive(false);

            //为了一进游戏更新服务器
            UpdateServerData(null, Singleton<LoginMode>.Instance.UPDATE_SERVER);

        }
        #endregion

        #region override
        private void OnStateChange(bool state)
        {
            if (state)
            {
                // Tab objects are named with five zero-padded digits, so a toggle named "00003"
                // parses to page 3, the key into ServerListInfo.TabInfoList.
                curPage = int.Parse(UIToggle.current.name);
                InitCurPath();
            }
        }

        private void LoginServerOnClick()
        {
            UIToggle toggle = UIToggle.current;
            if (toggle.Equals(chkLoginServer) && toggle.value)
            {
                ShowLoginServer();
            }
        }

        #endregion

        #region login servers
        private void ShowLoginServer()
        {
            var serverIdList = Singleton<SelectServerMode>.Instance.loginServerList;
            // A null list means the ids were never fetched; the request's callback stores them and
            // calls this method again, which then takes the display branch.
            if (serverIdList == null)
            {
                RequestLoginedServerList();
                return;
            }

            for (int i = 0; i < loginServerList.Length; ++i)
            {
                if (loginServerList[i] == null)
                {
                    continue;
                }
                // Slot i shows the i-th id, so with 3 ids slots 0 to 2 are shown and the rest
                // hidden; ids past the last bound slot are not shown.
                if (i < serverIdList.Count)
                {
                    loginServerList[i].SetActive(true);
                    SetServerInfo(loginServerList[i], Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(serverIdList[i]));
                }
                else
                {
                    loginServerList[i].SetActive(false);
                }
            }
        }

        public void RequestLoginedServerList()
        {
            var url = Singleton<LoginMode>.Instance.LoginedServerListUrl;
            // With no address configured, nothing is requested and the slots stay as they are.
            if (url == string.Empty)
            {
                return;
            }

            // The waiting view opens before the request and closes first thing in the callback,
            // whatever the outcome.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            CoroutineManager.StartCoroutine(LoginControl.RequestCommonAuth(url, (result) =>
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                // An empty result is treated as a failed request and reported with a localized
                // message.
                if (result == string.Empty)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SelectServerView_400"),
                        com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
                var data = JsonMapper.ToObject(result);
                if (data.IsObject)
                {
                    // Only a result code of 0 stores the list; any other code, or a reply that is
                    // not a JSON object, does nothing beyond closing the waiting view.
                    var errorcode = (int)data["result"];
                    if (errorcode == 0)
                    {
                        List<int> ServerIDList = new List<int>();
                        var list = data["list"];
                        // A missing or non-array "list" passes an empty id list to
                        // SetLoginServers.
                        if (list != null && list.IsArray)
                            for (int i = 0; i < list.Count; i++)
                            {
                                ServerIDList.Add((int)list[i]);
                            }
                        Singleton<SelectServerMode>.Instance.SetLoginServers(ServerIDList);
                        ShowLoginServer();
                    }
                }
            }), true);
        }
        #endregion

        #region server list
        /// <summary>
        /// Returns the servers whose ShowId falls in no tab's inclusive Min..Max range. The first
        /// pass collects every server inside some range, once per matching tab, and the second
        /// keeps the rest; with tabs covering 1-10 and 11-20, a server with ShowId 25 is returned.
        /// </summary>
        private List<ServerInfo> GetServerInfoByTab()
        {
            var DefaultList = new List<ServerInfo>();
            var serverIdList = Singleton<SelectServerMode>.Instance.serverIdList;
            foreach (var serverInfo in Singleton<SelectServerMode>.Instance.serverList.Values)
            {
                foreach (var tabInfo in ServerListInfo.TabInfoList.Values)
                {
                    if (serverInfo.ShowId <= tabInfo.Max && serverInfo.ShowId >= tabInfo.Min)
                    {
                        DefaultList.Add(serverInfo);
                    }
                }
            }
            var OtherList = new List<ServerInfo>();
            foreach (var item in Singleton<SelectServerMode>.Instance.serverList)
            {
                if (!DefaultList.Contains(item.Value))
                {
                    OtherList.Add(item.Value);
                }
            }
            return OtherList;
        }
        /// <summary>
        /// Fills the list for curPage, reusing existing items in index order and cloning severGO
        /// for any extra ones.
        /// </summary>
        private void InitCurPath()
        {
            var serverIdList = Singleton<SelectServerMode>.Instance.serverIdList;
            {
                var tabInfo = ServerListInfo.TabInfoList[curPage];
                var curPageIdList = new List<int>();
                // Ids are compared with the tab's inclusive range: a tab with Min 11 and Max 20
                // takes ids 11 through 20.
                curPageIdList = serverIdList.FindAll((o) =>
                {
                    return o <= tabInfo.Max && o >= tabInfo.Min;
                });

                // Page 0 also lists every server that no tab covers, appended after its own range.
                if (curPage == 0)
                {
                    var OtherList = GetServerInfoByTab();
                    if (OtherList.Count != 0)
                    {
                        for (int i = 0; i < OtherList.Count; i++)
                        {
                            curPageIdList.Add(OtherList[i].Id);
                        }
                    }
                }

                // The loop runs to the larger of the two counts, so every id gets an item and
                // every leftover item from a longer page is reached and hidden.
                for (int i = 0; i < curPageIdList.Count || i < severList.Count; i++)
                {
                    GameObject serverItem = null;
                    if (i < severList.Count)
                    {
                        // Existing items are found by their index name, which matches both layout
                        // items and the clones named below.
                        serverItem = FindChild("ServerListScrollView/severList/" + i);
                        serverItem.SetActive(false);
                    }
                    else
                    {
                        serverItem = GameObject.Instantiate(severGO);
                        serverItem.name = i.ToString();
                        serverItem.SetActive(false);
                        serverItem.transform.parent = severGrid.transform;
                        serverItem.transform.localPosition = Vector3.zero;
                        serverItem.transform.localScale = Vector3.one;
                        serverItem.GetComponent<Button>().onClick = SelectServer;
                        // The name check keeps severList from holding a second entry for the same
                        // index.
                        if (severList.Find((o) => o.name == serverItem.name) == null)
                            severList.Add(serverItem);
                    }
                    if (i < curPageIdList.Count)
                    {
                        var info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(curPageIdList[i]);
                        // An id with no server info leaves its item hidden, so a page can show
                        // gaps.
                        if (info != null)
                        {
                            SetServerInfo(serverItem, info);
                            serverItem.SetActive(true);
                        }
                    }
                    else
                    {
                        // Items beyond this page's count are hidden through vp_Timer with zero
                        // delay rather than within this pass.
                        vp_Timer.In(0, () =>
                        {
                            serverItem.SetActive(false);
                        });
                    }
                }
            }

            // Repositioning the grid and resetting the scroll view are deferred the same way, so
            // they run after this method returns.
            vp_Timer.In(0, () =>
            {
                severGrid.Reposition();
                severListScrollView.ResetPosition();
            });
        }

        private void SelectServer(GameObject obj)
        {
            // The id label holds the ShowId written by SetServerInfo, so the lookup is by show id,
            // not by server id.
            var idLabel = NGUITools.FindInChild<UILabel>(obj, "id").text;
            var id = int.Parse(idLabel);
            var info = Singleton<SelectServerMode>.Instance.GetServerInfoByShowId(id);
            if (info == null)
                return;
            Info = info;

            // LoginView's display is refreshed only when it is open; otherwise the new Info is
            // just stored.
            if (Singleton<LoginView>.Instance.IsOpened)
            {
                Singleton<LoginView>.Instance.SetCurrentServerInfo();
            }
            CloseView();
        }

        #endregion

        /// <summary>
        /// Lets the window refresh when SelectServerMode reports new data; CancelUpdateHandler
        /// removes the same handler, so the two calls must be paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated += UpdateServerData;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated -= UpdateServerData;
        }

        /// <summary>
        /// Other update codes are ignored. The selected server is resolved in fallback order: the
        /// current Info refreshed by its Id, then the server id LoginView holds, then the mode's
        /// default. The new and recommended entries are only filled and shown here, never hidden.
        /// </summary>
        private void UpdateServerData(object send, int code)
        {
            if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
            {
                    if (Info != null)
                    {
                        Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Info.Id);
                    }

                    if (Info == null)
                    {
                        Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Singleton<LoginView>.Instance.ServerId);
                    }

                    if (Info == null)
                    {
                        Info = Singleton<SelectServerMode>.Instance.GetDefaultServer();
                    }

                    if (Info != null)
                    {
                        SetServerInfo(lastSVObj, Info);

                        var newSInfo = Singleton<SelectServerMode>.Instance.GetNewServer();
                        if (newSInfo != null)
                        {
                            SetServerInfo(newSVObj, newSInfo);
                            newSVObj.SetActive(true);
                        }

                        var recomSInfo = Singleton<SelectServerMode>.Instance.GetRecomServer();                
                        if (recomSInfo != null)
                        {
                            SetServerInfo(defaultSVObj, recomSInfo);
                            defaultSVObj.SetActive(true);
                        }
                    }

                    var serverIdList = Singleton<SelectServerMode>.Instance.serverIdList;
                    var tabListCount = ServerListInfo.TabInfoList.Count;
                    if (serverIdList.Count > 0)
                    {
                        // Walks tab indices from high to low, starting at the larger of the tab
                        // count and the number of existing tab objects, so tab objects beyond the
                        // current tab count are reached and hidden.
                        for (int i = Mathf.Max(ServerListInfo.TabInfoList.Count - 1, grid.transform.childCount - 1); i >= 0; --i)
                        {
                            if (ServerListInfo.TabInfoList.ContainsKey(i))
                            {
                                var curPageIdList = serverIdList.FindAll((o) =>
                                    {
                                        return o <= ServerListInfo.TabInfoList[i].Max && o >= ServerListInfo.TabInfoList[i].Min;
                                    });
                                // A tab whose range contains no server id is skipped entirely, so
                                // any existing object for it keeps its previous state.
                                if (curPageIdList != null && curPageIdList.Count == 0)
                                {
                                    continue;
                                }
                            }
                            // For example, i = 3 gives "00003"; OnStateChange parses this name
                            // back into the page number.
                            var objName = string.Format("{0:D5}", i);
                            var tabObj = NGUITools.FindChild(grid.gameObject, objName);
                            if (tabObj == null)
                            {
                                // A tab with no existing object is cloned from the hidden
                                // template.
                                tabObj = GameObject.Instantiate(tabModel);
                            }

                            if (i >= tabListCount)
                            {
                                tabObj.SetActive(false);
                            }
                            else
                            {
                                tabObj.transform.parent = grid.transform;
                                tabObj.transform.localScale = Vector3.one;
                                tabObj.transform.localPosition = Vector3.zero;
                                tabObj.name = objName;
                                var regionName = NGUITools.FindInChild<UILabel>(tabObj, "select/name");
                                var backgroundName = NGUITools.FindInChild<UILabel>(tabObj, "background/name");
                                string itemName;
                                // The selected and unselected labels both show the same tab name.
                                backgroundName.text = regionName.text = itemName = ServerListInfo.GetTabName(i);
                                // Each tab's toggle reports to OnStateChange, which reloads the
                                // list when the tab turns on.
                                tabObj.GetComponent<UIToggle>().onStateChange = OnStateChange;
                                tabObj.SetActive(true);
                            }
                        }
                    }
                    grid.Reposition();
                    InitCurPath();
            }
        }
        /// <summary>
        /// Writes ShowId, name, state text and icon into an item's child widgets; SelectServer
        /// reads back the id label, so every clickable entry must pass through here before it is
        /// clicked.
        /// </summary>
        private void SetServerInfo(GameObject obj, ServerInfo info)
        {
            // The state text is built twice: first from an empty string, then with that result as
            // the argument.
            var state = info.ServerStateStr(string.Empty, false);
            NGUITools.FindInChild<UILabel>(obj, "id").text = info.ShowId.ToString();
            NGUITools.FindInChild<UILabel>(obj, "name").text = info.Name;
            NGUITools.FindInChild<UILabel>(obj, "state").text =
                info.ServerStateStr(state, false);
            NGUITools.FindInChild<UISprite>(obj, "icon").spriteName = info.GetIconName();
        }
        #endregion implementation

        #region fields
        private GameObject lastSVObj;//上次登陆的服务器
        private GameObject defaultSVObj;//推荐的服务器
        private GameObject newSVObj;//新服
        private List<GameObject> severList;//服务器列表
        private UIScrollView severListScrollView;//服务器列表ScrollView
        private UIGrid severGrid;//服务器列表容器
        private GameObject severGO;//服务器列表项

        /// <summary>
        /// Hidden tab template, also reused as tab 0 once UpdateServerData finds it by name.
        /// </summary>
        private GameObject tabModel;
        private UIGrid grid;
        /// <summary>
        /// Index of the tab whose servers InitCurPath shows; starts at tab 0.
        /// </summary>
        private int curPage = 0;

        /// <summary>
        /// Toggle that shows the previously used servers when switched on.
        /// </summary>
        private UIToggle chkLoginServer;
        private UILabel labLoginServer;
        /// <summary>
        /// Previously used server slots; Init binds indices 0 to 7.
        /// </summary>
        private GameObject[] loginServerList;
        #endregion
    }

}
