using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;

namespace com.game.module.Team
{
    /// <summary>
    /// The actions on a team member, a panel of the team screen: talk to them, ask them to be a
    /// friend, see their info.
    /// </summary>
    class TeamMemberSocialView : BaseView<TeamMemberSocialView>
    {
        private ulong roleId;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public void OpenView(ulong roleId)
        {
            this.roleId = roleId;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_chat").onClick = go => { Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId); CloseView(); };
            FindInChild<Button>("btn_friend").onClick = go => { Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId); CloseView(); };
            FindInChild<Button>("btn_info").onClick = go => { Singleton<OtherInfoView>.Instance.OpenView(roleId); CloseView(); };
            FindInChild<Button>("mask").onClick = go => CloseView();
        }
    }
}
