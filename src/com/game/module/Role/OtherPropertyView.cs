/*
 * Fills a panel with another player's attributes and relation actions, reading every value from
 * the first entry of RoleMode's otherAttr list. Init binds the child widgets and click handlers
 * once and leaves the panel inactive. After the view opens, updatePanel rebuilds a BaseRoleVo from
 * that entry; ShowProperty then writes the attribute text, and updateRelation and updateBlockState
 * set the friend-or-block button. The click handlers read otherAttr[0] again at click time, so
 * they act on whichever player the list holds at that moment.
 */
namespace Com.Game.Module.Role
{
    using com.game.consts;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.game.vo;
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Flower;
    using com.game.module.Community;
    using com.game.module.main;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Friend;
    using System;
    using UnityEngine;

    internal class OtherPropertyView : BaseView<OtherPropertyView>
    {
        private UILabel lab_attr1;
        private UILabel lab_attr2;
        private UILabel lab_element_1;
        private UILabel lab_element_2;
        private UILabel lab_element_3;
        private UILabel lab_fml;
        private UILabel lab_fmltag;
        private Button btnAddOrDelete;
        private Button btn_personalZone;
        /// <summary>
        /// Set by updateBlockState from the chat block list each time the panel refreshes.
        /// </summary>
        private bool isBlock;
        private UILabel lblStateLevel;
        /// <summary>
        /// Written by updateRelation only when the player is not blocked; in the blocked case it
        /// keeps its earlier value. onAddOrDeleteClick uses it to choose between sending a friend
        /// request and deleting.
        /// </summary>
        public bool isFriend;
        /// <summary>
        /// Rebuilt on every updatePanel call; ShowProperty and RoleVoAttrFormat read it, so they
        /// must run after it is set.
        /// </summary>
        private BaseRoleVo roleVo;
        private HeadSpriteIcon avatarImg;
        private UILabel luckyLabel;
        private UIProgressBar bar;
        private UILabel lab_exp;
        private Button btn_Lucky;
        private UILabel fightPower;
        private float nextTime;

        public OtherPropertyView()
        {
        }

