/*
 * Drives a material-dungeon window with seven left-hand toggles and two panels: a five-stage trial
 * panel ("Stren") and a daily-dungeon panel ("Daily"). Init binds the UI children, renames each
 * toggle to a panel ID from CopyMode.MaterialCopyList, and builds the slot and reward lists.
 * Turning a toggle on reaches OnStateChange, which checks the open level and calls SetTyoe.
 * SetTyoe stores LastOpenState and either requests refine info, whose reply arrives through
 * DataUpdate into StrenItemShow, or fills the daily panel through DailyItemShow. Model events
 * subscribed in OnRegiest refresh counts, rewards and the sweep button. The start and sweep
 * handlers read the selected slot together with the NowPanelID and MainInfo left by the last
 * DailyItemShow.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Copy;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.data;
using com.game.utils;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module;
using Com.Game.Utils;
using com.game.module.Mall;
using Com.Game.Module.FiveRefine;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.consts;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.Team;
using com.game.Public.Message;

/// <summary>
/// Marks the class for XLua hotfix patching in stateless mode.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MaterialCopyView : SimpleView
{
    private MaterialType SubType;

    private GameObject Stren;

    private GameObject Daily;

    private GameObject ckbList;

    private UIScrollView S_ScrollView;
    private UIScrollView mScrollView;

    private UIGrid DailyGrid;
    /// <summary>
    /// Eight daily stage slots built in Init and indexed by stage position in DailyItemShow;
    /// DailyTogList holds each slot's toggle at the same index.
    /// </summary>
    private List<DailyCopyItem> DailyItemllist = new List<DailyCopyItem>();
    private List<ItemContainer> DailyReward = new List<ItemContainer>();
    private UIGrid D_RewardGrid;
    private List<UIToggle> DailyTogList = new List<UIToggle>();

    private Button D_btn_Start;

    private Button D_btn_Sweep;

    private UILabel D_Time;
    private UISprite Sweep_icon;
    private UILabel Sweep_Count;
    private UILabel rule;
    private UILabel lab_Reward;

    private UIGrid StrenGrid;
    private UILabel Rule;
    /// <summary>
    /// Five trial slots; StrenTogList below holds each slot's toggle at the same index, and that
    /// index is what StrenItemShow and OnStrenStartClick map to RefineMapIds.
    /// </summary>
    private List<FiveRefineItem> StrenItemList = new List<FiveRefineItem>();
    private List<ItemContainer> StrenReward = new List<ItemContainer>();
    private List<UIToggle> StrenTogList = new List<UIToggle>();

    private Button S_btn_Start;

    private Button S_btn_Sweep;

    private UILabel S_Time;

    /// <summary>
    /// Left-hand function toggles whose names are replaced by panel IDs in Init; ShowByType,
    /// OnStateChange and UpdateFunctionHhhdState all find a function by parsing these names.
    /// </summary>
    private List<UIToggle> FunctionList = new List<UIToggle>();

    /// <summary>
    /// Read from MaterialCopyList when the view object is built, so that list must already be
    /// loaded; Show treats this first-entry ID as "nothing chosen yet" and falls back to
    /// OnFirstShow.
    /// </summary>
    public uint _LastOpenState = (uint)Singleton<CopyMode>.Instance.MaterialCopyList[0].ID;

    /// <summary>
    /// Daily record for the current panel's map subtype; set by DailyItemShow and SetTime, then
    /// read by the daily start and sweep handlers.
    /// </summary>
    private PCustomDataType.PTypeDungeonDaily MainInfo;

    /// <summary>
    /// True when MainInfo.remain is nonzero at the last DailyItemShow; gates both the daily start
    /// and the daily sweep button.
    /// </summary>
    private bool isCanSweep;

    /// <summary>
    /// Panel ID last passed to DailyItemShow; SetTime and the daily click handlers use it to look
    /// up table rows and map IDs.
    /// </summary>
    private uint NowPanelID;
    /// <summary>
    /// Indices of trial slots counted as playable, rebuilt on every StrenItemShow.
    /// </summary>
    private List<int> CanFightList = new List<int>();
    /// <summary>
    /// Scroll x offsets for the trial panel, one per trial slot 0..4, read by StrenLeftOn.
    /// </summary>
    private List<float> Pos = new List<float>() {
        -308,-443,-489,-622,-622
    };

    /// <summary>
    /// Scroll x offsets for the daily panel, one per daily slot 0..7, read by MoveToNowCanFight_D.
    /// </summary>
    private static float[] MoveGroup = new float[] {
        -303,-303,-469,-679,-887,-1135,-1325,-1325
    };

    /// <summary>
    /// Count of left toggles, found as children named "0" to "6"; MaterialCopyList is indexed with
    /// the same values, so it needs at least this many entries.
    /// </summary>
    private static int functionNum = 7;

    #region Init
    protected override void Init()
    {
        ckbList = FindChild("function");
        Stren = FindChild("Stren");
        Rule = Stren.FindInChild<UILabel>("Rule");
        StrenGrid = Stren.FindInChild<UIGrid>("Items/Grid");
        S_ScrollView = Stren.FindInChild<UIScrollView>("Items");
        // Toggles are looked up by their original child names "0".."6" before the next loop
        // renames them.
        for (int i = 0; i < functionNum; i++)
        {
            UIToggle toggle = ckbList.FindInChild<UIToggle>(i.ToString());
            FunctionList.Add(toggle);
        }
        // After this loop each toggle's name is its panel ID (for example "53"), and the rest of
        // the class relies on that. Both the normal and highlighted labels get the same title.
        for (int i = 0; i < FunctionList.Count; i++)
        {
            SysGuideLimitVo list = Singleton<CopyMode>.Instance.MaterialCopyList[i];
            UIToggle toggle = FunctionList[i];
            toggle.name = list.ID.ToString();
            UILabel label = toggle.FindInChild<UILabel>("bg/name");
            string textt = list.name;
            FunctionList[i].FindInChild<UILabel>("highlight/name").text = textt;
            label.text = textt;
            toggle.onStateChange = new UIToggle.OnStateChange(OnStateChange);
        }
        // Four trial reward slots under Reward/0..3, each initialised before it is filled by
        // SetStrenReward.
        for (int i = 0; i < 4; i++)
        {
            ItemContainer reward = Stren.FindChild("Reward/" + i).AddMissingComponent<ItemContainer>();
            reward.initContainer();
            StrenReward.Add(reward);
        }

        // Trial slots stay hidden until StrenItemShow turns them on.
        for (int i = 0; i < 5; i++)
        {
            FiveRefineItem item = Stren.FindChild("Items/Grid/" + i).AddMissingComponent<FiveRefineItem>();
            item.gameObject.SetActive(false);
            UIToggle toggle = item.GetComponent<UIToggle>();
            StrenTogList.Add(toggle);
            StrenItemList.Add(item);
        }
        S_btn_Start = Stren.FindInChild<Button>("btn_Start");
        S_btn_Sweep = Stren.FindInChild<Button>("btn_Sweep");
        S_btn_Start.onClick = OnStrenStartClick;
        S_btn_Sweep.onClick = OnStrenSweepClick;
        S_Time = Stren.FindInChild<UILabel>("time");

        Daily = FindChild("Daily");
        Sweep_Count = Daily.FindInChild<UILabel>("Count");
        Sweep_icon = Daily.FindInChild<UISprite>("Count/saodang");
        mScrollView = Daily.FindInChild<UIScrollView>("Items");
        DailyGrid = Daily.FindInChild<UIGrid>("Items/Grid");
        for (int i = 0; i < 4; i++)
        {
            ItemContainer reward = Daily.FindChild("Reward/" + i).AddMissingComponent<ItemContainer>();
            reward.initContainer();
            DailyReward.Add(reward);
        }

        // Daily slots are initialised and hidden; DailyItemShow turns on one slot for each map of
        // the chosen panel. The toggle names are later parsed as difficulties by the daily click
        // handlers.
        for (int i = 0; i < 8; i++)
        {
            DailyCopyItem item = DailyGrid.gameObject.FindChild("" + i).AddMissingComponent<DailyCopyItem>();
            item.Init();
            item.gameObject.SetActive(false);
            UIToggle toggle = item.GetComponent<UIToggle>();
            DailyItemllist.Add(item);
            DailyTogList.Add(toggle);
        }
        D_btn_Start = Daily.FindInChild<Button>("btn_Start");
        D_btn_Sweep = Daily.FindInChild<Button>("btn_Sweep");
        D_RewardGrid = Daily.FindInChild<UIGrid>("Reward");
        D_btn_Start.onClick = OnDailyStartClick;
        D_btn_Sweep.onClick = OnDailySweepClick;
        D_Time = Daily.FindInChild<UILabel>("Time");
        rule = Daily.FindInChild<UILabel>("rule");
        lab_Reward = Daily.FindInChild<UILabel>("lab_Reward");
    }
    #endregion

    /// <summary>
    /// 指引打开副本界面
    /// </summary>
    public void OpenByGuide(MaterialType type)
    {
        // Goes through base.Show rather than this class's Show, so the saved LastOpenState is not
        // restored. The type is then mapped to its panel ID, with any type not listed falling to
        // 324. The panel switch itself happens in OnStateChange, the toggles' state-change
        // callback.
        base.Show();
        if (type == MaterialType.Stren)
        {
            ShowByType(53);
        }
        else if (type == MaterialType.Mount)
        {
            ShowByType(320);
        }
        else if (type == MaterialType.Relic)
        {
            ShowByType(326);
        }
        else if (type == MaterialType.Wing)
        {
            ShowByType(322);
        }
        else if (type == MaterialType.Trump)
        {
            ShowByType(318);

        }
        else if (type == MaterialType.FightAwake)
        {
            ShowByType(319);
        }
        else
        {
            ShowByType(324);
        }
    }

    #region public methond
    /// <summary>
    /// Reselects the panel recorded in CopyMode.LastPanalID. When that ID is 0, which HandleOnHide
    /// sets, no toggle name matches and the current selection stays.
    /// </summary>
    public void UpdateNewViewInfo()
    {
        ShowByType((uint)CopyMode.Instance.LastPanalID);
        UpdateFunctionHhhdState();
        base.Show();
    }

    /// <summary>
    /// Runs only once per return from a dungeon, because the flag is cleared at the end. Panel 53
    /// asks the refine model for fresh data. Any other nonzero panel makes the daily model raise
    /// code 10, which DataUpdate handles.
    /// </summary>
    protected override void HandleOnShow()
    {
        if (Singleton<CopyMode>.Instance.isOpenViewAfterCopy)
        {
            if (Singleton<CopyMode>.Instance.LastPanalID == 53)
            {
                Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
            }
            else if (Singleton<CopyMode>.Instance.LastPanalID != 0)
            {
                Singleton<DailyDungeonMode>.Instance.DataUpdate(10);
            }
            Singleton<CopyMode>.Instance.isOpenViewAfterCopy = false;
        }
    }

    /// <summary>
    /// Calls Destroy on every trial slot; the list itself keeps its entries.
    /// </summary>
    public void DestroyModel()
    {
        for (int i = 0; i < StrenItemList.Count; i++)
        {
            StrenItemList[i].Destroy();
        }
    }

	
	
	
	/// <summary>
	/// Empties the slot, toggle and reward lists filled by Init before the base clear runs.
	/// </summary>
	public override void Clear()
    {
        StrenItemList.Clear();
        StrenReward.Clear();
        StrenTogList.Clear();
        DailyItemllist.Clear();
        DailyReward.Clear();
        DailyTogList.Clear();
        base.Clear();
    }

    /// <summary>
    /// Every subscription here is undone in OnRemove; anything added here must also be removed
    /// there, or the model keeps calling into this view.
    /// </summary>
    protected override void OnRegiest()
    {
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdate;
        Singleton<FiveRefineMode>.Instance.dataUpdated += DataUpdate;
        Singleton<DailyDungeonMode>.Instance.dataUpdated += DataUpdate;
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DateUpdateReward;
        Singleton<FiveRefineMode>.Instance.dataUpdatedWithParam += DateUpdateReward;
    }

    protected override void OnRemove()
    {
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdate;
        Singleton<FiveRefineMode>.Instance.dataUpdated -= DataUpdate;
        Singleton<DailyDungeonMode>.Instance.dataUpdated -= DataUpdate;
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DateUpdateReward;
        Singleton<FiveRefineMode>.Instance.dataUpdatedWithParam -= DateUpdateReward;
    }

    /// <summary>
    /// Routes parameterised model events. From the daily model, code 8 carries a uint[] reward list
    /// and code 9 an int grade for the sweep button. From the refine model, the reward event
    /// carries a map ID, and a map row that cannot be found reaches SetStrenReward as null, which
    /// hides every trial reward slot.
    /// </summary>
    public void DateUpdateReward(object sender, int code, object param)
    {
        if (sender == Singleton<DailyDungeonMode>.Instance)
        {
            if (code == 8)
            {
                uint[] e = param as uint[];
                SetDailyReward(e);
            }
            else if (code == 9)
            {
                int grade = (int)param;
                SetBtnLabel(grade);
            }
        }
        else if (sender == Singleton<FiveRefineMode>.Instance && code == Singleton<FiveRefineMode>.Instance.UPDATE_REWARD_BY_MAP)
        {
            uint mapid = (uint)param;
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapid);
            SetStrenReward(vo);
        }
    }
    #endregion

    /// <summary>
    /// A saved state other than the first list entry is reselected directly; for example, after
    /// Mount is chosen LastOpenState is 320 and reopening shows 320 again. Otherwise OnFirstShow
    /// picks the first open function.
    /// </summary>
    public override void Show()
    {
        if ((int)LastOpenState != Singleton<CopyMode>.Instance.MaterialCopyList[0].ID)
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
    /// Refine info rebuilds the trial slots. Daily code 10 refreshes the times label and, only
    /// while a daily panel is current (LastPanalID neither 53 nor 0), rebuilds the daily slots. A
    /// bag change updates the sweep item count.
    /// </summary>
    public void DataUpdate(object sender, int code)
    {
        if (sender == Singleton<FiveRefineMode>.Instance)
        {
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO)
            {
                StrenItemShow();
                UpdateFunctionHhhdState();
            }
        }
        else if (sender == Singleton<DailyDungeonMode>.Instance)
        {
            if (code == 10)
            {
                SetTime();

                if (CopyMode.Instance.LastPanalID != 53 && CopyMode.Instance.LastPanalID != 0)
                {
                    DailyItemShow((uint)CopyMode.Instance.LastPanalID);
                }
                UpdateFunctionHhhdState();
            }
        }
        else if (sender == Singleton<GoodsMode>.Instance)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                SetSweepInfo();
            }
        }
    }

    /// <summary>
    /// Resetting to 0 makes later daily updates skip DailyItemShow and makes HandleOnShow and
    /// UpdateNewViewInfo do nothing for this panel.
    /// </summary>
    protected override void HandleOnHide()
    {
        CopyMode.Instance.LastPanalID = 0;
    }

    private void SetSweepInfo()
    {

        // The label shows a localised prefix followed by the bag count of item 100238; the
        // trailing [-] ends an NGUI colour block.
        Sweep_Count.text = LanguageManager.GetWord("MaterialCopyView_1900") + Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238) + "[-]";

        // The icon uses the sprite named after the same item ID in the CommonIcon atlas, sized 40
        // by 40.
        Sweep_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        Sweep_icon.spriteName = "100238";
        Sweep_icon.SetDimensions(40, 40);
    }

    /// <summary>
    /// Refreshes MainInfo and the "remaining/total" label for NowPanelID without rebuilding the
    /// stage slots. The record is chosen by the subtype of the panel's first map, the same lookup
    /// DailyItemShow uses.
    /// </summary>
    private void SetTime()
    {
        SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(NowPanelID);
        SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(vo.map_id[0]);
        MainInfo = Singleton<DailyDungeonMode>.Instance.GetCopyInfoByType((byte)mapVo.subtype);
        
        int count = Singleton<DailyDungeonMode>.Instance.GetTimesTotal(NowPanelID);
        D_Time.text = MainInfo.remain + "/" + count;
    }
    #region 副本左侧按钮红点状态
    /// <summary>
    /// For each toggle, a panel whose map subtype has a daily record shows its dot only when that
    /// subtype is in CopySubList and has times remaining. Panel 53 shows the refine model's dot
    /// flag once the function is open. Toggles matching neither branch keep their current dot
    /// state.
    /// </summary>
    private void UpdateFunctionHhhdState()
    {
        for (int i = 0; i < FunctionList.Count; i++)
        {
            UISprite hhhd = NGUITools.FindInChild<UISprite>(FunctionList[i].gameObject, "hhhd");
            if (Singleton<DailyDungeonMode>.Instance.DailyDic.ContainsKey((byte)Singleton<DailyDungeonMode>.Instance.GetMapSubType(int.Parse(FunctionList[i].name))))
            {
                if (DailyDungeonMode.CopySubList.Contains(Singleton<DailyDungeonMode>.Instance.GetMapSubType(int.Parse(FunctionList[i].name))) &&
                  Singleton<DailyDungeonMode>.Instance.DailyDic[(byte)Singleton<DailyDungeonMode>.Instance.GetMapSubType(int.Parse(FunctionList[i].name))].remain != 0)
                {
                    NGUITools.SetActive(hhhd, true);
                }
                else
                {
                    NGUITools.SetActive(hhhd, false);
                }
            }
            else if (int.Parse(FunctionList[i].name) == 53)
            {
                if (!OpenLevelLimitManager.CheckOpenState(53, false))
                {
                    NGUITools.SetActive(hhhd, false);
                }
                else
                {
                    NGUITools.SetActive(hhhd, Singleton<FiveRefineMode>.Instance.isShowFiveRefineHhhd);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Dots are refreshed first, then the toggle whose name equals Type is turned on. If no name
    /// matches, the selection is left as it is.
    /// </summary>
    public void ShowByType(uint Type)
    {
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
    /// Selects the first toggle, in list order, whose function is open. If none is open, the first
    /// toggle is selected anyway, and OnStateChange then applies its own lock check.
    /// </summary>
    private void OnFirstShow()
    {
        foreach (UIToggle toggle in FunctionList)
        {
            int functionId = int.Parse(toggle.name);
            if (OpenLevelLimitManager.CheckOpenState(functionId, false) == true)
            {
                toggle.value = true;
                return;
            }
        }
        FunctionList[0].value = true;
    }

    /// <summary>
    /// The setter passes every new value to OpenLevelLimitManager.CheckLog before storing it.
    /// </summary>
    public uint LastOpenState
    {
        get
        {
            return this._LastOpenState;
        }
        set
        {
            OpenLevelLimitManager.CheckLog((int)value);
            this._LastOpenState = value;
        }
    }

    /// <summary>
    /// Only reacts when a toggle turns on; UIToggle.current is the toggle raising the event. Each
    /// of the seven panel IDs maps to a MaterialType. A locked function sends the selection back to
    /// LastOpenState, so the previous tab comes back. This ID-to-type table must agree with those
    /// in OpenByGuide and SetTyoe.
    /// </summary>
    private void OnStateChange(bool state)
    {
        if (state)
        {
            UIToggle toggle = UIToggle.current;
            if (toggle.name == "53")
            {
                if (OpenLevelLimitManager.CheckOpenState(53, true))
                {
                    SetTyoe(MaterialType.Stren);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (toggle.name == "320")
            {
                if (OpenLevelLimitManager.CheckOpenState(320, true))
                {
                    SetTyoe(MaterialType.Mount);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }

            else if (toggle.name == "326")
            {
                if (OpenLevelLimitManager.CheckOpenState(326, true))
                {
                    SetTyoe(MaterialType.Relic);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (toggle.name == "322")
            {
                if (OpenLevelLimitManager.CheckOpenState(322, true))
                {
                    SetTyoe(MaterialType.Wing);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (toggle.name == "318")
            {
                if (OpenLevelLimitManager.CheckOpenState(318, true))
                {
                    SetTyoe(MaterialType.Trump);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (toggle.name == "319")
            {
                if (OpenLevelLimitManager.CheckOpenState(319, true))
                {
                    SetTyoe(MaterialType.FightAwake);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else if (toggle.name == "324")
            {
                if (OpenLevelLimitManager.CheckOpenState(324, true))
                {
                    SetTyoe(MaterialType.Maid);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
        }


    }

    /// <summary>
    /// Stren alone uses the trial panel; every other value is shown on the daily panel.
    /// </summary>
    public enum MaterialType
    {
        Stren = 1,
        Mount = 2,
        Relic = 3,
        Wing = 4,
        Trump = 5,
        FightAwake = 6,
        Maid = 7
    }

    /// <summary>
    /// For Stren, the trial panel is shown and refine info is requested; the slots are filled when
    /// the reply reaches DataUpdate. Every other type shows the daily panel under its panel ID,
    /// with Maid and any unlisted value using 324. DailyItemShow then fills the slots, and the
    /// sweep item count is refreshed.
    /// </summary>
    public void SetTyoe(MaterialType type)
    {
        if (type == MaterialType.Stren)
        {
            LastOpenState = 53;
            Stren.SetActive(true);
            Daily.SetActive(false);
            Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
        }
        else
        {
            Stren.SetActive(false);
            Daily.SetActive(true);
            uint panelId = 0;
            if (type == MaterialType.Mount)
            {
                panelId = 320;
            }
            else if (type == MaterialType.Relic)
            {
                panelId = 326;
            }
            else if (type == MaterialType.Wing)
            {
                panelId = 322;
            }
            else if (type == MaterialType.Trump)
            {
                panelId = 318;
            }
            else if (type == MaterialType.FightAwake)
            {
                panelId = 319;
            }
            else
            {
                panelId = 324;
            }
            LastOpenState = panelId;
            if (panelId != 0)
            {
                DailyItemShow(panelId);
            }
            else
            {
                return;
            }
            SetSweepInfo();
        }
    }

    /// <summary>
    /// Ascending order by map ID for List.Sort: -1, 0 or 1.
    /// </summary>
    private int SortMapList(PCustomDataType.PDungeonDailyInfo a, PCustomDataType.PDungeonDailyInfo b)
    {
        if (a.mapid < b.mapid)
            return -1;
        if (a.mapid == b.mapid)
            return 0;
        return 1;

    }
    #region 日常副本数据填充
    /// <summary>
    /// Fills the daily panel for one panel ID. It stores NowPanelID, shows the rule text, finds
    /// MainInfo through the subtype of the panel's first map, and then lays out one slot per map of
    /// the panel. The result also sets the times label and isCanSweep.
    /// </summary>
    private void DailyItemShow(uint panelID)
    {
        NowPanelID = panelID;
        bool isCanEnter = true;
        SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(panelID);
        SysGuideLimitVo rule = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(panelID);
        this.rule.text = rule.rules;
        string rewardStr = string.Empty;
        // Builds the reward names in their item colours, separated by a coloured full-width comma
        // and ended with a full-width full stop. For example, three items A, B and C give
        // "A，B，C。".
        for (int i = 0; i < vo.rewards_bind[0].Length; i++)
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.rewards_bind[0][i]);
            if (i + 1 >= vo.rewards_bind[0].Length)
                rewardStr += ColorUtils.GetEquipColor(item.color, item.name) + "[5e4641]。[-]";
            else
                rewardStr += ColorUtils.GetEquipColor(item.color, item.name) + "[5e4641]，[-]";
        }

        SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(panelID);

        SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(dungeonVo.map_id[0]);
        MainInfo = Singleton<DailyDungeonMode>.Instance.GetCopyInfoByType((byte)mapVo.subtype);
        List<PCustomDataType.PDungeonDailyInfo> mapList = new List<PCustomDataType.PDungeonDailyInfo>();
        mapList = MainInfo.mapList;
        // Stage i is slot i, so map_id needs at most eight entries to match DailyItemllist and
        // MoveGroup. Stages are split by the sorted record count. With 8 maps and 3 records,
        // stages 0-2 have records, stage 3 is the next stage, and stages 4-7 are shown as not
        // enterable.
        for (int i = 0; i < dungeonVo.map_id.Length; i++)
        {
            DailyCopyItem item = DailyItemllist[i];
            //排序map
            if (mapList.Count >= 2)
            {
                mapList.Sort(SortMapList);
            }
            item.gameObject.SetActive(true);
            // A stage with a record is first set with no record. It is then set again with the
            // record whose map ID matches, and that record's sorted position is passed as the
            // index. A recorded stage 7 is selected and scrolled to.
            if (i < mapList.Count)
            {
                item.SetInfo(i, dungeonVo, isCanEnter, null);
                for (int j = 0; j < mapList.Count; j++)
                {
                    if (dungeonVo.map_id[i] == mapList[j].mapid)
                    {
                        item.SetInfo(j, dungeonVo, isCanEnter, mapList[j]);
                    }
                }
                if (i == 7)
                {
                    DailyTogList[7].value = true;
                    MoveToNowCanFight_D(7);
                }
            }
            else if (i == mapList.Count)
            {
                MoveToNowCanFight_D(i);
                item.SetInfo(i, dungeonVo, isCanEnter, null);
                SysMapVo vo1 = BaseDataMgr.instance.GetMapVo(dungeonVo.map_id[i]);
                SetDailyReward(vo1.memo1);
                if (MeVo.instance.Level >= dungeonVo.need_lvl[i])
                {
                    if (DailyTogList[i].value == true)
                    {
                        SetBtnLabel(0);
                    }
                    DailyTogList[i].value = true;
                }
                else
                {
                    // When the next stage's level is not reached, the previous stage is selected
                    // instead. With i = 0 the first stage stays selected.
                    DailyTogList[i > 0 ? i - 1 : i].value = true;
                }
            }
            else
            {
                // isCanEnter is not set back to true inside the loop, so this stage and every
                // later one are marked not enterable.
                isCanEnter = false;
                item.SetInfo(i, dungeonVo, isCanEnter, null);
            }
        }

        // Shows "remaining/total" times; any remaining count above zero allows start and sweep.
        int count = Singleton<DailyDungeonMode>.Instance.GetTimesTotal(panelID);
        D_Time.text = MainInfo.remain + "/" + count;

        if (MainInfo.remain != 0)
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
    /// 移动到当前可打的副本位置
    /// </summary>
    private void MoveToNowCanFight_D(int index)
    {
        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3 vector3 = new Vector3(MoveGroup[index], 14, 0);
            SpringPanel.Begin(mScrollView.panel.cachedGameObject, vector3, 8);
        }
    }
    #endregion

    #region 五行试炼数据填充
    /// <summary>
    /// A null map row hides all four slots. Otherwise memo1 fills slots in order and the rest are
    /// hidden; with two memo1 entries, slots 0 and 1 show and slots 2 and 3 hide. Entries past the
    /// fourth are not shown.
    /// </summary>
    private void SetStrenReward(SysMapVo vo)
    {
        if (vo == null)
        {
            for (int i = 0; i < StrenReward.Count; i++)
            {
                StrenReward[i].SetActive(false);
            }
            return;
        }
        for (int i = 0; i < StrenReward.Count; i++)
        {
            ItemContainer reward = StrenReward[i];
            if (i < vo.memo1.Length)
            {


                reward.setGoods(vo.memo1[i]);
                reward.updateGoodsSprite();
                reward.SetActive(true);
            }
            else
            {
                reward.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the five trial slots from the refine records for RefineMapIds. Energy is shown out of
    /// 100. A slot is then selected and scrolled to.
    /// </summary>
    private void StrenItemShow()
    {
        //填充左侧item
        BattleView.Instance.ClearDic();
        CanFightList.Clear();
        PCustomDataType.PTrialInfo replaceInfo = null;
        List<PCustomDataType.PTrialInfo> bufferList = new List<PCustomDataType.PTrialInfo>();
        S_Time.text = "[8b7560]" + LanguageManager.GetWord("FiveRefineView_200") + "[-][2251ff]" + Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 100 + "[-]";
        for (int i = 0; i < StrenItemList.Count; i++)
        {
            FiveRefineItem item = StrenItemList[i];
            item.Init(i);
            item.gameObject.SetActive(true);
            PCustomDataType.PTrialInfo info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i]);
            SysMapVo mapVo = info != null ? BaseDataMgr.instance.GetMapVo(info.mapid) : null;
            // A stage counts as playable when the player meets its map level and its wave is not
            // waveSum + 1. A stage without a record is not playable.
            if (info != null && MeVo.instance.Level >= mapVo.lvl && info.wave != info.waveSum + 1)
            {
                CanFightList.Add(i);
            }
            // For physical-attack players slots 1 and 2 swap contents: slot 1 shows map 2's record
            // and slot 2 shows map 1's. OnStrenStartClick applies the same swap. Slot 3 gets no
            // replacement record; it receives the two records shown in slots 1 and 2 instead.
            int t = 0;
            if (info != null && i != 3)
            {
                bool isPhy = MeVo.instance.AttType == AttType.phy;
                if (isPhy)
                {
                    if (i == 1)
                    {
                        info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i + 1]);
                        t = i + 1;
                        item.SetInfo(t, info, replaceInfo);
                    }
                    else if (i == 2)
                    {
                        info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i - 1]);
                        t = i - 1;
                        item.SetInfo(t, info, replaceInfo);
                    }
                    else
                    {
                        t = i;
                        item.SetInfo(t, info, replaceInfo);
                    }
                }
                else
                {
                    t = i;
                    item.SetInfo(t, info, replaceInfo);
                }
            }
            else if (info != null && bufferList.Count == 2 && i == 3)
            {
                t = i;
                item.SetInfo(t, info, null, bufferList);

            }
            // Slot 0's record becomes the replacement record passed to slots 1 and 2. Slots 1 and
            // 2 add their shown record, which may be null, to bufferList, so it always holds two
            // entries by slot 3. Slot 3's record is passed on to slot 4.
            if (i == 0)
            {
                replaceInfo = info;
            }
            else if (i == 1 || i == 2)
            {
                bufferList.Add(info);
            }
            else if (i > 2)
            {
                replaceInfo = info;
            }

        }
        SysGuideLimitVo guideInfo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(53);
        Rule.text = guideInfo.rules;
        StrenGrid.Reposition();
        // CanFightList holds map indices, so for physical players the selection follows the swap.
        // If map 1 is playable and map 2 is not, slot 2 (which shows map 1) is chosen. If only map
        // 2 is playable, slot 1 is chosen. Otherwise the first playable slot is chosen, and slot 0
        // when none is playable.
        if (CanFightList.Count != 0)
        {
            if (MeVo.instance.AttType == AttType.phy)
            {
                if (CanFightList.Contains(1))
                {
                    if (!CanFightList.Contains(2))
                    {
                        StrenItemList[2].GetComponent<UIToggle>().value = true;
                        StrenLeftOn(2);
                    }
                    else
                    {
                        StrenItemList[CanFightList[0]].GetComponent<UIToggle>().value = true;
                        StrenLeftOn(CanFightList[0]);
                    }
                }
                else if (!CanFightList.Contains(1) && CanFightList.Contains(2))
                {
                    StrenItemList[1].GetComponent<UIToggle>().value = true;
                    StrenLeftOn(1);
                }
                else
                {
                    StrenItemList[CanFightList[0]].GetComponent<UIToggle>().value = true;
                    StrenLeftOn(CanFightList[0]);
                }
            }
            else
            {
                StrenItemList[CanFightList[0]].GetComponent<UIToggle>().value = true;
                StrenLeftOn(CanFightList[0]);
            }
        }
        else
        {
            StrenItemList[0].GetComponent<UIToggle>().value = true;
            StrenLeftOn(0);
        }
        replaceInfo = null;
    }

    /// <summary>
    /// 选中左侧副本后移动到当前选中副本
    /// </summary>
    private void StrenLeftOn(int pos)
    {
        if (S_ScrollView != null && S_ScrollView.panel != null)
        {
            Vector3 vector3 = new Vector3(Pos[pos], 0, 0);
            SpringPanel.Begin(S_ScrollView.panel.cachedGameObject, vector3, 8);
        }
    }

    private void MoveRewardPos(byte type)
    {
        if (type == 1)
        {
        }
        else if (type == 2)
        {
        }
    }
    #endregion

    /// <summary>
    /// Sets the daily sweep button for a grade. Grade 0 shows the first text and sets CanSweepClick
    /// to false. Grades 1 and 2 show cost labels "X2" and "X1" with the icon and shift the text
    /// left by 30. Grade 3 hides both. Any grade above 3 sets CanSweepClick to true but leaves the
    /// labels unchanged. These costs match the ones OnDailySweepClick charges.
    /// </summary>
    private void SetBtnLabel(int grade)
    {
        UILabel labelCount = NGUITools.FindInChild<UILabel>(D_btn_Sweep.gameObject, "Count");
        UILabel btnLabel = NGUITools.FindInChild<UILabel>(D_btn_Sweep.gameObject, "label");
        UISprite icon = NGUITools.FindInChild<UISprite>(D_btn_Sweep.gameObject, "Icon");
        icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        icon.spriteName = "100238";

        if (grade == 0)
        {
            D_btn_Sweep.label.text = LanguageManager.GetWord("MaterialCopyView_2000");
            CanSweepClick = false;
            NGUITools.SetActive(labelCount, false);
            NGUITools.SetActive(icon, false);
            btnLabel.transform.localPosition = new Vector3(0, 1.5f, 0);
        }
        else
        {
            CanSweepClick = true;
            if (grade == 1)
            {
                D_btn_Sweep.label.text = LanguageManager.GetWord("MaterialCopyView_2100");

                NGUITools.SetActive(labelCount, true);
                labelCount.text = "X2";
                NGUITools.SetActive(icon, true);
                btnLabel.transform.localPosition = new Vector3(-30, 1.5f, 0);
            }
            else if (grade == 2)
            {
                D_btn_Sweep.label.text = LanguageManager.GetWord("MaterialCopyView_2200");

                NGUITools.SetActive(labelCount, true);
                labelCount.text = "X1";
                NGUITools.SetActive(icon, true);
                btnLabel.transform.localPosition = new Vector3(-30, 1.5f, 0);
            }
            else if (grade == 3)
            {
                D_btn_Sweep.label.text = LanguageManager.GetWord("MaterialCopyView_2300");

                NGUITools.SetActive(labelCount, false);
                NGUITools.SetActive(icon, false);
                btnLabel.transform.localPosition = new Vector3(0, 1.5f, 0);
            }
        }
    }

    /// <summary>
    /// Same fill rule as SetStrenReward, but for the four daily slots, followed by a grid
    /// re-layout; rewardlist must not be null.
    /// </summary>
    private void SetDailyReward(uint[] rewardlist)
    {
        for (int i = 0; i < DailyReward.Count; i++)
        {
            ItemContainer reward = DailyReward[i];
            if (i < rewardlist.Length)
            {
                reward.setGoods(rewardlist[i]);
                reward.updateGoodsSprite();
                reward.SetActive(true);
            }
            else
            {
                reward.SetActive(false);
            }
        }
        D_RewardGrid.Reposition();
    }



    private void OnStrenSweepClick(GameObject go)
    {
    }

    /// <summary>
    /// Starts the dungeon for each trial toggle that is on. The slot index is mapped back to its
    /// map, with slots 1 and 2 swapped for physical players as in StrenItemShow. A wave of 0 is
    /// sent as wave 1 before the scene changes to that map.
    /// </summary>
    private void OnStrenStartClick(GameObject go)
    {
        PCustomDataType.PTrialInfo tempInfo = null;

        for (int i = 0; i < StrenTogList.Count; i++)
        {
            if (StrenTogList[i].value == true)
            {
                bool isPhy = MeVo.instance.AttType == AttType.phy;
                tempInfo = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i]);
                if (isPhy)
                {
                    if (i == 1)
                    {
                        tempInfo = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i + 1]);
                    }
                    else if (i == 2)
                    {
                        tempInfo = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i - 1]);
                    }
                }

                Singleton<FiveRefineMode>.Instance.UpdateWaveInfo((ushort)(tempInfo.wave == 0 ? 1 : tempInfo.wave), tempInfo.waveSum);

                Singleton<OtherCopyView>.Instance._isDestory = true;
                Singleton<MapMode>.Instance.changeScene(tempInfo.mapid);
            }
        }
    }

    /// <summary>
    /// Sweeps the selected daily stage. The toggle name gives the difficulty, and a panel with no
    /// remaining times is refused. The loop looks for the record whose difficulty matches. If none
    /// matches, info2 is the last record examined, or an empty record when the list is empty.
    /// </summary>
    private void OnDailySweepClick(GameObject go)
    {
        foreach (UIToggle toggle in DailyTogList)
        {
            if (toggle.value == true)
            {
                DailyDungeonMode.Difficulty grade = (DailyDungeonMode.Difficulty)(byte)(int.Parse(toggle.name));

                if (!isCanSweep)
                {
                    MessageManager.Show(LanguageManager.GetWord("MaterialCopyView_2400"), MessageManager.ShowType.NORMAL);
                    return;
                }

                PCustomDataType.PTypeDungeonDaily info = MainInfo;
                byte diff = 100;
                PCustomDataType.PDungeonDailyInfo info2 = new PCustomDataType.PDungeonDailyInfo();
                for (int i = 0; i < info.mapList.Count; i++)
                {
                    info2 = info.mapList[i];
                    diff = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(NowPanelID, info2.mapid);
                    if (diff == (byte)grade)
                    {
                        break;
                    }
                }
                // The sweep item cost comes from the record's grade: grade 1 costs 2, grade 2
                // costs 1, and any other grade costs nothing. For example, grade 1 with 1 item in
                // the bag opens the auto-buy view, which runs entrust as its callback; with 2 or
                // more in the bag, entrust runs at once.
                int signminCout = 0;
                if (info2.grade == 1)
                {
                    signminCout = 2;
                }
                else if (info2.grade == 2)
                {
                    signminCout = 1;
                }
                else
                {
                    signminCout = 0;
                }
                if (signminCout != 0)
                {
                    int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238);
                    if (haveCount < signminCout)
                    {
                        Singleton<MallMode>.Instance.ShowAutoBuyViewSangDang(100238,"sangdang"+100238, true, delegate
                        {
                            entrust(NowPanelID, grade);
                        }, null, 1u);

                    }
                    else
                    {
                        entrust(NowPanelID, grade);
                    }
                }
                else
                {
                    entrust(NowPanelID, grade);
                }
            }
        }
    }

    /// <summary>
    /// Resolves the map ID from the panel and difficulty, then asks CopyPointMode for a fast fight
    /// with a count of 1.
    /// </summary>
    private void entrust(uint id, DailyDungeonMode.Difficulty curEntrustType)
    {
        Singleton<CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1);
    }

    /// <summary>
    /// Enters the selected daily stage after two checks: the same remaining-times check as the
    /// sweep, with its own message, and a level check. need_lvl is indexed here by the difficulty
    /// value, while DailyItemShow indexes it by stage position, so the two must coincide.
    /// </summary>
    private void OnDailyStartClick(GameObject go)
    {
        foreach (UIToggle toggle in DailyTogList)
        {
            if (toggle.value == true)
            {
                DailyDungeonMode.Difficulty grade = (DailyDungeonMode.Difficulty)(byte)(int.Parse(toggle.name));

                if (!isCanSweep)
                {
                    MessageManager.Show(LanguageManager.GetWord("MaterialCopyView_2500"), MessageManager.ShowType.NORMAL);
                    return;
                }
                SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(NowPanelID);
                if (vo.need_lvl[(byte)grade] > MeVo.instance.Level)
                {
                    MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<TeamControl>.Instance.IntoMap(Singleton<DailyDungeonMode>.Instance.GetMapId(NowPanelID, grade));
            }
        }
    }

    private void OnLastClick(GameObject go)
    {

    }

    private void OnNextClick(GameObject go)
    {
        
    }

    /// <summary>
    /// Set by SetBtnLabel: false for grade 0 and true for any other grade.
    /// </summary>
    public bool CanSweepClick = false;
}
