/*
 * Drives a guild boss-attack panel: the player builds a link on a skill grid, optionally doubles
 * the hit, attacks, revives a dead boss and buys more attacks, with each request sent through
 * GuildPersonalSlayControl. Replies come back as GuildPersonalSlayMode.dataUpdated events, and
 * DataUpdated sorts them by code into refreshes of the HP bar, reward boxes, counters and button
 * visibility. Most displayed state, such as hp, remaining attacks, double and revive counts, is
 * read from the GuildPersonalSlayMode singleton each time rather than kept here. Only the hurt
 * preview (HurtValue, IsDouble) and the guide arrow state are kept locally. Opening the view shows
 * a waiting overlay and requests info, and the info reply closes that overlay again.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using UnityEngine;
using Proto;
using com.game.vo;
using com.game.module.test;
using com.game.module.effect;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.controller;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.Public.Rules;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// Panel for the guild boss fight. Buttons send requests, and the model's update codes drive
    /// every visible change.
    /// </summary>
    public class GuildNewSlayView : BaseView<GuildNewSlayView>
    {
        /// <summary>
        /// BoxList is created here rather than in Init so that Init can clear and refill it each
        /// time the UI is built.
        /// </summary>
        public GuildNewSlayView()
        {
            BoxList = new List<SalyBoxItem>();
        }


        /// <summary>
        /// UI路径
        /// </summary>
        public override string url
        {
            get { return "UI/Guild/GuildNewSlayView.assetbundle"; }
        }

        /// <summary>
        /// UI层
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// ID
        /// </summary>
        public override int panelID
        {
            // This id is also passed to RulesView when the rule widget is clicked, so the help
            // text shown is keyed to this panel.
            get { return 331; }
        }

        /// <summary>
        /// 是否显示货币框
        /// </summary>
        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// The view is destroyed on close, so LoadMonsterCallback checks gameObject for null before
        /// touching the loaded model.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// ui控件
        /// </summary> 
        private Button btn_close;
        private Button btn_double;
        private UISprite double_icon;
        private UILabel double_label;
        private UILabel double_money;
        private Button btn_fight;
        private Button btn_addTime;
        private Button btn_ReciveBoss;
        private UISprite Recive_icon;
        private UILabel ReciveCost;
        private UIWidgetContainer btn_rule;

        private UILabel AttackTimes;

        private UILabel NowAttack;
        private UILabel BossName;
        private UILabel BossHp;

        /// <summary>
        /// Effect id for the hit effect. EffectMgr takes it as a string, so it is converted with
        /// ToString at each use.
        /// </summary>
        private static uint AttackEfeectID = 50017u;
        /// <summary>
        /// Half-width of the HP bar span used by SetReward: box x positions run from +157 down to
        /// -157 across a 314-unit span.
        /// </summary>
        private static int Hplonger = 157;

        private UISlider BossHpSli;

        private GameObject Model;

        private MonsterDisplay MonModel;

        private GameObject StartObj;
        private GameObject BoxObj;

        private GameObject AttackEffect;

        private UISprite DeadTag;

        private GuildSlaySkillLogic skillLogic;

        /// <summary>
        /// Reward box slots filled in Init from children named "0" to "5", one per SysSlayReward
        /// entry.
        /// </summary>
        private List<SalyBoxItem> BoxList;

        /// <summary>
        /// True once the doubled attack is requested or the info reply says it is already active.
        /// OnSelect multiplies the shown hurt by two while it is set.
        /// </summary>
        private bool IsDouble = false;//是否翻倍

        /// <summary>
        /// Preview of damage from the current link, already doubled when IsDouble was set at
        /// selection time. It is reset to 0 after each attack reply.
        /// </summary>
        private uint HurtValue;

        private SlayInfoMsg_121_1 Info;

        /// <summary>
        /// Set on the UPDATE_BOSS code so that Update refills the HP bar from 0 to full over about
        /// twenty frames before showing the real value.
        /// </summary>
        private bool isShowHpSlowly = false;

        /// <summary>
        /// Set only through OpenTheView. When true, HandleBeforeCloseView opens ExperienceView on
        /// close.
        /// </summary>
        private bool OpenExperienceViewAfterClose;

        private GameObject HpTween;
        /// <summary>
        /// Looks up every widget by hierarchy path, builds the six reward slots, wires the buttons
        /// and records the guide arrow's waypoints. The view code expects this to run before any
        /// DataUpdated call.
        /// </summary>
        protected override void Init()
        {
            HpTween = FindChild("fight/start/HpTween");
            StartObj = FindChild("fight/start");
            Model = NGUITools.FindChild(StartObj, "mode");
            BossHpSli = NGUITools.FindInChild<UISlider>(StartObj, "hp");
            BoxObj = NGUITools.FindChild(BossHpSli.gameObject, "box");
            BoxList.Clear();
            // Children of the box node are named "0" to "5". AddMissingComponent attaches
            // SalyBoxItem only if the child lacks it, so each slot gets one.
            for(int i = 0;i< 6;i++)
            {
                SalyBoxItem Item= NGUITools.AddMissingComponent<SalyBoxItem>(NGUITools.FindChild(BoxObj, i.ToString()));
                Item.Init();
                BoxList.Add(Item);
            }
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate { CloseView(); };

            // 翻倍按钮
            btn_double = NGUITools.FindInChild<Button>(StartObj, "btn_stren");
            double_label = NGUITools.FindInChild<UILabel>(btn_double.gameObject, "label");
            double_icon = NGUITools.FindInChild<UISprite>(btn_double.gameObject, "money/icon");
            double_money = NGUITools.FindInChild<UILabel>(btn_double.gameObject, "money");
            // 攻击按钮
            btn_fight = NGUITools.FindInChild<Button>(StartObj, "btn_att");
            // 复活按钮
            btn_ReciveBoss = NGUITools.FindInChild<Button>(StartObj, "btn_Recive");
            Recive_icon = btn_ReciveBoss.FindInChild<UISprite>("Icon");
            ReciveCost = btn_ReciveBoss.FindInChild<UILabel>("Cost");

            btn_fight.onClick = OnAttackClick;
            btn_double.onClick = OnDoulble;
            btn_ReciveBoss.onClick = OnReciveBoss;

            AttackEffect = FindChild("AttackEffect");

            DeadTag = NGUITools.FindInChild<UISprite>(StartObj, "Dead");

            btn_rule = FindInChild<UIWidgetContainer>("fight/rule");
            btn_rule.onClick = delegate { RulesView.instance.ShowWindow(panelID, null); };

            AttackTimes = NGUITools.FindInChild<UILabel>(StartObj, "attCount");
            btn_addTime = NGUITools.FindInChild<Button>(AttackTimes.gameObject, "add");
            btn_addTime.onClick = BuyNewAttackTime;

            NowAttack = NGUITools.FindInChild<UILabel>(StartObj, "bg/bg/title");
            BossName = NGUITools.FindInChild<UILabel>(Model, "name");
            BossHp = NGUITools.FindInChild<UILabel>(BossHpSli.gameObject, "value");
            // The skill grid logic reports the current link's damage through OnSelect, which is
            // how HurtValue gets filled.
            skillLogic = new GuildSlaySkillLogic(NGUITools.FindChild(StartObj, "skills"), NGUITools.FindChild(StartObj, "link"), NGUITools.FindChild(StartObj, "help"), OnSelect);
            #region guide
            m_GuidePosList = new List<Vector3>();
            m_GuideArrow = this.FindChild("Arrow");
            m_GuideArrowEffect = this.FindChild("GuideEffect");
            m_GuideMsgObj = this.FindChild("ArrowMsg");
            m_GuideArrow.SetActive(false);
            m_GuideArrowEffect.SetActive(false);
            m_GuideMsgObj.SetActive(false);
            m_TwGuideArrow = m_GuideArrow.FindInChild<TweenPosition>();
            // Each time a path segment finishes, the next one starts, as long as the panel is
            // still open. This chains the arrow through the waypoints.
            m_TwGuideArrow.AddOnFinished(() =>
            {
                if (IsOpened)
                {
                    SetGuideTwPos();
                }
            });
            // Waypoints are converted from world space into this view's local space because the
            // TweenPosition from and to values are local positions. The eight skill cells traced
            // are 13, 14, 24, 34, 33, 23, 32 and 21.
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/13").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/14").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/24").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/34").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/33").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/23").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/32").transform.position));
            m_GuidePosList.Add(gameObject.transform.InverseTransformPoint(NGUITools.FindChild(StartObj, "skills/21").transform.position));
            #endregion
        }
        /// <summary>
        /// Same as OpenView, but it first records whether ExperienceView should open when this
        /// panel closes.
        /// </summary>
        public void OpenTheView(bool isShow)
        {
            OpenExperienceViewAfterClose = isShow;
            base.OpenView();
        }
        private GameObject m_GuideArrow;
        private GameObject m_GuideArrowEffect;
        private GameObject m_GuideMsgObj;
        private TweenPosition m_TwGuideArrow;
        private List<Vector3> m_GuidePosList;
        /// <summary>
        /// Index of the waypoint the arrow is currently leaving. SetGuideTwPos advances it.
        /// </summary>
        private int m_TwIndex;
        /// <summary>
        /// Current guide step. 1 traces the link path, 2 points at the double button, 3 points at
        /// the attack button, and any other value ends the guide.
        /// </summary>
        private int m_GuideType;
        /// <summary>
        /// Moves the tutorial arrow to step v. Once the model's m_IsGuide flag is true, the guide
        /// has finished and the arrow is only hidden.
        /// </summary>
        public void UpdateGuideType(int v)
        {
            if (Singleton<GuildPersonalSlayMode>.Instance.m_IsGuide)
            {
                m_GuideArrow.SetActive(false);
                return;
            }
            // Repeated requests for step 1 are ignored so the path tween is not restarted from a
            // new segment on every info refresh.
            if (v == 1 && m_GuideType == 1) return;

            this.m_GuideType = v;
            // The tween is stopped first so that the new from and to values take effect on the
            // following Begin.
            this.m_TwGuideArrow.enabled = false;
            if (this.m_GuideType == 1)
            {
                m_GuideArrow.SetActive(true);
                m_GuideMsgObj.SetActive(true);

                m_GuideMsgObj.transform.localPosition = new Vector3(225, -145, 0);

                m_GuideMsgObj.FindInChild<UILabel>("msg").text = LanguageManager.GetWord("GuildNewSlayView_100");
                m_GuideArrowEffect.SetActive(false);
                SetGuideTwPos();
            }
            else if (this.m_GuideType == 2)
            {
                // If doubling is already active, the double step is pointless, so the guide jumps
                // straight to the attack button.
                if (Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.isStren)
                {
                    UpdateGuideType(3);
                    return;
                }
                m_GuideArrow.SetActive(true);
                m_TwGuideArrow.style = UITweener.Style.PingPong;
                // Arrow offset: start 35 left and 40 below the button, then ping-pong 20 units
                // up-right. The glow sits 35 up-right of the start, and the message 110 to the
                // left.
                m_TwGuideArrow.from = gameObject.transform.InverseTransformPoint(btn_double.transform.position) + new Vector3(-35, -40, 0);
                m_TwGuideArrow.to = m_TwGuideArrow.from + new Vector3(20, 20, 0);
                m_TwGuideArrow.Begin();
                m_GuideArrowEffect.SetActive(true);
                m_GuideArrowEffect.transform.localPosition = m_TwGuideArrow.from + new Vector3(35, 35, 0);
                m_GuideMsgObj.SetActive(true);
                m_GuideMsgObj.transform.localPosition = m_TwGuideArrow.from + new Vector3(-110, 0, 0);
                m_GuideMsgObj.FindInChild<UILabel>("msg").text = LanguageManager.GetWord("GuildNewSlayView_200");
            }
            else if (this.m_GuideType == 3)
            {
                m_GuideArrow.SetActive(true);
                m_TwGuideArrow.style = UITweener.Style.PingPong;
                m_TwGuideArrow.from = gameObject.transform.InverseTransformPoint(btn_fight.transform.position) + new Vector3(-35, -40, 0);
                m_TwGuideArrow.to = m_TwGuideArrow.from + new Vector3(20, 20, 0);
                m_TwGuideArrow.Begin();
                m_GuideArrowEffect.SetActive(true);
                m_GuideArrowEffect.transform.localPosition = m_TwGuideArrow.from + new Vector3(35, 35, 0);
                m_GuideMsgObj.SetActive(true);
                m_GuideMsgObj.transform.localPosition = m_TwGuideArrow.from + new Vector3(-110, 0, 0);
                m_GuideMsgObj.FindInChild<UILabel>("msg").text = LanguageManager.GetWord("GuildNewSlayView_300");
            }
            else
            {
                // Any step other than 1 to 3 (OnAttackClick passes 4) marks the guide as done in
                // the model, so later calls just hide the arrow.
                Singleton<GuildPersonalSlayMode>.Instance.m_IsGuide = true;
                m_GuideArrow.SetActive(false);
                m_GuideArrowEffect.SetActive(false);
                m_GuideMsgObj.SetActive(false);
            }
        }
        /// <summary>
        /// Plays one Once-style arrow segment from waypoint m_TwIndex to m_TwIndex+1, offset by
        /// (-20,-20). With eight waypoints the segments are 0→1 up to 6→7, and once the index
        /// reaches 7 it wraps back to 0.
        /// </summary>
        private void SetGuideTwPos()
        {
            if (m_TwIndex >= m_GuidePosList.Count - 1)
            {
                m_TwIndex = 0;
            }
            m_TwGuideArrow.style = UITweener.Style.Once;
            m_TwGuideArrow.from = m_GuidePosList[m_TwIndex] - new Vector3(20, 20, 0);
            m_TwGuideArrow.to = m_GuidePosList[m_TwIndex + 1] - new Vector3(20, 20, 0);
            m_TwGuideArrow.Begin();
            m_TwIndex++;
        }

        /// <summary>
        /// Opens a waiting overlay, draws the double button and boss from current model data, and
        /// asks the server for fresh info. The UPDATE_PERSONAL_SALY_INFO reply closes the overlay.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.OpenView();
            InitDouble_btn();
            InitBoss();
            Singleton<GuildPersonalSlayControl>.Instance.GetInfo();
            UpdateGuideType(1);
        }

        protected override void HandleBeforeCloseView()
        {
            // Opens ExperienceView on the RCHD page only if OpenTheView asked for it and it is not
            // already open. The flag is then cleared so a plain OpenView next time will not
            // trigger it.
            if(OpenExperienceViewAfterClose && !Singleton<ExperienceView>.Instance.IsOpened) Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
            vp_Timer.CancelAll("TweenEventGuilNew");
            OpenExperienceViewAfterClose = false;
        }

        /// <summary>
        /// Plays the hit effect under the AttackEffect node on the "Mode" layer. The finish
        /// callback picks the hurt animation (alive) or the death animation (isDead).
        /// </summary>
        private void PlayAttackEffect(bool isDead)
        {
            if (!isDead)
            {
                EffectMgr.Instance.CreateUIEffect(AttackEfeectID.ToString(), Vector3.zero, EndPlayCallBack, true, delegate(GameObject go)
                {
                    go.transform.parent = AttackEffect.transform;
                    EffectObj = go;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    NGUITools.SetLayer(EffectObj, LayerMask.NameToLayer("Mode"));
                });
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect(AttackEfeectID.ToString(), Vector3.zero, DeadPlayCallBack, true, delegate(GameObject go)
                {
                    go.transform.parent = AttackEffect.transform;
                    EffectObj = go;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    NGUITools.SetLayer(EffectObj, LayerMask.NameToLayer("Mode"));
                });
            }
        }

        /// <summary>
        /// After the hit effect, the boss plays animation state 10. 0.2 seconds later a "-preHp"
        /// damage label floats up, unless the model's preHp is 0.
        /// </summary>
        private void EndPlayCallBack()
        {
            if (MonModel != null && MonModel.Controller != null && MonModel.Controller.ACTControler != null)
            {
                MonModel.Controller.ACTControler.SetState(10);
            }
            vp_Timer.In(0.2f, delegate 
            {
                if (Singleton<GuildPersonalSlayMode>.Instance.preHp != 0)
                {
                    HpTween.GetComponent<UILabel>().text = "-" + Singleton<GuildPersonalSlayMode>.Instance.preHp;
                    // Both tweens are rewound before PlayForward so the label restarts from its
                    // start position and alpha on each hit, even if the last popup had not
                    // finished.
                    HpTween.GetComponent<TweenPosition>().ResetToBeginning();
                    HpTween.GetComponent<TweenAlpha>().ResetToBeginning();
                    HpTween.GetComponent<TweenAlpha>().style = UITweener.Style.Once;
                    HpTween.GetComponent<TweenAlpha>().enabled = true;
                    HpTween.GetComponent<TweenAlpha>().PlayForward();
                    HpTween.GetComponent<TweenPosition>().style = UITweener.Style.Once;
                    HpTween.GetComponent<TweenPosition>().enabled = true;
                    HpTween.GetComponent<TweenPosition>().PlayForward();
                }
            });
        }

        private void DeadPlayCallBack()
        {
            if (MonModel != null && MonModel.Controller != null && MonModel.Controller.ACTControler != null)
            {
                MonModel.Controller.ACTControler.SetState(11);
            }
        }

        /// <summary>
        /// A new boss model is loaded after respawn.
        /// </summary>
        private void BornPlayCallBack()
        {
            InitBoss();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildPersonalSlayMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildPersonalSlayMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Handles only events raised by the GuildPersonalSlayMode singleton and branches on the
        /// update code.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GuildPersonalSlayMode>.Instance)
            {
                if (code == GuildPersonalSlayMode.UPDATE_PERSONAL_SALY_INFO)
                {
                    // Full info reply: it rebuilds the skill grid and takes the doubling state
                    // from the server. The double button is enabled only when doubling is inactive
                    // and attacks remain.
                    skillLogic.SetData(Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.map);
                    IsDouble = Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.isStren;

                    if (IsDouble)
                    {
                        btn_double.isEnabled = false;
                    }
                    else
                    {
                        if (Singleton<GuildPersonalSlayMode>.Instance.remainAttackTimes == 0)
                        {
                            btn_double.isEnabled = false;
                        }
                        else
                        {
                            btn_double.isEnabled = true;
                        }
                    }
                    InitDouble_btn();
                    SetBossHp();
                    SetRemainAttackTimes();
                    Singleton<WaitingView>.Instance.CloseView();
                }
                else if (code == GuildPersonalSlayMode.ATTACK_RETURN)
                {
                    // Attack reply: it plays the hit, clears the hurt preview and doubling, and
                    // reloads the grid from AttackInfo. InitDouble_btn runs before IsDouble is
                    // cleared, but it reads only strenTimes.
                    PlayAttackEffect(false);

                    HurtValue = 0;
                    SetBossHp();
                    SetRemainAttackTimes();
                    InitDouble_btn();
                    IsDouble = false;
                    if (Singleton<GuildPersonalSlayMode>.Instance.remainAttackTimes == 0)
                    {
                        btn_double.isEnabled = false;
                    }
                    else
                    {
                        btn_double.isEnabled = true;
                    }
                    skillLogic.SetData( Singleton<GuildPersonalSlayMode>.Instance.AttackInfo.map);

                }
                else if (code == GuildPersonalSlayMode.ATTACK_DOUBLE_RETURN)
                {
                    // Double reply: IsDouble is now true, so passing the stored hurt back through
                    // OnSelect shows it doubled (for example, 120 becomes 240).
                    if (HurtValue != 0) OnSelect(HurtValue);
                    btn_double.isEnabled = false;
                    UpdateGuideType(3);
                }
                else if (code == GuildPersonalSlayMode.UPDATE_ATTACK_TIMES)
                {
                    if (Singleton<GuildPersonalSlayMode>.Instance.remainAttackTimes == 0)
                    {
                        btn_double.isEnabled = false;
                    }
                    else
                    {
                        btn_double.isEnabled = true;
                    }
                    SetRemainAttackTimes();
                }
                else if (code == GuildPersonalSlayMode.UPDATE_BOSS)
                {
                    // Boss respawn: it reloads the model, starts the slow HP refill in Update,
                    // lays out reward boxes as if at full HP, and switches from the revive button
                    // back to the attack and double buttons.
                    BornPlayCallBack();
                    isShowHpSlowly = true;

                    SetReward(1);
                 
                    NGUITools.SetActive(DeadTag, false);
                    btn_fight.SetActive(true);
                    btn_double.SetActive(true);
                    btn_ReciveBoss.SetActive(false);
                }
                else if (code == GuildPersonalSlayMode.UPDATE_BOSS_DEAD_RETURN)
                {
                    // Boss-dead reply: it hides attack and double, shows revive and prices it. The
                    // cost is diam[reviveTimes*2] from price row 4939; the sprite is icon_bz_1 for
                    // the first revive and icon_ls_1 after that.
                    InitDouble_btn();
                    SetBossHp();

                    // 打开复活按钮
                    btn_fight.SetActive(false);
                    btn_double.SetActive(false);
                    btn_ReciveBoss.SetActive(true);

                    // 设置复活按钮信息
                    SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4939);
                    if (Singleton<GuildPersonalSlayMode>.Instance.reviveTimes == 0)
                    {
                        Recive_icon.spriteName = "icon_bz_1";
                        ReciveCost.text = priceData.diam[Singleton<GuildPersonalSlayMode>.Instance.reviveTimes * 2].ToString();
                    }
                    else
                    {
                        Recive_icon.spriteName = "icon_ls_1";
                        ReciveCost.text = priceData.diam[Singleton<GuildPersonalSlayMode>.Instance.reviveTimes * 2].ToString();
                    }
                }
                else if (code == GuildPersonalSlayMode.REWARD_RETURN)
                {
                    SetBossHp();
                }// 新手引导状态
                else if (code == GuildPersonalSlayMode.UPDATE_GUIDE_TYPE)
                {
                    UpdateGuideType(1);
                }
            }
        }

        /// <summary>
        /// Drives the refill animation: SetValue grows by 0.05 per frame, so 20 frames take the bar
        /// from 0 to 100%. After that, SetBossHp replaces it with the real hp ratio.
        /// </summary>
        public override void Update()
        {
            if(isShowHpSlowly)
            {
                SetValue += 0.05f;
                SetBossValue(SetValue);
                if(SetValue >= 1)
                {
                    isShowHpSlowly = false;
                    SetValue = 0f;
                    SetBossHp();
                }
            }
            base.Update();
        }
        GameObject EffectObj;
        float SetValue = 0f;


        private void SetButtonState(byte state)
        {
            if (state == 1)
            {
                btn_double.SetActive(true);
                btn_fight.SetActive(true);
                btn_ReciveBoss.SetActive(false);
            }
            else if (state == 2)
            {
                btn_double.SetActive(false);
                btn_fight.SetActive(false);
                btn_ReciveBoss.SetActive(true);
            }
            else if (state == 3)
            {
                btn_addTime.SetActive(false);
            }
            else if (state == 4)
            {
                btn_addTime.SetActive(true);
            }
        }

        /// <summary>
        /// 初始化翻倍按钮
        /// </summary>
        private void InitDouble_btn()
        {
            SysPriceVo PriceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4938);
            if (Singleton<GuildPersonalSlayMode>.Instance.strenTimes <= 1)
            {
                double_label.gameObject.transform.localPosition = new Vector3(0, 1, 0);
                double_label.text = LanguageManager.GetWord("GuildNewSlayView_400");
                NGUITools.SetActive(double_icon, false);
                NGUITools.SetActive(double_money, false);
            }
            else
            {
                // The label shifts 22 left to make room for the currency icon and price beside it.
                double_label.gameObject.transform.localPosition = new Vector3(-22, 1, 0);

                double_label.text = LanguageManager.GetWord("GuildNewSlayView_500");
                NGUITools.SetActive(double_icon, true);
                NGUITools.SetActive(double_money, true);


                // Beyond the table, the price grows linearly from the last pair. With diam.Length
                // 8 (pairs 0 to 3), strenTimes 4 costs (4-4+2)*diam[6] = 2*diam[6], and strenTimes
                // 5 costs 3*diam[6].
                if (Singleton<GuildPersonalSlayMode>.Instance.strenTimes <= PriceData.diam.Length / 2 - 1)
                {
                    if (PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2 + 1] == 11)
                    {
                        double_icon.spriteName = "icon_bz_1";
                    }
                    else if (PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2 + 1] == 1)
                    {
                        double_icon.spriteName = "icon_ls_1";
                    }
                    double_money.text = PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2].ToString();
                }
                else
                {
                    double_icon.spriteName = "icon_ls_1";
                    double_money.text = ((Singleton<GuildPersonalSlayMode>.Instance.strenTimes - PriceData.diam.Length / 2 + 2) * PriceData.diam[PriceData.diam.Length - 2]).ToString();
                }
            }
        }

        /// <summary>
        /// Always disposes any previous boss model and loads the fixed monster again. Placement
        /// happens in LoadMonsterCallback once the asset arrives.
        /// </summary>
        private void InitBoss()
        {
            MonsterVo moVo = new MonsterVo();
            moVo.Type = 400;
            moVo.monsterId = 950302;
            BossName.text = moVo.MonsterVO.name;
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                moVo.ModelLoadCallBack = delegate(BaseDisplay dp)
                {
                    LoadMonsterCallback(dp, moVo);
                };
                MonModel = MonsterDisplay.CreateMonster(moVo);
                MonModel.GoBase.transform.parent = Model.transform;
            }
        }

        /// <summary>
        /// If the view was destroyed while loading, the new model is disposed. Otherwise it is
        /// parented under Model on the UIEffect layer, turned 180° about Y, scaled by 80, and
        /// stripped of MonsterAiController so it stays a static display.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (gameObject == null)
            {
                display.Dispose();
                return;
            }
            SysMonsterVo monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
            display.GoBase.transform.parent = Model.transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("UIEffect"));
            display.GoBase.transform.localPosition = new Vector3(30, 0, 0);
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            display.GoBase.transform.localScale = new Vector3(80, 80, 80);
            MonsterAiController ma = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != ma) GameObject.Destroy(ma);
        }

        /// <summary>
        /// 设置怪物的血量显示
        /// </summary>
        private void SetBossHp()
        {
            if (Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.hp == 0)
            {
                // Dead layout: the attack count is hidden along with attack and double, and the
                // revive cost is shown as diam[reviveTimes*2] from price row 4939.
                NGUITools.SetActive(DeadTag, true);
                btn_fight.SetActive(false);
                btn_double.SetActive(false);
                btn_ReciveBoss.SetActive(true);
                
                NGUITools.SetActive(AttackTimes, false);
                
                SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4939);
                if (Singleton<GuildPersonalSlayMode>.Instance.reviveTimes == 0)
                {
                    Recive_icon.spriteName = "icon_bz_1";
                    ReciveCost.text = priceData.diam[Singleton<GuildPersonalSlayMode>.Instance.reviveTimes * 2].ToString();
                }
                else
                {
                    Recive_icon.spriteName = "icon_ls_1";
                    ReciveCost.text = priceData.diam[Singleton<GuildPersonalSlayMode>.Instance.reviveTimes * 2].ToString();
                }
            }
            else
            {
                NGUITools.SetActive(DeadTag, false);

                NGUITools.SetActive(AttackTimes, true);
            }

            float Value = Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.hp / (float)Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.hpFull;

            SetBossValue(Value);
            SetReward(Value);
        }
        /// <summary>
        /// 怪物血量
        /// </summary>
        /// <param name="value"></param>
        private void SetBossValue(float value)
        {
            if (value >= 1)
            {
                value = 1;
                BossHpSli.value = value;
                BossHp.text = "[8b7560]HP : [-][5e4641]" + (int)(value * 100) + "%" + "[-]";
            }
            else
            {
                BossHpSli.value = value;
                BossHp.text = "[8b7560]HP : [-][5e4641]" + (int)(value * 100) + "%" + "[-]";
            }
        }
        private void TweenEventGuilNew()
        {
            HpTween.GetComponent<TweenPosition>().enabled = false;
            HpTween.GetComponent<TweenAlpha>().enabled = false;
            HpTween.GetComponent<TweenAlpha>().value = 0f;
            HpTween.GetComponent<TweenPosition>().value = new Vector3(-196,31,0);
        }
        /// <summary>
        /// 设置奖励信息
        /// </summary>
        private void SetReward(float HpValue)
        {
            List<SysSlayReward> RewardData = BaseDataMgr.instance.GetDataListByType<SysSlayReward>();
            for (int i = 0; i < BoxList.Count; i++)
            {
                if (i < RewardData.Count)
                {
                    BoxList[i].gameObject.SetActive(true);
                    Vector3 pos = new Vector3(Hplonger - 314 * ((float)RewardData[i].id / 10000), 0, 0);
                    BoxList[i].transform.localPosition = pos;
                    BoxList[i].SetInfo(RewardData[i], HpValue);
                }
                else
                {
                    BoxList[i].gameObject.SetActive(false);
                }
            }
        }

        private void SetRemainAttackTimes()
        {
            AttackTimes.text = Singleton<GuildPersonalSlayMode>.Instance.remainAttackTimes.ToString();
        }

        /// <summary>
        /// Callback from the skill grid with the link's base damage. Doubling is applied here, so
        /// later toggling of IsDouble needs OnSelect to run again.
        /// </summary>
        private void OnSelect(uint value)
        {          
            HurtValue = value;
            if (IsDouble) HurtValue *= 2;
            NowAttack.text = LanguageManager.GetWord("GuildNewSlayView_600") + HurtValue.ToString();
            // A non-zero link moves the guide on to the double button.
            if (value > 0) UpdateGuideType(2);
        }

        /// <summary>
        /// 翻倍
        /// </summary>
        private void OnDoulble(GameObject go)
        {
            if (Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.hp <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildNewSlayView_700"));
                return;
            }
            SysPriceVo PriceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4938);
            string Msg = string.Empty;
            if (Singleton<GuildPersonalSlayMode>.Instance.strenTimes <= 1)
            {
                //免费
                MessageManager.Show(LanguageManager.GetWord("GuildNewSlayView_800"));
                SendDouble();
                return;
            }
            else if (Singleton<GuildPersonalSlayMode>.Instance.strenTimes <= PriceData.diam.Length / 2 - 1)
            {

                if (PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2 + 1] == 11)
                {
                    Msg = LanguageManager.GetWord("GuildNewSlayView_900") + PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2] + LanguageManager.GetWord("GuildNewSlayView_1000");
                }
                else if (PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2 + 1] == 1)
                {
                    Msg = LanguageManager.GetWord("GuildNewSlayView_1100") + PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.strenTimes * 2] + LanguageManager.GetWord("GuildNewSlayView_1200");
                }
            }
            else
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_1300") + (Singleton<GuildPersonalSlayMode>.Instance.strenTimes - (PriceData.diam.Length / 2) + 2) * (PriceData.diam[PriceData.diam.Length - 2]) + LanguageManager.GetWord("GuildNewSlayView_1400");
            }
            ConfirmMgr.Instance.ShowCommonAlertAndClose(Msg, "GuildPersonalSlay_Double", SendDouble);
        }

        /// <summary>
        /// 翻倍确认发送
        /// </summary>
        public void SendDouble()
        {
            // 这里发送翻倍消息
            IsDouble = true;
            Singleton<GuildPersonalSlayControl>.Instance.Plan();
        }

        /// <summary>
        /// 复活
        /// </summary>
        private void OnReciveBoss(GameObject go)
        {
            SysPriceVo PriceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4939);
            string Msg = string.Empty;
            if (Singleton<GuildPersonalSlayMode>.Instance.reviveTimes <= 1)
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_1500") + PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.reviveTimes * 2] + LanguageManager.GetWord("GuildNewSlayView_1600");
            }
            else
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_1700") + (PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.reviveTimes * 2] * (Singleton<GuildPersonalSlayMode>.Instance.reviveTimes + 1)) + LanguageManager.GetWord("GuildNewSlayView_1800");
            }
            ConfirmMgr.Instance.ShowCommonAlertAndClose(Msg, "GuildPersonalSlay_Recive", SendRevive);
        }

        private void SendRevive()
        {
            Singleton<GuildPersonalSlayControl>.Instance.ReciveBoss();
        }

        /// <summary>
        /// 开始攻击
        /// </summary>
        private void OnAttackClick(GameObject go)
        {
            UpdateGuideType(4);
            if (Singleton<GuildPersonalSlayMode>.Instance.ShowInfo == null)
            {
                return;
            }
            // Caches the info object used for this attack.
            Info = Singleton<GuildPersonalSlayMode>.Instance.ShowInfo;
            if (Singleton<GuildPersonalSlayMode>.Instance.ShowInfo.hp <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildNewSlayView_1900"));
                return;
            }
            if (Singleton<GuildPersonalSlayMode>.Instance.remainAttackTimes == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildNewSlayView_2000"));
                BuyNewAttackTime2();
                return;
            }
            if (skillLogic.GetLink().Count > 0)
            {
                // The waiting overlay stays up until the model raises its reply code.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<GuildPersonalSlayControl>.Instance.Attack(skillLogic.GetLink());
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildNewSlayView_2100"));
            }
        }

        /// <summary>
        /// Purchase prompt opened from the attack button. The price is from row 4937:
        /// diam[buyAttackTimes*2] while 1 or fewer have been bought, otherwise
        /// diam[4]*(buyAttackTimes-1), so the third purchase costs 2*diam[4].
        /// </summary>
        private void BuyNewAttackTime2()
        {
            SysPriceVo PriceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4937);
            string Msg = string.Empty;
            if (Singleton<GuildPersonalSlayMode>.Instance.buyAttackTimes <= 1)
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_2200") + PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.buyAttackTimes * 2] + LanguageManager.GetWord("GuildNewSlayView_2300");
            }
            else
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_2400") + PriceData.diam[4] * (Singleton<GuildPersonalSlayMode>.Instance.buyAttackTimes - 1) + LanguageManager.GetWord("GuildNewSlayView_2500");
            }
            ConfirmMgr.Instance.ShowCommonAlert(Msg, "GuildPersonalSlay_AddTime2", RequestBuy);
        }

        /// <summary>
        /// Same pricing as BuyNewAttackTime2, but opened from the "add" button. It uses other text
        /// keys and ShowCommonAlert2.
        /// </summary>
        private void BuyNewAttackTime(GameObject go)
        {
            SysPriceVo PriceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4937);
            string Msg = string.Empty;
            if (Singleton<GuildPersonalSlayMode>.Instance.buyAttackTimes <= 1)
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_2600") + PriceData.diam[Singleton<GuildPersonalSlayMode>.Instance.buyAttackTimes * 2] + LanguageManager.GetWord("GuildNewSlayView_2700");
            }
            else
            {
                Msg = LanguageManager.GetWord("GuildNewSlayView_2800") + PriceData.diam[4] * (Singleton<GuildPersonalSlayMode>.Instance.buyAttackTimes - 1) + LanguageManager.GetWord("GuildNewSlayView_2900");
            }
            ConfirmMgr.Instance.ShowCommonAlert2(Msg, "GuildPersonalSlay_AddTime", RequestBuy);
        }

        private void RequestBuy()
        {
            Singleton<GuildPersonalSlayControl>.Instance.BuyNewTime();
        }
    }
}
