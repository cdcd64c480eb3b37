/*
 * Shows the gift-box grant panel: a box count and a list of guild members whose ids are not in
 * GuildMode.GrantRoles, plus a load-more entry. Member data comes from GuildMode. When it isn't
 * loaded, the view requests it and shows the waiting view, and the UPDATE_GUILD_MEMBERS2 event
 * re-runs UpdateBoxInfo. Rows are pooled from a template row that is cloned on demand and hidden
 * when unused. The scroll position resets once per open, tracked by resetScrollView.
 */
namespace Com.Game.Module.Guild
{
    using com.game;
    using com.game.module.test;
    using Com.Game.Module.Waiting;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GuildGiftView : BaseView<GuildGiftView>
    {
        private UILabel labNum;
        private Button btnClose;
        private UIGrid memberGrid;
        private UIScrollView memberScrollView;
        private List<GuildBoxItem> memberItemList;
        private GameObject memberItemObj;
        private GameObject memberAddMore;
        /// <summary>
        /// Set on open and cleared after the first fill, so later updates such as load-more results
        /// keep the current scroll position.
        /// </summary>
        private bool resetScrollView;

        public override string url
        {
            get
            {
                return "UI/Guild/GuildGiftBox.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)PanelType.GuildGiftView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.labNum = FindInChild<UILabel>("num");
            this.btnClose = FindInChild<Button>("btn_close");
            this.btnClose.onClick = (go) =>
            {
                this.CloseView();
            };
            this.memberGrid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
            this.memberScrollView = FindInChild<UIScrollView>("memberlist/ScrolView");
            this.memberItemList = new List<GuildBoxItem>();
            this.memberItemObj = this.memberGrid.transform.Find("item").gameObject;
            GuildBoxItem cell = new GuildBoxItem();
            // The template itself becomes the first pooled row.
            cell.Init(this.memberItemObj);
            this.memberItemList.Add(cell);
            this.memberItemObj.SetActive(false);
            this.memberAddMore = FindChild("memberlist/ScrolView/grid/z");
            this.memberAddMore.SetActive(false);
            this.memberAddMore.GetComponent<UIWidgetContainer>().onClick = MemberAddMoreOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            resetScrollView = true;
            this.UpdateBoxInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateBoxHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateBoxHandle;
        }

        private void UpdateBoxHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2 == type)
            {
                this.UpdateBoxInfo();
            }
        }

        private void MemberAddMoreOnClick(GameObject go)
        {
            // The request goes out with the GRANT check type. When GuildMode raises
            // UPDATE_GUILD_MEMBERS2, UpdateBoxHandle rebuilds the rows.
            Singleton<GuildMode>.Instance.GetMemberList(GuildMemberCheckType.GRANT);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void UpdateBoxInfo()
        {
            GuildWelfareMsg_31_45 giftInfo = Singleton<GuildMode>.Instance.GiftInfo;
            if (giftInfo != null)
            {
                // The box count line is skipped while gift info is null, but the member list is
                // still processed.
                this.labNum.text = string.Format("[8b7560]" + LanguageManager.GetWord("GuildGiftView_100"), giftInfo.boxCount, giftInfo.boxCountMax);
            }
            GuildBoxRoleMsg_31_53 guildMembers = Singleton<GuildMode>.Instance.GetGuildMembers(GuildMemberCheckType.GRANT);
            if (guildMembers == null)
            {
                // With no member data yet, this triggers the same request and waiting view as the
                // load-more entry, then stops.
                this.MemberAddMoreOnClick(null);
                return;
            }
            List<PCustomDataType.PGuildMember> list = new List<PCustomDataType.PGuildMember>();
            List<ulong> grantRoles = Singleton<GuildMode>.Instance.GrantRoles;
            // Members already in GrantRoles are left out, so only the remaining ones get rows.
            for (int i = 0; i < guildMembers.list.Count; i++)
            {
                if (!grantRoles.Contains(guildMembers.list[i].id))
                {
                    list.Add(guildMembers.list[i]);
                }
            }
            int count = list.Count;
            int count2 = this.memberItemList.Count;
            // Clones only the shortfall, for example 6 members and 2 rows make 4 clones. Rows are
            // never destroyed when the list shrinks.
            for (int j = 0; j < count - count2; j++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.memberItemObj);
                gameObject.gameObject.name = this.memberItemObj.gameObject.name;
                gameObject.transform.parent = this.memberItemObj.transform.parent.transform;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localRotation = Quaternion.identity;
                gameObject.transform.localScale = Vector3.one;
                GuildBoxItem cell = new GuildBoxItem();
                cell.Init(gameObject);
                this.memberItemList.Add(cell);
            }
            for (int k = 0; k < this.memberItemList.Count; k++)
            {
                if (k < count)
                {
                    // The row also receives its position k in the filtered list.
                    this.memberItemList[k].SetMemberInfo(list[k], k);
                }
                else
                {
                    this.memberItemList[k].guildMemberGameObejct.SetActive(false);
                }
            }
            // The load-more entry shows while page is below sum. For example, page 1 of 3 shows it
            // and page 3 of 3 hides it.
            this.memberAddMore.SetActive(guildMembers.page < guildMembers.sum);
            // This grid has no onReposition hook, so the scroll reset below is done explicitly and
            // only once per open.
            this.memberGrid.Reposition();

            if (resetScrollView)
            {
                memberScrollView.ResetPosition();
                resetScrollView = false;
            }
        }
    }
}
