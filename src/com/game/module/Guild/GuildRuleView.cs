/*
 * Keeps the clicked member in a field between ShowWindow and the button handlers. The chat button
 * asks ChatMode for the role's info. The expel button confirms first, then opens the waiting view
 * and sends the request whose reply Fun_31_3 handles.
 */
namespace Com.Game.Module.Guild
{
    using com.game;
    using com.game.module.test;
    using com.game.manager;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.utils;
    using Com.Game.Module.Chat;
    using PCustomDataType;
    using UnityEngine;

    /// <summary>
    /// The menu a click on another member's row opens inside the guild window ("menu"): the
    /// member's name and office, a chat button, and an expel button for the president and
    /// vice president (31_3 with operation 3, as the member row's expel does).
    /// </summary>
    public class GuildRuleView : BaseView<GuildRuleView>
    {
        private PGuildMember member;
        private UILabel labName;
        private Button btnChat;
        private Button btnExpel;
        private Button btnClose;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("lab_name");
            btnChat = FindInChild<Button>("btn_chat");
            btnExpel = FindInChild<Button>("btn_expel");
            btnClose = FindInChild<Button>("btn_close");
            btnChat.onClick = ChatOnClick;
            btnExpel.onClick = ExpelOnClick;
            btnClose.onClick = CloseOnClick;
        }

        /// <summary>
        /// member must be set before OpenView, because HandleAfterOpenView reads it for the name
        /// line.
        /// </summary>
        public void ShowWindow(PGuildMember info)
        {
            member = info;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            labName.text = member.name + " " + Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)member.position);
            // CheckPermission is asked again on every open, so the expel button follows the role's
            // current rights.
            btnExpel.gameObject.SetActive(Singleton<GuildMode>.Instance.CheckPermission());
        }

        private void ChatOnClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(member.id);
            CloseView();
        }

        private void ExpelOnClick(GameObject go)
        {
            string tip = string.Format(LanguageManager.GetWord("GuildMemberItem_500"), ColorUtils.GetColorText("[0ea4cf]", member.name));
            // The id is copied so the confirm callback acts on this member even if a later
            // ShowWindow replaces member.
            ulong roleId = member.id;
            ConfirmMgr.Instance.ShowCommonAlert2(tip, "DelGuildDepotItem", delegate
            {
                Singleton<Waiting.WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.ManageGuild(3, roleId, 0);
            });
            // The menu closes at once. The confirm dialog stays open and sends the request only
            // when it is accepted.
            CloseView();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }
    }
}
