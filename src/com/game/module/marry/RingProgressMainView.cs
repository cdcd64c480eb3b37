/*
 * Hosts the tabbed ring-progress window, which has five tabs, a title label and a shared UIPanel.
 * OpenView records which tab to show and opens the base view; HandleAfterOpenView plays the
 * opening tween and turns that tab on. OnStateChange, shared by all five tabs, closes the other
 * sub-views, sets the title and opens the selected one: RingProgressView, LoveSeekingView,
 * LoveRewardBoxView or BabyView go into this panel, while the progress tab only shows a child
 * object. Tabs guarded by OpenLevelLimitManager snap back to the previously accepted tab when the
 * check fails. Update keeps the two tab badges in step with the mode singletons each frame.
 */
namespace com.game.module.marry
{
    using Assets.Scripts.com.game.module.Love;
    using com.game.module.Baby;
    using com.game.module.Love;
    using com.game.module.test;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class RingProgressMainView : BaseView<RingProgressMainView>
    {
        private UIGrid grid;
        private UIToggle tab_seeking;
        private UIToggle tab_RingProgress;
        private UIToggle tab_progress;
        private UIToggle tab_rewardBox;
        private UIToggle tab_baby;
        private UISprite hhhd_seeking;
        private UISprite hhhd_RingProgress;
        private UIPanel panel;
        private UILabel lab_title;
        /// <summary>
        /// Tab picked on open; starts as Seeking, is overwritten by OpenView and is forced to
        /// RingProgress in HandleAfterOpenView when the 0x165 check fails.
        /// </summary>
        private RingProgressType ringProgressType = RingProgressType.Seeking;
        private TweenScale tsc;
        private TweenPosition tpo;
        private TweenPlay tpl;
        public GameObject ViewObj;
        private GameObject progressGo;
        /// <summary>
        /// Filled by SetTweenInfo2 and assigned as the tween player's onFinished list, so the end
        /// of the closing tween calls CloseView.
        /// </summary>
        private List<EventDelegate> CallBackEve = new List<EventDelegate>();
        /// <summary>
        /// Last tab that passed OnStateChange; a rejected tab is reverted to it. It starts as
        /// whatever UIToggle.current is when the view is constructed.
        /// </summary>
        private UIToggle preTog = UIToggle.current;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_IsNeedGC;
        private static DelegateBridge __Hotfix0_GC;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_IsShowMoney;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_CloseTheView;
        private static DelegateBridge __Hotfix0_SetTweenInfo;
        private static DelegateBridge __Hotfix0_SetTweenInfo2;
        private static DelegateBridge __Hotfix0_OnStateChange;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_onOpenseeking;
        private static DelegateBridge __Hotfix0_onOpenRingProgress;
        private static DelegateBridge __Hotfix0_onOpenRewardBox;
        private static DelegateBridge __Hotfix0_onOpenBaby;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_Clear;
        private static DelegateBridge __Hotfix0_Update;

        public RingProgressMainView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Public entry that closes at once through CloseView, with no closing tween.
        /// </summary>
        public void CloseTheView()
        {
            DelegateBridge bridge = __Hotfix0_CloseTheView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.CloseView();
            }
        }

