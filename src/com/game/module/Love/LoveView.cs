/*
 * Runs a tabbed window whose toggles each open one sub-view, passing this window's UIPanel to it.
 * Callers open it through OpenView with a view type and an optional parameter: the parameter is
 * stored per type, the type decides which tab is selected, and then the base class shows the
 * window. After the window opens, HandleAfterOpenView lays out the tabs for the player's love
 * state and selects the chosen tab. Every toggle reports to OnStateChange, which closes all the
 * sub-views before it opens the one for the current toggle and sets the title. Update refreshes
 * each tab's marker sprite every frame from the singleton modes, and closing or clearing the
 * window passes on to the sub-views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.fight;
using com.game.vo;
using com.game.module.marry;
using Assets.Scripts.com.game.module.Love;
using com.game.module.Baby;
using com.game.Public.core;

namespace com.game.module.Love
{
    using com.game.Public.core;
    public class LoveView : BaseView<LoveView>
    {
        private UIGrid grid;
        private UIToggle tab_marry;

        //空间
        private UIToggle tab_zone;
        private UIToggle tab_task;
        private UIToggle tab_record;
        private UIToggle tab_box;
        private UIToggle tab_baby;
        private UIToggle tab_seeking;//家属托管
        //推送标示
        private UISprite hhhd_task;
        private UISprite hhhd_intimate;
        private UISprite hhhd_zone;
        private UISprite hhhd_box;
        private UISprite hhhd_baby;
        private UISprite hhhd_seeking;

        private UIPanel panel;
        private UILabel lab_title;
        /// <summary>
        /// Init records the record tab's layout position so that HandleAfterOpenView can put the
        /// tab back after moving it into the task tab's slot.
        /// </summary>
        private Vector3 posTabRecord;
        private UILabel lab_marryBg;
        private UILabel lab_marryHl;
        public Button GuideBtnTabZone;

        /// <summary>
        /// Only the default before the first open; OpenView overwrites it each time, and
        /// HandleAfterOpenView switches on it.
        /// </summary>
        private LoveViewType loveViewType = LoveViewType.PersonalZone;
        /// <summary>
        /// Holds one parameter per view type, and it stays set across openings until Clear runs. A
        /// later OpenView for the same type replaces it, and a null parameter replaces it too.
        /// </summary>
        private Dictionary<LoveViewType, object> dicParam = new Dictionary<LoveViewType, object>();
        public LoveView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Love/LoveView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        protected override bool IsNeedGC
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Runs the base cleanup, then removes the main texture from the material of the atlas used
        /// by the title/di1 sprite.
        /// </summary>
        protected override void GC()
        {
            base.GC();
            UIAtlas atlas = this.FindInChild<UISprite>("title/di1").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            panel = gameObject.GetComponent<UIPanel>();
            this.FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
            {
                CloseView();
            };
            lab_title = this.FindInChild<UILabel>("title");

            grid = this.FindInChild<UIGrid>("tabs");
            tab_marry = this.FindInChild<UIToggle>("tabs/tab_marry");
            lab_marryBg = this.FindInChild<UILabel>("tabs/tab_marry/background/label");
            lab_marryHl = this.FindInChild<UILabel>("tabs/tab_marry/highlight/label");
            hhhd_intimate = this.FindInChild<UISprite>("tabs/tab_marry/hhhd");

            tab_zone = this.FindInChild<UIToggle>("tabs/tab_zone");
            tab_zone.SetActive(false);
            GuideBtnTabZone = this.FindInChild<Button>("tabs/tab_zone");
            hhhd_zone = this.FindInChild<UISprite>("tabs/tab_zone/hhhd");
            tab_task = this.FindInChild<UIToggle>("tabs/tab_task");
            hhhd_task = tab_task.gameObject.FindInChild<UISprite>("hhhd");
            tab_box = this.FindInChild<UIToggle>("tabs/tab_box");
            hhhd_box = tab_box.gameObject.FindInChild<UISprite>("hhhd");
            tab_baby = this.FindInChild<UIToggle>("tabs/tab_baby");
            hhhd_baby = tab_baby.gameObject.FindInChild<UISprite>("hhhd");
            tab_seeking = this.FindInChild<UIToggle>("tabs/tab_seeking");
            hhhd_seeking = tab_seeking.gameObject.FindInChild<UISprite>("hhhd");

            tab_record = this.FindInChild<UIToggle>("tabs/tab_record");
            // Read before the tab is hidden on the next line, so the stored position is the one
            // from the layout.
            posTabRecord = tab_record.transform.localPosition;
            tab_record.SetActive(false);
            // A single handler serves all seven toggles; OnStateChange tells them apart by
            // comparing UIToggle.current.
            tab_zone.onStateChange = tab_task.onStateChange = tab_record.onStateChange = tab_marry.onStateChange = tab_box.onStateChange = tab_baby.onStateChange = tab_seeking.onStateChange = OnStateChange;
        }

        public override void Update()
        {
            base.Update();
            hhhd_task.SetActive(Singleton<LoveMissionMode>.Instance.ShowTips);
            // The intimate marker needs both the pending reward tip and a nonzero loveId, so a
            // loveId of 0 hides it even while ShowRewardTips is true.
            hhhd_intimate.SetActive(Singleton<LoveMode>.Instance.ShowRewardTips && MeVo.instance.loveId != 0);
            // The zone marker shows when either the love home tip or the zone message tip is set.
            hhhd_zone.SetActive(Singleton<LoveMode>.Instance.ShowLoveHomeTips || Singleton<LoveMode>.Instance.ZoneMsgTip);
            hhhd_box.SetActive(Singleton<LoveRewardBoxMode>.Instance.isShowHHHD);
            hhhd_baby.SetActive(Singleton<BabyMode>.Instance.IsShowBabyHHHD);
            hhhd_seeking.SetActive(Singleton<LoveSeekingMode>.Instance.IsShowHHHD || Singleton<LoveSeekingMode>.Instance.IsShowHHHDNew);
        }

        protected override void HandleAfterOpenView()
        {
            // When the state is Lonely, the task tab is hidden and the record tab takes its
            // position, so no gap is left. In any other state the task tab is shown again and the
            // record tab goes back to the position saved in Init.
            if (MeVo.instance.loveState == LoveState.Lonely)
            {
                tab_task.SetActive(false);
                tab_record.transform.localPosition = tab_task.transform.localPosition;
                // The background and highlight labels get the same word, so the marry tab reads
                // the same whether it is selected or not.
                string txt = lab_marryHl.text = lab_marryBg.text = LanguageManager.GetWord("LoveView_700");
            }
            else
            {
                string txt = lab_marryHl.text = lab_marryBg.text = LanguageManager.GetWord("LoveView_800");
                tab_task.SetActive(true);
                tab_record.transform.localPosition = posTabRecord;
            }

            switch (loveViewType)
            {
                case  LoveViewType.PersonalZone:
                    tab_zone.value = true;
                    // The stored parameter must be null or a boxed ulong, because unboxing any
                    // other type throws. For example, a parameter holding another player's Id
                    // makes isSelf false. The task, record and marry tabs are then hidden, and the
                    // zone tab moves into the marry tab's position.
                    var isSelf = dicParam[LoveViewType.PersonalZone] == null || (MeVo.instance.Id == (ulong)dicParam[LoveViewType.PersonalZone]);
                    if (!isSelf)
                    {
                        tab_task.SetActive(false);
                        tab_record.SetActive(false);
                        tab_marry.SetActive(false);
                        tab_zone.transform.localPosition = tab_marry.transform.localPosition;

                    }
                    break;
                case LoveViewType.LoveTask:
                    tab_task.value = true;
                    break;
                case LoveViewType.PersonalZoneRecord:
                    tab_record.value = true;
                    break;
                // Both types select the marry tab; OnStateChange then chooses the propose view or
                // the order view from IsSingleDog.
                case LoveViewType.Marry:
                case LoveViewType.IntimateReward:
                    tab_marry.value = true;
                    break;
                case LoveViewType.rewardBox:
                    tab_box.value = true;
                    break;
                case LoveViewType.baby:
                    tab_baby.value = true;
                    break;
                case LoveViewType.seeking:
                    tab_seeking.value = true;
                    break;
            }
        }

        /// <summary>
        /// Returns early on false, so the tab being deselected does nothing and only the newly
        /// selected tab opens its content.
        /// </summary>
        private void OnStateChange(bool val)
        {
            if (!val)
            {
                return;
            }

            // Closes every sub-view first, so only the one chosen below stays open in the panel.
            Singleton<LoveMissionView>.Instance.CloseView();
            Singleton<PersonalZoneView>.Instance.CloseView();
            Singleton<PersonalZoneRecordView>.Instance.CloseView();
            Singleton<LoveRewardBoxView>.Instance.CloseView();
            Singleton<MarryOrderView>.Instance.CloseView();
            Singleton<MarryProposeView>.Instance.CloseView();
            Singleton<BabyView>.Instance.CloseView();
            Singleton<LoveSeekingView>.Instance.CloseView();
            if (tab_zone == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_100");
                onOpenPersonZone();
            }
            else if (tab_task == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_200");
                onOpenTask();
            }
            else if (tab_record == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_300");
                onOpenPersonalZoneRecord();
            }
            else if (tab_box == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_2000");
                onOpenBox();
            }
            else if (tab_baby == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("BabyView100");
                onOpenBaby();
            }
            else if (tab_seeking == UIToggle.current)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_900");
                onOpenseeking();
            }
            else if (tab_marry == UIToggle.current)
            {
                // Same check as in the parameterless OpenView. It decides whether the marry tab
                // leads to the propose view with its title or to the order view with an empty
                // title.
                if (MeVo.instance.IsSingleDog)
                {
                    onOpenMarryPropose();
                    lab_title.text = LanguageManager.GetWord("LoveView_600");
                }
                else
                {
                    OnOpenMarryOrder();
                    lab_title.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Records the type and its parameter before base.OpenView, because HandleAfterOpenView and
        /// the tab handlers read them once the window is showing.
        /// </summary>
        public void OpenView(LoveViewType viewType, object parm = null)
        {
            dicParam[viewType] = parm;
            loveViewType = viewType;
            base.OpenView();
        }
     
        private void onOpenMarryPropose()
        {
            // The parameter is expected to be a Tuple of byte, string, ulong and byte. Because of
            // the as cast, a stored value of any other type leaves tuple null.
            if (dicParam.ContainsKey(LoveViewType.Marry)&& dicParam[LoveViewType.Marry]!=null)
            {
                var tuple = dicParam[LoveViewType.Marry] as Tuple<byte, string, ulong, byte>;
                Singleton<MarryProposeView>.Instance.OpenView(tuple.item1, tuple.item2, tuple.item3, tuple.item4);
                // The propose view takes the place of this window, so this window's game object is
                // hidden instead of keeping a sub-view inside its panel.
                this.gameObject.SetActive(false);
            }
            else
            {
                // When no parameter is stored for Marry, the propose view opens with only the
                // value 1.
                Singleton<MarryProposeView>.Instance.OpenView(1);
                this.gameObject.SetActive(false);
            }
        }

        private void OnOpenMarryOrder()
        {
            // Each sub-view receives this window's panel when it opens.
            Singleton<MarryOrderView>.Instance.OpenView(panel);
        }
        private void onOpenPersonZone()
        {
        }

        private void onOpenTask()
        {
            Singleton<LoveMissionView>.Instance.OpenView(panel);
        }
        private void onOpenBox()
        {
            Singleton<LoveRewardBoxView>.Instance.OpenView(panel);
        }
        private void onOpenBaby()
        {
            Singleton<BabyView>.Instance.OpenView(panel);
        }

        private void onOpenseeking()
        {
            Singleton<LoveSeekingView>.Instance.OpenView(panel);
        }

        private void onOpenPersonalZoneRecord()
        {
            Singleton<PersonalZoneRecordView>.Instance.OpenView(panel);
        }

        /// <summary>
        /// Without a parameter, an IsSingleDog player goes to Marry and any other player goes to
        /// IntimateReward; both select the marry tab. A null parameter is stored for that type,
        /// replacing any earlier one.
        /// </summary>
        public override void OpenView()
        {
            if (MeVo.instance.IsSingleDog)
            {
                OpenView(LoveViewType.Marry);
            }
            else
            {
                OpenView(LoveViewType.IntimateReward);
            }
        }

        /// <summary>
        /// Closes the same sub-views that OnStateChange closes, so none of them stays open after
        /// the window closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<LoveMissionView>.Instance.CloseView();
            Singleton<PersonalZoneView>.Instance.CloseView();
            Singleton<PersonalZoneRecordView>.Instance.CloseView();
            Singleton<MarryOrderView>.Instance.CloseView();
            Singleton<MarryProposeView>.Instance.CloseView();
            Singleton<LoveRewardBoxView>.Instance.CloseView();
          
            Singleton<BabyView>.Instance.CloseView();
            Singleton<LoveSeekingView>.Instance.CloseView();
        }

        /// <summary>
        /// Clears the sub-views and the stored parameters before the base clear, so parameters from
        /// an earlier opening do not carry into the next one.
        /// </summary>
        public override void Clear()
        {
            Singleton<PersonalZoneView>.Instance.Clear();
            Singleton<LoveMissionView>.Instance.Clear();
            Singleton<MarryOrderView>.Instance.Clear();
            Singleton<MarryProposeView>.Instance.Clear();
            Singleton<LoveRewardBoxView>.Instance.Clear();
            Singleton<BabyView>.Instance.Clear();
            Singleton<LoveSeekingView>.Instance.Clear();
            dicParam.Clear();
            base.Clear();
        }
    }
}
