/*
 * Drives an NGUI activity-schedule panel with four top tabs, a column of numbered category
 * toggles, an activity grid and a liveness reward bar. Init caches child widgets, loads the
 * activity list once into datas and wires the toggles, so it must run before any handler. A top
 * tab sets curTypeRight through OnStateChange, a category toggle sets curType, and both rebuild
 * the grid through setDailyActivityItemView, which filters, sorts and reuses numbered grid
 * children. The liveness slider and boxes are laid out by RetSetLivenessReward and refreshed from
 * ExperienceMode events. Update refreshes items and toggle red dots at most once a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using com.game.module.Experience;
using com.game.module.Mall;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.fight;
using com.game.consts;
using com.game.sound;
using com.game.utils;
using com.game;
using com.game.Public.Confirm;
using com.game.module.map;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.Guide;

using com.game.module.Activity;
using com.game.module.Team;
using com.game.module.Bag;

using com.game.module.RoleReborn;

using Com.Game.Module;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Arena;
using Com.Game.Module.Waiting;
using Com.Game.Module.ResourceRecovery;
using Assets.Scripts.com.game.module.RedTower;
using Com.Game.Module.Copy;


/*
 * 活动日程
 */
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ExperienceView : BaseView<ExperienceView>
{
    /// <summary>
    /// 星期数
    /// </summary>
    public enum DayOfWeek
    {
        /// <summary>
        /// Numbered Monday = 1 through Sunday = 7 so that Enum.Parse on a System.DayOfWeek name
        /// gives Sunday 7 instead of 0. Inside this class the name hides System.DayOfWeek.
        /// </summary>
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7
    }

    /// <summary>
    /// Wrappers for the grid rows built by the last setDailyActivityItemView call. Update,
    /// CenterOnItem and the event handlers walk this list.
    /// </summary>
    public List<ExperienceItem> items;
    private UIScrollView _itemsScrollview;
    private GameObject itemModel;
    public UIToggle togRCHD;
    public UIToggle togJJKQ;
    public UIToggle togWeek;
    public UIToggle togResource;
    /// <summary>
    /// The activity list fetched and sorted once in Init. Every category filter and every red-dot
    /// pass in Update reads from it.
    /// </summary>
    private List<SysDailyActivityVo> datas;
    private UIGrid grid;
    /// <summary>
    /// The unikey of the highest liveness tier the player's level reaches. It is used as the day's
    /// maximum in the active label.
    /// </summary>
    private int allLivenessNum;
    /// <summary>
    /// The count of leading liveness tiers whose lvl the player meets. It is set only in Init and
    /// divides the slider and the box spacing.
    /// </summary>
    private int LivenessNumNeed;
    private UISlider slider;
    private UILabel LabMoneyValue;
    private UILabel labActive;
    private GameObject none;
    private GameObject tips1;
    private UIScrollView scrollView;
    private UIScrollBar scrollBar;
    private bool isInit;
    private GameObject goActivitys;
    private UILabel labelTitle;
    private int oldType = 1;
    private GameObject bg;
    private GameObject bg1;
    private GameObject drag;
    private GameObject drag1;
    private GameObject liveness;
    private UIScrollView _itemsScrollv;
    private UIScrollView NewScrollview;
    /// <summary>
    /// leftValue and rightValue are local x thresholds of NewScrollview. setBoxEffect counts how
    /// many of them are crossed to decide how many boxes to hide at each end.
    /// </summary>
    private float[] leftValue = new float[] { -56f, -121f, -275f, -421f, -575f, -720f };
    private float[] rightValue = new float[] { -54f, 73f, 226f, 380f, 530f, 621f };
    private List<GameObject> boxItem = new List<GameObject>();
    private List<UIToggle> leftToggle = new List<UIToggle>();
    private GameObject btnparent;
    private UIScrollView leftScrollview;
    private UIGrid leftGrid;
    /// <summary>
    /// The index of the selected left category toggle, parsed from the toggle's name. 0 means all
    /// activities.
    /// </summary>
    private int curType = 1;
    /// <summary>
    /// The top tab code set by OnStateChange, one of 1, 3, 4 or 5. It picks the grid and the
    /// vo.type filter.
    /// </summary>
    private int curTypeRight;
    /// <summary>
    /// The position in leftToggle, in grid child order rather than by toggle name, that Init
    /// selects.
    /// </summary>
    public int type;
    private Button btn_daily;
    private GameObject xiashengzi;
    private GameObject GamiHHHD;
    private UISprite ResourceHHHD;
    private int currentDay;
    /// <summary>
    /// currentDay, currentHour and currentMinute are refreshed from server time on each list
    /// rebuild. The sort helpers read them.
    /// </summary>
    private int currentHour;
    private int currentMinute;
    /// <summary>
    /// The current server time as hour * 100 + minute, for example 14:05 gives 1405. This matches
    /// the HHMM form of during_time.
    /// </summary>
    private int ComNum;
    private List<SysDailyActivityVo> dailyListLimit1 = new List<SysDailyActivityVo>();
    private List<SysDailyActivityVo> dailyListLimit2 = new List<SysDailyActivityVo>();
    /// <summary>
    /// Set by OpenView before the base open so that HandleAfterOpenView can select the matching top
    /// tab. OnStateChange keeps it in step with the tab shown.
    /// </summary>
    private ExperienceViewType openViewType;
    private bool NeedTween;
    /// <summary>
    /// The number of rows shown by the last rebuild. A positive value marks the view as
    /// initialised.
    /// </summary>
    private int itemCount;
    private const int SPEED = 1000;

    public override string url
    {
        get { return "UI/Experience/ExperienceView.assetbundle"; }
    }

    public override int panelID
    {
        get { return 60; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override bool IsShowMoney
    {
        get { return true; }
    }

    protected override void Init()
    {
        ResourceHHHD = FindInChild<UISprite>("left/ckb_resource/tips");
        ResourceHHHD.gameObject.SetActive(false);

        GamiHHHD = FindChild("activitys/btn_Daily/hhhd");
        // Red dot on the daily button. Update keeps it in step with GamiMode every second.
        GamiHHHD.SetActive(Singleton<GamiMode>.Instance.isShowHHHD);


        xiashengzi = FindChild("left/xiashengzi");

        btnparent = FindChild("activitys/btnparent");
        leftScrollview = NGUITools.FindInChild<UIScrollView>(btnparent, "leftScrollview");
        leftGrid = NGUITools.FindInChild<UIGrid>(btnparent, "leftScrollview/grid");

        FindInChild<Button>("btn_close").onClick = onCloseClick;
        _itemsScrollview = FindInChild<UIScrollView>("activitys/right");

        items = new List<ExperienceItem>();
        // Fetched once and sorted with SortCompare. Later filters keep this base order unless a
        // category applies its own sort.
        datas = Singleton<ExperienceMode>.Instance.GetActListNotContainCopy();
        datas.Sort(Singleton<ExperienceMode>.Instance.SortCompare);

        leftToggle.Clear();
        // leftToggle follows the grid's child order. The handlers below use each toggle's name as
        // its category number, so every name must parse as an int, or int.Parse throws.
        foreach (Transform t in leftGrid.transform)
        {
            leftToggle.Add(t.GetComponent<UIToggle>());
        }
        foreach (UIToggle tg in leftToggle)
        {
            // index is declared inside the loop, so each closure keeps its own toggle's category.
            int index = int.Parse(tg.name);//0,1,2,3,4,5
            tg.onStateChange = delegate (bool s)
            {
                if (s)
                {
                    curType = index;
                    changeType();
                }
            };
        }
        none = FindChild("activitys/none");
        grid = FindInChild<UIGrid>("activitys/right/Grid");
        // Each grid reposition also resets the scroll view, so a rebuilt list starts from its top.
        grid.onReposition = _itemsScrollview.ResetPosition;
        itemModel = FindChild("activitys/right/Grid/0");


        togRCHD = FindInChild<UIToggle>("left/ckb_rchd");
        togJJKQ = FindInChild<UIToggle>("left/ckb_jjkq");
        togWeek = FindInChild<UIToggle>("left/ckb_week");
        togResource = FindInChild<UIToggle>("left/ckb_resource");

        // The resource tab appears only when open check 306 passes. The rope sprite and the week
        // tab then move down one slot to make room for it.
        togResource.SetActive(OpenLevelLimitManager.CheckOpenState(306, false));
        if (togResource.gameObject.activeSelf)
        {
            xiashengzi.transform.localPosition = new Vector3(5, -248.7f, 0);
            togWeek.gameObject.transform.localPosition = new Vector3(5, -183, 0);
        }
        else
        {
            xiashengzi.transform.localPosition = new Vector3(5, -172.4f, 0);
            togWeek.gameObject.transform.localPosition = new Vector3(5, -106, 0);
        }

        tips1 = FindChild("left/ckb_rchd/tips");

        // All four top tabs share one handler, which tells them apart through UIToggle.current.
        togRCHD.onStateChange = togJJKQ.onStateChange = togWeek.onStateChange = togResource.onStateChange = OnStateChange;

        List<SysLivenessVo> list = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();

        // Walks from the last liveness tier down to index 0 and takes the unikey of the first tier
        // the player's level reaches as the day's maximum. If no tier qualifies, allLivenessNum
        // stays 0.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (MeVo.instance.Level >= list[i].lvl)
            {
                allLivenessNum = (int)list[i].unikey;
                break;
            }
        }
        slider = FindInChild<UISlider>("activitys/liveness/SliderScrollView/slider");
        NewScrollview = FindInChild<UIScrollView>("activitys/liveness/SliderScrollView");
        // LivenessNumNeed stops at the first tier above the player's level. currentNum counts the
        // tiers among those whose unikey the current liveness has reached.
        int currentNum = 0;
        LivenessNumNeed = 0;
        List<SysLivenessVo> listLiveness = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        for (int i = 0; i < listLiveness.Count; i++)
        {

            if (MeVo.instance.Level < listLiveness[i].lvl)
            {
                break;
            }
            else
            {
                LivenessNumNeed++;
            }
            if (listLiveness[i].unikey <= Singleton<ExperienceMode>.Instance.CurLivenessValue)
            {
                currentNum++;
            }
        }
        // With no tier reached, currentNum is raised to 1, so the slider shows 0 rather than a
        // negative fill.
        if (currentNum == 0)
        {
            currentNum = 1;
        }
        // For a nonzero allLivenessNum the two allLivenessNum factors cancel, leaving (currentNum
        // - 1) / (LivenessNumNeed - 1). For example, 5 unlocked tiers with 3 reached give 2 / 4 =
        // 0.5. With a single unlocked tier the fill is 0.
        slider.value = LivenessNumNeed > 1 ? (currentNum - 1) * ((float)allLivenessNum / (LivenessNumNeed - 1)) / allLivenessNum : 0f;

        LabMoneyValue = FindInChild<UILabel>("activitys/liveness/moneyValue");
        labActive = FindInChild<UILabel>("activitys/liveness/active");
        // Builds a three-part colour-tagged label that reads as the prefix word, then the current
        // liveness, then "/" and the maximum.
        labActive.text = string.Concat(string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("ExperienceView_800")), string.Format("[4958c5]{0}[-]", Singleton<ExperienceMode>.Instance.CurLivenessValue), string.Format("[5e4641]{0}[-]", "/" + allLivenessNum));
        LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();

        FindInChild<Button>("activitys/liveness/join").onClick = delegate (GameObject obj)
        {
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.CHANGE);
        };
        scrollView = FindInChild<UIScrollView>("activitys/right");
        // Any manual drag of the list clears NeedTween.
        scrollView.onDragProcess = delegate (Vector3 delta) { NeedTween = false; };

        // Must run after the slider and LivenessNumNeed are set, since it reads the slider width
        // and the tier count to place the boxes.
        RetSetLivenessReward(true);

        goActivitys = FindChild("activitys");
        // The week and resource nodes stay hidden here. They are handed to the WeekView and
        // ResourceRecoveryView singletons as their gameObject, so those views open and close
        // inside this panel.
        GameObject weekObj = FindChild("week");
        weekObj.SetActive(false);
        GameObject resourceObj = FindChild("ResourceRecoveryView");
        resourceObj.SetActive(false);

        Singleton<Assets.Scripts.com.game.module.Week.WeekView>.Instance.gameObject = weekObj;
        Singleton<ResourceRecoveryView>.Instance.gameObject = resourceObj;


        btn_daily = FindInChild<Button>("activitys/btn_Daily");
        btn_daily.onClick = delegate(GameObject o)
        {
            var isOpen = OpenLevelLimitManager.CheckOpenState(305, true);
            if (isOpen)
            {
                Singleton<ActivitySystemView>.Instance.OpenView();
            }
        };

        labelTitle = FindInChild<UILabel>("bg/biaoti/label");
        bg = FindChild("activitys/bg/bg");
        bg1 = FindChild("activitys/bg/bg1");
        drag = FindChild("activitys/drag");
        drag1 = FindChild("activitys/drag1");
        liveness = FindChild("activitys/liveness");
        _itemsScrollv = FindInChild<UIScrollView>("activitys/right1");
        // Selecting the start category goes through the toggle's handler into changeType. type
        // must be a valid index into leftToggle.
        leftToggle[type].value = true;
    }
    /// <summary>
    /// 切换大类型tog
    /// </summary>
    private void changeType()
    {
        // Rebuilds the grid for the current category and the current top tab.
        setDailyActivityItemView(curType);
    }
    /// <summary>
    /// 按类型刷新活动列表
    /// </summary>
    private void setDailyActivityItemView(int curtype)
    {
        int k = 0;
        itemCount = 0;
        items.Clear();
        // Server time is read three times to get the weekday name, hour and minute. The name, for
        // example "Sunday", is parsed case-insensitively into the local DayOfWeek, giving 7.
        string date = TimeUtil.GetTime((uint)com.game.module.SystemData.ServerTime.Instance.Timestamp).DayOfWeek.ToString();
        currentDay = (int)Enum.Parse(typeof(DayOfWeek), date, true);
        currentHour = TimeUtil.GetTime((uint)com.game.module.SystemData.ServerTime.Instance.Timestamp).Hour;
        currentMinute = TimeUtil.GetTime((uint)com.game.module.SystemData.ServerTime.Instance.Timestamp).Minute;
        ComNum = currentHour * 100+ currentMinute;
        // Tab 1 lists into the "right" grid and tab 3 into "right1". Other tab codes keep
        // whichever grid was used last.
        if (curTypeRight == 1)
        {
            grid = FindInChild<UIGrid>("activitys/right/Grid");
            itemModel = FindChild("activitys/right/Grid/0");
        }
        else if (curTypeRight == 3)
        {
            grid = FindInChild<UIGrid>("activitys/right1/Grid");
            itemModel = FindChild("activitys/right1/Grid/0");
        }
        List<SysDailyActivityVo> list = new List<SysDailyActivityVo>();
        // Category 0 uses datas itself rather than a copy. None of the sorts below run for
        // category 0, so datas keeps its Init order.
        if (curtype == 0)
        {
            list = datas;

        }
        else
        {
            // An activity joins a category when any of its tab entries equals the category number.
            // The break stops it from being added twice.
            foreach (SysDailyActivityVo svo in datas)
            {
                foreach (uint val in svo.tab)
                {
                    if (val == curtype)
                    {
                        list.Add(svo);
                        break;
                    }
                }
            }
        }
        // In category 6, activities passing Checklevel come first and the rest come last. Within
        // the first group, those scheduled today are ordered by nearest start time, then those on
        // other days by FindLowDay. The last group is ordered by guide level.
        if (curType == 6)
        {
            dailyListLimit1 = list.FindAll(o => ExperienceMode.Checklevel(o.id));
            dailyListLimit2 = list.FindAll(o => !ExperienceMode.Checklevel(o.id));
            dailyListLimit1.Sort((x, y) => Comparison1(x, y));
            dailyListLimit2.Sort((x, y) => Comparison2(x, y));
            // FindAll copies the matches, so the today and other-day lists are sorted
            // independently of dailyListLimit1.
            List<SysDailyActivityVo> todayList = dailyListLimit1.FindAll(o => checkWeek(o.week,currentDay));
            List<SysDailyActivityVo> otherDayList = dailyListLimit1.FindAll(o => !checkWeek(o.week, currentDay));
            todayList.Sort((z, a) => comparison3(z, a));
            otherDayList.Sort((j, l) => comparison4(j, l));
            dailyListLimit1.Clear();
            dailyListLimit1 = todayList;
            dailyListLimit1.AddRange(otherDayList);
           
            // After this, list and dailyListLimit1 are the same object, holding today's
            // activities, other days' activities and then the level-locked ones.
            list.Clear();
            list = dailyListLimit1;
            list.AddRange(dailyListLimit2);
        }        
        if (curType == 2||curType==3||curType==4)
        {
            list.Sort(Singleton<ExperienceMode>.Instance.SortCompareByCurrenType2);
        }
        if (curType == 1)
        {
            list.Sort((x, y) => ComparisonNew(x,y));
        }
        // The loop runs while activities remain or unused grid children remain. Rows are taken
        // from children named "0", "1", and so on, and any child past the last filled row is
        // hidden. k counts rows, while i counts activities.
        for (int i = 0; i < list.Count || (k < grid.transform.childCount); ++i)
        {

            if (i < list.Count)
            {
                SysDailyActivityVo vo = list[i];
                int limitOpenLevel = OpenLevelLimitManager.GetOpenLevel(vo.id);
                // Only activities whose type equals the tab code are shown, except on tab 3, which
                // shows every type.
                if (vo.type == curTypeRight || curTypeRight == 3)
                {
                    // Existing rows are reused by name. A missing one is cloned from the template
                    // child "0" and named after k, so later rebuilds find it.
                    GameObject go = NGUITools.FindChild(grid.gameObject, k.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(grid.gameObject, itemModel);
                        go.name = k.ToString();
                    }
                    go.SetActive(true);
                    ExperienceItem item = new ExperienceItem(list[i], go);
                    items.Add(item);
                    ++k;
                    ++itemCount;
                    // Activity 189 asks RedTowerMode for data. The reply arrives in
                    // DataUpdatedWithParam, which writes the state and end time into this row.
                    if (item.id == 189)
                    {
                        Singleton<RedTowerMode>.Instance.request88_1();
                    }

                }
            }
            else
            {
                // Hides surplus children left from an earlier, longer list.
                NGUITools.FindChild(grid.gameObject, k.ToString()).SetActive(false);
                ++k;
            }

        }
        none.SetActive(items.Count == 0);
        grid.Reposition();
        _itemsScrollv.ResetPosition();
        // Zeroing updateTime makes the next Update refresh the new rows and tips at once.
        updateTime = 0;
        // The first rebuild that finds no row while on tab code 2 switches to the JJKQ tab. Every
        // other outcome sets isInit, so this fallback can happen at most once.
        if (itemCount > 0)
        {
            isInit = true;
        }
        else
        {
            if (!isInit)
            {
                if (curTypeRight == 2)
                {
                    togJJKQ.value = true;
                }
                else
                {
                    isInit = true;
                }
            }
        }
    }

    /// <summary>
    /// Orders activities by CheckIsEnd, with false before true, and then by ascending order.
    /// </summary>
    private int ComparisonNew(SysDailyActivityVo x, SysDailyActivityVo y)
    {
        int val = 0;
        //判断状态（关闭，开放）
        bool beginStateX = Singleton<ExperienceMode>.Instance.CheckIsEnd(x);
        bool beginStateY = Singleton<ExperienceMode>.Instance.CheckIsEnd(y);
        val = beginStateX.CompareTo(beginStateY);
        if (val == 0)
        {
            //若关闭  则以int顺序排序
          
                val = x.order.CompareTo(y.order);
          
        }
        return val;

    }

    /// <summary>
    /// Returns true when the week array holds the given day. An empty array gives false.
    /// </summary>
    private bool checkWeek(uint[] temp ,int currenDay)
    {
        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i] == currenDay)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 查询最近开启时间
    /// </summary>
    private int FindLowTime(uint[][] temp, int ComNum)
    {
        // A first start value of 1 is a marker. That pair is replaced by a new pair for today:
        // 1200–2400 on Friday and weekdays, and 0–2400 on Saturday and Sunday. temp is the
        // activity's own during_time array, so the replacement stays in it after the call.
        if (temp[0][0] == 1)
        {
            temp[0] = new uint[2] { 1, 1 };
            switch (currentDay)
            {
                case 5: temp[0][1] = 2400; temp[0][0] = 1200; break;
                case 6: temp[0][1] = 2400; temp[0][0] = 0; break;
                case 7: temp[0][1] = 2400; temp[0][0] = 0; break;
                default: temp[0][1] = 2400; temp[0][0] = 1200; break;
            }
        }
        // Starting at 10000, keeps the smallest distance between a pair's start and ComNum among
        // pairs that have not ended. For example, at 1405 with pairs 1200–1300 and 1900–2000, the
        // first has ended and the second gives 495. A running pair 1400–1500 would give 5.
        int val = 10000;
        for (int i = 0; i < temp.Length; i++)
        {
            if (val > Mathf.Abs(temp[i][0] - ComNum)&&ComNum < temp[i][1])
            {
                val = (int)Mathf.Abs(temp[i][0] - ComNum);
            }
        }
        // Once the last pair has ended, the result becomes the first start plus 2400, ranking it
        // as tomorrow. For example, at 2100 with a first start of 1200, it returns 3600.
        if (ComNum > temp[temp.Length - 1][1])
        {
            val = (int)temp[0][0]+2400;
        }
        return val;
    }

    /// <summary>
    /// Arguments are swapped in both comparisons, so activities passing Checklevel and then
    /// CheckIsOpenSort sort first, giving a descending order.
    /// </summary>
    private int Comparison1(SysDailyActivityVo x, SysDailyActivityVo y)
    {
        int val = 0;
        //判断状态（关闭，开放）
        bool beginStateX = ExperienceMode.Checklevel(y.id);
        bool beginStateY = ExperienceMode.Checklevel(x.id);
        val = beginStateX.CompareTo(beginStateY);
        if (val == 0)
        {
            //若关闭  则以开放顺序排序
             bool beginStateA = ExperienceMode.CheckIsOpenSort(y.id);
             bool beginStateB = ExperienceMode.CheckIsOpenSort(x.id);
             val = beginStateA.CompareTo(beginStateB);
        }
        return val;
    }

    private int comparison4(SysDailyActivityVo x, SysDailyActivityVo y)
    {
        int val = 0; 
        // Ascending by FindLowDay, so the activity whose earliest earlier weekday is smallest
        // comes first.
        int a = FindLowDay(x.week);
        val = a.CompareTo(FindLowDay(y.week));
        return val;
    }

    /// <summary>
    /// 查询最近开启日期(将周日设置为7)
    /// </summary>
    private int FindLowDay(uint[] temp)
    {
        // Returns the smallest listed day before currentDay, or 7 if none. For example, with
        // currentDay 4, the week {2, 6} gives 2 and the week {5, 6} gives 7.
        int val = 7;
        for (int i = 0; i < temp.Length; i++)
        {
            if (val > temp[i] && temp[i] < currentDay)
            {
                val = (int)temp[i];
            }
        }
        return val;
    }

    private int comparison3(SysDailyActivityVo x, SysDailyActivityVo y)
    {
        int val = 0;
        // Ascending by FindLowTime, so the activity starting soonest, or already running, comes
        // first.
        int a = FindLowTime(x.during_time,ComNum);
      
        val = a.CompareTo(FindLowTime(y.during_time,ComNum));
        return val;
    }

    /// <summary>
    /// /暂时将开始状态的按照按照 等级排序
    /// </summary>
    private int Comparison2(SysDailyActivityVo x, SysDailyActivityVo y)
    {
        int val = 0;
        // Looks up the guide-limit rows by activity id and sorts by their lvl, ascending.
        SysGuideLimitVo xVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)x.id);
        SysGuideLimitVo yVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)y.id);
        val = xVo.lvl.CompareTo(yVo.lvl);
        
        return val;
    }
    protected override void HandleAfterOpenView()
    {
        Singleton<CopyMode>.Instance.isShowTipsEvent();
        // Shows the resource tab's red dot only on the first open, and only while
        // ResourceRecoveryMode reports something to show.
        if (Singleton<ResourceRecoveryMode>.Instance.IsFirstOpen && Singleton<ResourceRecoveryMode>.Instance.isShowResource)
        {
            NGUITools.SetActive(ResourceHHHD, true);
        }

        // Setting a tab's value runs OnStateChange, which builds the matching page. Other
        // openViewType values select no tab here.
        switch (this.openViewType)
        {
            case ExperienceViewType.RCHD:
                togRCHD.value = true;
                break;
            case ExperienceViewType.JJKQ:
                togJJKQ.value = true;
                break;
            case ExperienceViewType.Week:
                togWeek.value = true;
                break;
            case ExperienceViewType.RESOURCERECOVERY:
                togResource.value = true;
                break;
        }
    }

    public void OpenView(ExperienceViewType type = ExperienceViewType.RCHD)
    {
        // Stored before base.OpenView so that HandleAfterOpenView sees the requested tab.
        this.openViewType = type;
        base.OpenView();
    }
    #region 活跃度奖励
    void setBoxEffect()
    {
        // Shows every box, then hides leftHidden boxes from the start and rightHidden boxes from
        // the end. For example, at x = -130 two left thresholds (-56 and -121) lie above x, so the
        // first two boxes are hidden.
        if (boxItem != null)
        {
            for (int i = 0; i < boxItem.Count; i++)
            {
                boxItem[i].gameObject.SetActive(true);
            }
            int leftHidden = 0;
            int rightHidden = 0;
            for (int i = 0; i < leftValue.Length; i++)
            {
                if (NewScrollview.transform.localPosition.x < leftValue[i])
                {
                    leftHidden++;
                }
            }
            for (int i = 0; i < rightValue.Length; i++)
            {
                if (NewScrollview.transform.localPosition.x > rightValue[i])
                {
                    rightHidden++;
                }
            }
            if (leftHidden != 0)
            {
                for (int i = 0; i < leftHidden; i++)
                {
                    boxItem[i].gameObject.SetActive(false);
                }
            }
            if (rightHidden != 0)
            {
                // Walks down from the last box, hiding rightHidden boxes.
                for (int i = boxItem.Count; i > boxItem.Count - rightHidden; i--)
                {
                    boxItem[i - 1].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 按活跃点模式顺序设置领取任务的界面
    /// </summary>
    /// <param name="isFirst">是否首次打开界面</param>
    void RetSetLivenessReward(bool isFirst)
    {
        // Tiers above the player's level are skipped, but the list index i still sets the
        // position, so the spacing counts those skipped entries.
        GameObject box = null;

        List<SysLivenessVo> list = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        float width = slider.backgroundWidget.width;
        float orignX = -width * 0.5f;

        for (int i = 0; i < list.Count; i++)
        {
            SysLivenessVo vo = list[i];
            if (MeVo.instance.Level < list[i].lvl)
            {
                continue;
            }
            // On the first call the template child "0" becomes the first box. Every later box is
            // found by its unikey name or cloned from the previous box under the same parent.
            if (isFirst && box == null)
            {
                box = FindChild("activitys/liveness/SliderScrollView/slider/items/0");
            }
            else
            {
                GameObject existingBox = FindChild("activitys/liveness/SliderScrollView/slider/items/" + vo.unikey);
                if (existingBox == null)
                {
                    box = NGUITools.AddChild(box.transform.parent.gameObject, box);
                }
                else
                {
                    box = existingBox;
                }
            }
            // Each box found or made is appended to boxItem, which setBoxEffect walks.
            boxItem.Add(box);
            // The box name becomes the tier's unikey. setBoxStatus, SetRewardEffect and
            // OnClickReward parse that name back as a ushort.
            box.name = vo.unikey.ToString();

            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(box).initContainer();
            ic.setTipsActive(false);
            ic.updateGoodsSprite(true);
            ic.FindChild("icon").SetActive(false);
            ic.FindChild("background").SetActive(false);
            ic.FindChild("hightlight").GetComponent<UISprite>().spriteName = string.Empty;

            UILabel full = NGUITools.FindInChild<UILabel>(box, "label");
            full.text = string.Format("[ffffff]{0}[-]", vo.unikey + LanguageManager.GetWord("ExperienceView_100"));

            Vector3 pos = box.transform.localPosition;
            // The boxes are spread over the slider width, starting from its left edge plus 15.
            // Box i sits at the slider fill point i / (LivenessNumNeed - 1), or at the left edge
            // when only one tier is unlocked.
            pos.x = orignX + (LivenessNumNeed > 1 ? width * i / (LivenessNumNeed - 1) : 0f) + 15;
            box.transform.localPosition = pos;


            UISprite boxClose = NGUITools.FindInChild<UISprite>(ic.gameObject, "bg");
            UISprite boxOpen = NGUITools.FindInChild<UISprite>(ic.gameObject, "ht");
            // icon[0] names the closed sprite and icon[1] the open sprite.
            boxClose.spriteName = vo.icon[0] + "";
            boxOpen.spriteName = vo.icon[1] + "";
            boxClose.MakePixelPerfect();
            boxOpen.MakePixelPerfect();
            NGUITools.SetActive(boxClose, true);
            NGUITools.SetActive(boxOpen, false);
            // setBoxStatus sets the box's click first. For tiers not yet reached, the handler
            // below then replaces it with the tier tips view.
            setBoxStatus(ic.gameObject, ic);
            ushort index = ushort.Parse(ic.name);
            if (index > Singleton<ExperienceMode>.Instance.CurLivenessValue)
            {
                ic.onClick = delegate (GameObject e)
                {
                    Singleton<HuoYueTipsView>.Instance.OpenView(vo);
                    NGUITools.SetActive(boxClose, true);
                    NGUITools.SetActive(boxOpen, false);
                };
            }
        }
    }
    #endregion

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        Singleton<Assets.Scripts.com.game.module.Week.WeekView>.Instance.CloseView();
        Singleton<ResourceRecoveryView>.Instance.CloseView();
        Singleton<ResourceRecoveryMode>.Instance.IsFirstOpen = false;
    }

    private void SetRewardEffect(ItemContainer ic)
    {
        if (ic == null)
        {
            return;
        }
        ushort index = ushort.Parse(ic.name);//显示特效的
        // The effect shows only when the tier is reached and its index is not in RewardInfo. Tiers
        // above the current liveness are also greyed.
        bool showEffect = !(index > Singleton<ExperienceMode>.Instance.CurLivenessValue || Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(index));
        if (ic.spriteIcon != null)
        {
            ic.spriteIcon.IsGray = (index > Singleton<ExperienceMode>.Instance.CurLivenessValue);
            if (ic.spriteEffectBackground != null)
            {
                ic.spriteEffectBackground.IsGray = ic.spriteIcon.IsGray;
            }
        }

        // An effect already attached as "r_effect" is only toggled. Otherwise it is loaded
        // asynchronously when needed.
        GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");

        if (eff != null)
        {
            eff.SetActive(showEffect);
        }
        else
        {
            if (showEffect)
            {

                string url = UrlUtils.GetUIEffectUrl("30054");
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject prefab)
                {
                    // The callback may arrive after the view closes or after another load attached
                    // an effect, so it checks IsOpened and searches for "r_effect" again.
                    if (!IsOpened) return;
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else
                    {
                        if (prefab != null)
                        {
                            eff = UnityEngine.Object.Instantiate(prefab);
                            CommonEffectControler.DoGameObject(eff, url);
                            eff.SetActive(false);

                            eff.transform.parent = ic.transform;
                            eff.transform.localPosition = Vector3.zero;

                            eff.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                            eff.transform.localEulerAngles = Vector3.zero;

                            eff.SetActive(true);
                            eff.name = "r_effect";
                        }
                    }
                });
            }
        }
        // Boxes showing the effect claim the reward on click. All others show a message instead.
        if (showEffect)
        {
            ic.onClick = OnClickReward;
        }
        else
        {
            ic.onClick = delegate (GameObject o) { MessageManager.Show(LanguageManager.GetWord("ExperienceView_900")); };
        }
    }

    private void setBoxStatus(GameObject box, ItemContainer ic)
    {
        if (ic == null)
        {
            return;
        }

        ushort index = ushort.Parse(ic.name);
        // used means the tier is reached and its index is not in RewardInfo. A box whose index is
        // in RewardInfo shows the open sprite, and every other box shows the closed one.
        bool used = index <= Singleton<ExperienceMode>.Instance.CurLivenessValue && !Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(index);
        UISprite boxClose = NGUITools.FindInChild<UISprite>(box, "bg");
        UISprite boxOpen = NGUITools.FindInChild<UISprite>(box, "ht");
        if (Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(index))
        {
            NGUITools.SetActive(boxOpen, true);
            NGUITools.SetActive(boxClose, false);
        }
        else
        {
            NGUITools.SetActive(boxOpen, false);
            NGUITools.SetActive(boxClose, true);
        }
        TweenScale tsc = boxClose.gameObject.GetComponent<TweenScale>();
        TweenPlay tpl = boxClose.gameObject.GetComponent<TweenPlay>();

        GameObject boxEffect = NGUITools.FindChild(box, "30018");

        // Boxes that can be claimed pulse through a tween and show effect "30018", loading it if
        // missing. Clicking one calls OnClickReward and swaps to the open sprite straight away.
        if (used)
        {
            if (tsc != null && tpl != null)
            {
                SetTweenInfo(tsc, tpl);
            }
            else
            {
                tsc = boxClose.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                tpl = boxClose.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                SetTweenInfo(tsc, tpl);
            }

            if (boxEffect != null)
            {
                boxEffect.SetActive(true);
                NGUITools.SetLayer(boxEffect, LayerMask.NameToLayer("Viewport"));
            }
            else
            {
                loadBoxEffect(box);
            }

            ic.onClick = delegate (GameObject o)
            {
                OnClickReward(box);
                NGUITools.SetActive(boxClose, false);
                NGUITools.SetActive(boxOpen, true);
            };
        }
        else
        {
            // Boxes that cannot be claimed show a message on click, hide the effect and pause any
            // running pulse.
            ic.onClick = delegate (GameObject o) { MessageManager.Show(LanguageManager.GetWord("ExperienceView_1000")); };
            if (boxEffect != null)
            {
                boxEffect.SetActive(false);
            }
            if (tpl != null)
            {
                tpl.Pause();
            }
           
        }
    }


    private void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
    {
        // Makes a half-second ping-pong scale between 0.9 and 1.1 and starts it.
        tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
        tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
        tsc.duration = 0.5f;
        tsc.style = UITweener.Style.PingPong;
        tpl.style = UITweener.Style.PingPong;
        tpl.PlayForward();
    }

    private void loadBoxEffect(GameObject box)
    {
        string url = UrlUtils.GetUIEffectUrl("30018");
        AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject go)
        {
            // The load is asynchronous, so the callback returns if the box or the view's object
            // has gone.
            if (box == null || gameObject == null)
            {
                return;
            }

            GameObject effcObj = null;
            // Searches for "30018" again so that overlapping loads for one box attach only one
            // effect.
            for (int i = 0; i < box.transform.childCount; i++)
            {
                GameObject child = box.transform.GetChild(i).gameObject;
                if (child.name == "30018")
                {
                    effcObj = child;
                    break;
                }
            }

            if (effcObj == null)
            {
                effcObj = GameObject.Instantiate(go);

                CommonEffectControler.DoGameObject(effcObj, url);
                effcObj.name = "30018";
                effcObj.transform.parent = box.transform;

                effcObj.transform.localScale = Vector3.one;
                effcObj.transform.localPosition = Vector3.zero;


                // Halves the start size and start speed of every particle system in the effect,
                // including inactive ones, and puts the effect on the Viewport layer.
                ParticleSystem[] list = effcObj.GetComponentsInChildren<ParticleSystem>(true);
                foreach (ParticleSystem p in list)
                {
                    p.startSize = p.startSize / 2;
                    p.startSpeed = p.startSpeed / 2;

                }

                NGUITools.SetLayer(effcObj, LayerMask.NameToLayer("Viewport"));
            }
        });
    }

    private void OnClickReward(GameObject obj)
    {
        // The box name is the tier's unikey, which is sent to ExperienceControl as the reward id.
        Singleton<com.game.module.Experience.ExperienceControl>.Instance.GetReward(ushort.Parse(obj.name));
    }

    void OnStateChange(bool state)
    {
        if (state)
        {
            // This local type shadows the public field type, which is left unchanged. Tab codes
            // are 1 for RCHD, 3 for JJKQ, 4 for Week and 5 for Resource.
            int type = 1;
            if (UIToggle.current == togRCHD)
            {
                type = 1;
            }
            else if (UIToggle.current == togJJKQ)
            {
                type = 3;
            }
            else if (UIToggle.current == togWeek)
            {
                type = 4;
            }
            else if (UIToggle.current == togResource)
            {
                type = 5;
            }

            // First resets to a common state: the activity page and both sub-views closed, and the
            // backgrounds, drags, liveness bar and both scroll views shown. Each tab then turns on
            // or off only what differs.
            goActivitys.SetActive(false);
            Singleton<Assets.Scripts.com.game.module.Week.WeekView>.Instance.CloseView();
            Singleton<ResourceRecoveryView>.Instance.CloseView();
            bg.SetActive(true);
            bg1.SetActive(false);
            drag.SetActive(true);
            drag1.SetActive(true);
            liveness.SetActive(true);
            _itemsScrollv.gameObject.SetActive(true);
            _itemsScrollview.gameObject.SetActive(true);
            // Tab 1 uses the "right" list and hides "right1" with its drag. Tab 3 does the
            // reverse.
            if (type < 3)
            {
                goActivitys.SetActive(true);
                bg1.SetActive(false);
                drag1.SetActive(false);
                _itemsScrollv.gameObject.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_300");

                openViewType = ExperienceViewType.RCHD;

            }
            else if (type == 3)
            {
                goActivitys.SetActive(true);
                bg.SetActive(true);
                drag.SetActive(false);
                liveness.SetActive(true);
                _itemsScrollview.gameObject.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_300");

                openViewType = ExperienceViewType.JJKQ;

            }
            else if (type == 4)
            {
                // The Week and Resource tabs leave the activity page hidden and open their
                // sub-view in the nodes handed over in Init.
                Singleton<Assets.Scripts.com.game.module.Week.WeekView>.Instance.OpenView();
                labelTitle.text = LanguageManager.GetWord("ExperienceView_400");
               
                openViewType = ExperienceViewType.Week;
            }
            else if (type == 5)
            {
                // Opening the resource tab clears the first-open flag and its red dot, so
                // HandleAfterOpenView will not show the dot again.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<ResourceRecoveryView>.Instance.OpenView();
                labelTitle.text = LanguageManager.GetWord("ExperienceView_700");
              
                openViewType = ExperienceViewType.RESOURCERECOVERY;

                Singleton<ResourceRecoveryMode>.Instance.IsFirstOpen = false;
                ResourceHHHD.gameObject.SetActive(false);

            }
            // The grid is rebuilt for every tab, including Week and Resource, which keep whichever
            // grid was last used.
            curTypeRight = type;
            setDailyActivityItemView(curType);
        }
    }

    public override void Clear()
    {
        // The sub-views share this panel's nodes, so they are cleared with it.
        base.Clear();
        Singleton<Assets.Scripts.com.game.module.Week.WeekView>.Instance.Clear();
        Singleton<ResourceRecoveryView>.Instance.Clear();
    }

    private void onCloseClick(GameObject go)
    {
        CloseView();
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    float updateTime = 0;
    /// <summary>
    /// Tab numbers with something to show, rebuilt on every Update pass.
    /// </summary>
    private List<int> toggleTipes = new List<int>();
    public override void Update()
    {
        // Runs at most once a second, since updateTime is pushed one second ahead at the end.
        // setDailyActivityItemView zeroes it to force a pass.
        if (Time.time > updateTime)
        {
            GamiHHHD.SetActive(Singleton<GamiMode>.Instance.isShowHHHD);
            toggleTipes.Clear();
            foreach (ExperienceItem item in items)
            {

                item.Update();
            }
            bool dailyTips = false;
            bool limitedTips = false;
            foreach (SysDailyActivityVo vo in datas)
            {
                // Activity 18 adds all its tabs while ArenaMode.CanGet holds. It then also passes
                // through the general rule below.
                if (vo.id == 18 && Singleton<ArenaMode>.Instance.CanGet)
                {
                    foreach (uint t in vo.tab)
                    {
                        int val = (int)t;
                        if (!toggleTipes.Contains(val))
                        {
                            toggleTipes.Add(val);
                        }
                    }

                    dailyTips = true;
                }
                // Activities 178 and 181 count only while open and while their count from Infos,
                // or 0 with no entry, is below vo.limit.
                if (vo.id == 178 || vo.id == 181)
                {
                    int count = 0;
                    // A missing Infos entry leaves count at 0, so an open activity with a positive
                    // limit still counts.
                    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
                    {
                        PLiveness bulletin = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                        count = bulletin.count;
                    }
                    if (ExperienceMode.CheckIsOpen(vo.id) && vo.limit > count)
                    {

                        if (vo.type == 1)//策划说一直显示日常活动
                        {
                            dailyTips = true;
                        }
                        else
                        {
                            if (vo.type == 2 && Singleton<ExperienceMode>.Instance.onceRedPoint_XSHD)
                            {
                                limitedTips = true;
                            }
                        }
                        foreach (uint t in vo.tab)
                        {
                            int val = (int)t;
                            if (!toggleTipes.Contains(val))
                            {
                                toggleTipes.Add(val);
                            }
                        }
                    }
                }
                else if (vo.id == 280)
                {
                    // For activity 280, the daily hint follows the copy-point and college-reborn
                    // flags. These flags overwrite dailyTips rather than adding to it.
                    if (ExperienceMode.CheckIsOpen(vo.id))
                    {
                        // dailyTips is overwritten here, so a true value set earlier in the pass
                        // can be cleared by activity 280.
                        dailyTips = Singleton<CopyPointMode>.Instance.ShowTips || Singleton<RoleRebornMode>.Instance.ShowCollegeReborn;
                    }
                }
               
                else
                {
                    if (ExperienceMode.CheckIsOpen(vo.id))
                    {

                        if (vo.type == 1)//策划说一直显示日常活动
                        {
                            dailyTips = true;
                        }
                        else
                        {
                            if (vo.type == 2 && Singleton<ExperienceMode>.Instance.onceRedPoint_XSHD)
                            {
                                limitedTips = true;
                            }
                        }
                        foreach (uint t in vo.tab)
                        {
                            int val = (int)t;
                            if (!toggleTipes.Contains(val))
                            {
                                toggleTipes.Add(val);
                            }
                        }
                    }


                }

            }
            // A category toggle shows its dot when its name number is in toggleTipes.
            foreach (UIToggle t in leftToggle)
            {
                t.FindChild("tips").SetActive(toggleTipes.Contains(int.Parse(t.name)));
            }
            // The toggle at position 5 is then forced to show a dot whenever any tab has one,
            // overriding its own result.
            leftToggle[5].FindChild("tips").SetActive(toggleTipes.Count > 0);
            tips1.SetActive(dailyTips);
            updateTime = Time.time + 1f;
        }
    }

    /// <summary>
    /// 点击Item然后打开
    /// </summary>
    /// <param name="item">Item.</param>
    public void ItemOnClick(ExperienceItem item)
    {
        // Opens the activity only when its open-level check passes.
        if(OpenLevelLimitManager.CheckOpenState(item.id,true))
        Singleton<ExperienceMode>.Instance.OpenExperieItem(item.id);
    }
    /// <summary>
    /// 菜单选项自动定位
    /// </summary>
    public void CenterOnItem(ExperienceItem item, SpringPanel.OnFinished onFinished)
    {
        // index counts the rows above the given row, judged by local y.
        int index = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].item.transform.localPosition.y > item.item.transform.localPosition.y)
            {
                index++;
            }
        }
        List<ExperienceItem> listGameObject = new List<ExperienceItem>();
        for(int j=0;j<items.Count;j++)
        {
            listGameObject.Add(items[j]);
        }
        listGameObject.Sort(SortCenterX);
        // With the row among the top three, no scroll is needed and onFinished runs at once. Near
        // the bottom, the target becomes the third row from the end in top-to-bottom order. For
        // example, with 10 rows and index 8, listGameObject[7] is used.
        if (index <= 2)
        {
            onFinished();
            return;
        }
        else if (index >= items.Count - 2)
        {
            item = listGameObject[items.Count - 3];
        }
        // Moves the panel by the offset between the target's marker and the panel centre, both in
        // panel space. Axes the scroll view cannot move are zeroed, and SpringPanel at strength 8
        // calls onFinished on arrival.
        Vector3[] corners = scrollView.panel.worldCorners;
        Vector3 center = (corners[2] + corners[0]) * 0.5f;
        var t = scrollView.panel.cachedTransform;
        Vector3 localPos = t.InverseTransformPoint(item.gou.transform.position);
        Vector3 myLocalPos = t.InverseTransformPoint(center);
        Vector3 offset = localPos - myLocalPos;
        if (!scrollView.canMoveHorizontally) offset.x = 0f;
        if (!scrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(scrollView.panel.cachedGameObject, t.localPosition - offset, 8f).onFinished = onFinished;
    }
    private int SortCenterX(ExperienceItem l, ExperienceItem r)
    {
        // Orders rows by the marker's world y, with the highest first.
        if (l.gou.transform.position.y < r.gou.transform.position.y) return 1;
        if (l.gou.transform.position.y > r.gou.transform.position.y) return -1;
        return 0;
    }
    public override void RegisterUpdateHandler()
    {
        // Each subscription here is removed in CancelUpdateHandler.
        Singleton<ExperienceMode>.Instance.dataUpdated += Instance_dataUpdated;
        Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<ExperienceMode>.Instance.dataUpdated -= Instance_dataUpdated;
        Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    private void DataUpdatedWithParam(object sender, int code, object param)
    {
        // The parameter is expected as a uint array of state and end time, copied into activity
        // 189's row.
        if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)//爬塔协议回来刷新他的剩余时间
        {
            uint[] list = param as uint[];
            foreach (ExperienceItem item in items)
            {
                if (item.id == 189)
                {
                    item.curState = (byte)list[0];
                    item.time_end = (int)list[1];
                }
            }
        }

    }

    private void Instance_dataUpdated(object sender, int code)
    {
        // Code 2 recomputes the slider from the current liveness with the LivenessNumNeed from
        // Init. Here tiers above the player's level are skipped rather than ending the count.
        if (code == 2)
        {
            //重新获取滑动比例
            int currentNum = 0;
            List<SysLivenessVo> listLiveness = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
            for (int i = 0; i < listLiveness.Count; i++)
            {

                if (MeVo.instance.Level < listLiveness[i].lvl)
                {
                    continue;
                }
                if (listLiveness[i].unikey <= Singleton<ExperienceMode>.Instance.CurLivenessValue)
                {
                    currentNum++;
                }
            }

            if (currentNum == 0)
            {
                currentNum = 1;
            }
            slider.value = LivenessNumNeed > 1 ? (currentNum - 1) * ((float)allLivenessNum / (LivenessNumNeed - 1)) / allLivenessNum : 0f;
            // Rebuilds the active label in a different format from Init, showing only the current
            // liveness.
            labActive.text = string.Format("[8b7560]" + LanguageManager.GetWord("ExperienceView_200") + "[-]", "[5e4641]" + Singleton<ExperienceMode>.Instance.CurLivenessValue + "[-]");
            foreach (ExperienceItem item in items)
            {
                item.UpdateLiveness();
            }
            // Refreshes the rows' liveness and then re-lays the boxes, reusing those found by
            // unikey name.
            RetSetLivenessReward(false);
        }
        else if (code == 3)
        {
            // Code 3 refreshes only the box named by GetRewardId. If it is not found, setBoxStatus
            // returns without doing anything.
            ItemContainer ic = this.FindInChild<ItemContainer>("activitys/liveness/SliderScrollView/slider/items/" + Singleton<ExperienceMode>.Instance.GetRewardId);
            setBoxStatus((ic != null) ? ic.gameObject : null, ic);
        }
        else if (code == 4)
        {
            // Code 4 refreshes the liveness coin label.
            LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        }

    }
}
