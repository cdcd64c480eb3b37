/*
 * Runs the panel where a player without a guild browses, searches, applies to or creates a guild,
 * reacting to GuildMode reply events. Opening either pages through the guild list from page 1 or
 * searches one guild id. Each list reply is appended to guildListData, while each search reply
 * switches to GuildMode.FindGuildList. The bSearching flag chooses which of the two lists
 * UpdateOtherGuildList shows, and SetButtonState then enables the buttons from the current
 * selection and the player's own guild id. When the player's guild id changes to a nonzero value,
 * the panel closes and opens GuildView.
 */
namespace Com.Game.Module.Guild
{
    using Com.Game.Module.Chat;
    using Com.Game.Module.Waiting;
    using com.game.consts;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.LocalVar;
    using com.game.Public.Message;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuildJoinView : BaseView<GuildJoinView>
    {
        public Button btnClose;
        private UIInput inpGuildName;
        private Button btnOpenCreate;
        private Button btnCreateGuild;
        private Button btnCancelCreate;
        private Button btnOnekeyApply;
        private GameObject createObj;
        private Button btnContactOwner;
        private Button btnApplyEnter;
        private UIGrid guildListGrid;
        private UIScrollView guildListScrollView;
        /// <summary>
        /// Row wrappers in display order; the first wraps the template row found in Init, and the
        /// rest are clones of it that are kept and reused across refreshes.
        /// </summary>
        private List<GuildItem> guildItemList;
        private GameObject guildItemObj;
        private GameObject guildListNoneObj;
        private UIInput inpGuildId;
        private Button btnFind;
        /// <summary>
        /// True after a search reply and false after a list-page reply; it decides whether the find
        /// result or the paged list is shown, and whether one-key apply and the load-more row are
        /// available.
        /// </summary>
        private bool bSearching;
        private UILabel labMenxun;
        private GameObject addMore;
        /// <summary>
        /// Accumulated paged list: the first reply is stored whole, and later pages are appended to
        /// its list.
        /// </summary>
        private GuildOtherListMsg_31_8 guildListData;
        /// <summary>
        /// Guild currently highlighted; its notice, apply state and owner drive SetButtonState.
        /// </summary>
        private PGuildBase selectItem;
        /// <summary>
        /// Guild id to search on open; 0 means page through the list instead.
        /// </summary>
        private uint guildid;

        public GuildJoinView()
        {
        }

        public override string url
        {
            get { return "UI/Guild/GuildJoinView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 7; }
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
            guildListData = null;
            selectItem = null;
            btnClose = this.FindInChild<Button>("btn_close");
            createObj = FindChild("create");
            inpGuildName = this.FindInChild<UIInput>("create/inp_zongpaimingcheng");
            btnOpenCreate = this.FindInChild<Button>("btn_create");
            btnCreateGuild = this.FindInChild<Button>("create/btn_create");
            btnOnekeyApply = this.FindInChild<Button>("btn_onekey_apply");
            btnContactOwner = this.FindInChild<Button>("btn_contact_owner");
            btnApplyEnter = this.FindInChild<Button>("btn_apply_enter");
            btnCancelCreate = this.FindInChild<Button>("create/btn_cancel");
            createObj.SetActive(false);
            // GetCreateGuildLingShi is read twice: entry 0 is the cost icon sprite name and entry
            // 1 is the cost value text.
            this.FindInChild<UISprite>("create/tili/icon").spriteName = DifferentManager.instance.GetCreateGuildLingShi()[0];
            this.FindInChild<UILabel>("create/tili/value").text = DifferentManager.instance.GetCreateGuildLingShi()[1];

            guildListGrid = this.FindInChild<UIGrid>("guildlist/ScrolView/grid");
            guildListScrollView = this.FindInChild<UIScrollView>("guildlist/ScrolView");
            // After each Reposition the scroll view resets to the top, so newly added rows start
            // from a consistent scroll position.
            guildListGrid.onReposition = guildListScrollView.ResetPosition;
            guildItemList = new List<GuildItem>();
            // The grid's "item" child is the template row; it is also the first visible row and
            // the source that UpdateOtherGuildList clones.
            guildItemObj = guildListGrid.transform.Find("item").gameObject;
            GuildItem firstItem = new GuildItem();
            firstItem.Init(guildItemObj);
            guildItemList.Add(firstItem);
            guildListNoneObj = FindChild("guildlist/none");
            guildListNoneObj.SetActive(false);
            guildItemObj.SetActive(true);

            inpGuildId = this.FindInChild<UIInput>("search/inp_zongpaimingcheng");
            btnFind = this.FindInChild<Button>("search/btn_ss");
            labMenxun = this.FindInChild<UILabel>("menxun/content");
            // The "z" child of the grid is the load-more row that SetButtonState shows or hides.
            addMore = FindChild("guildlist/ScrolView/grid/z");

            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
            btnClose.onClick = CloseOnClick;
            btnOpenCreate.onClick = OpenCreateClick;
            btnCreateGuild.onClick = CreateGuildClick;
            btnOnekeyApply.onClick = OnekeyApplyClick;
            btnCancelCreate.onClick = CancelCreateClick;
            btnContactOwner.onClick = ContactOwnerOnClick;
            btnApplyEnter.onClick = ApplyEnterOnClick;
            btnFind.onClick = FindOnClick;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void AddMoreOnClick(GameObject go)
        {
            RequestMore();
        }

        private void OpenCreateClick(GameObject go)
        {
            createObj.SetActive(true);
        }

        public void RequestMore()
        {
            // Asks for page 1 when nothing is loaded yet, otherwise for the next page; with page 2
            // loaded it requests 3, which UpdateOtherGuildListHandle accepts because it is exactly
            // one past the stored page.
            ushort page = (ushort)(guildListData == null ? 1 : guildListData.page + 1);
            Singleton<GuildMode>.Instance.GetOtherGuildInfo(page, true);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void CreateGuildClick(GameObject go)
        {
            string guildName = inpGuildName.label.text.Trim();
            int length = guildName.Length;
            // Name length is checked after trimming: the English version allows 3 to 15 characters
            // and others allow 2 to 7, so "Ab" passes outside English but fails in English.
            int minLength = GameConst.IsEnglishVer() ? 3 : 2;
            int maxLength = GameConst.IsEnglishVer() ? 15 : 7;
            if (length < minLength || length > maxLength)
            {
                MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            // A name hitting the chat filter clears the input; any other valid name needs
            // confirmation first, and CreateGuild reads the text again when the player confirms.
            if (Singleton<ChatView>.Instance.ContainsFilterName(guildName))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1000"), MessageManager.ShowType.NORMAL, 0, null, null);
                inpGuildName.label.text = string.Empty;
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildView_1100"), "OK_CANCEL", CreateGuild, NGUIText.Alignment.Automatic);
            }
        }

        private void OnekeyApplyClick(GameObject go)
        {
            List<uint> guildIds = new List<uint>();
            // The waiting view is given the one-key button before the request goes out; the reply
            // is handled in UpdateOnekeyApplyHandle.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnOnekeyApply });
            Singleton<GuildMode>.Instance.OnekeyApply(guildIds);
        }

        private void CancelCreateClick(GameObject go)
        {
            createObj.SetActive(false);
        }

        private void CreateGuild()
        {
            Singleton<GuildMode>.Instance.CreateGuild(inpGuildName.label.text.Trim(), 0u);
        }

        private void ApplyEnterOnClick(GameObject go)
        {
            // Nothing is sent without a selection; SetButtonState also keeps this button off for
            // guilds already marked as applied.
            if (selectItem != null)
            {
                Singleton<GuildMode>.Instance.JoinGuild(selectItem.id);
            }
        }

        /// <summary>
        /// Opens the panel set to search one guild id; a 0 argument behaves like the parameterless
        /// OpenView.
        /// </summary>
        public void OpenView(uint Guildid)
        {
            // Stored before base.OpenView so HandleAfterOpenView reads the id for this opening.
            guildid = Guildid;
            base.OpenView();
            // Only the first opening ever, tracked by a local flag, sets NeedReCheckTips on
            // GuildMode.
            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        public override void OpenView()
        {
            guildid = 0u;
            base.OpenView();
            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        public override void Update()
        {
            base.Update();
            // While this panel is open, ExperienceView is hidden on every frame it reports itself
            // opened.
            if (Singleton<ExperienceView>.Instance.IsOpened)
            {
                Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Clearing the selection lets the first refresh pick the first row again.
            selectItem = null;
            if (guildid == 0u)
            {
                RequestMore();
            }
            else
            {
                Singleton<GuildMode>.Instance.FindGuildByGuildId(guildid);
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // All four handlers share the one dataUpdated event and each filters on its own type
            // code; CancelUpdateHandler removes the same four so that none fires after the
            // handlers are cancelled.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOtherGuildListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateFindGuildHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOnekeyApplyHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOtherGuildListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateFindGuildHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOnekeyApplyHandle;
        }

        private void UpdateOnekeyApplyHandle(object sender, int type)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            // The loaded guilds whose ids the one-key reply holds are marked as applied; the others
            // and an empty reply leave the flags unchanged.
            if (mode.UPDATE_ONEKEY_APPLY == type && mode.ApplyGuidIds != null && mode.ApplyGuidIds.Count > 0)
            {
                // Without a loaded page there are no rows to mark, so the reply is dropped.
                if (guildListData == null)
                {
                    return;
                }
                for (int i = 0; i < guildListData.list.Count; i++)
                {
                    guildListData.list[i].isApply |= mode.ApplyGuidIds.Contains(guildListData.list[i].id);
                }
                UpdateOtherGuildList();
            }
        }

        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            // Fires only when the player now belongs to a guild; a change to 0 leaves this panel
            // open.
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type && MeVo.instance.guildId > 0u)
            {
                CloseView();
                Singleton<GuildView>.Instance.OpenView();
            }
        }

        private void UpdateFindGuildHandle(object sender, int type)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_FIND_GUILD == type)
            {
                // A find reply switches the view to the search result and drops the old selection;
                // the view is switched back when the next list page arrives.
                bSearching = true;
                selectItem = null;
                gameObject.SetActive(true);
                UpdateOtherGuildList();
            }
        }

        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                GuildOtherListMsg_31_8 newData = Singleton<GuildMode>.Instance.GuildOtherList;
                if (guildListData == null)
                {
                    guildListData = newData;
                }
                else
                {
                    // Pages are accepted only in order: with page 2 stored, a reply for page 3 is
                    // appended, while a repeated page 2 or a jump to page 5 is ignored and leaves
                    // bSearching unchanged.
                    if (guildListData.page + 1 != newData.page)
                    {
                        return;
                    }
                    guildListData.page = newData.page;
                    guildListData.sum = newData.sum;
                    guildListData.list.AddRange(newData.list);
                }
                bSearching = false;
                UpdateOtherGuildList();
            }
        }

        private void UpdateOtherGuildList()
        {
            List<PGuildBase> guildList;
            if (bSearching)
            {
                guildList = Singleton<GuildMode>.Instance.FindGuildList;
            }
            else
            {
                guildList = guildListData != null ? guildListData.list : null;
            }
            // With no data for the chosen source, rows, selection and buttons stay as they were.
            if (guildList == null)
            {
                return;
            }

            int itemCount = guildItemList.Count;
            int guildCount = guildList.Count;
            // Clones only the shortfall: with 1 row and 5 guilds it adds 4 rows, and when there
            // are more rows than guilds it adds none.
            for (int i = 0; i < guildCount - itemCount; i++)
            {
                GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(guildItemObj);
                itemObj.name = guildItemObj.name;
                itemObj.transform.parent = guildItemObj.transform.parent;
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localRotation = Quaternion.identity;
                itemObj.transform.localScale = Vector3.one;
                // Clones are put on the NGUI layer so they render and take input like the
                // template.
                NGUITools.SetLayer(itemObj, LayerMask.NameToLayer("NGUI"));
                GuildItem item = new GuildItem();
                item.Init(itemObj);
                guildItemList.Add(item);
            }

            // Rows past the guild count are hidden rather than destroyed; with 5 rows and a
            // 2-guild search result, rows 3 to 5 are deactivated.
            for (int i = 0; i < guildItemList.Count; i++)
            {
                if (i < guildCount)
                {
                    guildItemList[i].SetGuildInfo(guildList[i], i);
                }
                else
                {
                    guildItemList[i].guildGameObejct.SetActive(false);
                }
            }

            // An empty list shows the "none" placeholder and clears the selection; otherwise an
            // existing selection is kept and only a missing one falls back to the first row's
            // guild.
            if (guildCount == 0)
            {
                guildListNoneObj.SetActive(true);
                selectItem = null;
            }
            else
            {
                guildListNoneObj.SetActive(false);
                if (selectItem == null)
                {
                    selectItem = guildItemList[0].guildInfo;
                }
            }
            SetButtonState();
            guildListGrid.Reposition();
        }

        private void SetButtonState()
        {
            // A player already in a guild cannot apply or create, whatever is selected.
            if (MeVo.instance.guildId > 0u)
            {
                btnOnekeyApply.isEnabled = false;
                btnApplyEnter.isEnabled = false;
                btnOpenCreate.isEnabled = false;
            }
            else
            {
                // One-key apply is off while a search result is shown, and apply-enter needs a
                // selected guild not yet applied to.
                btnOnekeyApply.isEnabled = !bSearching;
                btnApplyEnter.isEnabled = selectItem != null && !selectItem.isApply;
                btnOpenCreate.isEnabled = true;
            }
            // Contacting the owner needs a selection whose owner is not the player.
            btnContactOwner.isEnabled = selectItem != null && !(selectItem.ownerId == MeVo.instance.Id);

            if (selectItem != null)
            {
                labMenxun.text = selectItem.notice;
                // Each row receives the selected id to update its own highlight.
                for (int i = 0; i < guildItemList.Count; i++)
                {
                    guildItemList[i].SetSelectItem(selectItem.id);
                }
            }
            else
            {
                labMenxun.text = string.Empty;
            }

            if (bSearching || guildListData == null)
            {
                addMore.SetActive(false);
            }
            else
            {
                // The load-more row shows while the stored page is below sum, so page 2 with sum 3
                // shows it and page 3 with sum 3 hides it; it is always hidden during a search.
                addMore.SetActive(guildListData.page < guildListData.sum);
            }
        }

        private void ContactOwnerOnClick(GameObject go)
        {
            if (selectItem != null)
            {
                // The flag is set on GuildMode before the role-info request goes out.
                Singleton<GuildMode>.Instance.isGuideToChat = true;
                Singleton<ChatMode>.Instance.requestChatRoleInfo(selectItem.ownerId, false);
            }
        }

        public void SelectGuildItem(PGuildBase guildItem)
        {
            // Changes only the selection and button state; the list itself is not rebuilt.
            selectItem = guildItem;
            SetButtonState();
        }

        private void FindOnClick(GameObject go)
        {
            int guildId;
            // Non-numeric input shows a message and sends no search; a valid number is sent as a
            // guild id, and the result arrives through UpdateFindGuildHandle.
            if (!int.TryParse(inpGuildId.value, out guildId))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1300"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            Singleton<GuildMode>.Instance.FindGuildByGuildId((uint)guildId);
        }
    }
}
