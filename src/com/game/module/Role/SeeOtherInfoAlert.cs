/*
 * Shows a short card for another player from a PlayerVo: name, level, fight point, VIP number and
 * a job-based head icon. Buttons open the full details or a private chat. OpenView stores the vo
 * and opens the view, HandleAfterOpenView fills the widgets from it, and HandleBeforeCloseView
 * clears it.
 */
namespace Com.Game.Module.Role
{
    using com.game.module.test;
    using com.game.vo;
    using com.game.module.RoleReborn;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Manager;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class SeeOtherInfoAlert : BaseView<SeeOtherInfoAlert>
    {
        private UILabel txtName;
        private UILabel txtLv;
        private UILabel txtFightPoint;
        private UISprite spHeadIcon;
        private Button btnClose;
        private Button btnSeeInfo;
        private Button btnChat;
        private Button btnVip;
        /// <summary>
        /// Held only between OpenView and close. HandleAfterOpenView and both action handlers
        /// dereference it without a null check.
        /// </summary>
        private PlayerVo playerVo;

        public SeeOtherInfoAlert()
        {
        }

        protected override void Init()
        {
            this.txtName = NGUITools.FindInChild<UILabel>(base.gameObject, "window/name");
            this.txtLv = NGUITools.FindInChild<UILabel>(base.gameObject, "window/head/lv");
            this.txtFightPoint = NGUITools.FindInChild<UILabel>(base.gameObject, "window/zhanli");
            this.spHeadIcon = NGUITools.FindInChild<UISprite>(base.gameObject, "window/head/icon");
            this.btnClose = NGUITools.FindInChild<Button>(base.gameObject, "window/btn_close");
            // btnVip gets no click handler; only its label text is set.
            this.btnVip = NGUITools.FindInChild<Button>(base.gameObject, "window/btn_vip");
            this.btnChat = NGUITools.FindInChild<Button>(base.gameObject, "window/btn_chat");
            this.btnSeeInfo = NGUITools.FindInChild<Button>(base.gameObject, "window/btn_seeInfo");
            this.btnChat.onClick = new UIWidgetContainer.VoidDelegate(this.onPriavateChatClick);
            this.btnSeeInfo.onClick = new UIWidgetContainer.VoidDelegate(this.onSeeInfoClick);
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.onCloseClick);
        }

        protected override void HandleAfterOpenView()
        {
            this.txtName.text = this.playerVo.Name;
            // The level display goes through RoleRebornControl, which is given the reborn and
            // noReborn children and the NGUI color code [FFFFFF] for white text.
            Singleton<RoleRebornControl>.Instance.setLvView(this.playerVo.Level, base.FindChild("window/head/reborn"), base.FindChild("window/head/noReborn"), "[FFFFFF]");
            this.txtFightPoint.text = LanguageManager.GetWord("SeeOtherInfoAlert_100") + this.playerVo.fightPoint;
            this.btnVip.label.text = this.playerVo.vip.ToString();
            this.spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The head sprite comes from the CommonIcon atlas and is chosen by job rather than by
            // a custom icon.
            this.spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.playerVo.job);
        }

        protected override void HandleBeforeCloseView()
        {
            this.playerVo = null;
        }

        public void OpenView(PlayerVo playerVo)
        {
            // Stored before base.OpenView so the open handling has the vo to read.
            this.playerVo = playerVo;
            base.OpenView();
        }

        private void onSeeInfoClick(GameObject go)
        {
            // Both actions read playerVo.Id before CloseView runs, since closing sets playerVo to
            // null.
            Singleton<OtherInfoView>.Instance.OpenView(this.playerVo.Id);
            this.CloseView();
        }

        private void onPriavateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(this.playerVo.Id, false);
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
                return "UI/Role/OtherInfoAlertView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                // Uses the middle layer and, like the player menu, is not a full-screen UI.
                return ViewLayer.MiddleLayer;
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
    }
}
