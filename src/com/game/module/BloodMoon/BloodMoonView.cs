/*
 * Popup panel for the current blood moon task, showing its description with progress, the reward
 * for the player's job, the remaining event time and the action buttons. Opening it flags the red
 * point, asks BloodMoonControl for task info and plays the open tween. The reply arrives as a
 * BloodMoonMode data update, which flows through DataUpdated into UpdateTaskInfo and SetButton.
 * Closing goes through CloseTheView, which plays the reverse tween and calls CloseView once it
 * finishes. Update rewrites the countdown label once per second from XueYueEndTime, which
 * UpdateBuffList sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.Buff;
using com.game.module.GiftSevenDay;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.consts;
using Proto;
using Com.Game.Module.Chat;
using com.elrinia.bases.display.character;
using com.game.module.Compose;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Module.BloodMoon
{
    public class BloodMoonView : BaseView<BloodMoonView>
{
    private GameObject ViewObj;

    private ItemContainer Item1;

    private UILabel TaskMessage;

    private UILabel desc;

    private UILabel time;

    Button btn_Go;
    Button btn_Get;
    Button btn_Next;
    Button btn_Close;
    TweenScale tsc;
    TweenPosition tpo;
    TweenPlay tpl;

    /// <summary>
    /// Assigned as the tween's onFinished list when closing; SetTweenInfoCloseView appends a new
    /// close delegate on every call and nothing here removes them.
    /// </summary>
    List<EventDelegate> CallBackEve = new List<EventDelegate>();

    /// <summary>
    /// Time.time after which Update next rewrites the countdown; it starts at 0, so the first
    /// Update always refreshes.
    /// </summary>
    private float nextShowTipsTime;

    public override string url
    {
        get
        {
            return "UI/BloodMoon/BloodMoonView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Ties this view to the blood moon module id used by OpenLevelLimitManager.
    /// </summary>
    public override int panelID
    {
        get
        {
            return (int)OpenLevelLimitManager.moduleID.Promote_bloodmoon_view;
        }
    }

    /// <summary>
    /// All lookups are relative to the "view" child of the loaded bundle. The three action buttons
    /// start hidden until SetButton picks them from NowState, and the close button routes through
    /// CloseTheView so the closing tween plays instead of an instant close.
    /// </summary>
    protected override void Init()
    {
        ViewObj = FindChild("view");
        Item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("view/Item1")).initContainer();

        TaskMessage = FindInChild<UILabel>("view/message");
        desc = FindInChild<UILabel>("view/desc");
        time = FindInChild<UILabel>("view/time");
        btn_Go = FindInChild<Button>("view/btn_Go");
        btn_Go.onClick = OnbtnGoClick;
        btn_Go.SetActive(false);
        btn_Get = FindInChild<Button>("view/btn_Get");
        btn_Get.onClick = OnBtnGetClick;
        btn_Get.SetActive(false);
        btn_Next = FindInChild<Button>("view/btn_Next");
        btn_Next.onClick = OnbtnNextClick;
        btn_Next.SetActive(false);
        btn_Close = FindInChild<Button>("view/btn_close");
        btn_Close.onClick = (go) =>
        {
            CloseTheView();
        };

        // Both tween helpers reconfigure these same components, so open and close reuse one set of
        // tweens.
        tsc = ViewObj.GetComponent<TweenScale>();
        tpo = ViewObj.GetComponent<TweenPosition>();
        tpl = ViewObj.GetComponent<TweenPlay>();
    }
    /// <summary>
    /// The info request's reply fills the labels through DataUpdated; UpdateBuffList runs here too,
    /// so the countdown is set even if no buff update arrives while the view is open.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        Singleton<BloodMoonMode>.Instance.ShowRedPoint = true;
        Singleton<BloodMoonControl>.Instance.GetInfo();
        SetTweenInfoOpenView(tsc, tpo, tpl);
        UpdateBuffList();
    }
    protected override void HandleBeforeCloseView()
    {
        CloseTheView();
    }

    /// <summary>
    /// Both modes feed the same DataUpdated, which tells them apart by sender and code.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<BloodMoonMode>.Instance.dataUpdated += DataUpdated;
        Singleton<BuffMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<BloodMoonMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<BuffMode>.Instance.dataUpdated -= DataUpdated;
    }
    /// <summary>
    /// Grows the panel from 0.02 scale to full size while sliding it from (-245, 125) to its
    /// resting position over 0.25 seconds.
    /// </summary>
    void SetTweenInfoOpenView(TweenScale tsc,TweenPosition tpo, TweenPlay tpl)
    {
        tsc.from = new Vector3(0.02f, 0.02f, 0.02f);
        tsc.to = new Vector3(1, 1, 1);

        tpo.from = new Vector3(-245, 125, 0);
        tpo.to = new Vector3(0, 0, 0);


        tsc.duration = 0.25f;
        tpo.duration = 0.25f;

        tpo.style = UITweener.Style.Once;
        tsc.style = UITweener.Style.Once;

        tpl.style = UITweener.Style.Once;
        tpl.PlayForward();
    }
    /// <summary>
    /// Mirror of the open tween: shrinks back toward (-245, 125) and, through onFinished, calls
    /// CloseView once the 0.25-second tween ends.
    /// </summary>
    void SetTweenInfoCloseView(TweenScale tsc, TweenPosition tpo, TweenPlay tpl)
    {
        EventDelegate callBack = new EventDelegate(() => {
            CloseView();
        });
        CallBackEve.Add(callBack);
        tsc.from = new Vector3(1, 1, 1);
        tsc.to = new Vector3(0.02f, 0.02f, 0.02f);

        tpo.from = new Vector3(0, 0, 0);
        tpo.to = new Vector3(-245, 125, 0);


        tsc.duration = 0.25f;
        tpo.duration = 0.25f;

        tpo.style = UITweener.Style.Once;
        tsc.style = UITweener.Style.Once;

        tpl.style = UITweener.Style.Once;
        tpl.PlayForward();

        tpl.onFinished = CallBackEve;
    }
    public void CloseTheView()
    {
        SetTweenInfoCloseView(tsc, tpo, tpl);
    }

    public override void DataUpdated(object sender, int code)
    {
        if (sender == Singleton<BloodMoonMode>.Instance)
        {
            if (code == Singleton<BloodMoonMode>.Instance.UPDATE_TASK_INFO)
            {
                UpdateTaskInfo();
            }
        }
        else if (sender == Singleton<BuffMode>.Instance && code == Singleton<BuffMode>.Instance.UPDATE_ME_BUFF)
        {
            UpdateBuffList();
        }
    }
    void UpdateBuffList()
    {
        // The returned value is treated as seconds and turned into a realtimeSinceStartup
        // deadline, for example 3600 at a realtimeSinceStartup of 120 gives 3720; a value of zero
        // or less leaves the previous end time in place.
        int time = Singleton<GiftSevenDayMode>.Instance.GetDayCountDwon((int)PromoteType.GiftType.BLOOD);
        if (time > 0)
        {
            Singleton<BloodMoonMode>.Instance.XueYueEndTime = Time.realtimeSinceStartup + time;
        }
    }

    public void UpdateTaskInfo()
    {
        // Task id 0 means no active task; the view closes at once, without the closing tween.
        if (Singleton<BloodMoonMode>.Instance.NowTask == 0)
        {
            CloseView();
            return;
        }
        var taskInfo = BaseDataMgr.instance.GetDataById<SysBloodmoon>((uint)Singleton<BloodMoonMode>.Instance.NowTask);
        if (taskInfo == null)
        {
            // With no config row, the labels keep whatever they showed before.
            return;
        }

        string color = string.Empty;
        // need[0][1] is the target count; progress below it is shown red, otherwise green, for
        // example 3 of 5 gives a red "(3/5)". The bracketed codes are NGUI color tags, and "[-]"
        // ends the previous color.
        if (Singleton<BloodMoonMode>.Instance.NowNum < taskInfo.need[0][1])
        {
            color = "[ee0001]";
        }
        else
        {
            color = "[1aba00]";
        }
        TaskMessage.text = "[8b7560]" + taskInfo.need_des + "[-]" + color + "(" + Singleton<BloodMoonMode>.Instance.NowNum + "/" + taskInfo.need[0][1] + ")";
        // reward holds one row per job, indexed by job minus one, with the item id at [0] and the
        // amount at [1]; an amount of 1 or less leaves the count label blank.
        Item1.setGoods(taskInfo.reward[MeVo.instance.job - 1][0], 0, true);
        Item1.updateGoodsSprite(true);
        var consumeCountLbl = NGUITools.FindInChild<UILabel>(Item1.gameObject, "num");
        if (taskInfo.reward[MeVo.instance.job - 1][1] > 1)
        {
            consumeCountLbl.text=taskInfo.reward[MeVo.instance.job - 1][1].ToString();
        }
        else
        {
            consumeCountLbl.text = string.Empty;
        }
        
        SetButton();
    }

    /// <summary>
    /// State 0 shows Go and Next, and state 1 shows only Get. Next's position is reset on every
    /// call because task 1 moves it.
    /// </summary>
    void SetButton()
    {
        btn_Go.SetActive(Singleton<BloodMoonMode>.Instance.NowState == 0);
        btn_Next.SetActive(Singleton<BloodMoonMode>.Instance.NowState == 0);
        btn_Get.SetActive(Singleton<BloodMoonMode>.Instance.NowState == 1);
        btn_Next.transform.localPosition = new Vector3(284.6f, -152.4f, 0);

        switch (Singleton<BloodMoonMode>.Instance.NowTask)
        {
            // Task 1 has no Go target, so Go is hidden and Next slides into its place.
            case 1:
                btn_Go.SetActive(false);
                btn_Next.transform.localPosition = new Vector3(194, -152.4f, 0);
                break;
            // Tasks outside 1 to 12 keep whatever label Go had before.
            case 2:
                btn_Go.label.text= LanguageManager.GetWord("BloodMoonView_100");
                break;
            case 3:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_200");
                break;
            case 4:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_300");
                break;
            case 5:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_400");
                break;
            case 6:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_500");
                break;
            case 7:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_600");
                break;
            case 8:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_700");
                break;
            case 9:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_800");
                break;
            case 10:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_900");
                break;
            case 11:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_1000");
                break;
            case 12:
                btn_Go.label.text = LanguageManager.GetWord("BloodMoonView_1100");
                break;
        }
    }

    /// <summary>
    /// Starts the closing tween, then routes by task id to the matching feature view, but only when
    /// that feature passes its open-level check.
    /// </summary>
    private void OnbtnGoClick(GameObject go)
    {
        CloseTheView();
        switch (Singleton<BloodMoonMode>.Instance.NowTask)
        {
            case 1:
                Singleton<com.game.module.Task.TaskModel>.Instance.AutoFindTask();
                break;
            case 2:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Platform_arena_main)==true)
                {
                    Singleton<Com.Game.Module.Arena.ArenaView>.Instance.OpenArenaMainView();    
                }
                break;
            case 3:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Promote_awake_main)==true)
                {
                    Singleton<com.game.module.FightAwake.FightAwakeView>.Instance.OpenView();  
                }
                break;
            case 4:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Platform_Boss_main)==true)
                {
                    Singleton<com.game.module.ContendBoss.AllBossView>.Instance.OpenView(com.game.module.ContendBoss.AllBossView.BossViewType.CONTEND_BOSS);
                }
                break;
            case 5:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.HaoHua_forge_wing)==true)
                {
                    Singleton<OutLookView>.Instance.OpenWing();
                }
                break;
            case 6:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Platform_guild_main)==true)
                {
                    Singleton<com.game.module.GuildSiege.GuildSiegeView>.Instance.OpenView();
                }
                break;
            case 7:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.HaoHua_stove_clean)==true)
                {
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
                    Singleton<AlchemyView>.Instance.OpenView();
                }
                break;
            case 8:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Competition_riot)==true)
                {
                    Singleton<com.game.module.PVPLd.PVPLuanDouView>.Instance.OpenView();
                }
                break;
            case 9:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Promote_yuanli_main)==true)
                {
                    Singleton<com.game.module.ResourceFight.CrystalView>.Instance.OpenView();
                }
                break;
            case 10:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Promote_Gem)==true)
                {
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_Gem;
                    Singleton<AlchemyView>.Instance.OpenView();          
                }
                break;
            case 11:
                if(OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Hanghua_adventure_main)==true)
                {
                    Singleton<Com.Game.Module.Adventure.AdventureView>.Instance.OpenView();
                }
                break;
            case 12:
                // The level message does not end the flow; the open-state check below still
                // decides whether the guide opens.
                if (MeVo.instance.Level < 150)
                {
                    string word = LanguageManager.GetWord("BloodMoonView_1200");
                    MessageManager.Show(word);
                }
                if (OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.MetallurgyMagic_androite, false) == false)
                {
                    break;
                }
                UIGuideConst.openByUIGuideID((int)OpenLevelLimitManager.moduleID.MetallurgyMagic_androite);
                break;
        }
    }

    /// <summary>
    /// Throttled by Time.time, but the remaining time is measured with realtimeSinceStartup, the
    /// same clock UpdateBuffList used for XueYueEndTime. Convert.ToInt32 rounds the float
    /// difference to the nearest second.
    /// </summary>
    public override void Update()
    {
        if (UnityEngine.Time.time > nextShowTipsTime)
        {
            nextShowTipsTime = Time.time + 1.0f;
            var time = Convert.ToInt32(Singleton<BloodMoonMode>.Instance.XueYueEndTime - Time.realtimeSinceStartup);
            if (time > 0)
            {
                this.time.text = LanguageManager.GetWord("BloodMoonView_1300") + TimeUtil.GetTimeDdHhmmss(time);
            }
            else
            {
                this.time.text = LanguageManager.GetWord("BloodMoonView_1400");
            }
        }
    }

    /// <summary>
    /// Next closes the panel and hands off to automatic pathing toward the current main task.
    /// </summary>
    private void OnbtnNextClick(GameObject go)
    {
        CloseTheView();
        Singleton<com.game.module.Task.TaskModel>.Instance.AutoFindTask();
    }

    /// <summary>
    /// The reward request is sent only in state 1, the only state in which SetButton shows this
    /// button.
    /// </summary>
    private void OnBtnGetClick(GameObject go)
    {
        if (Singleton<BloodMoonMode>.Instance.NowState == 1)
        {
            Singleton<BloodMoonControl>.Instance.GetReward(Singleton<BloodMoonMode>.Instance.NowTask);
        }
    }
};
}