        /// <summary>
        /// Clears all four sub-view singletons before the base clear, so each child releases its
        /// state along with this window.
        /// </summary>
        public override void Clear()
        {
            DelegateBridge bridge = __Hotfix0_Clear;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<RingProgressView>.Instance.Clear();
                Singleton<LoveSeekingView>.Instance.Clear();
                Singleton<BabyView>.Instance.Clear();
                Singleton<LoveRewardBoxView>.Instance.Clear();
                base.Clear();
            }
        }

        /// <summary>
        /// After the base cleanup, sets the title sprite atlas material's _MainTex to null. The
        /// material belongs to the atlas, so every sprite drawn from that atlas loses the texture.
        /// </summary>
        protected override void GC()
        {
            DelegateBridge bridge = __Hotfix0_GC;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.GC();
                this.FindInChild<UISprite>("view/title/jh_biaoti_left").atlas.spriteMaterial.SetTexture("_MainTex", null);
            }
        }

        /// <summary>
        /// Plays the opening tween and then turns on the tab that ringProgressType names; unknown
        /// values fall to default and turn no tab on.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.SetTweenInfo(this.tsc, this.tpo, this.tpl);
                // Uses the same id that gates the seeking tab in OnStateChange, but with false as
                // the second argument. A locked seeking section therefore opens on the ring tab,
                // even when OpenView asked for Seeking.
                if (!OpenLevelLimitManager.CheckOpenState(0x165, false))
                {
                    this.ringProgressType = RingProgressType.RingProgress;
                }
                switch (this.ringProgressType)
                {
                    case RingProgressType.Seeking:
                        this.tab_seeking.value = true;
                        break;

                    case RingProgressType.RingProgress:
                        this.tab_RingProgress.value = true;
                        break;

                    case RingProgressType.Progress:
                        this.tab_progress.value = true;
                        break;

                    case RingProgressType.RewardBox:
                        this.tab_rewardBox.value = true;
                        break;

                    case RingProgressType.Baby:
                        this.tab_baby.value = true;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Closes every sub-view and cancels all timers registered under
        /// "RingProgressViewTimerEvent", so none of them fires after the window is gone.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge bridge = __Hotfix0_HandleBeforeCloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<RingProgressView>.Instance.CloseView();
                Singleton<LoveSeekingView>.Instance.CloseView();
                Singleton<BabyView>.Instance.CloseView();
                Singleton<LoveRewardBoxView>.Instance.CloseView();
                // The timer group name is a plain string; timers must be registered under exactly
                // this name for the cancel to reach them.
                vp_Timer.CancelAll("RingProgressViewTimerEvent");
            }
        }

        /// <summary>
        /// Caches the panel, title and tabs by hierarchy path; these paths must match the prefab or
        /// the lookups below fail.
        /// </summary>
        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.panel = base.gameObject.GetComponent<UIPanel>();
                // The close button calls CloseView directly and skips the closing tween.
                this.FindInChild<Button>("view/btn_close").onClick = delegate (GameObject o)
                {
                    this.CloseView();
                };
                this.lab_title = this.FindInChild<UILabel>("view/title/Label");
                this.tab_seeking = this.FindInChild<UIToggle>("view/tabs/tab_Seeking");
                // The "hhhd" child sprites of the seeking and ring tabs are the badges that Update
                // switches on and off.
                this.hhhd_seeking = NGUITools.FindInChild<UISprite>(this.tab_seeking.gameObject, "hhhd");
                this.tab_RingProgress = this.FindInChild<UIToggle>("view/tabs/tab_RingProgress");
                this.hhhd_RingProgress = NGUITools.FindInChild<UISprite>(this.tab_RingProgress.gameObject, "hhhd");
                this.tab_progress = this.FindInChild<UIToggle>("view/tabs/tab_progress");
                this.tab_rewardBox = this.FindInChild<UIToggle>("view/tabs/tab_rewardBox");
                this.tab_baby = this.FindInChild<UIToggle>("view/tabs/tab_baby");
                // One delegate is shared by all five tabs, so OnStateChange tells them apart by
                // comparing UIToggle.current.
                UIToggle.OnStateChange stateChange = new UIToggle.OnStateChange(this.OnStateChange);
                this.tab_RingProgress.onStateChange = stateChange;
                this.tab_seeking.onStateChange = stateChange;
                this.tab_progress.onStateChange = stateChange;
                this.tab_rewardBox.onStateChange = stateChange;
                this.tab_baby.onStateChange = stateChange;
                // The ring tab's visibility is read from isShowIcon only when Init runs; later
                // changes to the flag are not applied here.
                this.tab_RingProgress.SetActive(Singleton<RingProgressMode>.Instance.isShowIcon);
                this.ViewObj = this.FindChild("view");
                this.tsc = this.ViewObj.GetComponent<TweenScale>();
                this.tpo = this.ViewObj.GetComponent<TweenPosition>();
                this.tpl = this.ViewObj.GetComponent<TweenPlay>();
                this.progressGo = this.FindChild("view/processView");
                // The progress section starts hidden and is shown only by the progress tab branch
                // of OnStateChange.
                this.progressGo.SetActive(false);
            }
        }

        /// <summary>
        /// Each onOpen method opens its sub-view inside this window's panel; OnStateChange calls it
        /// only if that view is not already opened.
        /// </summary>
        private void onOpenBaby()
        {
            DelegateBridge bridge = __Hotfix0_onOpenBaby;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<BabyView>.Instance.OpenView(this.panel);
            }
        }

        private void onOpenRewardBox()
        {
            DelegateBridge bridge = __Hotfix0_onOpenRewardBox;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<LoveRewardBoxView>.Instance.OpenView(this.panel);
            }
        }

        private void onOpenRingProgress()
        {
            DelegateBridge bridge = __Hotfix0_onOpenRingProgress;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<RingProgressView>.Instance.OpenView(this.panel);
            }
        }

        private void onOpenseeking()
        {
            DelegateBridge bridge = __Hotfix0_onOpenseeking;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<LoveSeekingView>.Instance.OpenView(this.panel);
            }
        }

        /// <summary>
        /// parm is accepted but not used; only viewType is kept, for HandleAfterOpenView to read
        /// once the base view opens.
        /// </summary>
        public void OpenView(RingProgressType viewType, object parm = null)
        {
            DelegateBridge bridge = __Hotfix0_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1052(this, viewType, parm);
            }
            else
            {
                this.ringProgressType = viewType;
                base.OpenView();
            }
        }

        /// <summary>
        /// Acts only on val being true, so the tab being switched off is ignored. Each branch
        /// closes the other sub-views, sets the title from a LanguageManager key and opens its own
        /// view if needed.
        /// </summary>
        private void OnStateChange(bool val)
        {
            DelegateBridge bridge = __Hotfix0_OnStateChange;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp46(this, val);
            }
            else if (val)
            {
                if (this.tab_RingProgress == UIToggle.current)
                {
                    // If the ring section is locked, selection returns to preTog and the method
                    // returns before preTog is updated, so the rejected tab is not remembered.
                    if (!OpenLevelLimitManager.CheckOpenState(0x12d, true))
                    {
                        if (this.preTog != null)
                        {
                            this.preTog.value = true;
                        }
                        return;
                    }
                    Singleton<LoveSeekingView>.Instance.CloseView();
                    this.progressGo.SetActive(false);
                    Singleton<LoveRewardBoxView>.Instance.CloseView();
                    Singleton<BabyView>.Instance.CloseView();
                    this.lab_title.text = LanguageManager.GetWord("RingProgressMainView_100", new string[0]);
                    if (!Singleton<RingProgressView>.Instance.IsOpened)
                    {
                        this.onOpenRingProgress();
                    }
                }
                else if (this.tab_seeking == UIToggle.current)
                {
                    // Same revert for the seeking tab, gated by the id that HandleAfterOpenView
                    // checks.
                    if (!OpenLevelLimitManager.CheckOpenState(0x165, true))
                    {
                        this.preTog.value = true;
                        return;
                    }
                    Singleton<RingProgressView>.Instance.CloseView();
                    this.progressGo.SetActive(false);
                    Singleton<LoveRewardBoxView>.Instance.CloseView();
                    Singleton<BabyView>.Instance.CloseView();
                    this.lab_title.text = LanguageManager.GetWord("RingProgressMainView_200", new string[0]);
                    if (!Singleton<LoveSeekingView>.Instance.IsOpened)
                    {
                        this.onOpenseeking();
                    }
                }
                else if (this.tab_progress == UIToggle.current)
                {
                    // The progress tab has no gate; it closes all four sub-views and shows the
                    // processView child.
                    Singleton<RingProgressView>.Instance.CloseView();
                    Singleton<LoveSeekingView>.Instance.CloseView();
                    Singleton<LoveRewardBoxView>.Instance.CloseView();
                    Singleton<BabyView>.Instance.CloseView();
                    this.lab_title.text = LanguageManager.GetWord("RingProgressMainView_300", new string[0]);
                    if (!this.progressGo.gameObject.activeSelf)
                    {
                        this.progressGo.SetActive(true);
                    }
                }
                else if (this.tab_rewardBox == UIToggle.current)
                {
                    // In the reward-box and baby branches the other views are closed before the
                    // gate check, so a refused tab still leaves them closed while selection
                    // returns to preTog.
                    Singleton<RingProgressView>.Instance.CloseView();
                    Singleton<LoveSeekingView>.Instance.CloseView();
                    this.progressGo.SetActive(false);
                    Singleton<BabyView>.Instance.CloseView();
                    if (!OpenLevelLimitManager.CheckOpenState(0x163, true))
                    {
                        if (this.preTog != null)
                        {
                            this.preTog.value = true;
                        }
                        return;
                    }
                    this.lab_title.text = LanguageManager.GetWord("RingProgressMainView_400", new string[0]);
                    if (!Singleton<LoveRewardBoxView>.Instance.IsOpened)
                    {
                        this.onOpenRewardBox();
                    }
                }
                else if (this.tab_baby == UIToggle.current)
                {
                    Singleton<RingProgressView>.Instance.CloseView();
                    Singleton<LoveSeekingView>.Instance.CloseView();
                    this.progressGo.SetActive(false);
                    Singleton<LoveRewardBoxView>.Instance.CloseView();
                    // Example: with the baby section locked and preTog on the progress tab,
                    // selecting baby closes the other views, re-selects progress and returns.
                    if (!OpenLevelLimitManager.CheckOpenState(0x166, true))
                    {
                        if (this.preTog != null)
                        {
                            this.preTog.value = true;
                        }
                        return;
                    }
                    this.lab_title.text = LanguageManager.GetWord("RingProgressMainView_500", new string[0]);
                    if (!Singleton<BabyView>.Instance.IsOpened)
                    {
                        this.onOpenBaby();
                    }
                }
                // Reached only when the selected tab was accepted, or matched none of the five
                // tabs; either way it becomes the revert target.
                this.preTog = UIToggle.current;
            }
        }

        /// <summary>
        /// Opening animation: scale grows from 0.02 to 1 while position moves from (-245, 125, 0)
        /// to the origin over 0.25 seconds, each played once.
        /// </summary>
        private void SetTweenInfo(TweenScale tsc, TweenPosition tpo, TweenPlay tpl)
        {
            DelegateBridge bridge = __Hotfix0_SetTweenInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp158(this, tsc, tpo, tpl);
            }
            else
            {
                tsc.from = new Vector3(0.02f, 0.02f, 0.02f);
                tsc.to = new Vector3(1f, 1f, 1f);
                tpo.from = new Vector3(-245f, 125f, 0f);
                tpo.to = new Vector3(0f, 0f, 0f);
                tsc.duration = 0.25f;
                tpo.duration = 0.25f;
                tpo.style = UITweener.Style.Once;
                tsc.style = UITweener.Style.Once;
                tpl.style = UITweener.Style.Once;
                tpl.PlayForward();
            }
        }

        /// <summary>
        /// Reverse of SetTweenInfo: it shrinks to 0.02 and moves back to (-245, 125, 0) in 0.25
        /// seconds. CloseView is appended to CallBackEve, which becomes the player's onFinished
        /// list.
        /// </summary>
        private void SetTweenInfo2(TweenScale tsc, TweenPosition tpo, TweenPlay tpl)
        {
            DelegateBridge bridge = __Hotfix0_SetTweenInfo2;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp158(this, tsc, tpo, tpl);
            }
            else
            {
                EventDelegate item = new EventDelegate(delegate
                {
                    this.CloseView();
                });
                this.CallBackEve.Add(item);
                tsc.from = new Vector3(1f, 1f, 1f);
                tsc.to = new Vector3(0.02f, 0.02f, 0.02f);
                tpo.from = new Vector3(0f, 0f, 0f);
                tpo.to = new Vector3(-245f, 125f, 0f);
                tsc.duration = 0.25f;
                tpo.duration = 0.25f;
                tpo.style = UITweener.Style.Once;
                tsc.style = UITweener.Style.Once;
                tpl.style = UITweener.Style.Once;
                tpl.PlayForward();
                tpl.onFinished = this.CallBackEve;
            }
        }

        /// <summary>
        /// Every frame, the ring badge mirrors RingProgressMode.isShowRedPoint and the seeking
        /// badge shows if either LoveSeekingMode flag is set.
        /// </summary>
        public override void Update()
        {
            DelegateBridge bridge = __Hotfix0_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.Update();
                NGUITools.SetActive(this.hhhd_RingProgress, Singleton<RingProgressMode>.Instance.isShowRedPoint);
                NGUITools.SetActive(this.hhhd_seeking, Singleton<LoveSeekingMode>.Instance.IsShowHHHD || Singleton<LoveSeekingMode>.Instance.IsShowHHHDNew);
            }
        }

        /// <summary>
        /// Asset bundle path for this window unless a hotfix supplies another.
        /// </summary>
        public override string url
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                return ((bridge == null) ? "UI/Marry/RingProgressMainView.assetbundle" : bridge.__Gen_Delegate_Imp35(this));
            }
        }

        /// <summary>
        /// The constant values of this and the next three properties (true, true, MiddleLayer,
        /// true) apply only while no bridge overrides them.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isDestroy;
                return ((bridge == null) ? true : bridge.__Gen_Delegate_Imp38(this));
            }
        }

        protected override bool IsNeedGC
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsNeedGC;
                return ((bridge == null) ? true : bridge.__Gen_Delegate_Imp38(this));
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                return ((bridge == null) ? ViewLayer.MiddleLayer : bridge.__Gen_Delegate_Imp37(this));
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsShowMoney;
                return ((bridge == null) ? true : bridge.__Gen_Delegate_Imp38(this));
            }
        }
    }
}
