/*
 * Hosts several sub-panels (wing, relic, maid, activity, spirit, and a ChargerView tab named
 * "hole") in one window and switches between them with a column of toggles. Init binds each toggle
 * and hands each sub-view singleton a child object of this panel. Turning a toggle on checks the
 * unlock state, records curTab and opens the matching sub-view; turning it off closes that
 * sub-view. External Open* calls store currentId and then call OpenView, and HandleAfterOpenView
 * defers TabViewHelp, which selects the stored tab. Update keeps the red-dot markers in sync with
 * the mode singletons, and CloseView closes every sub-view before closing itself unless spirit
 * auto mode is on.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Com.Game.Module.Charger;
using com.game.module.test;
using Com.Game.Module.Spirit;
using com.game.module.Relic;
using Com.Game.Module.Maid;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Waiting;
using UnityEngine;
using XLua;

/// <summary>
/// XLua's Hotfix attribute marks this class so its methods can be replaced by Lua at runtime.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class OutLookView : BaseView<OutLookView>
{
    #region ****************** 成员类型
    /// <summary>
    /// The values only act as tags held in currentId and currentClickNavID. TabViewHelp matches
    /// currentId against them, so a currentId that matches none of them, including the starting 0,
    /// selects no tab.
    /// </summary>
    private enum NAVIGATION_TYPE
    {
        NAV_WING = 1,
        NAV_RELIC = 7,
        NAV_ACTIVITY = 8,
        NAV_MAID = 9,
        NAV_SPIRIT = 10,
        NAV_HOLE = 11
    }
    #endregion

    public UIToggle ckb_relic;          //遗物
    public UIToggle ckb_wing;
    public UIToggle ckb_maid;
    public UIToggle ckb_activity;       //活动
    public UIToggle ckb_spirit;
    public UIToggle ckb_hole;           //致幻体
    /// <summary>
    /// The hhhd objects are red-dot markers found under each toggle in Init and switched on and off
    /// by CheckRedTips.
    /// </summary>
    private GameObject hhhd_wing;
    private GameObject hhhd_relic;
    private GameObject hhhd_maid;
    private GameObject hhhd_activity;
    private GameObject hhhd_spirit;
    private GameObject hhhd_hole;
    public Button btn_close;

    private UILabel txtTitle;
    private int currentClickNavID; //当前导航ID
    /// <summary>
    /// Set by the Open* entry points and read by TabViewHelp after the panel opens. It is never
    /// reset, so a later open without a new Open* call goes back to the same tab.
    /// </summary>
    private int currentId = 0;//打开的tab页ID
    /// <summary>
    /// gamiType and showGamiArrow are passed to ActivitySystemView by TabViewHelp, and only its
    /// activity branch resets them to 0 and false.
    /// </summary>
    private int gamiType;
    /// <summary>
    /// Records the tab that TabViewHelp selected, while curTab holds the tab chosen through the
    /// toggle handlers.
    /// </summary>
    private UIToggle currentTab;//当前页
    public UIToggle curTab;//当前

    bool showGamiArrow = false;

    public OutLookView()
    {
    }

    // 面板路径
    public override string url
    {
        get { return "UI/OutLook/OutLookView.assetbundle"; }
    }

    /// <summary>
    /// 层级
    /// </summary>
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool IsShowMoney
    {
        get { return true; }
    }

    /// <summary>
    /// Clears each sub-view singleton that Init bound to a child of this panel, after the base
    /// destroy has run.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        Singleton<WingView>.Instance.Clear();
        Singleton<SpiritView>.Instance.Clear();
		Singleton<ChargerView>.Instance.Clear();
        Singleton<MaidView>.Instance.Clear();
        Singleton<RelicView>.Instance.Clear();
        Singleton<ActivitySystemView>.Instance.Clear();
    }

    public override bool isDestroy
    {
        get { return false; }
    }

    /// <summary>
    /// Each toggle's starting value is set before any onStateChange handler is attached, with maid
    /// on and all others off. Each marker is found and hidden at the same time.
    /// </summary>
    protected override void Init()
    {
        txtTitle = FindInChild<UILabel>("bg/title_bg/title");
        btn_close = FindInChild<Button>("btn_close");
        btn_close.clickDelegate += CloseView;

        //遗物
        ckb_relic = FindInChild<UIToggle>("left/ckb_relic");
        ckb_relic.value = false;
        // The relic marker is found with the toggle's own FindChild, while the others use
        // NGUITools.FindChild. The activity marker is the child named "tips".
        hhhd_relic = ckb_relic.FindChild("hhhd");
        hhhd_relic.SetActive(false);
        //翅膀
        ckb_wing = FindInChild<UIToggle>("left/ckb_wing");
        ckb_wing.value = false;
        hhhd_wing = NGUITools.FindChild(ckb_wing.gameObject, "hhhd");
        hhhd_wing.SetActive(false);
        //活动
        ckb_activity = FindInChild<UIToggle>("left/ckb_activity");
        ckb_activity.value = false;
        hhhd_activity = NGUITools.FindChild(ckb_activity.gameObject, "tips");
        hhhd_activity.SetActive(false);
        ckb_maid = FindInChild<UIToggle>("left/ckb_maid");
        ckb_maid.value = true;
        hhhd_maid = NGUITools.FindChild(ckb_maid.gameObject, "hhhd");
        hhhd_maid.SetActive(false);
        ckb_spirit = FindInChild<UIToggle>("left/ckb_spirit");
        ckb_spirit.value = false;
        hhhd_spirit = NGUITools.FindChild(ckb_spirit.gameObject, "hhhd");
        hhhd_spirit.SetActive(false);
        //致幻体
        ckb_hole = FindInChild<UIToggle>("left/ckb_charger");
        ckb_hole.value = false;
        hhhd_hole = NGUITools.FindChild(ckb_hole.gameObject, "hhhd");
        hhhd_hole.SetActive(false);

        ckb_maid.onStateChange = onMaid;
        ckb_activity.onStateChange = onActivity;
        ckb_wing.onStateChange = onWing;
        ckb_relic.onStateChange = onRelic;
        ckb_spirit.onStateChange = onSpirit;
		ckb_hole.onStateChange = onHole;

        // Each sub-view singleton gets a child of this panel as its gameObject, so its OpenView
        // and CloseView act inside this window.
        Singleton<WingView>.Instance.gameObject = FindChild("Wing");
        Singleton<MaidView>.Instance.gameObject = FindChild("MaidView");
        Singleton<WingUpAlert>.Instance.gameObject = FindChild("WingUpAlert");
        // Moves the alert and all its children onto the "TopUI" layer.
        NGUITools.SetLayer(Singleton<WingUpAlert>.Instance.gameObject, UnityEngine.LayerMask.NameToLayer("TopUI"));
        Singleton<RelicView>.Instance.gameObject = FindChild("RelicView");
        Singleton<ChargerView>.Instance.gameObject = FindChild("ChargerView");
        Singleton<SpiritView>.Instance.gameObject = FindChild("Spirit");
        Singleton<ActivitySystemView>.Instance.gameObject = FindChild("ActivitySystemView");

        Singleton<WingUpAlert>.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Every tab handler follows this pattern. It reads UIToggle.current and ignores state. Off
    /// closes the sub-view. On passes the unlock check and opens it, or fails the check and sets
    /// curTab back on. For example, with maid selected, clicking a locked wing tab turns maid back
    /// on. Before any tab has passed the check, curTab is null and nothing is turned back on.
    /// </summary>
    private void onWing(bool state)
    {
        if (!UIToggle.current.value)
        {
            Singleton<WingView>.Instance.CloseView();
        }
        else
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<WingView>.Instance.panelID, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = (int)NAVIGATION_TYPE.NAV_WING;
                Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
                txtTitle.text = LanguageManager.GetWord("RoleView_500");
            }
            else
            {
                // Unity's object bool conversion is false for both null and destroyed objects.
                if (curTab)
                {
                    curTab.value = true;
                }
            }
        }
    }
    
    private void onSpirit(bool state)
    {
        if (!UIToggle.current.value)
        {
            Singleton<SpiritView>.Instance.CloseView();
        }
        else
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<SpiritView>.Instance.panelID, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = (int)NAVIGATION_TYPE.NAV_SPIRIT;
                Singleton<SpiritView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("OutLookView_100");
            }
            else
            {
                if (curTab)
                {
                    curTab.value = true;
                }
            }
        }
    }

	/// <summary>
	/// This uses the literal 363 where the other handlers use panelID. OpenHole and the TabViewHelp
	/// hole branch use the same literal, so the three must change together.
	/// </summary>
	private void onHole(bool state)
	{
		if (!UIToggle.current.value)
		{
			Singleton<ChargerView>.Instance.CloseView();
		}
		else
		{
			if (OpenLevelLimitManager.CheckOpenState(363, true))
			{
				curTab = UIToggle.current;
				currentClickNavID = (int)NAVIGATION_TYPE.NAV_HOLE;
				Singleton<ChargerView>.Instance.OpenView();
				txtTitle.text = LanguageManager.GetWord("OutLookView_200");
			}
			else
			{
				if (curTab)
				{
					curTab.value = true;
				}
			}
		}
	}

    private void onMaid(bool state)
    {
        if (!UIToggle.current.value)
        {
            Singleton<MaidView>.Instance.CloseView();
        }
        else
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<MaidView>.Instance.panelID, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = (int)NAVIGATION_TYPE.NAV_MAID;
                Singleton<MaidView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("OutLookView_300");
            }
            else
            {
                if (curTab)
                {
                    curTab.value = true;
                }
            }
        }
    }

    private void onActivity(bool state)
    {
        if (!UIToggle.current.value)
        {
            Singleton<ActivitySystemView>.Instance.CloseView();
        }
        else
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<ActivitySystemView>.Instance.panelID, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = (int)NAVIGATION_TYPE.NAV_ACTIVITY;
                Singleton<ActivitySystemView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("OutLookView_400");
            }
            else
            {
                if (curTab)
                {
                    curTab.value = true;
                }
            }
        }
    }

    private void onRelic(bool state)
    {
        if (!UIToggle.current.value)
        {
            Singleton<RelicView>.Instance.CloseView();
        }
        else
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<RelicView>.Instance.panelID, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = (int)NAVIGATION_TYPE.NAV_RELIC;
                // WaitingView is opened before RelicView, and this handler does not close it.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<RelicView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("OutLookView_500");
            }
            else
            {
                if (curTab)
                {
                    curTab.value = true;
                }
            }
        }
    }

    private void UpdateHDTips()
    {
        hhhd_wing.SetActive(Singleton<WingMode>.Instance.ShowTips);
        hhhd_relic.SetActive(false);
        hhhd_activity.SetActive(false);

        hhhd_maid.SetActive(Singleton<MaidMode>.Instance.ShowTips);
        hhhd_spirit.SetActive(Singleton<SpiritMode>.Instance.ShowTips);
    }

    #region ***************** 功能模块调用

    /// <summary>
    /// Unlike the other entry points, this opens the wing tab without an unlock check.
    /// </summary>
    public void OpenWing()
    {
        currentId = (int)NAVIGATION_TYPE.NAV_WING;
        OpenView();
    }

    /// <summary>
    /// Refreshes the red-dot markers each time the base calls Update.
    /// </summary>
    public override void Update()
    {
        CheckRedTips(); 
    }

    public void OpenSpirit()
    {
        if (OpenLevelLimitManager.CheckOpenState(Singleton<SpiritView>.Instance.panelID, true))
        {
            currentId = (int)NAVIGATION_TYPE.NAV_SPIRIT;
            OpenView();
        }
    }

    public void OpenRelic()
    {
        if (OpenLevelLimitManager.CheckOpenState(Singleton<RelicView>.Instance.panelID, true))
        {
            currentId = (int)NAVIGATION_TYPE.NAV_RELIC;
            OpenView();
        }
    }

    /// <summary>
    /// Maps an external ID to a tab: 314 to relic, 293 to spirit, 65 to wing. Any other ID returns
    /// without opening, and none of these paths runs an unlock check.
    /// </summary>
    public void OpenTheView(int num)
    {
        if (num == 314)
        {
            currentId = (int)NAVIGATION_TYPE.NAV_RELIC;
        }
        else if (num == 293)
        {
            currentId = (int)NAVIGATION_TYPE.NAV_SPIRIT;
        }
        else if (num == 65)
        {
            currentId = (int)NAVIGATION_TYPE.NAV_WING;
        }
        else
        {
            return;
        }
        OpenView();
    }

    /// <summary>
    /// If the check fails, nothing is stored and the panel stays shut. On success, type and
    /// showArrow wait in fields until TabViewHelp forwards them.
    /// </summary>
    public void OpenActivity(int type = 0, bool showArrow = false)
    {
        if (OpenLevelLimitManager.CheckOpenState(Singleton<ActivitySystemView>.Instance.panelID, true))
        {
            currentId = (int)NAVIGATION_TYPE.NAV_ACTIVITY;
            gamiType = type;
            showGamiArrow = showArrow;
            OpenView();
        }
    }
    
    public void OpenHole(int type = 0, bool showArrow = false)
    {
        if (OpenLevelLimitManager.CheckOpenState(363, true))
        {
            currentId = (int)NAVIGATION_TYPE.NAV_HOLE;
            gamiType = type;
            showGamiArrow = showArrow;
            OpenView();
        }
    }

    public void OpenMaid()
    {
        if (OpenLevelLimitManager.CheckOpenState(Singleton<MaidView>.Instance.panelID, true))
        {
            currentId = (int)NAVIGATION_TYPE.NAV_MAID;
            OpenView();
        }
    }

    /// <summary>
    /// Returns at once while the panel is closed. The activity dot lights when either of two flags
    /// is set. These flags differ from the ShowTips flags read by UpdateHDTips.
    /// </summary>
    public void CheckRedTips()
    {
        if (!Singleton<OutLookView>.Instance.IsOpened)
            return;
        hhhd_maid.SetActive(Singleton<MaidMode>.Instance.isShowMaid);
        hhhd_relic.SetActive(Singleton<RelicMode>.Instance.isShowRelic);
        hhhd_hole.SetActive(Singleton<ChargerMode>.Instance.isShowCharger);
        hhhd_activity.SetActive(Singleton<GamiMode>.Instance.isShowGami || Singleton<GamiMode>.Instance.ShowHaveRewardRedPoint);
        hhhd_wing.SetActive(Singleton<WingMode>.Instance.isShowWing);
        hhhd_spirit.SetActive(Singleton<SpiritMode>.Instance.isShowSpirit); 
    }

    
    #endregion

    #region ***************** 自有方法
    #region *************打开面板
    /// <summary>
    /// A zero-delay vp_Timer runs TabViewHelp on a later timer tick instead of inside the open
    /// call. WingControl.request2 is issued on every open.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        vp_Timer.In(0f, TabViewHelp, null);
        Singleton<WingControl>.Instance.request2();
    }
    #endregion

    #region *************关闭面板
    /// <summary>
    /// When SpiritMode.isAuto is set, only SpiritView's auto flags are cleared and the panel stays
    /// open, so closing it takes another call once auto is off. The MaidMode.isAuto branch clears
    /// the same flags but does not stop the close.
    /// </summary>
    public override void CloseView()
    {
        //判断自动升级 如果没有自动 则外面关闭
        if (Singleton<MaidMode>.Instance.isAuto)
        {
            Singleton<SpiritView>.Instance.isAutoBreak = false;
            Singleton<SpiritView>.Instance.isAutoTrain = false;
        }

        if (Singleton<SpiritMode>.Instance.isAuto)
        {
            Singleton<SpiritView>.Instance.isAutoBreak = false;
            Singleton<SpiritView>.Instance.isAutoTrain = false;
        }
        else
        {

            Singleton<ActivitySystemView>.Instance.CloseView();
            Singleton<WingView>.Instance.CloseView();
            Singleton<MaidView>.Instance.CloseView();
            Singleton<SpiritView>.Instance.CloseView();
            Singleton<RelicView>.Instance.CloseView();
            Singleton<ChargerView>.Instance.CloseView();
            base.CloseView();
        }
    }
    #endregion

    #region ************跳转到不同的标签
    /// <summary>
    /// Turns on the toggle for currentId and opens its sub-view. Only the hole branch re-checks the
    /// unlock state, with false as the second argument. If that check fails, no tab is turned on.
    /// </summary>
    private void TabViewHelp()
    {
        if (currentId == (int)NAVIGATION_TYPE.NAV_ACTIVITY)
        {
            currentTab = ckb_activity;
            ckb_activity.value = true;
            Singleton<ActivitySystemView>.Instance.OpenView(gamiType, showGamiArrow);
            showGamiArrow = false;
            gamiType = 0;
        }
        else if (currentId == (int)NAVIGATION_TYPE.NAV_WING)
        {
            currentTab = ckb_wing;
            ckb_wing.value = true;
            // The wing object is activated explicitly before its OpenView, which no other branch
            // does.
            Singleton<WingView>.Instance.gameObject.SetActive(true);
            Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
        }
        else if (currentId == (int)NAVIGATION_TYPE.NAV_MAID)
        {
            currentTab = ckb_maid;
            ckb_maid.value = true;
            Singleton<MaidView>.Instance.OpenView();
        }
        else if (currentId == (int)NAVIGATION_TYPE.NAV_RELIC)
        {
            currentTab = ckb_relic;
            ckb_relic.value = true;
            Singleton<RelicView>.Instance.OpenView();
        }
        else if (currentId == (int)NAVIGATION_TYPE.NAV_SPIRIT)
        {
            currentTab = ckb_spirit;
            ckb_spirit.value = true;
            Singleton<SpiritView>.Instance.OpenView();
        }
        else if (currentId == (int)NAVIGATION_TYPE.NAV_HOLE)
        {
            if (OpenLevelLimitManager.CheckOpenState(363, false))
            {
                currentTab = ckb_hole;
                ckb_hole.value = true;
                // As in onRelic, WaitingView is opened just before the sub-view.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<ChargerView>.Instance.OpenView();
            }
        }
    }
    #endregion

    #region ************消息处理
    /// <summary>
    /// Subscribes DataUpdated to the wing and maid modes. CancelUpdateHandler must remove the same
    /// pair.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<WingMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        Singleton<MaidMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
        // Removing a new delegate built from the same instance method works, because C# delegate
        // equality compares target and method.
        Singleton<WingMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        Singleton<MaidMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
    }

    /// <summary>
    /// Intentionally empty: the subscribed wing and maid updates currently trigger nothing here,
    /// because the red dots are refreshed through Update instead.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
    }

    #endregion

    #endregion
}
