/*
 * Drives the guild window: an info tab and a build tab for the player's own guild, next to a paged
 * member list. Init looks up the widgets by child path and wires their click handlers once.
 * HandleAfterOpenView then fills the member list and selects the info tab. Later refreshes arrive
 * through GuildMode's dataUpdated event, and each of the four handlers added in
 * RegisterUpdateHandler filters it by update code. Guild data is read from Singleton<GuildMode>
 * using MeVo.instance.guildId as the key, and actions such as renaming, buying fund, hiring and
 * submitting the notice are passed to that model. An edited notice is copied into the cached guild
 * record on tab switch, on close and every ten seconds from Update, but only for players who pass
 * CheckPermission.
 */
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Tips;
using System;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
        public class GuildInfoView : BaseView<GuildInfoView>
        {
                public GuildInfoView()
                {
                        // Starts empty so lastNotice is already a non-null string when
                        // CheckNoticeChange compares it, before UpdateMyGuildInfo first loads the
                        // real notice into it.
                        lastNotice = string.Empty;
                }

                public override ViewLayer layerType
                {
                        get { return ViewLayer.NoneLayer; }
                }

                /// <summary>
                /// One-time setup: every lookup depends on these exact child paths under the view's
                /// root, and the other methods use the fields assigned here without null checks.
                /// </summary>
                protected override void Init()
                {
                        //Main
                        btnInfo = FindInChild<Button>("memu/btn_info");
                        btnBuild = FindInChild<Button>("memu/btn_build");
                        infoObj = FindChild("info");
                        buildObj = FindChild("build");

                        // Both tabs share one handler, and MenuOnClick tells them apart by
                        // comparing the clicked object with btnInfo.
                        btnInfo.onClick = MenuOnClick;
                        btnBuild.onClick = MenuOnClick;

                        //Info
                        labGuildName = FindInChild<UILabel>("info/guildname/value");
                        labCreator = FindInChild<UILabel>("info/creator/value");
                        labLevel = FindInChild<UILabel>("info/level/value");
                        labGuildId = FindInChild<UILabel>("info/guildid/value");
                        labMemberNum = FindInChild<UILabel>("info/membernum/value");
                        labTraineeNum = FindInChild<UILabel>("info/traineenum/value");
                        inpNotice = FindInChild<UIInput>("info/menxun/inp_menxun");
                        // Submitting the notice input hands the text to
                        // GuildMode.ModifyGuildNotice through onSign; CheckNoticeChange only
                        // updates the locally cached record.
                        EventDelegate.Add(inpNotice.onSubmit, onSign);

                        levelHelp = FindInChild<UIWidgetContainer>("info/level/help");
                        changeNameHelp = FindInChild<UIWidgetContainer>("info/guildname/changename");
                        changeNameCreatePanel = FindChild("info/create");
                        changeNameInput = FindInChild<UIInput>("info/create/inp_zongpaimingcheng");
                        changeNameButton = FindInChild<Button>("info/create/btn_create");
                        Button changeNameCancel = FindInChild<Button>("info/create/btn_cancel");

                        // The rename panel and its entry icon both start hidden; UpdateMemberInfo
                        // shows the icon again only for position 1, once a page of the player's
                        // own guild's members is loaded.
                        changeNameCreatePanel.SetActive(false);
                        changeNameHelp.gameObject.SetActive(false);

                        changeNameHelp.onClick = (go) =>
                        {
                                // Only guildPosition 1 may open the rename panel; anyone else gets
                                // the GuildInfoView_700 message and the panel stays closed.
                                if (MeVo.instance.guildPosition != 1)
                                {
                                        MessageManager.Show(LanguageManager.GetWord("GuildInfoView_700"));
                                        return;
                                }

                                changeNameCreatePanel.SetActive(true);
                        };

                        changeNameCancel.onClick = (go) =>
                        {
                                changeNameCreatePanel.SetActive(false);
                        };

                        changeNameButton.onClick = (go) =>
                        {
                                string newName = changeNameInput.label.text.Trim();
                                string strLength = newName;
                                int strLgt = strLength.Length;
                                // Length limits depend on the build language: 3 to 15 characters
                                // in the English version, otherwise 2 to 7. For example, a trimmed
                                // name "Ab" has length 2, so it passes the non-English check but
                                // fails the English one because 2 < 3.
                                int minlgt = GameConst.IsEnglishVer() ? 3 : 2;
                                int maxlgt = GameConst.IsEnglishVer() ? 15 : 7;

                                if (strLgt < minlgt || strLgt > maxlgt)
                                {
                                        MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"));
                                        return;
                                }

                                // The name is checked with ChatView's filter list; on a match the
                                // input is cleared and the panel stays open so the player can
                                // retype. Otherwise the panel closes and the trimmed label text,
                                // the same value as newName, is passed to ChangeGuildName.
                                if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.ContainsFilterName(newName))
                                {
                                        MessageManager.Show(LanguageManager.GetWord("GuildView_1000"));
                                        changeNameInput.label.text = String.Empty;
                                }
                                else
                                {
                                        changeNameCreatePanel.SetActive(false);
                                        Singleton<GuildMode>.Instance.ChangeGuildName(changeNameInput.label.text.Trim());
                                }
                        };

                        levelHelp.onClick = (go) =>
                        {
                                // The level help text is the rules field of SysGuideLimitVo record
                                // 193. The tip opens with the combined BUTTOM and LEFT popup
                                // flags, anchored at the help icon's world position.
                                SysGuideLimitVo guideLimit = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(193);
                                Singleton<TextTipsView>.Instance.openView(guideLimit.rules, Com.Game.Module.Tips.PopupRule.BUTTOM | Com.Game.Module.Tips.PopupRule.LEFT, levelHelp.transform.position.x, levelHelp.transform.position.y);
                        };

                        traineeHelp = FindInChild<UIWidgetContainer>("info/traineenum/help");
                        // Same tip pattern as level help, but the text is the localized
                        // GuildInfoView_TraineeHelp string.
                        traineeHelp.onClick = (go) =>
                        {
                                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_TraineeHelp"), Com.Game.Module.Tips.PopupRule.BUTTOM | Com.Game.Module.Tips.PopupRule.LEFT, traineeHelp.transform.position.x, traineeHelp.transform.position.y);
                        };

                        //Build
                        labVicePresident = FindInChild<UILabel>("build/fuhuizhang/value");
                        labElite = FindInChild<UILabel>("build/jingying/value");
                        labFund = FindInChild<UILabel>("build/fund/value");
                        labFee = FindInChild<UILabel>("build/maintainfee/value");
                        labHealth = FindInChild<UILabel>("build/health/value");
                        labActive = FindInChild<UILabel>("build/active/value");
                        fundHelp = FindInChild<UIWidgetContainer>("build/fund/help");
                        healthHelp = FindInChild<UIWidgetContainer>("build/health/help");
                        activeHelp = FindInChild<UIWidgetContainer>("build/active/help");
                        addFund = FindInChild<UIWidgetContainer>("build/maintainfee/add");
                        btnUpgrade = FindInChild<Button>("build/btn_upgrade");
                        btnHiring = FindInChild<Button>("build/btnHiring");

                        {
                                fundHelp.onClick = (go) =>
                                        {

                                        };

                                healthHelp.onClick = (go) =>
                                        {

                                        };

                                activeHelp.onClick = (go) =>
                                        {

                                        };
                        }

                        // Upgrade opens GuildUpgradeView; when the level-up result arrives,
                        // UpdateUpgradeHandle closes that view again.
                        btnUpgrade.onClick = UpgradeOnClick;
                        btnHiring.onClick = onHiringClick;
                        // Each build-tab help icon shows its own localized text in a tip anchored
                        // at that icon's position.
                        fundHelp.onClick = (obj) =>
                        {
                                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_FundHelp"), Com.Game.Module.Tips.PopupRule.BUTTOM | Com.Game.Module.Tips.PopupRule.LEFT, fundHelp.transform.position.x, fundHelp.transform.position.y);
                        };
                        healthHelp.onClick = (obj) =>
                        {
                                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_HealthHelp"), Com.Game.Module.Tips.PopupRule.BUTTOM | Com.Game.Module.Tips.PopupRule.LEFT, healthHelp.transform.position.x, healthHelp.transform.position.y);
                        };
                        activeHelp.onClick = (obj) =>
                        {
                                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildInfoView_ActiveHelp"), Com.Game.Module.Tips.PopupRule.BUTTOM | Com.Game.Module.Tips.PopupRule.LEFT, activeHelp.transform.position.x, activeHelp.transform.position.y);
                        };
                        // The confirm text formats the first two entries of the diam array from
                        // SysPriceVo record 4740, so that array needs at least two values.
                        // Pressing OK runs AddFeeOnClick.
                        addFund.onClick = (obj) => {
                                uint[] buyFundCost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4740).diam;
                                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildInfoView_100"), buyFundCost[0], buyFundCost[1]), "OK_CANCEL", AddFeeOnClick);
                        };

                        grid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
                        scrollView = FindInChild<UIScrollView>("memberlist/ScrolView");

                        // The template row inside the grid is wrapped as the first list entry and
                        // then hidden. UpdateMemberInfo clones it when more rows are needed, so
                        // row i of memberItemList shows member i of the sorted page.
                        memberItemList = new List<GuildMemberSimgleItem>();
                        memberItemObj = grid.transform.Find("item").gameObject;
                        var item = new GuildMemberSimgleItem();
                        item.Init(memberItemObj);
                        memberItemList.Add(item);
                        memberItemObj.SetActive(false);

                        // The "z" child of the grid acts as a load-more button; UpdateMemberInfo
                        // shows it only while more pages remain.
                        addMore = FindChild("memberlist/ScrolView/grid/z");
                        addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
                        btnBackGuild = this.FindInChild<Button>("btn_back_map");
                        btnGetTime = FindInChild<Button>("btn_Get_HookTime");
                        btnGetTime.onClick = GeTimeClick;
                        labOnlineNum = this.FindInChild<UILabel>("membernum");
                        btnBackGuild.onClick = BackGuildOnClick;
                        // The back button is only visible when the current map is not the guild
                        // map; clicking it calls changeScene with scene id 42000.
                        btnBackGuild.SetActive(MapParser.Instance.IsGuildMap == false);
                }

                /// <summary>
                /// A hiringCost of 0 opens no dialog. Otherwise the confirm text shows the cost and
                /// hiringTimes, and OK calls GuildMode.Hiring; the fund label is refreshed
                /// afterwards in DataUpdated when the UPDATE_HIRING code arrives.
                /// </summary>
                private void onHiringClick(GameObject go)
                {
                        if (Singleton<GuildMode>.Instance.hiringCost == 0)
                                return;

                        var buildingHiringCostTips = string.Format(LanguageManager.GetWord("GuildInfoView_200"), Singleton<GuildMode>.Instance.hiringCost, Singleton<GuildMode>.Instance.hiringTimes);
                        ConfirmMgr.Instance.ShowOkCancelAlert(buildingHiringCostTips, "OK_CANCEL", () => Singleton<GuildMode>.Instance.Hiring());
                }

                /// <summary>
                /// Sends the hook-time request and then calls ShowHookBtn on the model; the
                /// button's own enabled state is set through ShowBtn.
                /// </summary>
                private void GeTimeClick(GameObject go)
                {
                        Singleton<GuildMode>.Instance.GetHookTime();
                        Singleton<GuildMode>.Instance.ShowHookBtn();
                }

                /// <summary>
                /// The waiting overlay opens before BuyFund is called; nothing in this view closes
                /// it.
                /// </summary>
                private void AddFeeOnClick()
                {
                        Singleton<WaitingView>.Instance.OpenView();
                        Singleton<GuildMode>.Instance.BuyFund();
                }

                /// <summary>
                /// Passing false to GetGuildMembersInfo is what this view uses for the next page of
                /// its own guild's members; the rows are rebuilt when UPDATE_GUILD_MEMBERS fires.
                /// </summary>
                private void AddMoreOnClick(GameObject go)
                {
                        Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
                }

                private void BackGuildOnClick(GameObject go)
                {
                        Singleton<MapMode>.Instance.changeScene(42000);
                }

                /// <summary>
                /// num 0 enables the hook-time button, shows its "hhhd" child and sets
                /// GuildMode.hookRedPoint to true. Any other value disables the button and clears
                /// both.
                /// </summary>
                public void ShowBtn(byte num)
                {
                        if (num == 0)
                        {
                                btnGetTime.isEnabled = true;
                                btnGetTime.FindChild("hhhd").SetActive(true);
                                Singleton<GuildMode>.Instance.hookRedPoint = true;
                        }
                        else
                        {
                                btnGetTime.isEnabled = false;
                                btnGetTime.FindChild("hhhd").SetActive(false);
                                Singleton<GuildMode>.Instance.hookRedPoint = false;
                        }
                }

                /// <summary>
                /// info is true only when the info button was clicked, so any other object selects
                /// the build tab.
                /// </summary>
                private void MenuOnClick(GameObject go)
                {
                        bool info = btnInfo.gameObject == go;
                        this.btnInfo.SetHighLightState(info);
                        this.btnBuild.SetHighLightState(!info);

                        this.infoObj.SetActive(info);
                        this.buildObj.SetActive(!info);

                        // Pending notice edits are saved to the cache first, because
                        // UpdateMyGuildInfo reloads inpNotice.value from the cache and would
                        // otherwise discard text the player typed but had not submitted.
                        CheckNoticeChange();
                        UpdateMyGuildInfo();
                }

                private void UpgradeOnClick(GameObject go)
                {
                        Singleton<GuildUpgradeView>.Instance.OpenView();
                }

                /// <summary>
                /// Rename and upgrade controls are hidden for everyone except position 1. Both
                /// reappear for position 1 in UpdateMemberInfo once the member page for the
                /// player's own guild arrives.
                /// </summary>
                protected override void HandleAfterOpenView()
                {
                        if (MeVo.instance.guildPosition != 1)
                        {
                                changeNameHelp.SetActive(false);
                                btnUpgrade.SetActive(false);
                        }

                        // Makes the first member refresh after opening scroll the list back to the
                        // top. UpdateMemberInfo clears the flag, so later load-more pages keep the
                        // current scroll position.
                        resetScrollView = true;
                        UpdateMemberInfo();
                        // Selecting the info tab here also fills every label through
                        // UpdateMyGuildInfo.
                        MenuOnClick(btnInfo.gameObject);
                        // The hiring button is only shown to players who pass
                        // GuildMode.CheckPermission.
                        btnHiring.SetActive(Singleton<GuildMode>.Instance.CheckPermission());
                }

                protected override void HandleBeforeCloseView()
                {
                        // Flushes an unsaved notice edit into the cached record before the view
                        // closes.
                        CheckNoticeChange();
                }

                public override void RegisterUpdateHandler()
                {
                        // All four handlers listen to the same event and each ignores the codes it
                        // does not handle. CancelUpdateHandler must remove exactly this set so the
                        // event keeps no references to this view.
                        Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildInfoHandle;
                        Singleton<GuildMode>.Instance.dataUpdated += UpdateMemberHandle;
                        Singleton<GuildMode>.Instance.dataUpdated += UpdateUpgradeHandle;
                        Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
                }

                public override void CancelUpdateHandler()
                {
                        Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildInfoHandle;
                        Singleton<GuildMode>.Instance.dataUpdated -= UpdateMemberHandle;
                        Singleton<GuildMode>.Instance.dataUpdated -= UpdateUpgradeHandle;
                        Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
                }

                /// <summary>
                /// Reacts only to UPDATE_HIRING sent by GuildMode itself and refreshes just the
                /// fund label. It does nothing if the guild record or its other part is missing.
                /// </summary>
                public override void DataUpdated(object sender, int code)
                {
                        if (sender == Singleton<GuildMode>.Instance && code == Singleton<GuildMode>.Instance.UPDATE_HIRING)
                        {
                                var guildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                                if (guildInfo != null && guildInfo.other != null)
                                        labFund.text = guildInfo.other.fund.ToString();
                        }
                }

                private void UpdateMyGuildInfoHandle(object sender, int type)
                {
                        if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
                        {
                                UpdateMyGuildInfo();
                        }
                }

                /// <summary>
                /// UPDATE_GUILD_MEMBERS rebuilds all rows. For UPDATE_MEMBER_MANAGER, ManagerPos 0
                /// also triggers a full rebuild; any other value passes ManagerRoleId and
                /// ManagerPos to every row's SetMemberPosition without sorting the list again.
                /// </summary>
                private void UpdateMemberHandle(object sender, int type)
                {
                        if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS == type)
                        {
                                UpdateMemberInfo();
                        }
                        else if (Singleton<GuildMode>.Instance.UPDATE_MEMBER_MANAGER == type)
                        {
                                if (Singleton<GuildMode>.Instance.ManagerPos == 0)
                                {
                                        UpdateMemberInfo();
                                }
                                else
                                {
                                        for (var i = 0; i < memberItemList.Count; i++)
                                        {
                                                memberItemList[i].SetMemberPosition(Singleton<GuildMode>.Instance.ManagerRoleId, Singleton<GuildMode>.Instance.ManagerPos);
                                        }
                                }
                        }
                }

                /// <summary>
                /// After a level-up the upgrade window is closed and fresh base info for the guild
                /// is requested, instead of editing the labels here.
                /// </summary>
                private void UpdateUpgradeHandle(object sender, int type)
                {
                        if (Singleton<GuildMode>.Instance.UPDATE_GUILD_LEVEL_UP == type)
                        {
                                Singleton<GuildUpgradeView>.Instance.CloseView();
                                Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
                        }
                }

                /// <summary>
                /// Returns without changes when there is no cached record for the guild or its info
                /// part is missing. The other part and the level table row are read without checks,
                /// so they must exist whenever info does.
                /// </summary>
                private void UpdateMyGuildInfo()
                {
                        var info = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

                        if (info == null || info.info == null)
                                return;

                        // The SysGuildLevelVo row for the current level supplies max_member,
                        // max_elite and consume_fund. For example, memberNum 18 with max_member 30
                        // shows "18/30".
                        var guildLevel = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint)info.info.lvl);
                        labGuildName.text = info.info.name;
                        labCreator.text = info.other.creatorName;
                        labLevel.text = info.info.lvl.ToString();
                        labGuildId.text = info.info.id.ToString();
                        labMemberNum.text = string.Format("{0}/{1}", info.info.memberNum, guildLevel.max_member);
                        // Unlike member and elite counts, the caps shown for trainees (20), vice
                        // presidents (3) and health (100) are fixed in the format strings and are
                        // not read from level data.
                        labTraineeNum.text = string.Format("{0}/{1}", info.other.studentNum, 20);
                        labActive.text = info.other.activeValue.ToString();

                        inpNotice.value = info.info.notice;
                        // Editing is only possible with permission, and the "edit" child follows
                        // the same check. lastNotice is set to the loaded value so
                        // CheckNoticeChange sees no change until the player types.
                        inpNotice.enabled = Singleton<GuildMode>.Instance.CheckPermission();
                        NGUITools.FindChild(inpNotice.gameObject, "edit").SetActive(Singleton<GuildMode>.Instance.CheckPermission());
                        lastNotice = inpNotice.value;

                        labVicePresident.text = string.Format("{0}/{1}", info.other.secondChairmanNum, 3);
                        labElite.text = string.Format("{0}/{1}", info.other.eliteNum, guildLevel.max_elite);

                        labFund.text = info.other.fund.ToString();
                        labFee.text = string.Format(LanguageManager.GetWord("GuildInfoView_300"), guildLevel.consume_fund);
                        labHealth.text = string.Format("{0}/{1}", info.other.health, 100);

                        labOnlineNum.text = string.Format(LanguageManager.GetWord("GuildInfoView_400"), info.other.onlineNum);

                        // At max level the button shows GuildInfoView_500 and is disabled;
                        // otherwise it shows GuildInfoView_600 and can be clicked.
                        if (Singleton<GuildMode>.Instance.CheckIsMaxLevel(info.info.lvl))
                        {
                                btnUpgrade.label.text = LanguageManager.GetWord("GuildInfoView_500");
                                btnUpgrade.isEnabled = false;
                        }
                        else
                        {
                                btnUpgrade.label.text = LanguageManager.GetWord("GuildInfoView_600");
                                btnUpgrade.isEnabled = true;
                        }
                }

                public override void Update()
                {
                        // Limits notice syncing to one check per 10 seconds of game time.
                        // lastCheck starts at 0, so the first check runs once Time.time reaches
                        // 10. For example, with Time.time 23.4 and lastCheck 12.1 the gap is 11.3,
                        // so the check runs and lastCheck becomes 23.4.
                        if (UnityEngine.Time.time - lastCheck >= 10)
                        {
                                lastCheck = UnityEngine.Time.time;
                                CheckNoticeChange();
                        }
                }

                private void CheckNoticeChange()
                {
                        // Players without permission cannot edit the notice, so there is nothing
                        // to sync for them.
                        if (!Singleton<GuildMode>.Instance.CheckPermission())
                                return;

                        if (lastNotice == inpNotice.value)
                                return;

                        var info = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

                        // lastNotice is only updated when the record exists. Without a record the
                        // difference remains, and the next check tries again.
                        if (info != null && info.info != null)
                        {
                                lastNotice = inpNotice.value;
                                info.info.notice = inpNotice.value;
                        }
                }

                public void onSign()
                {
                        // Submitting is the only step in this view that passes the notice to
                        // GuildMode as a change request; the periodic checks only touch the cache.
                        Singleton<GuildMode>.Instance.ModifyGuildNotice(inpNotice.value);
                }

                private void UpdateMemberInfo()
                {
                        // A null page means the member list has not been loaded yet, so the rows
                        // stay as they are.
                        var pageInfo = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
                        
                        if (pageInfo == null)
                                return;

                        // Rename and upgrade controls return only when the loaded page belongs to
                        // the player's own guild and the player holds position 1.
                        if (pageInfo.guildId == MeVo.instance.guildId && MeVo.instance.guildPosition == 1)
                        {
                                changeNameHelp.gameObject.SetActive(true);
                                btnUpgrade.SetActive(true);
                        }

                        var len = pageInfo.list.Count;
                        var itemLen = memberItemList.Count;

                        // The row pool only grows: len - itemLen clones are made, and when len <=
                        // itemLen the loop does not run. For example, with 3 rows and 5 members, 2
                        // clones are added; if a later page has 4 members, the fifth row is hidden
                        // instead of destroyed.
                        for (var i = 0; i < len - itemLen; i++)
                        {
                                var go = GameObject.Instantiate(memberItemObj);
                                // Each clone keeps the template's name and parent, has its local
                                // transform reset and is placed on the NGUI layer, so the grid
                                // lays it out like the template.
                                go.gameObject.name = memberItemObj.gameObject.name;
                                go.transform.parent = memberItemObj.transform.parent;
                                go.transform.localPosition = Vector3.zero;
                                go.transform.localRotation = Quaternion.identity;
                                go.transform.localScale = Vector3.one;
                                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));

                                var item = new GuildMemberSimgleItem();
                                item.Init(go);
                                memberItemList.Add(item);
                        }

                        var list = pageInfo.list;
                        // List.Sort reorders the list held by pageInfo in place. Because it is not
                        // a stable sort, members with equal keys may swap places between
                        // refreshes.
                        list.Sort(SirtList);

                        for (var i = 0; i < memberItemList.Count; i++)
                        {
                                if (i < len)
                                {
                                        memberItemList[i].SetMemberInfo(list[i], i);
                                }
                                else
                                {
                                        memberItemList[i].guildMemberGameObejct.SetActive(false);
                                }
                        }

                        var info = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

                        // Load-more is shown while the current page number is below the page
                        // total. Reposition runs after all rows are activated or hidden, so the
                        // grid lays out the final set.
                        addMore.SetActive((pageInfo.page < pageInfo.sum));
                        grid.Reposition();

                        if (resetScrollView)
                        {
                                scrollView.ResetPosition();
                                resetScrollView = false;
                        }
                }

                /// <summary>
                /// Members whose lastLogoutTime is 0 come before the rest, and inside each group
                /// lower position values come first. For example, a with lastLogoutTime 0 and
                /// position 3 against b with a nonzero lastLogoutTime and position 1 returns -1, so
                /// a goes first. Two members with nonzero times and positions 2 and 4 also return
                /// -1.
                /// </summary>
                private int SirtList(PGuildMember a, PGuildMember b)
                {
                        if (a.lastLogoutTime == 0 && b.lastLogoutTime != 0)
                        {
                                return -1;
                        }
                        else if (a.lastLogoutTime != 0 && b.lastLogoutTime == 0)
                        {
                                return 1;
                        }
                        else if (a.lastLogoutTime == 0 && b.lastLogoutTime == 0)
                        {
                                if (a.position < b.position)
                                {
                                        return -1;
                                }
                                else if (a.position == b.position)
                                {
                                        return 0;
                                }
                                else
                                {
                                        return 1;
                                }
                        }
                        else
                        {
                                if (a.position < b.position)
                                {
                                        return -1;
                                }
                                else if (a.position == b.position)
                                {
                                        return 0;
                                }
                                else
                                {
                                        return 1;
                                }
                        }
                }

                //Main
                private Button btnInfo;
                private Button btnBuild;
                private Button btnGetTime; //领取时间补偿
                private GameObject infoObj;
                private GameObject buildObj;

                //Info
                private UILabel labGuildName;
                private UILabel labCreator;
                private UILabel labLevel;
                private UILabel labGuildId;
                private UILabel labMemberNum;
                private UILabel labTraineeNum;
                private UIWidgetContainer traineeHelp;
                private UIWidgetContainer levelHelp;
                private UIWidgetContainer changeNameHelp;
                private GameObject changeNameCreatePanel;
                private UIInput changeNameInput;
                private Button changeNameButton;

                private UIInput inpNotice;

                //Build
                private UILabel labVicePresident;
                private UILabel labElite;
                private UILabel labFund;
                private UILabel labFee;
                private UILabel labHealth;
                private UILabel labActive;
                private UIWidgetContainer fundHelp;
                private UIWidgetContainer healthHelp;
                private UIWidgetContainer activeHelp;
                private UIWidgetContainer addFund;
                private Button btnUpgrade;
                private Button btnHiring;

                //Member

                private UIGrid grid;
                private UIScrollView scrollView;
                /// <summary>
                /// Row pool that UpdateMemberInfo grows; the entry at index i shows sorted member
                /// i, and rows past the page length are hidden.
                /// </summary>
                private List<GuildMemberSimgleItem> memberItemList;
                /// <summary>
                /// Hidden template row that UpdateMemberInfo clones.
                /// </summary>
                private GameObject memberItemObj;
                private Button btnBackGuild;
                private UILabel labOnlineNum;
                private GameObject addMore;

                /// <summary>
                /// The notice text last loaded or synced; CheckNoticeChange compares the input
                /// against it to detect edits.
                /// </summary>
                private string lastNotice;

                /// <summary>
                /// Set when the view opens and cleared by the next UpdateMemberInfo after it resets
                /// the scroll position.
                /// </summary>
                private bool resetScrollView;
                /// <summary>
                /// Time.time of the last notice check in Update.
                /// </summary>
                private float lastCheck = 0;
        }
}
