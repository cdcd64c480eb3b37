/*
 * Hosts the guild window, whose four tabs (info, member, benefit, activity) each open and close a
 * sub-view singleton. Each sub-view is bound to a child object of this window in Init. Small
 * red-dot sprites on the tabs show pending items. Sethhhd sets three of them from flags on
 * GuildMode and GuildMonsterInvadeMode, while Update polls the member-apply dot once per second.
 * When the window opens, it switches on the tab chosen by toggleIndex, sends a batch of GuildMode
 * requests, clears cached lists and shows the waiting view. Later dataUpdated notifications either
 * close the window when the player has no guild or redraw the dots.
 */
namespace Com.Game.Module.Guild {
    using com.game.module.test;
    using com.game.Public.LocalVar;
    using com.game.vo;
    using Com.Game.Module.Waiting;
    using System;
    using UnityEngine;

    public class GuildView : BaseView<GuildView>
    {
        public Button btnClose;
        private UIToggle togInfo;
        private UIToggle togMember;
        private UIToggle togBenefit;
        private UIToggle togActivity;
        private UISprite hhhd_info;
        private UISprite hhhd_Menber;
        private UISprite hhhd_Benefit;
        private UISprite hhhd_Activity;
        private UISprite hhhd_GuildApply;
        /// <summary>
        /// Set this before opening to choose which tab HandleAfterOpenView switches on. It defaults
        /// to the info tab.
        /// </summary>
        public ToggleIndex toggleIndex = ToggleIndex.IndexInfo;
        /// <summary>
        /// Time.time at which the apply dot is next polled. It starts at 0, so the first Update
        /// polls straight away.
        /// </summary>
        private float nextShowTipsTime;

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void Init()
        {
            this.btnClose = base.FindInChild<Button>("btn_close");
            this.togInfo = base.FindInChild<UIToggle>("function/ckb_info");
            this.togMember = base.FindInChild<UIToggle>("function/ckb_member");
            this.togBenefit = base.FindInChild<UIToggle>("function/ckb_benefit");
            this.togActivity = base.FindInChild<UIToggle>("function/ckb_activity");
            this.hhhd_GuildApply = base.FindInChild<UISprite>("function/ckb_member/hhhd");
            this.hhhd_info = base.FindInChild<UISprite>("function/ckb_info/hhhd");
            this.hhhd_Benefit = base.FindInChild<UISprite>("function/ckb_benefit/hhhd");
            this.hhhd_Activity = base.FindInChild<UISprite>("function/ckb_activity/hhhd");
            // Every red dot starts hidden. Only Sethhhd and Update turn them on later.
            NGUITools.SetActive(this.hhhd_GuildApply, false);
            NGUITools.SetActive(this.hhhd_Activity, false);
            NGUITools.SetActive(this.hhhd_Benefit, false);
            NGUITools.SetActive(this.hhhd_info, false);
            // Binding each sub-view singleton to a child object makes the tab content appear
            // inside this window. The rule view is bound as well but closed straight away, and no
            // toggle drives it.
            Singleton<GuildInfoView>.Instance.gameObject = base.FindChild("info");
            Singleton<GuildMemberView>.Instance.gameObject = base.FindChild("member");
            Singleton<GuildBenefitView>.Instance.gameObject = base.FindChild("benefit");
            Singleton<GuildActivityView>.Instance.gameObject = base.FindChild("activity");
            Singleton<GuildRuleView>.Instance.gameObject = base.FindChild("menu");
            Singleton<GuildRuleView>.Instance.CloseView();
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
            // One handler serves all four toggles. It tells them apart through UIToggle.current.
            EventDelegate.Add(this.togInfo.onChange, new EventDelegate.Callback(this.TabViewOnClick));
            EventDelegate.Add(this.togMember.onChange, new EventDelegate.Callback(this.TabViewOnClick));
            EventDelegate.Add(this.togBenefit.onChange, new EventDelegate.Callback(this.TabViewOnClick));
            EventDelegate.Add(this.togActivity.onChange, new EventDelegate.Callback(this.TabViewOnClick));
        }

        /// <summary>
        /// This does nothing until the view is opened, so notifications arriving while the window
        /// is closed leave the widgets alone. The activity dot lights if any one of four flags is
        /// set, the benefit dot if either of two is set, and the info dot follows the hook flag
        /// alone. The member dot is left to Update.
        /// </summary>
        public void Sethhhd()
        {
            if (base.IsOpened)
            {
                NGUITools.SetActive(this.hhhd_Activity, (Singleton<GuildMode>.Instance.RockRedPoint || Singleton<GuildMode>.Instance.CheckAnimal()) || (Singleton<GuildMode>.Instance.isShowAnimalGoodsFeed || Singleton<GuildMonsterInvadeMode>.Instance.isGuileMonsterTime));
                NGUITools.SetActive(this.hhhd_Benefit, Singleton<GuildMode>.Instance.WeekBoxRedPoint || Singleton<GuildMode>.Instance.isShowGuildSkillRedTips);
                NGUITools.SetActive(this.hhhd_info, Singleton<GuildMode>.Instance.hookRedPoint);
            }
        }

        /// <summary>
        /// Closes the four tab sub-views before the window itself closes. The rule view is not
        /// included here.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildInfoView>.Instance.CloseView();
            Singleton<GuildMemberView>.Instance.CloseView();
            Singleton<GuildBenefitView>.Instance.CloseView();
            Singleton<GuildActivityView>.Instance.CloseView();
        }

