/*
 * Runs a tabbed window of six function toggles that switch among four panels: a team dungeon list,
 * an idle hook-map carousel, a marriage dungeon page, and one daily dungeon page shared by three
 * daily tabs. Init renames each toggle to a panel id from CopyMode.SubTeamCopyList, and
 * OnStateChange parses that name, checks the open level and calls SetTyoe, which activates one
 * panel and refreshes it from its model singleton. Model events hooked in OnRegiest and unhooked
 * in OnRemove push fresh data into the panels. Buttons turn the current selection into team,
 * match, enter-map or sweep requests. LastOpenState, CopyMode.LastPanalID and
 * CopyMode.NowTeamToMap carry the chosen tab and map between calls, and almost every method relies
 * on the widgets and lists that Init fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.character;
using com.game.module.test;
using UnityEngine;
using com.game.module.Team;
using com.game.manager;
using com.game.data;
using Com.Game.Utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Copy;
using com.game.module.TeamDungeon;
using Com.Game.Module.TeamDungeon;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Love;
using com.game.module.RoleReborn;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.module.DungeonEnter;
using Com.Game.Module.Waiting;
using com.game.module.map;
using Com.Game.Module.TeamCopy;
using PCustomDataType;
using XLua;

///更新组队副本界面
[Hotfix]
public class SubTeamCopyView : SimpleView
{
    /// <summary>
    /// Tab kinds used by OpenByGuide and SetTyoe, numbered from 1. Gold, Refine and Polish all open
    /// the shared Daily panel and differ only in the panel id they map to: Gold, RefinePalace and
    /// GoldPalace.
    /// </summary>
    public enum SubTeamType
    {
        Team = 1,
        Guaji,
        Gold,
        Refine,
        Polish,
        Marry,
    }
    private SubTeamType SubType;

    private UIToggle ckb_Team;
    private UIToggle ckb_Guaji;
    private UIToggle ckb_Gold;
    private UIToggle ckb_Refine;
    private UIToggle ckb_Polish;
    private UIToggle ckb_Marry;

    /// <summary>
    /// Panel roots. Every branch of SetTyoe turns exactly one of Team, Daily, Marry and Hook on and
    /// the other three off.
    /// </summary>
    private GameObject Team;
    private GameObject Daily;
    private GameObject ckbList;
    private UILabel labTime;
    private UILabel labTip;
    private UILabel zanNum;
    /// <summary>
    /// Besides getting its click handler, this button is handed to WaitingView.DelayOpenView when a
    /// single match starts.
    /// </summary>
    public Button btnSingleMatch;
    private Button btnMultiMatch;
    private ItemAsynCreater _itemList;
    private UIScrollView copyListScrollView;
    private ItemAsynCreater tabList;
    private GameObject matching;
    private UILabel matchTime;
    /// <summary>
    /// The highlighted team dungeon entry. ChangeSelectItem sets it only for an entry whose IsOpen
    /// is true, so it can be null, and then the match and go buttons do nothing.
    /// </summary>
    public TeamCopyItem selectCopyItem;
    private Button btn_Go;

    #region 挂机副本
    /// <summary>
    /// Number of function toggles read under the "function" root. Init expects children named "0"
    /// to "5" and at least this many entries in CopyMode.SubTeamCopyList.
    /// </summary>
    private static int functionNum = 6;
    private GameObject Hook;
    private UILabel lab_time;
    private GameObject m_matching;
    private Button btn_MatchCancel;
    private UIScrollView m_scrollview;
    private UIGrid m_grid;
    private GameObject m_GridItem;
    /// <summary>
    /// Parallel lists: m_GridTog[i] is the toggle found on m_GridItems[i]. UpdateItem appends to
    /// both together and reuses existing entries on later refreshes, so the two stay the same
    /// length.
    /// </summary>
    private List<TeamHookItem> m_GridItems;
    private List<UIToggle> m_GridTog;
    private ItemContainer m_ic;
    /// <summary>
    /// Index of the last hook map whose level the player meets, written by UpdateItem. The grid
    /// reposition callback scrolls to this map and selects it.
    /// </summary>
    private int m_MaxIndex;
    /// <summary>
    /// Index into m_Maps of the selected hook map. The Hook buttons read m_Maps[m_SelectIndex].id,
    /// so it must stay below m_Maps.Count.
    /// </summary>
    private int m_SelectIndex;
    private List<SysMapVo> m_Maps;
    private Camera uiCamera;
    /// <summary>
    /// One horizontal scroll target per daily row, indexed 0 to 7 by MoveToNowCanFight_D, to match
    /// the eight DailyCopyItem rows built in Init.
    /// </summary>
    private static float[] MoveGroup = new float[]{-303, -303 ,-469, -679, -887, -1135,-1325,-1325}; //滑动组队副本滚动条
    #endregion

    #region 姻缘副本
    private GameObject Marry;
    private UILabel M_Time;
    private UILabel Marry_Rule;
    private Button btn_LoveTeam;
    private Button btn_GoTo;
    private UIGrid LoveRewardGrid;
    /// <summary>
    /// Four reward slots for the marriage page, filled in Init from the Reward children "0" to "3".
    /// </summary>
    private List<ItemContainer> LoveReward = new List<ItemContainer >();
    private UILabel OpenLevel;
    #endregion

    #region 日常副本
    private UIScrollView mScrollView;
    private UIGrid DailyGrid;

    /// <summary>
    /// Eight daily rows and their toggles, added in the same order in Init. DailyTogList[i]
    /// therefore belongs to DailyItemllist[i], and its GameObject name is the string of i.
    /// </summary>
    private List<DailyCopyItem> DailyItemllist = new List<DailyCopyItem>();
    private List<ItemContainer> DailyReward = new List<ItemContainer>();
    private UIGrid D_RewardGrid;

    private List<UIToggle> DailyTogList = new List<UIToggle>();
    private Button btn_go;
    private Button btn_team;
    private Button btn_about;

    private Button D_btn_Start;
    private Button D_btn_Sweep;

    private UILabel D_Time;
    private UILabel rule;
    private UILabel lab_Reward;

    #endregion

    /// <summary>
    /// Function toggles in child-name order. Init renames each one to its panel id, and
    /// OnStateChange, ShowByType, OnFirstShow and UpdateFunctionHhhdState read that name back.
    /// </summary>
    private List<UIToggle> FunctionList = new List<UIToggle>();

    /// <summary>
    /// Scratch state for the marriage buttons. GoIntoCopy and TeamWithMyLover rebuild both from
    /// TeamMode.MyTeamInfo at their start.
    /// </summary>
    private PTeam MyTeam;
    private List<ulong> MenberList;

    /// <summary>
    /// Disposes the hook entries that UpdateItem cloned before dropping them. The other lists only
    /// drop their references, because their objects are found in the prefab rather than created by
    /// this view.
    /// </summary>
    public override void Clear()
    {
        #region 挂机副本
        for (int i = 0; i < m_GridItems.Count; i++)
        {
            m_GridItems[i].DisPose();
        }
        m_GridItems.Clear();
        m_GridTog.Clear();
        #endregion
        LoveReward.Clear();

        DailyItemllist.Clear();
        DailyReward.Clear();
        DailyTogList.Clear();

        base.Clear();
    }

    /// <summary>
    /// Finds every widget once and wires all handlers. The function toggles are labelled and
    /// renamed by position from CopyMode.SubTeamCopyList, so toggle i shows entry i.
    /// </summary>
    protected override void Init()
    {
        ckbList = FindChild("function");
        for (int i = 0; i < functionNum; i++)
        {
            UIToggle tog = NGUITools.FindInChild<UIToggle>(ckbList, i.ToString());
            FunctionList.Add(tog);
        }
        for (int i = 0; i < FunctionList.Count; i++)
        {
            // Indexed by toggle position, so the list needs at least functionNum entries.
            SysGuideLimitVo vo = Singleton<CopyMode>.Instance.SubTeamCopyList[i];

            UIToggle ckb = FunctionList[i];
            // The toggle's name becomes its panel id. Later code compares these names to PanalID
            // values and parses them with int.Parse, so the name must stay numeric.
            ckb.name = vo.ID.ToString();

            UILabel name = ckb.FindInChild<UILabel>("bg/name");

            string msg = vo.name;

            // The highlighted and the background label both get the same text, so the tab reads
            // the same whether it is on or off.
            FunctionList[i].FindInChild<UILabel>("highlight/name").text = msg;
            name.text = msg;

            ckb.onStateChange = OnStateChange;
        }

        #region 挂机副本
        Hook = FindChild("Hook");
        m_matching = NGUITools.FindChild(Hook, "matching");
        // The matching overlay starts hidden. Its cancel button asks TeamCopyMode to stop matching
        // and then hides the overlay again.
        m_matching.SetActive(false);
        btn_MatchCancel = NGUITools.FindInChild<Button>(m_matching, "btn_cel");
        btn_MatchCancel.onClick = (o) =>
        {
            Singleton<TeamCopyMode>.Instance.CancelMatch();
            m_matching.SetActive(false);
        };
        lab_time = NGUITools.FindInChild<UILabel>(Hook, "lab_time");
        m_ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Hook, "item")).initContainer();
        m_scrollview = NGUITools.FindInChild<UIScrollView>(Hook, "scrollview");
        m_grid = NGUITools.FindInChild<UIGrid>(Hook, "scrollview/grid");
        m_GridItem = NGUITools.FindChild(Hook, "scrollview/grid/item");
        // This grid item is only a template. It is hidden here and cloned under the grid by
        // UpdateItem through NGUITools.AddChild.
        m_GridItem.SetActive(false);
        m_GridItems = new List<TeamHookItem>();
        m_GridTog = new List<UIToggle>();
        //进入副本
        NGUITools.FindInChild<Button>(Hook, "btn_go").onClick = (o) =>
        {
            // UpdateInfo shows sum - times as the remaining count out of sum, so equal values mean
            // no runs are left. For example, sum 5 and times 5 shows the message and stops here.
            if (Singleton<TeamDungeonModel>.Instance.m_HookTime.sum == Singleton<TeamDungeonModel>.Instance.m_HookTime.times)
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_200"));
                return;
            }
            // Solo entry is refused while the player is in a team. Team entry goes through
            // btn_team instead.
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_300"));
                return;
            }
            Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)m_Maps[m_SelectIndex].id);
            ViewManager.CloseAllView();
        };
        //完善队伍
        NGUITools.FindInChild<Button>(Hook, "btn_team").onClick = (o) =>
        {
            // Without a team: hide the 3D monster models first, set OtherCopyView._isDestory to
            // false, and open the team window for the selected hook map.
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                CloseAllModel();
                Singleton<OtherCopyView>.Instance._isDestory = false;
                Singleton<TeamView>.Instance.OpenView((uint)m_Maps[m_SelectIndex].id, false);
                return;
            }
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                // A leader who is alone in the team gets a confirm dialog before the team map is
                // changed and entry is requested. With two or more members the same three steps
                // run at once. A non-leader only gets a message.
                if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Count <= 1)
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("SubTeamCopyView_400"), LanguageManager.GetWord("SubTeamCopyView_500"), delegate()
                    {
                        Singleton<TeamControl>.Instance.ChangeMap((uint)m_Maps[m_SelectIndex].id, (ushort)m_Maps[m_SelectIndex].lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                        Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)m_Maps[m_SelectIndex].id);
                        ViewManager.CloseAllView();
                    });
                }
                else
                {
                    Singleton<TeamControl>.Instance.ChangeMap((uint)m_Maps[m_SelectIndex].id, (ushort)m_Maps[m_SelectIndex].lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                    Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)m_Maps[m_SelectIndex].id);
                    ViewManager.CloseAllView();
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_600"));
            }
        };
        //关于
        NGUITools.FindInChild<Button>(Hook, "btn_about").onClick = (o) =>
        {
            // Without a team this starts matching, with mode 1, for the selected map. With a team
            // it checks member levels first. A leader whose team targets another map gets a
            // message and the team info window; in every other team case nothing is sent.
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                Singleton<TeamCopyMode>.Instance.Match(1, (uint)m_Maps[m_SelectIndex].id);
            }
            else
            {
                if (!CheckTeamOk((uint)m_Maps[m_SelectIndex].id)) return;
                if (Singleton<TeamMode>.Instance.IsLeader())
                {
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId != m_Maps[m_SelectIndex].id)
                    {
                        MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_700"));
                        Singleton<TeamInfoView>.Instance.OpenView(Singleton<TeamMode>.Instance.MyTeamInfo, Singleton<TeamMode>.Instance.ExpAddRate, true);
                        return;
                    }
                    return;
                }

                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_800"), MessageManager.ShowType.NORMAL);
                return;
            }
        };
        #endregion

        #region 姻缘副本
        Marry = FindChild("Marry");
        M_Time = NGUITools.FindInChild<UILabel>(Marry, "Time");
        OpenLevel = NGUITools.FindInChild<UILabel>(Marry, "OpenLevel");
        Marry_Rule = NGUITools.FindInChild<UILabel>(Marry, "rule");
        btn_LoveTeam = NGUITools.FindInChild<Button>(Marry, "btn_Team");
        btn_LoveTeam.onClick = TeamWithMyLover;
        btn_GoTo = NGUITools.FindInChild<Button>(Marry, "btn_Go");
        btn_GoTo.onClick = GoIntoCopy;
        LoveRewardGrid = NGUITools.FindInChild<UIGrid>(Marry, "Reward");
        // The Reward children "0" to "3" give four slots. SetLoveCopyReward later hides the slots
        // beyond the configured reward count.
        for (int i = 0; i < 4; i++)
        {
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Marry, "Reward/" + i.ToString())).initContainer();
            ic.initContainer();
            LoveReward.Add(ic);
        }
        #endregion

        #region 全队副本
        Team = FindChild("Team");
        btnSingleMatch = NGUITools.FindInChild<Button>(Team, "btn_SingleMatch");
        btnSingleMatch.FindInChild<UILabel>("label").text = LanguageManager.GetWord("TeamCopyView_800");
        btnMultiMatch = NGUITools.FindInChild<Button>(Team, "btn_MultiMatch");

        btnSingleMatch.onClick = SingleMatchOnClick;
        btnMultiMatch.onClick = MultiMatchOnClick;

        labTime = NGUITools.FindInChild<UILabel>(Team, "num");

        labTip = NGUITools.FindInChild<UILabel>(Team, "tip");
        NGUITools.SetActive(labTip, true);

        // Pooled tab list for dungeon groups. ResetTab takes items from it by index, and the child
        // named "item" is the template.
        tabList = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(Team, "left/panel/grid"));
        tabList.itemTemplete = NGUITools.FindChild(tabList.gameObject, "item");

        _itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(Team, "scrollView/grid"));
        _itemList.itemTemplete = NGUITools.FindChild(Team, "scrollView/grid/item");

        copyListScrollView = NGUITools.FindInChild<UIScrollView>(Team, "scrollView");
        // The SpringPanel lets LeftOn animate the list. Hooking onReposition to ResetPosition puts
        // the scroll view back at its start every time the entries are laid out again.
        copyListScrollView.gameObject.AddComponent<SpringPanel>();
        _itemList.grid.onReposition = copyListScrollView.ResetPosition;

        zanNum = NGUITools.FindInChild<UILabel>(Team, "zan");
        // The praise label stays hidden until showZanNum sees a count above zero.
        NGUITools.SetActive(zanNum, false);
        #endregion

        #region 日常副本
        Daily = FindChild("Daily");
        mScrollView = NGUITools.FindInChild<UIScrollView>(Daily, "Items");
        DailyGrid = NGUITools.FindInChild<UIGrid>(Daily, "Items/Grid");
        for (int i = 0; i < 4; i++)
        {
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Daily, "Reward/" + i.ToString())).initContainer();
            ic.initContainer();
            DailyReward.Add(ic);
        }
        // Eight daily rows, each found by its index name. All start hidden, and DailyItemShow
        // activates one row per configured map of the chosen panel.
        for (int i = 0; i < 8; i++)
        {
            DailyCopyItem item = NGUITools.AddMissingComponent<DailyCopyItem>(NGUITools.FindChild(DailyGrid.gameObject, i.ToString()));
            item.Init();
            item.gameObject.SetActive(false);
            UIToggle tog = item.GetComponent<UIToggle>();
            this.DailyItemllist.Add(item);
            this.DailyTogList.Add(tog);
        }
        D_btn_Start = NGUITools.FindInChild<Button>(Daily, "btn_Start");
        D_btn_Sweep = NGUITools.FindInChild<Button>(Daily, "btn_Sweep");
        D_RewardGrid = NGUITools.FindInChild<UIGrid>(Daily, "Reward");
        btn_go = NGUITools.FindInChild<Button>(Daily, "btn_go");
        btn_team = NGUITools.FindInChild<Button>(Daily, "btn_team");
        btn_about = NGUITools.FindInChild<Button>(Daily, "btn_about");

        btn_go.onClick = OnDaily_goClick;
        btn_team.onClick = OnDaily_teamClick;
        btn_about.onClick = OnDaily_aboutClick;

        D_btn_Start.onClick = OnDailyStartClick;
        // Start and sweep buttons begin hidden. Their handlers still depend on isCanSweep and on
        // the selected daily toggle.
        D_btn_Start.SetActive(false);
        D_btn_Sweep.onClick = OnDailySweepClick;
        D_btn_Sweep.SetActive(false);

        D_Time = NGUITools.FindInChild<UILabel>(Daily, "Time");
        rule = NGUITools.FindInChild<UILabel>(Daily, "rule");
        lab_Reward = NGUITools.FindInChild<UILabel>(Daily, "lab_Reward");
        #endregion
    }

    /// <summary>
    /// Does real work only after a return from a dungeon, when CopyMode.isOpenViewAfterCopy is set.
    /// It refreshes the panel recorded in CopyMode.LastPanalID, then clears the flag so a normal
    /// open skips all of this.
    /// </summary>
    protected override void HandleOnShow()
    {
        if (Singleton<CopyMode>.Instance.isOpenViewAfterCopy)
        {
            if (Singleton<CopyMode>.Instance.LastPanalID == 62)//组队副本
            {
                UpdateTip();
                Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
            }
            else if (Singleton<CopyMode>.Instance.LastPanalID == 206)//姻缘副本
            {
                Singleton<LoveControl>.Instance.GetFlag();
                UpdateMarryBtnState();
                InitLoveCopyInfo(206);
                SetLoveCopyReward(206);
            }
            else if (Singleton<CopyMode>.Instance.LastPanalID == 332)//挂机副本
            {
                // Same hook setup as SetTyoe for Guaji: set the goods item, take the UI camera,
                // rebuild the map list, and re-arm the reposition callback.
                m_ic.setGoods(900000, 0, true);
                m_ic.updateGoodsSprite(true);
                uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
                UpdateInfo();
                m_grid.onReposition = delegate()
                {
                    // Example: with m_MaxIndex 3 the view shifts by minus the x of item 2 and item
                    // 3 becomes selected. RestrictWithinBounds then eases the view back inside the
                    // scroll limits on the horizontal axis only.
                    if (m_MaxIndex >= 1)
                    {
                        m_scrollview.MoveRelative(new Vector3(m_GridItems[m_MaxIndex - 1].transform.localPosition.x * -1, 0f, 0f));
                        m_scrollview.RestrictWithinBounds(false, true, false);
                        m_SelectIndex = m_MaxIndex;
                        UpdateSelect();
                    }
                    else
                    {
                        m_scrollview.MoveRelative(new Vector3(m_GridItems[0].transform.localPosition.x * -1, 0f, 0f));
                        m_scrollview.RestrictWithinBounds(false, true, false);
                        m_SelectIndex = 0;
                        UpdateSelect();
                    }
                };
            }
            else if(Singleton<CopyMode>.Instance.LastPanalID != 0)
            {
                Singleton<DailyDungeonMode>.Instance.DataUpdate((int)DailyDungeonMode.Code.GetDailyInfo);
            }
        }
        Singleton<CopyMode>.Instance.isOpenViewAfterCopy = false;
    }

    /// <summary>
    /// Sets the "hhhd" marker on each function toggle. If the toggle's map subtype has a DailyDic
    /// entry, the marker shows only when the subtype is in TeamSubList and remain is non-zero.
    /// Otherwise the hook tab follows isShowHookRedTips and the team tab follows
    /// isShowTeamCopyRedTips, and any other tab keeps its current state.
    /// </summary>
    private void UpdateFunctionHhhdState()
    {
        for (int i = 0; i < FunctionList.Count; i++)
        {
            UISprite redTip = NGUITools.FindInChild<UISprite>(FunctionList[i].gameObject, "hhhd");

            // The toggle name holds a panel id, so it is parsed and turned into a map subtype
            // before the dictionary lookup.
            if (Singleton<DailyDungeonMode>.Instance.DailyDic.ContainsKey((byte)Singleton<DailyDungeonMode>.Instance.GetMapSubType(int.Parse(FunctionList[i].name))))
            {
                if (DailyDungeonMode.TeamSubList.Contains(Singleton<DailyDungeonMode>.Instance.GetMapSubType(int.Parse(FunctionList[i].name))) &&
                    Singleton<DailyDungeonMode>.Instance.DailyDic[(byte)Singleton<DailyDungeonMode>.Instance.GetMapSubType(int.Parse(FunctionList[i].name))].remain != 0)
                {
                    NGUITools.SetActive(redTip, true);
                }
                else
                {
                    NGUITools.SetActive(redTip, false);
                }
            }
            else if (int.Parse(FunctionList[i].name) == (int)CopyMode.PanalID.TeamGuaJi)
            {
                if (Singleton<TeamDungeonModel>.Instance.isShowHookRedTips)
                {
                    NGUITools.SetActive(redTip, true);
                }
                else
                {
                    NGUITools.SetActive(redTip, false);
                }
            }
            else if (int.Parse(FunctionList[i].name) == (int)CopyMode.PanalID.TeamCopy)
            {
                if (Singleton<DailyDungeonMode>.Instance.isShowTeamCopyRedTips)
                {
                    NGUITools.SetActive(redTip, true);
                }
                else
                {
                    NGUITools.SetActive(redTip, false);
                }
            }
        }
    }

    /// <summary>
    /// Works on CopyMode.NowTeamToMap, which DailyItemShow sets to the chosen daily map; zero means
    /// no map is chosen yet. Without a team it starts matching with mode 1. With a team, a leader
    /// whose team already targets the map stops, and a non-leader gets a message.
    /// </summary>
    private void OnDaily_aboutClick(GameObject go)
    {
        if (Singleton<CopyMode>.Instance.NowTeamToMap == 0) return;
        if (!isCanSweep)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_900"));
            return;
        }
        if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
        {
            Singleton<TeamCopyMode>.Instance.Match(1, Singleton<CopyMode>.Instance.NowTeamToMap);
        }
        else
        {
            if (!CheckTeamOk(Singleton<CopyMode>.Instance.NowTeamToMap))
            {
                return;
            }
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                // The map record supplies the level passed to ChangeMap and the id compared with
                // the team's current target.
                var vo = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<CopyMode>.Instance.NowTeamToMap);
                if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId == vo.id)
                {
                    return;
                }
                // When CopyMode.isChangeMap is false, this call only sets it and returns. The map
                // change, the mode 2 match and the window close happen only on a call made while
                // the flag is already true.
                if (!Singleton<CopyMode>.Instance.isChangeMap)
                {
                    Singleton<CopyMode>.Instance.isChangeMap = true;
                    return;
                }
                Singleton<TeamControl>.Instance.ChangeMap((uint)vo.id, (ushort)vo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                Singleton<TeamCopyMode>.Instance.Match(2, Singleton<CopyMode>.Instance.NowTeamToMap);
                ViewManager.CloseAllView();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_1100"));
                return;
            }
        }
    }

    /// <summary>
    /// With no team it opens the team window for the daily map. A leader alone must confirm before
    /// the map change and entry. A leader with members passes the level check, retargets the team
    /// unless it already targets the map or isMirror is set, and then enters.
    /// </summary>
    private void OnDaily_teamClick(GameObject go)
    {
        if (Singleton<CopyMode>.Instance.NowTeamToMap == 0) return;
        if (!isCanSweep)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_1200"));
            return;
        }
        if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
        {
            Singleton<OtherCopyView>.Instance._isDestory = false;
            Singleton<TeamView>.Instance.OpenView(Singleton<CopyMode>.Instance.NowTeamToMap, false);
        }
        else
        {
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<CopyMode>.Instance.NowTeamToMap);
                if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Count <= 1)
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("SubTeamCopyView_1300"), LanguageManager.GetWord("SubTeamCopyView_1400"), delegate()
                    {
                        Singleton<TeamControl>.Instance.ChangeMap((uint)vo.id, (ushort)vo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                        Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)vo.id);
                        ViewManager.CloseAllView();
                    });
                }
                else
                {
                    if (!CheckTeamOk(Singleton<CopyMode>.Instance.NowTeamToMap))
                    {
                        return;
                    }
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId != Singleton<CopyMode>.Instance.NowTeamToMap && !Singleton<TeamMode>.Instance.MyTeamInfo.isMirror)
                    {
                        // Unlike the other ChangeMap calls in this view, the last argument here is
                        // the player's own level, not the team's maxLvl.
                        Singleton<TeamControl>.Instance.ChangeMap(Singleton<CopyMode>.Instance.NowTeamToMap, (ushort)vo.lvl, (ushort)MeVo.instance.Level);
                    }
                    Singleton<TeamDungeonControl>.Instance.RequestEnterMap(Singleton<CopyMode>.Instance.NowTeamToMap);
                    ViewManager.CloseAllView();
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_1600"));
                return;
            }
        }
    }

    /// <summary>
    /// Solo entry into the chosen daily map. It is refused while in a team and needs runs left, as
    /// isCanSweep shows.
    /// </summary>
    private void OnDaily_goClick(GameObject go)
    {
        if (Singleton<CopyMode>.Instance.NowTeamToMap == 0) return;
        if (!isCanSweep)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_1700"));
            return;
        }
        if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_1800"));
        }
        else
        {
            Singleton<TeamDungeonControl>.Instance.RequestEnterMap(Singleton<CopyMode>.Instance.NowTeamToMap);
            ViewManager.CloseAllView();
        }
    }

    /// <summary>
    /// 跳转到日常活动界面
    /// </summary>
    public void OpenByGuide(SubTeamType type)
    {
        // Shows the window first, then turns on the tab for the given type. Polish, and any value
        // not matched above, falls through to GoldPalace.
        base.Show();
        if (type == SubTeamType.Marry)
        {
            ShowByType((uint)CopyMode.PanalID.Love);
        }
        else if (type == SubTeamType.Team)
        {
            ShowByType((uint)CopyMode.PanalID.TeamCopy);
        }
        else if (type == SubTeamType.Gold)
        {
            ShowByType((uint)CopyMode.PanalID.Gold);
        }
        else if (type == SubTeamType.Guaji)
        {
            ShowByType((uint)CopyMode.PanalID.TeamGuaJi);
        }
        else if (type == SubTeamType.Refine)
        {
            ShowByType((uint)CopyMode.PanalID.RefinePalace);
        }
        else
        {
            ShowByType((uint)CopyMode.PanalID.GoldPalace);
        }
    }

    /// <summary>
    /// 检查队伍内成员等级是否达到地图等级
    /// </summary>
    /// <param name="MapId"></param>
    /// <returns></returns>
    public bool CheckTeamOk(uint MapId)
    {
        // Returns false when there is no team. Otherwise it stops at the first member below the
        // map's level, names that member in a message and returns false. Example: map level 60
        // with members at 65 and 58 names the second and returns false.
        if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
        {
            return false;
        }
        SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(MapId);
        foreach (PTeamMember item in Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.list)
        {
            if (item.lvl < vo.lvl)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("SubTeamCopyView_1900"), item.name));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Asks for confirmation when the entry's NeedFight is above the player's FightPoint, for
    /// example 50000 against 42000. Otherwise it matches at once. With no selected entry nothing
    /// happens.
    /// </summary>
    private void SingleMatchOnClick(GameObject go)
    {
        if (selectCopyItem != null)
        {
            if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), ConfirmView.OK_CANCEL, ConfirmSingleMatch, LanguageManager.GetWord("ConfirmView.Ok"),
                        null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmSingleMatch();
            }
        }
    }

    /// <summary>
    /// Same fight-point check as single matching, but the confirmed path opens the team window
    /// instead of starting a match.
    /// </summary>
    private void MultiMatchOnClick(GameObject go)
    {
        if (selectCopyItem != null)
        {
            if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"), ConfirmView.OK_CANCEL, ConfirmMultiMatch, LanguageManager.GetWord("ConfirmView.Ok"),
                         null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMultiMatch();
            }
        }
    }

    // 确认开始单人组队
    private void ConfirmSingleMatch()
    {
        // A leader first retargets the team to the selected dungeon map, passing the team's
        // maxLvl, and only then starts matching with mode 1. Non-leaders match directly.
        if (Singleton<TeamMode>.Instance.IsLeader())
        {
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)selectCopyItem.TeamCopyVo.id);
            Singleton<TeamControl>.Instance.ChangeMap((uint)vo.id, (ushort)vo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
        }
        Singleton<TeamCopyMode>.Instance.Match(1, (uint)selectCopyItem.TeamCopyVo.id);
        Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnSingleMatch });
    }

    // 确认多人组队
    private void ConfirmMultiMatch()
    {
        // This runs later as a confirm callback, so the selection is checked again at that point.
        if (selectCopyItem == null)
        {
            return;
        }
        Singleton<TeamView>.Instance.OpenView((uint)selectCopyItem.TeamCopyVo.id, false);
    }

    /// <summary>
    /// Same fight-point confirmation as the match buttons, leading into GotoCopy.
    /// </summary>
    private void btn_Go_Click(GameObject go)
    {
        if (selectCopyItem != null)
        {
            if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), ConfirmView.OK_CANCEL, GotoCopy, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                GotoCopy();
            }
        }
    }

    private void GotoCopy()
    {
        // In a team, this acts only when the team's map is the selected entry. For a map whose
        // type is 5 and subtype 2, the player at position 1 calls IntoMap and anyone else calls
        // TeamUrge. Any other map changes scene directly.
        if (Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo != null)
        {
            if (selectCopyItem.TeamCopyVo.id == (int)Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.mapId)
            {
                SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.mapId);
                if (vo.type == 5 && vo.subtype == 2)
                {
                    PTeamMember tTeam = Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.list.Find(m => (m.pos == 1 && m.id == MeVo.instance.Id));
                    if (tTeam != null)
                    {
                        Singleton<com.game.module.Team.TeamControl>.Instance.IntoMap(Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.mapId);
                    }
                    else
                    {
                        Singleton<com.game.module.Team.TeamControl>.Instance.TeamUrge();
                    }
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.mapId, true);
                }
            }
        }
        else
        {
            // Out of a team: marks isChangeCopy and asks TeamControl to change to the selected
            // dungeon map.
            Singleton<com.game.module.Team.TeamMode>.Instance.isChangeCopy = true;
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)selectCopyItem.TeamCopyVo.id);
            Singleton<com.game.module.Team.TeamControl>.Instance.ChangeMap((uint)selectCopyItem.TeamCopyVo.id, (ushort)vo.lvl, Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo.maxLvl);
        }
    }

    private void GoIntoCopy(GameObject go)
    {
        // Both the member list and the outsider count start fresh on every click.
        MenberList = new List<ulong>() { };
        int NumTeam = 0;
        if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
        {
            return;
        }
        MyTeam = Singleton<com.game.module.Team.TeamMode>.Instance.MyTeamInfo;
        // Collects every member id and counts those who are neither the player nor the partner
        // (loveId). Example: [player, partner] gives 2 ids and 0 others, which passes. [player,
        // partner, X] gives 1 other, which is refused.
        for (int i = 0; i < MyTeam.list.Count; i++)
        {
            MenberList.Add(MyTeam.list[i].id);
            if (MyTeam.list[i].id == MeVo.instance.Id || MyTeam.list[i].id == MeVo.instance.loveId)
            {
                continue;
            }
            NumTeam++;
        }
        // A team holding only the player gets its own message before the outsider check.
        if (MenberList.Count == 1)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2000"));
            return;
        }
        else if (NumTeam >= 1)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2100"));
            return;
        }
        // The fixed map id 19001 is used for the level lookup, the already-there check and the
        // entry request below.
        SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(19001);
        // Both the player and the partner must be in the team. Only the leader can retarget it,
        // and non-leaders get a message.
        if (MenberList.Contains(MeVo.instance.loveId) && MenberList.Contains(MeVo.instance.Id))
        {
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId == 19001)
                {
                    return;
                }
                // Same isChangeMap handling as the daily match button: a false flag is only set,
                // and the change and entry need a later call.
                if (!Singleton<CopyMode>.Instance.isChangeMap)
                {
                    Singleton<CopyMode>.Instance.isChangeMap = true;
                    return;
                }
                Singleton<TeamControl>.Instance.ChangeMap(19001, (ushort)vo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                Singleton<TeamDungeonControl>.Instance.RequestEnterMap(19001);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2200"));
                return;
            }
        }
    }

    /// <summary>
    /// Requires the marriage dungeon flag and a non-zero partner id. Members other than the player
    /// and the partner block the request. Otherwise the partner's chat role info is requested, with
    /// isOpenFriendView cleared, the same way with or without a team.
    /// </summary>
    private void TeamWithMyLover(GameObject go)
    {
        if (!Singleton<CopyMode>.Instance.loveCopyState)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2300"));
            return;
        }
        if (MeVo.instance.loveId == 0)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2400"));
            return;
        }
        int Num = 0;
        MenberList = new List<ulong>() { };
        MyTeam = null;
        if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
        {
            MyTeam = Singleton<TeamMode>.Instance.MyTeamInfo;
            for (int i = 0; i < MyTeam.list.Count; i++)
            {
                MenberList.Add(MyTeam.list[i].id);
                if (MyTeam.list[i].id == MeVo.instance.Id || MyTeam.list[i].id == MeVo.instance.loveId)
                {
                    continue;
                }
                Num++;
            }
            if (Num >= 1)
            {
                MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2500"));
                return;
            }
            Singleton<ChatMode>.Instance.requestChatRoleInfo(MeVo.instance.loveId, false);
            Singleton<ChatMode>.Instance.isOpenFriendView = false;
        }
        else
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(MeVo.instance.loveId, false);
            Singleton<ChatMode>.Instance.isOpenFriendView = false;
        }
    }

    /// <summary>
    /// Clears isShowTeamChange, so the next ChangeTeamTarget call returns early and re-arms the
    /// flag. Then it refreshes the markers and turns on the toggle whose name equals Type. If no
    /// name matches, no toggle changes.
    /// </summary>
    public void ShowByType(uint Type)
    {
        isShowTeamChange = false;

        UpdateFunctionHhhdState();

        for (int i = 0; i < FunctionList.Count; i++)
        {
            if (int.Parse(FunctionList[i].name) == Type)
            {
                FunctionList[i].value = true;
            }
        }
    }
    /// <summary>
    /// Starts as the first list entry's id. Show treats that value as "no tab chosen yet" and calls
    /// OnFirstShow instead of ShowByType.
    /// </summary>
    public uint _LastOpenState = (uint)Singleton<CopyMode>.Instance.SubTeamCopyList[0].ID;
    public uint LastOpenState
    {
        get
        {
            return this._LastOpenState;
        }
        set
        {
            // Every assignment, including the one in each SetTyoe branch, goes through CheckLog
            // before the value is stored.
            OpenLevelLimitManager.CheckLog((int)value);
            this._LastOpenState = value;
        }
    }

    /// <summary>
    /// The map chosen as the team target. In this class only ChangeTeamTarget writes it, and only
    /// for a team leader.
    /// </summary>
    public uint NowTeamSelectMapID;

    /// <summary>
    /// One-shot skip flag: ShowByType clears it, and ChangeTeamTarget sets it back while returning
    /// without work.
    /// </summary>
    private bool isShowTeamChange = true;
    /// <summary>
    /// Server record for the current daily panel's map subtype. DailyItemShow sets it, and D_Time
    /// and the sweep handler read it.
    /// </summary>
    private PTypeDungeonDaily MainInfo;

    /// <summary>
    /// True when the team's mapId is one of the panel's configured map_id values. Callers must make
    /// sure MyTeamInfo is not null first.
    /// </summary>
    private bool IsTrueTeamTarget(uint PanalID)
    {
        SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(PanalID);
        for (int i = 0; i < vo.map_id.Length; i++)
        {
            if (vo.map_id[i] == Singleton<TeamMode>.Instance.MyTeamInfo.mapId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Records MapID in NowTeamSelectMapID, but only for a team leader. It skips when the team
    /// already targets one of this panel's maps. It also skips for daily panels, meaning not the
    /// love map, the team copy or the hook panel, when the remaining count for the map's subtype is
    /// zero.
    /// </summary>
    public void ChangeTeamTarget(uint PanalID, uint MapID)
    {
        if (!isShowTeamChange)
        {
            isShowTeamChange = true;
            return;
        }
        if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
        {
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                if (IsTrueTeamTarget(PanalID))
                {
                    return;
                }
                SysGuideLimitVo vo1 = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(PanalID);
                // word and vo1 are built here, but only NowTeamSelectMapID is assigned at the end.
                string word = LanguageManager.GetWord("SubTeamCopyView_2600") + vo1.name;
                SysMapVo vo2 = BaseDataMgr.instance.GetDataById<SysMapVo>(MapID);
                if (MapID != (int)CopyMode.PanalID.LoveMap && PanalID != (int)CopyMode.PanalID.TeamCopy 
                    && PanalID != (int)CopyMode.PanalID.TeamGuaJi
                    && Singleton<DailyDungeonMode>.Instance.GetCopyInfoByType((byte)vo2.subtype).remain == 0)
                {
                    return;
                }
                NowTeamSelectMapID = MapID;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reacts only to a toggle turning on. The toggle's name picks the tab, and the open-level
    /// check runs with its second argument true. If the check fails, ShowByType(LastOpenState)
    /// turns the previous tab back on.
    /// </summary>
    private void OnStateChange(bool state)
    {
        if (state)
        {
            UIToggle tog = UIToggle.current;
            if (UIToggle.current.name == ((int)CopyMode.PanalID.TeamCopy).ToString())
            {
                if (OpenLevelLimitManager.CheckOpenState((int)CopyMode.PanalID.TeamCopy, true))
                {
                    SetTyoe(SubTeamType.Team);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (UIToggle.current.name == ((int)CopyMode.PanalID.TeamGuaJi).ToString())
            {
                if (OpenLevelLimitManager.CheckOpenState((int)CopyMode.PanalID.TeamGuaJi, true))
                {
                    SetTyoe(SubTeamType.Guaji);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (UIToggle.current.name == ((int)CopyMode.PanalID.Gold).ToString())
            {
                if (OpenLevelLimitManager.CheckOpenState((int)CopyMode.PanalID.Gold, true))
                {
                    SetTyoe(SubTeamType.Gold);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (UIToggle.current.name == ((int)CopyMode.PanalID.RefinePalace).ToString())
            {
                if (OpenLevelLimitManager.CheckOpenState((int)CopyMode.PanalID.RefinePalace, true))
                {
                    SetTyoe(SubTeamType.Refine);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (UIToggle.current.name == ((int)CopyMode.PanalID.GoldPalace).ToString())
            {
                if (OpenLevelLimitManager.CheckOpenState((int)CopyMode.PanalID.GoldPalace, true))
                {
                    SetTyoe(SubTeamType.Polish);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (UIToggle.current.name == ((int)CopyMode.PanalID.Love).ToString())
            {
                if (OpenLevelLimitManager.CheckOpenState((int)CopyMode.PanalID.Love, true))
                {
                    SetTyoe(SubTeamType.Marry);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
        }
    }

    /// <summary>
    /// Activates one of the four panels, stores the panel id in LastOpenState and refreshes that
    /// panel's data. The love and hook branches also retarget the team through ChangeTeamTarget;
    /// the daily branch does so inside DailyItemShow.
    /// </summary>
    public void SetTyoe(SubTeamType type)
    {
        if (type == SubTeamType.Team)
        {
            LastOpenState = (uint)CopyMode.PanalID.TeamCopy;
            // Only the hook panel needs the UI camera, so the other branches clear it.
            uiCamera = null;
            Team.SetActive(true);
            Daily.SetActive(false);
            Marry.SetActive(false);
            Hook.SetActive(false);
            UpdateTip();
            Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
        }
        else if (type == SubTeamType.Marry)
        {
            LastOpenState = (uint)CopyMode.PanalID.Love;
            uiCamera = null;
            Team.SetActive(false);
            Daily.SetActive(false);
            Marry.SetActive(true);
            Hook.SetActive(false);
            Singleton<LoveControl>.Instance.GetFlag();
            UpdateMarryBtnState();
            // 206 is the same love panel id HandleOnShow checks. It feeds both the rules text and
            // the reward lookup.
            InitLoveCopyInfo(206);
            SetLoveCopyReward(206);
            ChangeTeamTarget((uint)CopyMode.PanalID.Love, (uint)CopyMode.PanalID.LoveMap);
        }
        else if (type == SubTeamType.Guaji)
        {
            LastOpenState = (uint)CopyMode.PanalID.TeamGuaJi;
            Team.SetActive(false);
            Daily.SetActive(false);
            Marry.SetActive(false);
            Hook.SetActive(true);
            m_ic.setGoods(900000, 0, true);
            m_ic.updateGoodsSprite(true);
            uiCamera = Singleton<com.game.module.map.MapControl>.Instance.MyCamera.UiCamera;
            UpdateInfo();
            // The callback is assigned again each time the hook tab opens. At the next grid
            // reposition it scrolls to the furthest unlocked map and selects it.
            m_grid.onReposition = delegate()
            {
                if (m_MaxIndex >= 1)
                {
                    m_scrollview.MoveRelative(new Vector3(m_GridItems[m_MaxIndex - 1].transform.localPosition.x * -1, 0f, 0f));
                    m_scrollview.RestrictWithinBounds(false, true, false);
                    m_SelectIndex = m_MaxIndex;
                    UpdateSelect();
                }
                else
                {
                    m_scrollview.MoveRelative(new Vector3(m_GridItems[0].transform.localPosition.x * -1, 0f, 0f));
                    m_scrollview.RestrictWithinBounds(false, true, false);
                    m_SelectIndex = 0;
                    UpdateSelect();
                }
            };
            // Targets the hook map at the current m_SelectIndex, so m_Maps must be non-empty by
            // this point.
            ChangeTeamTarget((uint)CopyMode.PanalID.TeamGuaJi, (uint)m_Maps[m_SelectIndex].id);
        }
        else
        {
            uiCamera = null;
            Team.SetActive(false);
            Daily.SetActive(true);
            Marry.SetActive(false);
            Hook.SetActive(false);
            // PanalID stays 0 only for a type that none of the three daily branches handle. The
            // Daily panel is then shown without data, and LastOpenState becomes 0.
            uint PanalID = 0;
            if (type == SubTeamType.Gold)
            {
                PanalID = (uint)CopyMode.PanalID.Gold;
            }
            else if (type == SubTeamType.Refine)
            {
                PanalID = (uint)CopyMode.PanalID.RefinePalace;
            }
            else if (type == SubTeamType.Polish)
            {
                PanalID = (uint)CopyMode.PanalID.GoldPalace;
            }
            LastOpenState = PanalID;
            if (PanalID != 0)
            {
                DailyItemShow(PanalID);
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Without the love flag, the counter reads 0/1 and only the team-up button shows. With it, the
    /// counter reads 1/1, and the Go button replaces the team-up button only when the team already
    /// targets the first love map.
    /// </summary>
    private void UpdateMarryBtnState()
    {
        if (!Singleton<CopyMode>.Instance.loveCopyState)
        {
            M_Time.text = "0/1";
            btn_GoTo.SetActive(false);
            btn_LoveTeam.SetActive(true);
        }
        else
        {
            M_Time.text = "1/1";
            // If the love config row is missing, the buttons keep their previous state after the
            // counter update.
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>((int)CopyMode.PanalID.Love);
            if (vo == null)
            {
                return;
            }
            uint MapID = vo.map_id[0];
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId == MapID)
                {
                    btn_GoTo.SetActive(true);
                    btn_LoveTeam.SetActive(false);
                }
                else
                {
                    btn_GoTo.SetActive(false);
                    btn_LoveTeam.SetActive(true);
                }
            }
            else
            {
                btn_GoTo.SetActive(false);
                btn_LoveTeam.SetActive(true);
            }
        }
    }

    #region 资源副本
    /// <summary>
    /// Turns on the toggle at m_SelectIndex. The other toggles are not touched here.
    /// </summary>
    private void UpdateSelect()
    {
        for (int i = 0; i < m_GridItems.Count; i++)
        {
            if (i == m_SelectIndex)
            {
                m_GridTog[i].value = true;
            }
        }
    }

    private void UpdateTip()
    {
        // The double-time flag chooses between two texts, and both are wrapped by Color4Text.
        if (Singleton<TeamCopyMode>.Instance.IsDoubleTime)
        {
            labTip.text = ColorConst.Color4Text(DifferentManager.instance.GetTeamCopyDoubleText());
        }
        else
        {
            labTip.text = ColorConst.Color4Text(DifferentManager.instance.GetTeamCopyDoubleText2());
        }
    }
    #endregion

    private void InitLoveCopyInfo(uint panelID)
    {
        SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(panelID);
        Marry_Rule.text = vo.rules; //规则
    }

    /// <summary>
    /// Fills the four reward slots from the first row of rewards_bind of the SysDailyActivityVo for
    /// panelID and hides the rest. For example, three rewards show slots 0 to 2 and hide slot 3.
    /// The open-level label uses a fixed 115 followed by a language suffix.
    /// </summary>
    private void SetLoveCopyReward(uint panelID)
    {
        SysDailyActivityDungeonVo vo1 = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>((int)CopyMode.PanalID.Love);
        OpenLevel.text = "[5e4641]" + 115 + LanguageManager.GetWord("SubTeamCopyView_2700"); //开启等级
        SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(panelID);
        for (int i = 0; i < LoveReward.Count; i++)
        {
            ItemContainer ic = LoveReward[i];
            if (i < vo.rewards_bind[0].Length)
            {
                ic.setGoods(vo.rewards_bind[0][i], 0, true);
                ic.updateGoodsSprite(true);
                ic.SetActive(true);
            }
            else
            {
                ic.SetActive(false);
            }
        }
        // Repositioning after the hides closes the gaps left by inactive slots.
        LoveRewardGrid.Reposition();
    }

    /// <summary>
    /// Handles CopyMode's plain events. The love flag refreshes the marriage buttons. The two hook
    /// model codes show or hide the monster models only while the Hook panel is active.
    /// </summary>
    public void CopyUpdate(System.Object sender, int code)
    {
        if (code == Singleton<CopyMode>.Instance.UPDATE_LOVE_COPY_FLAG)
        {
            UpdateMarryBtnState();
        }
        else if (code == Singleton<CopyMode>.Instance.UPDATE_MONSTER_MODEL_IN_HOOK_SHOW)
        {
            if (Hook.activeSelf)
            {
                OpenAllModel();
            }
        }
        else if (code == Singleton<CopyMode>.Instance.UPDATE_MONSTER_MODEL_IN_HOOK_CLOSE)
        {
            if (Hook.activeSelf)
            {
                CloseAllModel();
            }
        }
    }

    #region 日常副本

    /// <summary>
    /// Comparison for List.Sort that orders entries by ascending mapid. Equal ids compare as 0.
    /// </summary>
    private int SortMapList(PDungeonDailyInfo a, PDungeonDailyInfo b)
    {
        if (a.mapid < b.mapid)
        {
            return -1;
        }
        else if (a.mapid == b.mapid)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// True when the current daily panel has runs left. DailyItemShow sets it, and all five daily
    /// buttons check it before acting.
    /// </summary>
    private bool isCanSweep = false;
    /// <summary>
    /// Panel id of the daily tab last drawn. The sweep and start buttons use it to resolve map ids
    /// and level limits.
    /// </summary>
    private uint NowPanelID;
    /// <summary>
    /// Draws the shared Daily panel for one panel id: rules text, rewards, one row per configured
    /// map, and the remaining-runs counter. It also picks the row to select, scrolls to it and sets
    /// CopyMode.NowTeamToMap from it, which the go, team and match buttons read.
    /// </summary>
    private void DailyItemShow(uint panelID)
    {
        NowPanelID = panelID;
        bool CanUse = true;
        SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(panelID);
        SysGuideLimitVo vo1 = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(panelID);
        this.rule.text = vo1.rules;
        string rewardText = string.Empty;
        // Builds a list of coloured item names separated by commas and ending in a full stop. For
        // example, names A and B give "A，B。" with colour tags around each part.
        if (vo.rewards_bind.Length > 0 && vo.rewards_bind[0].Length > 0)
        {
            D_RewardGrid.SetActive(true);
            for (int i = 0; i < vo.rewards_bind[0].Length; i++)
            {
                var data = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.rewards_bind[0][i]);
                if (i + 1 >= vo.rewards_bind[0].Length)
                {
                    rewardText = rewardText + ColorUtils.GetEquipColor(data.color, data.name) + "[5e4641]。[-]";
                }
                else
                {
                    rewardText = rewardText + ColorUtils.GetEquipColor(data.color, data.name) + "[5e4641]，[-]";
                }
            }
        }
        else
        {
            D_RewardGrid.SetActive(false);
        }
        SysDailyActivityDungeonVo vo2 = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(panelID);
        // The first configured map fixes the subtype used to fetch the server record for the whole
        // panel.
        SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(vo2.map_id[0]);
        if (mapVo != null)
        {
            MainInfo = Singleton<DailyDungeonMode>.Instance.GetCopyInfoByType((byte)mapVo.subtype);
            // Each configured map takes one row, so map_id may have at most eight entries.
            for (int i = 0; i < vo2.map_id.Length; i++)
            {
                DailyCopyItem item = DailyItemllist[i];
                // Sorting puts the server entries in ascending mapid order before they are matched
                // against the configured maps.
                if (MainInfo.mapList.Count >= 2)
                {
                    MainInfo.mapList.Sort(SortMapList);
                }
                item.gameObject.SetActive(true);
                // The server list holds one entry per map already reached. Rows below its count
                // get info; each one is first set by its own index, then again by the server entry
                // whose mapid equals this row's map.
                if (i < MainInfo.mapList.Count)
                {
                    item.SetInfo(i, vo2, CanUse);
                    for (int j = 0; j < MainInfo.mapList.Count; j++)
                    {
                        if (vo2.map_id[i] == MainInfo.mapList[j].mapid)
                        {
                            item.SetInfo(j, vo2, CanUse, MainInfo.mapList[j]);
                        }
                    }
                    // When all eight rows are below the server count, the last row is selected,
                    // scrolled to and set as the team target.
                    if (i == 7)
                    {
                        DailyTogList[7].value = true;
                        MoveToNowCanFight_D(7);
                        ChangeTeamTarget(panelID, vo2.map_id[7]);
                    }
                }
                else if (i == MainInfo.mapList.Count)
                {
                    // The row just past the server entries is the next one to play. It is scrolled
                    // to and supplies the reward preview.
                    MoveToNowCanFight_D(i);
                    if (MeVo.instance.Level >= vo2.need_lvl[i])
                    {
                        DailyTogList[i].value = true;
                        ChangeTeamTarget(panelID, vo2.map_id[i]);
                        Singleton<CopyMode>.Instance.NowTeamToMap = vo2.map_id[i];
                    }
                    else
                    {
                        // If the player is below this row's level, the previous row is selected
                        // instead; row 0 stays on itself. Example: 3 server entries and
                        // need_lvl[3] above the player's level selects row 2 and stores map_id[2]
                        // in NowTeamToMap.
                        DailyTogList[i > 0 ? i - 1 : i].value = true;
                        ChangeTeamTarget(panelID, vo2.map_id[i > 0 ? i - 1 : i]);
                        Singleton<CopyMode>.Instance.NowTeamToMap = vo2.map_id[i > 0 ? i - 1 : i];
                    }
                    SysMapVo vo44 = BaseDataMgr.instance.GetMapVo(vo2.map_id[i]);
                    // The preview rewards come from the memo1 field of this row's map record.
                    SetDailyReward(vo44.memo1);
                    item.SetInfo(i, vo2, CanUse);
                }
                else
                {
                    // Once CanUse turns false it stays false, so every row after the next-to-play
                    // row is drawn as unusable.
                    CanUse = false;
                    item.SetInfo(i, vo2, CanUse);
                }
            }
        }
        int MaxNum = Singleton<DailyDungeonMode>.Instance.GetTimesTotal(panelID);
        // Shown as remain/total. Example: remain 1 and total 3 reads "1/3".
        this.D_Time.text = MainInfo.remain + "/" + MaxNum;
        // Equivalent to remain above 0 for non-negative values. With total 3, remain 1 gives 2 <
        // 3, so true; remain 0 gives 3 < 3, so false.
        if ((MaxNum - MainInfo.remain) < MaxNum)
        {
            isCanSweep = true;
        }
        else
        {
            isCanSweep = false;
        }
        DailyGrid.Reposition();
    }

    /// <summary>
    /// Springs the daily list to the stored offset for the row, keeping a fixed 14 on y. The index
    /// must be 0 to 7, the length of MoveGroup.
    /// </summary>
    private void MoveToNowCanFight_D(int index)
    {
        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3 postion = new Vector3(MoveGroup[index], 14, 0);
            SpringPanel.Begin(mScrollView.panel.cachedGameObject, postion, 8f);
        }
    }

    #endregion

    /// <summary>
    /// Each subscription here has a matching removal in OnRemove, so the handlers stop when the
    /// view is removed.
    /// </summary>
    protected override void OnRegiest()
    {
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DateUpdateReward;
        Singleton<DailyDungeonMode>.Instance.dataUpdated += DataUpdate;

        Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
        Singleton<TeamCopyMode>.Instance.dataUpdatedWithParam += UpdateTeamCopyMode;
        Singleton<TeamMode>.Instance.dataUpdated += UpdateTeamCopyView;
        Singleton<TeamDungeonModel>.Instance.dataUpdated += Instance_dataUpdated;
        // TeamCopyMode's dataUpdated reaches both UpdateTeamCopyView and Instance_dataUpdated. The
        // latter acts only when the sender is TeamDungeonModel.
        Singleton<TeamCopyMode>.Instance.dataUpdated += Instance_dataUpdated;

        Singleton<CopyMode>.Instance.dataUpdatedWithParam += UpdateCopyMode;
        Singleton<CopyMode>.Instance.dataUpdated += CopyUpdate;
    }

    /// <summary>
    /// Removes exactly the handlers OnRegiest added, pair for pair.
    /// </summary>
    protected override void OnRemove()
    {
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DateUpdateReward;
        Singleton<DailyDungeonMode>.Instance.dataUpdated -= DataUpdate;

        Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
        Singleton<TeamCopyMode>.Instance.dataUpdatedWithParam -= UpdateTeamCopyMode;
        Singleton<TeamMode>.Instance.dataUpdated -= UpdateTeamCopyView;
        Singleton<TeamDungeonModel>.Instance.dataUpdated -= Instance_dataUpdated;
        Singleton<TeamCopyMode>.Instance.dataUpdated -= Instance_dataUpdated;

        Singleton<CopyMode>.Instance.dataUpdatedWithParam -= UpdateCopyMode;
        Singleton<CopyMode>.Instance.dataUpdated -= CopyUpdate;
    }

    /// <summary>
    /// Reopens the tab recorded in CopyMode.LastPanalID. If that id matches no toggle, the current
    /// tab stays selected.
    /// </summary>
    public void UpdateNewViewInfo()
    {
        ShowByType((uint)Singleton<CopyMode>.Instance.LastPanalID);
        UpdateFunctionHhhdState();
        base.Show();
    }

    /// <summary>
    /// Redraws the daily rows when DailyDungeonMode reports GetDailyInfo, using LastPanalID as the
    /// panel id. Zero means no tab is recorded, and then only the markers refresh.
    /// </summary>
    public void DataUpdate(object sender, int code)
    {
        if (sender == Singleton<DailyDungeonMode>.Instance && code == (int)DailyDungeonMode.Code.GetDailyInfo)
        {
            if (Singleton<CopyMode>.Instance.LastPanalID != 0)
            {
                DailyItemShow((uint)Singleton<CopyMode>.Instance.LastPanalID);
            }
            UpdateFunctionHhhdState();
        }
    }

    protected override void HandleOnHide()
    {
        // Clearing LastPanalID means later daily info updates no longer redraw rows until a panel
        // is recorded again.
        Singleton<CopyMode>.Instance.LastPanalID = 0;
    }

    
    /// <summary>
    /// A praise-count change from TeamCopyMode carries the affected entry, which then becomes the
    /// selection.
    /// </summary>
    private void UpdateTeamCopyMode(object sender, int code, object param)
    {
        if (sender == Singleton<TeamCopyMode>.Instance && code == TeamCopyMode.COPY_ZAN_NUM_CHANGE)
        {
            TeamCopyItem item = param as TeamCopyItem;
            ClickSelectItem(item);
        }
    }

    public void ClickSelectItem(TeamCopyItem item)
    {
        ChangeSelectItem(item);
    }

    /// <summary>
    /// Handles the reply to the partner query. In a team, a true state invites the partner with
    /// type 4 and opens the team info window. Without a team, a true state calls InviteMyLover. A
    /// false state shows a message in both cases.
    /// </summary>
    private void UpdateCopyMode(object sender, int code, object param)
    {
        if (code == Singleton<CopyMode>.Instance.UPDATE_LOVE_STATE)
        {
            bool state = (bool)param;
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                if (state)
                {
                    Singleton<TeamControl>.Instance.Invite(4, MeVo.instance.loveId);
                    Singleton<TeamInfoView>.Instance.OpenView(false);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2800"));
                    return;
                }
            }
            else
            {
                if (state)
                {
                    Singleton<TeamControl>.Instance.InviteMyLover();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_2900"));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the hook panel and the markers when TeamDungeonModel reports COPY_UPDATE. Events
    /// from TeamCopyMode reach this method but are ignored.
    /// </summary>
    private void Instance_dataUpdated(object sender, int code)
    {
        if (sender == Singleton<TeamDungeonModel>.Instance)
        {
            if (code == TeamDungeonModel.COPY_UPDATE)
            {
                UpdateInfo();
                UpdateFunctionHhhdState();

            }
        }
    }

    /// <summary>
    /// When LastOpenState still holds its initial value, OnFirstShow chooses a tab; otherwise the
    /// last opened tab is restored. Markers are refreshed before the base Show.
    /// </summary>
    public override void Show()
    {
        if (LastOpenState != (uint)Singleton<CopyMode>.Instance.SubTeamCopyList[0].ID)
        {
            ShowByType(LastOpenState);
        }
        else
        {
            OnFirstShow();
        }
        UpdateFunctionHhhdState();

        base.Show();
    }

    /// <summary>
    /// Turns on the first toggle whose panel passes the open-level check, with the second argument
    /// false, and stops there. If none passes, the first toggle is turned on anyway.
    /// </summary>
    private void OnFirstShow()
    {
        foreach (var item in FunctionList)
        {
            int Type = int.Parse(item.name);
            if (OpenLevelLimitManager.CheckOpenState(Type, false))
            {
                item.value = true;
                return;
            }
        }
        FunctionList[0].value = true;
    }


    #region 挂机

    /// <summary>
    /// Shows remaining hook runs as a coloured number, then a colour tag, then the total. Example:
    /// sum 5 and times 2 reads 3/5.
    /// </summary>
    private void UpdateInfo()
    {
        if (Singleton<TeamDungeonModel>.Instance.m_HookTime != null)
        {
            lab_time.text = string.Format("[1ABA00]{0}[-]{2}/{1}", (Singleton<TeamDungeonModel>.Instance.m_HookTime.sum - Singleton<TeamDungeonModel>.Instance.m_HookTime.times),
                Singleton<TeamDungeonModel>.Instance.m_HookTime.sum, "[5e4641]");
        }
        UpdateItem();
    }

    /// <summary>
    /// Rebuilds the hook carousel from the model's map list. Existing entries are reused by index,
    /// missing ones are cloned from the template, and each entry gets its name, level text, click
    /// handler and monster model.
    /// </summary>
    private void UpdateItem()
    {
        m_Maps = Singleton<TeamDungeonModel>.Instance.GetTeamHookCopy();
        for (int i = 0; i < m_Maps.Count; i++)
        {
            int index = i;
            bool isgray = false;
            TeamHookItem item;
            if (i < m_GridItems.Count)
            {
                item = m_GridItems[i];
            }
            else
            {
                item = new TeamHookItem();
                // A clone of the hidden template is added under the grid, and its TeamHookItem
                // component becomes the entry.
                item = NGUITools.AddMissingComponent<TeamHookItem>(NGUITools.AddChild(m_grid.gameObject, m_GridItem));
                UIToggle tog = NGUITools.FindInChild<UIToggle>(item.gameObject, null);
                m_GridItems.Add(item);
                m_GridTog.Add(tog);
            }
            item.Init();
            item.gameObject.SetActive(true);
            //副本名称
            NGUITools.FindInChild<UILabel>(item.gameObject, "lab_name").text = m_Maps[i].name;

            item.SetInfo(m_Maps[i]);

            // Builds the description for the preview monster. The fixed values set its type, fast
            // flag, name and hit points.
            MonsterVo vo = new MonsterVo();
            vo.Type = 101;
            vo.isFast = true;
            // The monster id is the first number parsed from the map's memo, or a fixed fallback
            // id when memo is empty.
            vo.monsterId = (uint)(m_Maps[i].memo.Length > 0 ? StringUtils.GetArrayStringToInt(m_Maps[i].memo)[0] : 930100);
            vo.Name = "monster";
            vo.CurHp = 100000;

            // A map above the player's level is marked grey, shows the lock text and loses its
            // click handler, so it cannot be selected.
            if (m_Maps[i].lvl > MeVo.instance.Level)
            {
                isgray = true;
                NGUITools.FindInChild<UILabel>(item.gameObject, "lab_lvl").text = string.Format(LanguageManager.GetWord("SubTeamCopyView_3000"), "[ee0001]", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(m_Maps[i].lvl));
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item.gameObject, "lab_txt"), true);
                NGUITools.FindInChild<Button>(item.gameObject, null).onClick = null;
            }
            else
            {
                isgray = false;
                // Maps are visited in list order, so m_MaxIndex ends at the last unlocked one.
                // With levels 10, 20, 40 and a player at 25, it ends at 1.
                m_MaxIndex = index;
                NGUITools.FindInChild<UILabel>(item.gameObject, "lab_lvl").text = string.Format(LanguageManager.GetWord("SubTeamCopyView_3100"), "[8b7560]", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(m_Maps[i].lvl));
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item.gameObject, "lab_txt"), false);
                // The click handler captures the loop copy index, so each entry selects its own
                // position.
                NGUITools.FindInChild<Button>(item.gameObject, null).onClick = delegate(GameObject o)
                {
                    m_SelectIndex = index;
                    UpdateSelect();
                };
            }
            // Runs when the model finishes loading. While OtherCopyView is open, it disables the
            // colliders and tints locked maps grey at alpha 0.8. LoadMonsterCallback then parents
            // and scales the model.
            vo.ModelLoadCallBack = delegate(com.elrinia.bases.display.BaseDisplay dp)
            {
                if (Singleton<OtherCopyView>.Instance.IsOpened)
                {
                    Color color = Color.white;
                    if (isgray)
                    {
                        color = Color.gray;
                        color.a = 0.8f;
                    }
                    var action = dp.GetMeByType<com.elrinia.bases.display.ActionDisplay>();
                    if (action!=null && action.BoxCollider != null)
                    {
                        action.BoxCollider.enabled = false;
                    }
                    if (dp.GoCloth != null)
                    {
                        dp.GoCloth.GetComponent<BoxCollider>().enabled = false;
                    }
                    ModelEffectManager.ShowSpriteColorEffect(dp.GoCloth, color);
                }
                LoadMonsterCallback(dp, vo.MonsterVO.model_radio, index);
            };
            // Each entry creates its model only once. Later refreshes reuse it, so the monster id
            // chosen above applies only on first creation.
            if (item.m_Model == null)
            {
                item.m_Model = MonsterDisplay.CreateMonster(vo);
                item.m_Model.GoBase.transform.parent = NGUITools.FindChild(item.gameObject, "modelpost").transform;
            }
        }
    }

    /// <summary>
    /// Hides every hook monster model, for example before the team window opens over this view.
    /// </summary>
    private void CloseAllModel()
    {
        for (int i = 0; i < m_GridItems.Count; i++)
        {
            m_GridItems[i].SetModelActive(false);
        }
    }

    public void OpenAllModel()
    {
        for (int i = 0; i < m_GridItems.Count; i++)
        {
            m_GridItems[i].SetModelActive(true);
        }
    }

    /// <summary>
    /// Disposes the loaded display if OtherCopyView has closed in the meantime. Otherwise it
    /// attaches the display to the entry's "modelpost", puts it on the "Mode" layer, and hands it
    /// to the entry.
    /// </summary>
    private void LoadMonsterCallback(com.elrinia.bases.display.BaseDisplay display, int model_radio, int index)
    {
        if (!Singleton<OtherCopyView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }
        display.GoBase.transform.parent = NGUITools.FindChild(m_GridItems[index].gameObject, "modelpost").transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        m_GridItems[index].Get_Model(display);
        float scale = 120;
        display.GoCloth.GetComponent<BoxCollider>().enabled = false;
        // Scale is 120 times model_radio percent: model_radio 100 gives 120, and 50 gives 60. The
        // model is then centred and turned 180 degrees about y.
        display.GoBase.transform.localScale = new Vector3(scale, scale, scale) * model_radio * 0.01f;
        display.GoBase.transform.localPosition = Vector3.zero;
        display.GoBase.transform.localRotation = Quaternion.Euler(0, 180, 0);
    }

    #endregion

    /// <summary>
    /// One handler serves TeamCopyMode, TeamMode and TeamDungeonModel codes, all compared as ints.
    /// C# rejects duplicate constant case labels, so these code values are all distinct.
    /// </summary>
    private void UpdateTeamCopyView(System.Object sender, int code)
    {
        switch (code)
        {
            case (int)TeamCopyMode.Code.MATCH_START:
                // Matching opens the shared matching window. Its cancel callback stops the match
                // and closes the window, and COPY_SUC closes it as well.
                Singleton<MatchingView>.Instance.OpenView(delegate()
                {
                    Singleton<TeamCopyMode>.Instance.CancelMatch();
                    Singleton<MatchingView>.Instance.CloseView();
                });
                Singleton<MatchingView>.Instance.content = LanguageManager.GetWord("TeamCopyView_700");
                break;
            case (int)TeamCopyMode.Code.COPY_SUC:
                Singleton<MatchingView>.Instance.CloseView();
                break;
            case (int)TeamCopyMode.Code.COPY_LIST:
                UpdateItemList();
                break;
            case (int)TeamCopyMode.Code.COPY_TIP_UPDATE:
                UpdateTip();
                break;
            case (int)TeamCopyMode.Code.COPY_ZAN_NUM:
                showZanNum();
                break;
            case (int)TeamCopyMode.Code.COPY_ZAN_NUM_CHANGE:
                showZanNum();
                break;
            case (int)TeamDungeonModel.Code.COPY_MAP_COMPLETED:
                UpdateFunctionHhhdState();
                break;
            case (int)TeamMode.Code.TEAM_UPDATE:
                UpdateFunctionHhhdState();
                break;
        }
    }

    /// <summary>
    /// Rebuilds one tab per group key from 1 to the group count and hides extra pooled tabs. While
    /// TeamCopyMode.group is -1, the first tab whose group the player cannot reach, or the last
    /// tab, sets the default group. With no groups it returns at once.
    /// </summary>
    private void ResetTab()
    {
        var tabCount = Singleton<TeamCopyMode>.Instance.dungeonDic.Count;
        if (tabCount <= 0)
        {
            return;
        }
        for (int i = tabCount; i < this.tabList.itemList.Count; i++)
        {
            this.tabList.itemList[i].SetActive(false);
        }
        for (int i = 1; i <= tabCount; i++)
        {
            List<PTeamDungeon> pTeamDungeon;
            // A group with no dungeons is skipped, so its pooled tab keeps its old contents.
            if (Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(i, out pTeamDungeon) && pTeamDungeon.Count > 0)
            {
                var toggle = tabList.GetPoolItem<UIToggle>(i - 1);
                if (!toggle.value)
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(toggle.gameObject, "label");
                    if (label != null)
                    {
                        label.color = Color.white;
                    }
                }
                toggle.name = i.ToString();
                var item = pTeamDungeon[0];
                var teamDungeonVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(item.id);
                var mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(item.id);
                NGUITools.FindInChild<UILabel>(toggle.gameObject, "hightlight/label").text = teamDungeonVo.group_name;
                NGUITools.FindInChild<UILabel>(toggle.gameObject, "background/label").text = teamDungeonVo.group_name;
                toggle.onStateChange = OnTabChange;
                // Example: group levels 30, 60, 90 with a player at 50 stop at group 2 and set
                // group 1. A player at 95 reaches the last group and sets 3. Level 20 stops at
                // group 1 and sets 0.
                if (MeVo.instance.Level < mapVo.lvl || i == tabCount)
                {
                    if (Singleton<TeamCopyMode>.Instance.group == -1)
                    {
                        if (i == tabCount && MeVo.instance.Level >= mapVo.lvl)
                        {
                            Singleton<TeamCopyMode>.Instance.group = i;
                        }
                        else
                        {
                            Singleton<TeamCopyMode>.Instance.group = i - 1;
                        }
                    }
                }
            }
        }
        tabList.Reposition();
    }

    /// <summary>
    /// Turning a tab on loads the group named on it.
    /// </summary>
    private void OnTabChange(bool state)
    {
        if (state)
        {
            ChangeGroup(int.Parse(UIToggle.current.name));
        }
    }

    private void UpdateItemList()
    {
        ResetTab();
        OpenTheNextCopy();
    }

    /// <summary>
    /// Selects a tab and loads a group after the list arrives. When a last dungeon id is known, tab
    /// NextGroup - 1 is turned on and the group comes from GetCopyGroupByID, falling back to
    /// NextGroup - 1. Otherwise NextGroup 0 selects the first tab and group 1, and any other value
    /// selects tab NextGroup - 1 and group NextGroup.
    /// </summary>
    private void OpenTheNextCopy()
    {
        if (tabList.itemList.Count > 0)
        {
            if (Singleton<TeamCopyMode>.Instance.LastTeamCopyID != 0)
            {
                tabList.itemList[Singleton<TeamCopyMode>.Instance.NextGroup - 1].GetComponent<UIToggle>().value = true;
                List<int> grouplist = Singleton<TeamCopyMode>.Instance.GetCopyGroupByID(Singleton<TeamCopyMode>.Instance.LastTeamCopyID);
                if (grouplist.Count == 0)
                {
                    ChangeGroup(Singleton<TeamCopyMode>.Instance.NextGroup - 1);
                }
                else
                {
                    ChangeGroup(grouplist[0]);
                }
            }
            else
            {
                if (Singleton<TeamCopyMode>.Instance.NextGroup == 0)
                {
                    tabList.itemList[0].GetComponent<UIToggle>().value = true;
                    ChangeGroup(1);
                }
                else
                {
                    tabList.itemList[Singleton<TeamCopyMode>.Instance.NextGroup - 1].GetComponent<UIToggle>().value = true;
                    ChangeGroup(Singleton<TeamCopyMode>.Instance.NextGroup);
                }
            }
        }
    }

    /// <summary>
    /// Stores the group, then fills pooled entries from dungeonDic and hides the spare ones. It
    /// updates the remaining-times label and picks the selection. A group missing from dungeonDic
    /// or with no dungeons returns before anything is redrawn.
    /// </summary>
    private void ChangeGroup(int group, int move = 0)
    {
        Singleton<TeamCopyMode>.Instance.group = group;

        List<PTeamDungeon> items;
        Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(Singleton<TeamCopyMode>.Instance.group, out items);

        if (items == null || items.Count == 0)
        {
            return;
        }

        int allCount = items.Count;
        for (int i = allCount; i < this._itemList.itemList.Count; i++)
        {
            this._itemList.itemList[i].SetActive(false);
        }
        for (int i = 0; i < allCount; i++)
        {
            TeamCopyItem item = this._itemList.GetPoolItem<TeamCopyItem>(i);
            item.Set(items[i]);
        }
        this._itemList.Reposition();

        labTime.text = ColorConst.Color4Text(LanguageManager.GetWord("TeamCopyView_500")) + "[2251ff]"
                + Singleton<TeamCopyMode>.Instance.remainTime + "/" + Singleton<TeamCopyMode>.Instance.maxTime + "[-]";

        // With move 0, the next group scrolls to NextCount and selects that entry, and any other
        // group selects its first entry. A non-zero move selects that index directly.
        if (group == Singleton<TeamCopyMode>.Instance.NextGroup && move == 0)
        {
            LeftOn(Singleton<TeamCopyMode>.Instance.NextCount);
            ChangeSelectItem(this._itemList.itemList[Singleton<TeamCopyMode>.Instance.NextCount].GetComponent<TeamCopyItem>());
        }
        else if (group != Singleton<TeamCopyMode>.Instance.NextGroup && move == 0)
        {
            ChangeSelectItem(this._itemList.itemList[0].GetComponent<TeamCopyItem>());
        }
        else
        {
            ChangeSelectItem(this._itemList.itemList[move].GetComponent<TeamCopyItem>());
        }
    }

    /// <summary>
    /// A non-zero MapID retargets the team first. The old selection is always cleared, and the new
    /// item is kept only if IsOpen, so a locked item leaves nothing selected.
    /// </summary>
    private void ChangeSelectItem(TeamCopyItem item)
    {
        if (item.MapID != 0)
        {
            ChangeTeamTarget((uint)CopyMode.PanalID.TeamCopy, item.MapID);
        }
        if (selectCopyItem != null)
        {
            selectCopyItem.Selected(false);
            selectCopyItem = null;
        }
        if (item.IsOpen)
        {
            selectCopyItem = item;
            selectCopyItem.Selected(true);
        }
    }

    /// <summary>
    /// Springs the team dungeon list to the stored position for pos, when the scroll view and its
    /// panel exist.
    /// </summary>
    private void LeftOn(int pos)
    {
        if (copyListScrollView != null && copyListScrollView.panel != null)
        {
            Vector3 postion = GetVector3Pos(pos);
            SpringPanel.Begin(copyListScrollView.panel.cachedGameObject, postion, 8f);
        }
    }

    /// <summary>
    /// Scroll targets by entry index: 0 and 1 share one value, and so do 4 and 5. Any other index
    /// gives the zero vector.
    /// </summary>
    public Vector3 GetVector3Pos(int pos)
    {
        Vector3 postion = new Vector3(0, 0, 0);
        switch (pos)
        {
            case 0:
                postion = new Vector3(-69, 73, 0);
                break;
            case 1:
                postion = new Vector3(-69, 73, 0);
                break;
            case 2:
                postion = new Vector3(-329, 73, 0);
                break;
            case 3:
                postion = new Vector3(-556, 73, 0);
                break;
            case 4:
                postion = new Vector3(-848, 73, 0);
                break;
            case 5:
                postion = new Vector3(-848, 73, 0);
                break;
        }
        return postion;
    }

    /// <summary>
    /// Shows the praise count only when it is above zero. A zero count leaves the label as it was.
    /// </summary>
    private void showZanNum()
    {
        uint praiseCount = Singleton<TeamCopyMode>.Instance.zanNum;
        if (praiseCount > 0)
        {
            NGUITools.SetActive(zanNum, true);
            zanNum.text = string.Format("[FFFFFF]{0}[-]", praiseCount.ToString()) + LanguageManager.GetWord("TeamCopyView_600");
        }
    }

    /// <summary>
    /// Parameters are typed by code: GetDailyReward carries a uint array of item ids, and
    /// SetBtnLabel carries the grade as an int.
    /// </summary>
    public void DateUpdateReward(object sender, int code, object param)
    {
        if (sender == Singleton<DailyDungeonMode>.Instance)
        {
            if (code == (int)DailyDungeonMode.Code.GetDailyReward)
            {
                uint[] rewardlist = param as uint[];
                SetDailyReward(rewardlist);
            }
            else if (code == (int)DailyDungeonMode.Code.SetBtnLabel)
            {
                int grade = (int)param;
                SetBtnLabel(grade);
            }
        }
    }

    /// <summary>
    /// Fills up to four daily reward slots from rewardlist in order and hides the rest. Example:
    /// two ids fill slots 0 and 1 and hide 2 and 3.
    /// </summary>
    private void SetDailyReward(uint[] rewardlist)
    {
        for (int i = 0; i < this.DailyReward.Count; i++)
        {
            ItemContainer ic = DailyReward[i];
            if (i < rewardlist.Length)
            {
                ic.setGoods(rewardlist[i], 0, true);
                ic.updateGoodsSprite(true);
                ic.SetActive(true);
            }
            else
            {
                ic.SetActive(false);
            }
        }
        this.D_RewardGrid.Reposition();
    }

    /// <summary>
    /// Grade 0 disables sweeping. Grade 1 shows X2 with the icon, grade 2 shows X1, and grade 3
    /// hides both count and icon and centres the label. These counts match what OnDailySweepClick
    /// asks for per grade.
    /// </summary>
    private void SetBtnLabel(int grade)
    {
        UILabel Num = NGUITools.FindInChild<UILabel>(D_btn_Sweep.gameObject, "Count");
        UILabel Label = NGUITools.FindInChild<UILabel>(D_btn_Sweep.gameObject, "Label");
        UISprite Icon = NGUITools.FindInChild<UISprite>(D_btn_Sweep.gameObject, "Icon");
        Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        // The icon sprite name is the same number that OnDailySweepClick counts in the bag.
        Icon.spriteName = "100238";
        if (grade == 0)
        {
            CanSweepClick = false;
        }
        else
        {
            CanSweepClick = true;
            if (grade == 1)
            {
                NGUITools.SetActive(Num, true);
                Num.text = "X2";
                NGUITools.SetActive(Icon, true);
                Label.transform.localPosition = new Vector3(-30, 1.5f, 0);
            }
            else if (grade == 2)
            {
                NGUITools.SetActive(Num, true);
                Num.text = "X1";
                NGUITools.SetActive(Icon, true);
                Label.transform.localPosition = new Vector3(-30, 1.5f, 0);
            }
            else if (grade == 3)
            {
                NGUITools.SetActive(Num, false);
                NGUITools.SetActive(Icon, false);
                Label.transform.localPosition = new Vector3(0, 1.5f, 0);
            }
        }
    }

    /// <summary>
    /// Set by SetBtnLabel from the sweep grade; it is false only for grade 0.
    /// </summary>
    public bool CanSweepClick = false;

    /// <summary>
    /// Acts on each daily toggle that is on. The toggle's name is its row index, used here as the
    /// difficulty.
    /// </summary>
    private void OnDailySweepClick(GameObject go)
    {
        foreach (UIToggle item in DailyTogList)
        {
            if (item.value)
            {
                DailyDungeonMode.Difficulty type = (DailyDungeonMode.Difficulty)(byte)int.Parse(item.name);
                if (!isCanSweep)
                {
                    MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_3200"));
                    return;
                }
                PTypeDungeonDaily dic = MainInfo;
                byte DifficultyLevel = 100;
                PDungeonDailyInfo mapInfo = new PDungeonDailyInfo();
                // Finds the server entry whose difficulty matches. If none matches, mapInfo is
                // left at the last entry checked, or at a new empty entry when the list is empty.
                for (int i = 0; i < dic.mapList.Count; i++)
                {
                    mapInfo = dic.mapList[i];
                    DifficultyLevel = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(NowPanelID, mapInfo.mapid);
                    if (DifficultyLevel == (byte)type)
                    {
                        break;
                    }
                }
                // Grade 1 needs two items and grade 2 needs one; any other grade needs none.
                int ItemNeedNum = 0;
                if (mapInfo.grade == 1)
                {
                    ItemNeedNum = 2;
                }
                else if (mapInfo.grade == 2)
                {
                    ItemNeedNum = 1;
                }
                else
                {
                    ItemNeedNum = 0;
                }
                if (ItemNeedNum != 0)
                {
                    // A shortfall opens the auto-buy window for the missing amount, and the sweep
                    // runs from its callback. Example: needing 2 with 0 in the bag asks to buy 2.
                    int ItemCanUseNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238);
                    if (ItemCanUseNum < ItemNeedNum)
                    {
                        Singleton<MallMode>.Instance.ShowAutoBuyViewSangDang(100238, "sangdang" + 100238, true, delegate()
                        {
                            entrust(NowPanelID, type);
                        }, null, (uint)(ItemNeedNum - ItemCanUseNum));
                    }
                    else
                    {
                        entrust(NowPanelID, type);
                    }
                }
                else
                {
                    entrust(NowPanelID, type);
                }
            }
        }
    }

    /// <summary>
    /// Requests one fast fight on the map that DailyDungeonMode resolves from the panel id and
    /// difficulty.
    /// </summary>
    private void entrust(uint id, DailyDungeonMode.Difficulty curEntrustType)
    {
        Singleton<CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1);
    }

    /// <summary>
    /// For the selected toggle, checks that runs remain and that the player meets need_lvl at the
    /// difficulty index. Then it changes scene to the resolved map with the fixed extra arguments.
    /// </summary>
    private void OnDailyStartClick(GameObject go)
    {
        foreach (UIToggle item in DailyTogList)
        {
            if (item.value)
            {
                DailyDungeonMode.Difficulty type = (DailyDungeonMode.Difficulty)(byte)int.Parse(item.name);
                if (!isCanSweep)
                {
                    MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_3300"));
                    return;
                }
                SysDailyActivityDungeonVo vo1 = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(NowPanelID);
                if (vo1.need_lvl[(byte)type] > MeVo.instance.Level)
                {
                    MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"));
                    return;
                }
                Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(NowPanelID, type), false, 5f, 1.8f);
            }
        }
    }
    public SubTeamCopyView()
    {
        
    }
}
