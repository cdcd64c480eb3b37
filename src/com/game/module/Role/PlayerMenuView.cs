/*
 * Pops up a small action menu for a player other than the local one, offering a detail view,
 * private chat, a friend request and flowers. OpenView stores the target id and name and opens the
 * view. Each button handler acts on that stored id and then closes the menu. The one exception is
 * a friend request for someone already on the friend list, which only shows a message.
 */
namespace Com.Game.Module.Role
{
    using com.game.Public.Message;
    using com.game.module.test;
    using com.game.vo;
    using Assets.Scripts.com.game.module.Flower;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Friend;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class PlayerMenuView : BaseView<PlayerMenuView>
    {
        private UISprite bg;
        private Button btnClose;
        private Button btnSeeInfo;
        private Button btnChat;
        private Button btnFlower;
        private Button btnFriend;
        /// <summary>
        /// Set by OpenView before the view opens; every action handler reads it.
        /// </summary>
        private ulong playerId;
        private string playerName = string.Empty;

        public PlayerMenuView()
        {
        }

        protected override void Init()
        {
            this.bg = NGUITools.FindInChild<UISprite>(base.gameObject, "diban");
            this.btnClose = NGUITools.FindInChild<Button>(base.gameObject, "btn_close");
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.onCloseClick);
            this.btnChat = NGUITools.FindInChild<Button>(base.gameObject, "btn_siliao");
            this.btnSeeInfo = NGUITools.FindInChild<Button>(base.gameObject, "btn_xiangxi");
            this.btnFriend = NGUITools.FindInChild<Button>(base.gameObject, "btn_add");
            this.btnFlower = NGUITools.FindInChild<Button>(base.gameObject, "btn_flower");
            this.btnChat.onClick = new UIWidgetContainer.VoidDelegate(this.onPriavateChatClick);
            this.btnSeeInfo.onClick = new UIWidgetContainer.VoidDelegate(this.onSeeInfoClick);
            this.btnFriend.onClick = new UIWidgetContainer.VoidDelegate(this.onAddFriendClick);
            this.btnFlower.onClick = new UIWidgetContainer.VoidDelegate(this.onFlowerClick);
        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public void OpenView(ulong _playerId, string _name)
        {
            // Requests for the local player's own id are ignored, so the menu never opens on
            // oneself and the stored target stays unchanged.
            if (_playerId != MeVo.instance.Id)
            {
                this.playerId = _playerId;
                this.playerName = _name;
                base.OpenView();
            }
        }

        private void onSeeInfoClick(GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(this.playerId);
            this.CloseView();
        }

        private void onPriavateChatClick(GameObject go)
        {
            // Private chat starts through ChatMode.requestChatRoleInfo with the stored id and
            // false.
            Singleton<ChatMode>.Instance.requestChatRoleInfo(this.playerId, false);
            this.CloseView();
        }

        private void onAddFriendClick(GameObject go)
        {
            // An existing friend gets the PlayerMenuView_100 message and the menu stays open;
            // otherwise a friend request is sent and the menu closes.
            if (Singleton<FriendMode>.Instance.findFriend(this.playerId) != null)
            {
                MessageManager.Show(LanguageManager.GetWord("PlayerMenuView_100"), MessageManager.ShowType.NORMAL, 0);
                return;
            }
            Singleton<FriendControl>.Instance.SendFriendAskInfo(this.playerId);
            this.CloseView();
        }

        private void onFlowerClick(GameObject go)
        {
            // FlowerView opens before this menu closes.
            Singleton<FlowerView>.Instance.OpenView(this.playerId);
            this.CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            this.CloseView();
        }

        public override string url
        {
            get
            {
                // Asset bundle path loaded for this view.
                return "UI/Role/PlayerMenuView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                // Shown on the top UI layer and not as a full-screen UI; the overrides below also
                // mark it for destroy and adaptive layout.
                return ViewLayer.TopUILabyer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }
    }
}