        private void CloseAllSubView()
        {
            Singleton<GuildInfoView>.Instance.CloseView();
            Singleton<GuildMemberView>.Instance.CloseView();
        }

        /// <summary>
        /// Throttles the apply-tip check. For example, at Time.time 10.3 with nextShowTipsTime 10.0
        /// the dot is refreshed and the next check moves to 11.3.
        /// </summary>
        public override void Update()
        {
            if (Time.time > this.nextShowTipsTime)
            {
                this.nextShowTipsTime = Time.time + 1f;
                NGUITools.SetActive(this.hhhd_GuildApply, Singleton<GuildMode>.Instance.ShowApplyTips);
            }
        }

        /// <summary>
        /// Runs whenever a toggle changes either way. The toggle's new value picks between closing
        /// and opening its panel, so a tab turning off closes its sub-view.
        /// </summary>
        private void TabViewOnClick()
        {
            UIToggle toggle = UIToggle.current;
            if (UIToggle.current.Equals(this.togInfo))
            {
                if (!toggle.value)
                {
                    Singleton<GuildInfoView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildInfoView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(this.togMember))
            {
                if (!toggle.value)
                {
                    Singleton<GuildMemberView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildMemberView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(this.togBenefit))
            {
                if (!toggle.value)
                {
                    Singleton<GuildBenefitView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildBenefitView>.Instance.OpenView();
                }
            }
            else if (UIToggle.current.Equals(this.togActivity))
            {
                if (!toggle.value)
                {
                    Singleton<GuildActivityView>.Instance.CloseView();
                }
                else
                {
                    Singleton<GuildActivityView>.Instance.OpenView();
                }
            }
        }

        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// On the first opening ever, as recorded by the stored Guild_View_Has_Open flag, it sets
        /// the flag and asks GuildMode to recheck its tips. Later openings skip both steps.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        /// <summary>
        /// Only the tab matching toggleIndex is switched on, with startsActive set as well. A value
        /// outside the four cases switches on none.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (this.toggleIndex == ToggleIndex.IndexInfo)
            {
                this.togInfo.startsActive = true;
                this.togInfo.value = true;
            }
            else if (this.toggleIndex == ToggleIndex.IndexMember)
            {
                this.togMember.startsActive = true;
                this.togMember.value = true;
            }
            else if (this.toggleIndex == ToggleIndex.IndexBenefit)
            {
                this.togBenefit.startsActive = true;
                this.togBenefit.value = true;
            }
            else if (this.toggleIndex == ToggleIndex.IndexActivity)
            {
                this.togActivity.startsActive = true;
                this.togActivity.value = true;
            }
            // Each opening sends all of these guild requests again, whichever tab is shown.
            Singleton<GuildMode>.Instance.RequestPrayInfo();
            Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, true);
            Singleton<GuildMode>.Instance.GetLuckDiceInfo();
            Singleton<GuildMode>.Instance.GetGuildGiftInfo();
            Singleton<GuildMode>.Instance.GetHiringInfo();
            Singleton<GuildMode>.Instance.ShowHookBtn();
            // The verify list and depot items are cleared on every opening, so they hold only data
            // fetched after this point.
            Singleton<GuildMode>.Instance.VerifyList = null;
            Singleton<GuildMode>.Instance.ClearMemberList(1);
            Singleton<GuildMode>.Instance.DepotItems = null;
            // The apply-verification list is requested only when GuildMode reports that the player
            // has permission.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.VerifyGuildList();
            }
            // The waiting view opens last, after every request above has been sent.
            Singleton<WaitingView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateGuildIdChangedHandle);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateGuildIdChangedHandle);
        }

        /// <summary>
        /// Despite its name, this handles several notification types. A guild id change closes the
        /// window only when the id has become 0. Red-point, dice and hook updates redraw the dots
        /// only while the player still has a guild. The monster-invade update also requires the
        /// window's gameObject to exist.
        /// </summary>
        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type)
            {
                if (MeVo.instance.guildId == 0)
                {
                    this.CloseView();
                }
            }
            else if (type == Singleton<GuildMode>.Instance.UPDATE_GUILD_RED_POINT)
            {
                if (MeVo.instance.guildId != 0)
                {
                    this.Sethhhd();
                }
            }
            else if (type == Singleton<GuildMode>.Instance.UPDATE_LUCK_DICE)
            {
                if (MeVo.instance.guildId != 0)
                {
                    this.Sethhhd();
                }
            }
            else if (type == Singleton<GuildMode>.Instance.UPDATE_HOOK)
            {
                if (MeVo.instance.guildId != 0)
                {
                    this.Sethhhd();
                }
            }
            else if ((type == Singleton<GuildMonsterInvadeMode>.Instance.UPDATE_MONSTERINVADE_INFO) && ((base.gameObject != null) && (MeVo.instance.guildId != 0)))
            {
                this.Sethhhd();
            }
        }

        public override string url =>
            "UI/Guild/GuildNewView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override bool IsShowMoney =>
            true;

        public override int panelID =>
            7;

        public override bool isDestroy =>
            true;

        /// <summary>
        /// Values start at 1, so the default value 0 of this enum matches no tab.
        /// </summary>
        public enum ToggleIndex
        {
            IndexInfo = 1,
            IndexMember = 2,
            IndexBenefit = 3,
            IndexActivity = 4
        }
    }
}