        protected override void Init()
        {
            this.fightPower = base.FindInChild<UILabel>("right/fightPower");
            this.btn_Lucky = base.FindInChild<Button>("right/btn_Lucky");
            this.bar = base.FindInChild<UIProgressBar>("right/bar_exp");
            this.lab_exp = base.FindInChild<UILabel>("right/lab_exp");
            this.luckyLabel = base.FindInChild<UILabel>("right/LuckyLabel");
            this.lab_attr1 = base.FindInChild<UILabel>("right/baseAttr/1");
            this.lab_attr2 = base.FindInChild<UILabel>("right/baseAttr/2");
            this.lab_fml = base.FindInChild<UILabel>("right/fml");
            this.lblStateLevel = base.FindInChild<UILabel>("right/state_level_info");
            this.lab_fmltag = base.FindInChild<UILabel>("right/labfml");
            // The guild labels and the love and flower children start hidden, although
            // ShowProperty still writes lab_fml's text.
            NGUITools.SetActive(this.lab_fml, false);
            NGUITools.SetActive(this.lab_fmltag, false);
            this.lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");
            base.FindChild("love").SetActive(false);
            base.FindChild("flower").SetActive(false);
            this.lab_element_1 = base.FindInChild<UILabel>("right/elementAttr/1");
            this.lab_element_2 = base.FindInChild<UILabel>("right/elementAttr/2");
            this.lab_element_3 = base.FindInChild<UILabel>("right/elementAttr/3");
            Button button = base.FindInChild<Button>("right/showDescViewBtn");
            // The description button goes straight to RoleControl.OpenDescView without passing
            // through this view.
            button.onClick = new UIWidgetContainer.VoidDelegate(Singleton<RoleControl>.Instance.OpenDescView);
            this.btnAddOrDelete = base.FindInChild<Button>("right/btn_ly");
            this.btnAddOrDelete.onClick = new UIWidgetContainer.VoidDelegate(this.onAddOrDeleteClick);
            this.btnAddOrDelete.SetActive(true);
            this.btn_personalZone = base.FindInChild<Button>("right/btn_personalZone");
            // At click time, opens the community view for the shown player's id and then closes
            // OtherInfoView.
            this.btn_personalZone.onClick = o =>
            {
                Singleton<CommunityView>.Instance.OpenView(Singleton<RoleMode>.Instance.otherAttr[0].id, false, false);
                Singleton<OtherInfoView>.Instance.CloseView();
            };
            this.btn_personalZone.SetActive(true);
            this.avatarImg = base.FindChild("right/RoleAvatarImg").AddMissingComponent<HeadSpriteIcon>();
            this.avatarImg.gameObject.SetActive(true);
            // The panel's own object is left inactive once binding is done.
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens a panel by guide id only when OpenLevelLimitManager reports panelId as open. When
        /// closeSlefView is true (the default), RoleView is closed first. If the check fails,
        /// nothing is closed or opened.
        /// </summary>
        private void openOtherView(int panelId, bool closeSlefView = true)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                if (closeSlefView)
                {
                    Singleton<RoleView>.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID(panelId, null);
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.updatePanel();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public void updatePanel()
        {
            // Does nothing unless the view is open and otherAttr is not null. An empty list is not
            // filtered here, and the steps below index entry 0.
            if (!(!base.IsOpened || (Singleton<RoleMode>.Instance.otherAttr == null)))
            {
                PCustomDataType.PRoleAttr attr = Singleton<RoleMode>.Instance.otherAttr[0];
                // A fresh BaseRoleVo is filled from the entry's attribute block, so values from an
                // earlier player never carry over.
                this.roleVo = new BaseRoleVo();
                this.roleVo.setAttrByPBase(attr.attr, true);
                // The custom icon goes through RoleMode.HeadIconCheck before the avatar uses it
                // together with the id and job.
                string icon = Singleton<RoleMode>.Instance.HeadIconCheck(attr.customIcon);
                this.avatarImg.SetInfo(attr.id, attr.job, icon, true);
                // ShowProperty must come after roleVo is set, because every attribute line is
                // formatted from it.
                this.ShowProperty();
                this.updateRelation();
                this.updateBlockState();
            }
        }

        private void updateRelation()
        {
            // Hides the add-or-delete button when there is no player entry.
            if ((Singleton<RoleMode>.Instance.otherAttr == null) || (Singleton<RoleMode>.Instance.otherAttr.Count <= 0))
            {
                this.btnAddOrDelete.SetActive(false);
            }
            else
            {
                this.btnAddOrDelete.SetActive(true);
                // The block list is checked first, so a blocked player gets the block-case label
                // whatever the friend state. The key is picked by GameConst.IsIdPlayTw(), and
                // isFriend is left unchanged.
                if (Singleton<ChatMode>.Instance.FindBlockListById(Singleton<RoleMode>.Instance.otherAttr[0].id) != null)
                {
                    this.btnAddOrDelete.label.text = !GameConst.IsIdPlayTw() ? LanguageManager.GetWord("OtherPropertyView_2100") : LanguageManager.GetWord("OtherPropertyView_2000");
                }
                else if (Singleton<FriendMode>.Instance.findFriend(Singleton<RoleMode>.Instance.otherAttr[0].id) == null)
                {
                    this.isFriend = false;
                    this.btnAddOrDelete.label.text = LanguageManager.GetWord("OtherPropertyView_100");
                }
                else
                {
                    this.isFriend = true;
                    this.btnAddOrDelete.label.text = LanguageManager.GetWord("OtherPropertyView_200");
                }
            }
        }

        private void updateStateLevelInfo(uint stageLevel)
        {
        }

        /// <summary>
        /// Reads otherAttr[0] without a count check, so the list must hold an entry; the result is
        /// passed to ChangeFlowerBtnState.
        /// </summary>
        private void updateBlockState()
        {
            ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
            this.isBlock = Singleton<ChatMode>.Instance.FindBlockListById(id) != null;
            this.ChangeFlowerBtnState(this.isBlock);
        }

        private void ChangeFlowerBtnState(bool isBlock)
        {
        }

        private void ShowProperty()
        {
            // A guildId of 0 shows the no-guild word; any other id shows the guild name.
            if (Singleton<RoleMode>.Instance.otherAttr[0].guildId == 0)
            {
                this.lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
            }
            else
            {
                this.lab_fml.text = Singleton<RoleMode>.Instance.otherAttr[0].guildName.ToString();
            }
            this.btn_Lucky.SetActive(false);
            this.fightPower.text = LanguageManager.GetWord("OtherPropertyView_3200") + this.roleVo.FightPoint;
            // AttType decides which attack range and which damage line appear. With phy, physical
            // attack shows as AttPMin-AttPMax (for example, 100 and 150 give 100-150) and hurt_p
            // comes last. Any other type shows the magic range and hurt_m instead.
            bool isPhysical = this.roleVo.AttType == AttType.phy;
            // Seven lines, each a colored name-and-value pair from RoleVoAttrFormat. The exception
            // is the attack line, built here with Color4Text for the label and Color1Text for the
            // range.
            this.lab_attr1.text = this.RoleVoAttrFormat(PropertyConst.hp) + "\n" + (!isPhysical ? (ColorConst.Color4Text(LanguageManager.GetWord("RolePropView.mogongji") + "：") + ColorConst.Color1Text(this.roleVo.AttMMin + "-" + this.roleVo.AttMMax)) : (ColorConst.Color4Text(LanguageManager.GetWord("RolePropView.wugongji") + "：") + ColorConst.Color1Text(this.roleVo.AttPMin + "-" + this.roleVo.AttPMax))) + "\n" + this.RoleVoAttrFormat(PropertyConst.def_p) + "\n" + this.RoleVoAttrFormat(PropertyConst.hit) + "\n" + this.RoleVoAttrFormat(PropertyConst.crit) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_re_p) + "\n" + (!isPhysical ? this.RoleVoAttrFormat(PropertyConst.hurt_m) : this.RoleVoAttrFormat(PropertyConst.hurt_p));
            // The second column, also seven lines, does not depend on attack type.
            this.lab_attr2.text = this.RoleVoAttrFormat(PropertyConst.mp) + "\n" + this.RoleVoAttrFormat(PropertyConst.luck) + "\n" + this.RoleVoAttrFormat(PropertyConst.def_m) + "\n" + this.RoleVoAttrFormat(PropertyConst.dodge) + "\n" + this.RoleVoAttrFormat(PropertyConst.flex) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_re_m) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_final);
            // The three element labels share a row order of fire_wall, thunder and ice_frost:
            // ratio values in the first, hurt in the second and def in the third.
            this.lab_element_1.text = this.RoleVoAttrFormat(PropertyConst.ratio_fire_wall) + "\n" + this.RoleVoAttrFormat(PropertyConst.ratio_thunder) + "\n" + this.RoleVoAttrFormat(PropertyConst.ratio_ice_frost);
            this.lab_element_2.text = this.RoleVoAttrFormat(PropertyConst.hurt_fire_wall) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_thunder) + "\n" + this.RoleVoAttrFormat(PropertyConst.hurt_ice_frost);
            this.lab_element_3.text = this.RoleVoAttrFormat(PropertyConst.def_fire_wall) + "\n" + this.RoleVoAttrFormat(PropertyConst.def_thunder) + "\n" + this.RoleVoAttrFormat(PropertyConst.def_ice_frost);
            this.updateStateLevelInfo(Singleton<RoleMode>.Instance.otherAttr[0].stageLevel);
        }

        /// <summary>
        /// Formats one attribute of roleVo through VoUtils.RoleAttrFormat, always passing true as
        /// the third argument.
        /// </summary>
        private string RoleVoAttrFormat(PropertyConst type)
        {
            return VoUtils.RoleAttrFormat(this.roleVo, type, true);
        }

        private void onAddOrDeleteClick(GameObject go)
        {
            // The block list is checked again at click time rather than relying on the label, so
            // removing a block takes priority over friend actions.
            if (Singleton<ChatMode>.Instance.FindBlockListById(Singleton<RoleMode>.Instance.otherAttr[0].id) != null)
            {
                Singleton<ChatView>.Instance.RemoveBlock(Singleton<RoleMode>.Instance.otherAttr[0].id);
            }
            else if (!this.isFriend)
            {
                Singleton<FriendControl>.Instance.SendFriendAskInfo(Singleton<RoleMode>.Instance.otherAttr[0].id);
            }
            else
            {
                // Deleting asks for confirmation first, with the player's name formatted into the
                // prompt. Only on confirm is the delete sent and OtherInfoView closed.
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), Singleton<RoleMode>.Instance.otherAttr[0].name), "SELECT_ONE", delegate {
                    Singleton<FriendControl>.Instance.SendDeleteFriendInfo(Singleton<RoleMode>.Instance.otherAttr[0].id);
                    Singleton<OtherInfoView>.Instance.CloseView();
                }, string.Empty, null, string.Empty);
            }
        }

        private void OnFlowerClick(GameObject go)
        {
            // The id is read before any view is closed; then OtherInfoView and all other views
            // close, and FlowerView opens for that id.
            ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
            Singleton<OtherInfoView>.Instance.CloseView();
            ViewManager.CloseAllView(false, null);
            Singleton<FlowerView>.Instance.OpenView(id);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
