/*
 * Shows a team-finding screen: a collapsible map list on one side, the open teams for the chosen
 * map on the other, and buttons to refresh, create a team or start matching. OpenView is the entry
 * point: a player who already has a team is sent straight to TeamInfoView, otherwise the view
 * opens and HandleAfterOpenView builds the map rows and selects the first one. Selecting a map
 * stores selectMapID and asks TeamControl for that map's teams. TeamMode then answers through
 * DataUpdatedWithParam, which either redraws the team rows or, once the player has a team, hands
 * off and closes. m_IsOpenHook travels with each hand-off, so the hook view opens on close only
 * when no TeamInfoView took it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Proto;
using com.game.data;
using com.game.module.TeamDungeon;
using com.game.manager;
using PCustomDataType;
using com.game.consts;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Copy;

namespace com.game.module.Team
{
    /// <summary>
    /// Map and team rows are pooled: index 0 of each row list is the hidden template itself, and
    /// extra rows are cloned from it on demand.
    /// </summary>
    class TeamView : BaseView<TeamView>
    {
        //地图列表
        private UITable mapListTable;
        private GameObject mapListMode;
        //队伍列表
        private UIGrid teamListGrid;
        private GameObject teamListMode;

        private Button btn_flash;
        private Button btn_create;
        private Button btn_match;
        //队伍列表
        private List<GameObject> teamListObj;
        //地图列表
        private List<GameObject> mapListObj;

        //提示
        private GameObject lab_text;

        /// <summary>
        /// Map id sent with refresh, create and match requests; 0 when the selected map equals
        /// MapParser's current map.
        /// </summary>
        private uint selectMapID;

        /// <summary>
        /// Last selected real map entry (never a folder entry), used to clear its toggle if its row
        /// becomes hidden.
        /// </summary>
        private TeampMap curMap;

        /// <summary>
        /// Map to preselect, set by OpenView; cleared to 0 once a folder expansion selects that
        /// map.
        /// </summary>
        private uint initMapId;
        /// <summary>
        /// Whether the hook view should follow; cleared whenever TeamInfoView is opened with it, so
        /// HandleBeforeCloseView opens the hook view only if no hand-off consumed the flag.
        /// </summary>
        private bool m_IsOpenHook;

        public override string url
        {
            get
            {
                return "UI/team/TeamView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


        public TeamView()
        {
            teamListObj = new List<GameObject>();
            mapListObj = new List<GameObject>();

        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            //获取地图列表
            mapListTable = FindInChild<UITable>("maplist/grid");
            mapListMode = FindChild("maplist/grid/0");
            mapListMode.SetActive(false);
            // Old row lists are reset so that the template becomes row 0 again.
            mapListObj.Clear();
            mapListObj.Add(mapListMode);
            // The chosen map's row went with the layout destroyed on closing.
            curMap = null;
            //获取我的队伍列表
            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // After each grid reposition the team scroll view is reset, so a shorter list does not
            // stay scrolled past its end.
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            teamListObj.Clear();
            teamListObj.Add(teamListMode);

            //刷新按钮
            btn_flash = FindInChild<Button>("btn_flash");
            btn_flash.onClick = OnFlash;

            //创建按钮
            btn_create = FindInChild<Button>("btn_create");
            btn_create.onClick = OnCreate;

            //匹配按钮
            btn_match = FindInChild<Button>("btn_match");
            btn_match.onClick = OnMatch;

            lab_text = FindChild("lab_text");
            lab_text.SetActive(false);
        }

        /// <summary>
        /// The label on this button is kept in step by UpdateMatchState, so a press cancels when
        /// matching is active and starts a match otherwise.
        /// </summary>
        private void OnMatch(GameObject go)
        {
            if (Singleton<TeamDungeonModel>.Instance.isMatch)
            {
                Singleton<TeamCopyMode>.Instance.CancelMatch();
            }
            else
            {
                Singleton<TeamCopyMode>.Instance.Match(1, selectMapID);
            }
        }

        private void OnCreate(GameObject go)
        {
            Singleton<TeamControl>.Instance.CreateTeam(selectMapID);
        }

        private void OnFlash(GameObject go)
        {
            Singleton<TeamControl>.Instance.GetTeamList(selectMapID);
        }

        protected override void HandleAfterOpenView()
        {
            // The isInit pass wires the toggles, and setting row 0's toggle then fires its
            // handler. If row 0 is a folder, that expands it and selects its first visible child.
            UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList(), true);
            mapListObj[0].GetComponent<UIToggle>().value = true;
            UpdateMatchState();
            // Runs last so that a player who already has a team leaves this view right after it
            // opens.
            CheckTeamInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<TeamDungeonModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<TeamDungeonModel>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 4 from TeamDungeonModel affects this view, and it refreshes the match
            // button text.
            if (code == 4)
            {
                UpdateMatchState();
            }
        }

        void CheckTeamInfo()
        {
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                // The hook flag is passed on and then cleared, so closing this view does not also
                // open the hook view.
                Singleton<TeamInfoView>.Instance.OpenView(m_IsOpenHook);
                m_IsOpenHook = false;
                CloseView();
            }
        }

        public void UpdateMatchState()
        {
            btn_match.label.text = Singleton<TeamDungeonModel>.Instance.isMatch ? LanguageManager.GetWord("TeamView_100") : LanguageManager.GetWord("TeamView_200");
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                TeamViewListMsg_50_15 data = (TeamViewListMsg_50_15)param;
                UpdateTeamList(data.list);
            }
            else if (code == 4)
            {
                // For a mirror team the view closes without opening TeamInfoView and keeps
                // m_IsOpenHook. In that case HandleBeforeCloseView may open the hook view instead.
                if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
                {
                    if (!Singleton<TeamMode>.Instance.IsMirrorTeam())
                    {
                        Singleton<TeamInfoView>.Instance.OpenView(m_IsOpenHook);
                        m_IsOpenHook = false;
                    }
                    CloseView();
                }
            }

        }

        /// <summary>
        /// With isInit true the method styles every row and attaches its toggle handler. With
        /// isInit false (folder expand or collapse) it only updates visibility and selection, so
        /// handlers are attached once per build.
        /// </summary>
        void UpdateMapList(List<TeampMap> list, bool isInit = true)
        {
            //默认选中第一个
            bool isFirst = true;
            // Runs to the longer of data and pool. For example, 4 maps and 6 pooled rows fill rows
            // 0–3 and hide rows 4 and 5.
            for (int i = 0; i < list.Count || i < mapListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    var ts = list[i];
                    GameObject row = null;
                    if (i < mapListObj.Count)
                    {
                        row = mapListObj[i];
                    }
                    else
                    {
                        row = NGUITools.AddChild(mapListTable.gameObject, mapListMode);
                        mapListObj.Add(row);
                    }
                    row.SetActive(true);
                    ts.obj = row;
                    UIToggle toggle = row.GetComponent<UIToggle>();
                    // Setting a component's name renames its GameObject, so each row is named
                    // after its map; the deferred search below relies on this.
                    toggle.name = list[i].mapName;
                    if (ts.superMap != null)
                    {
                        // Child entries (those with a superMap) show only while their folder is
                        // open.
                        row.SetActive(ts.superMap.isOpen);
                    }
                    if (!isInit)
                    {
                        // On expansion the preselected map wins: only the child matching initMapId
                        // is selected, and initMapId is then cleared. Without a preselection, the
                        // first visible child is selected.
                        if (initMapId != 0)
                        {
                            if (ts.superMap != null && row.activeSelf && isFirst && initMapId == ts.mapId)
                            {
                                initMapId = 0;
                                toggle.value = true;
                                isFirst = false;
                            }
                        }
                        else if (ts.superMap != null && row.activeSelf && isFirst)
                        {
                            toggle.value = true;
                            isFirst = false;
                        }
                    }
                    else
                    {
                        //折叠列表去掉轮廓
                        if (ts.mapId == 0)
                        {
                            // Group 0 takes the folder out of the radio group, so it can be
                            // switched on and off without deselecting the chosen map.
                            toggle.group = 0;
                            NGUITools.SetActive(toggle.activeSprite, false);
                        }
                        //设置背景
                        UISprite bg = row.GetComponent<UISprite>();
                        UISprite bg2 = NGUITools.FindInChild<UISprite>(row, "sp");
                        if (ts.superMap != null)
                        {
                            bg.spriteName = "diban06";
                            bg2.spriteName = "diban07";
                        }
                        else
                        {
                            bg.spriteName = "diban05";
                            bg2.spriteName = "diban04";
                        }
                        var labName = NGUITools.FindInChild<UILabel>(row, "name");
                        labName.text = ts.mapName;

                        // Each handler captures its own ts, labName and the shared list.
                        // Rebuilding with isInit false therefore reuses the same list objects,
                        // whose isOpen flags control child visibility.
                        toggle.onStateChange = delegate (bool s)
                        {
                            if (s)
                            {
                                if (ts.mapId == 0)
                                {
                                    ts.isOpen = true;
                                    UpdateMapList(list, false);
                                }
                                else
                                {
                                    labName.color = ColorConst.WHITE_COLOR;
                                    // Team data for the new selection is requested right away and
                                    // arrives later through DataUpdatedWithParam code 1.
                                    selectMapID = (ts.mapId == MapParser.Instance.MapId) ? 0 : ts.mapId;
                                    Singleton<TeamControl>.Instance.GetTeamList(selectMapID);
                                    // If the previous map's row was hidden by a collapsed folder,
                                    // its toggle is forced off. optionCanBeNone is raised only for
                                    // that step, because otherwise the toggle refuses to drop the
                                    // group's last active option.
                                    if(curMap != null && curMap.obj.activeInHierarchy == false)
                                    {
                                        UIToggle toggle2 = curMap.obj.GetComponent<UIToggle>();
                                        toggle2.optionCanBeNone = true;
                                        toggle2.value = false;
                                        toggle2.optionCanBeNone = false;
                                    }
                                    curMap = ts;
                                    btn_match.SetActive(ts.is_match);
                                }
                                // The hint label is shown only for map id 60007, and is hidden for
                                // every other entry, folders included.
                                lab_text.SetActive(ts.mapId == 60007);
                            }
                            else
                            {
                                labName.color = ColorConst.Color1_color;
                                // The isOpen check stops a rebuild when a folder that was never
                                // expanded loses its state.
                                if (ts.mapId == 0 && ts.isOpen)
                                {
                                    ts.isOpen = false;
                                    UpdateMapList(list, false);
                                }
                            }
                        };

                        if (ts.superMap != null)
                        {
                            row.SetActive(ts.superMap.isOpen);
                            row.transform.localScale = new Vector3(0.9f,0.9f ,0.9f);
                        }
                    }
                }
                else
                {
                    mapListObj[i].SetActive(false);
                }
            }
            if (initMapId > 0)
            {
                // The preselection is delayed by a short timer. It first switches on the parent
                // folder's toggle, which expands it through the handler above, and then the map's
                // own toggle.
                vp_Timer.In(0.1f, delegate ()
                 {
                     foreach (var ts in list)
                     {
                         if (ts.mapId == initMapId)
                         {
                             // Several entries can share this id, so the target is picked by the
                             // row name set from mapName, and this branch does not scroll it into
                             // view.
                             if(initMapId == 60007)
                             {
                                 if (ts.obj.name == LanguageManager.GetWord("TeamView_300"))
                                 {
                                     if (ts.superMap != null)
                                     {
                                         UIToggle toggle = ts.superMap.obj.GetComponent<UIToggle>();
                                         toggle.value = true;
                                     }

                                     UIToggle toggle2 = ts.obj.GetComponent<UIToggle>();
                                     toggle2.value = true;
                                     break;
                                 }       
                             }
                             else
                             {
                                 if (ts.superMap != null)
                                 {
                                     UIToggle toggle = ts.superMap.obj.GetComponent<UIToggle>();
                                     toggle.value = true;
                                 }

                                 UIToggle toggle2 = ts.obj.GetComponent<UIToggle>();
                                 toggle2.value = true;
                                 OnCenter(ts.obj);
                                 break;
                             }                                                      
                         }
                     }
                 });
            }
            mapListTable.Reposition();
          
        }
        /// <summary>
        /// Scrolls a clipped panel so that obj moves into view. It does nothing for unclipped
        /// panels or when the row's negated y offset in panel space is below 220.
        /// </summary>
        private void OnCenter(GameObject obj)
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(obj);
            if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
            {
                UIScrollView sv = panel.GetComponent<UIScrollView>();
                // The negated local position of the row is the panel offset that would bring it to
                // the panel origin. The panel's current x is kept, so only vertical scrolling
                // happens.
                Vector3 co = -panel.cachedTransform.InverseTransformPoint(obj.transform.position);
                if (co.y < 220)
                {
                    return;
                }
                var local = panel.cachedTransform.localPosition;
                co.x = local.x;
                // SpringPanel animates toward the target at strength 100 instead of jumping there.
                SpringPanel.Begin(panel.cachedGameObject, co, 100f);//设置中心
            }
        }

        /// <summary>
        /// Uses the same pooled-row pattern as UpdateMapList, with snapshots from the list message.
        /// </summary>
        private void UpdateTeamList(List<PTeamSnapshot> list)
        {
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    var ts = list[i];
                    GameObject row = null;
                    if (i < teamListObj.Count)
                    {
                        row = teamListObj[i];
                    }
                    else
                    {
                        row = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(row);
                    }
                    row.SetActive(true);

                    //赋值
                    NGUITools.FindInChild<UILabel>(row, "name").text = ts.name;
                    NGUITools.FindInChild<UILabel>(row, "lvl").text = "Lv." + ts.lvl;
                    NGUITools.FindInChild<UILabel>(row, "job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)ts.job);
                    NGUITools.FindInChild<UILabel>(row, "num").text = ts.memberNum.ToString();
                    // The member count and capacity sit in two labels, so 2 of 4 reads as "2"
                    // followed by "/4".
                    NGUITools.FindInChild<UILabel>(row, "num/num").text = "/" + ts.memberSum;
                    //申请入队事件
                    NGUITools.FindInChild<Button>(row, "btn_join").onClick = delegate(GameObject o) {
                        Singleton<TeamControl>.Instance.ApplyTeam(ts.id);
                    };

                    //查看队伍信息
                    row.GetComponent<UIWidgetContainer>().onClick = delegate (GameObject o)
                    {
                        Singleton<TeamControl>.Instance.ViewTeamInfo(ts.id);
                    };
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            teamListGrid.Reposition();
        }

        /// <summary>
        /// Either opens this view with a map to preselect or, when the player is already in a team,
        /// skips it. In that case it optionally moves the team to initMapId, using the map's level
        /// from SysMapVo and the team's maxLvl, and then opens TeamInfoView.
        /// </summary>
        public void OpenView(uint initMapId = 0, bool OpenHView = false)
        {
            m_IsOpenHook = OpenHView;
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                this.initMapId = initMapId;
                base.OpenView();
            }
            else
            {
                if (initMapId != 0)
                {
                    SysMapVo data = BaseDataMgr.instance.GetDataById<SysMapVo>(initMapId);
                    Singleton<TeamControl>.Instance.ChangeMap(initMapId, (ushort)data.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                }
                Singleton<TeamInfoView>.Instance.OpenView(m_IsOpenHook);
                m_IsOpenHook = false;
            }
        }
        protected override void HandleBeforeCloseView()
        {
            // The base close logic runs before the follow-up views below are triggered.
            base.HandleBeforeCloseView();

            // While OtherCopyView is open, CopyMode is asked to refresh its hook-display monster
            // model.
            if (Singleton<OtherCopyView>.Instance.IsOpened)
            {
                Singleton<CopyMode>.Instance.DataUpdate(Singleton<CopyMode>.Instance.UPDATE_MONSTER_MODEL_IN_HOOK_SHOW);
            }
            // The flag is still set only when no TeamInfoView received it, which is what happens
            // after the mirror-team close path.
            if (m_IsOpenHook)
            {
                Singleton<TeamDungeonHookView>.Instance.OpenView();
            }
        }
    }
}
