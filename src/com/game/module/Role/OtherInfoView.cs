/*
 * Shows another player's role details: OpenView(ulong) sends the local player's own id to
 * RoleView's pro view, and for anyone else it stores the id and asks RoleControl for that player's
 * data. When the panel opens it opens the equipment list and property sub-views, hides the
 * TeamCopyMatchView model, and wires the flower and love buttons to tooltips that show only while
 * held. Both tooltips read the first entry of RoleMode.otherAttr and list bonus tiers from config
 * tables. Closing reverses these steps and clears otherAttr.
 */
namespace Com.Game.Module.Role
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.TeamCopy;
    using Com.Game.Module.Chat;
    using com.game.utils;
    using com.game.vo;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class OtherInfoView : BaseView<OtherInfoView>
    {
        public UIToggle ckb_shuxing;
        public UIToggle ckb_wing;
        public UIToggle ckb_star;
        public UIToggle ckb_spirit;
        public UIToggle ckb_Lucky;
        public UIToggle ckb_Title;
        public Button btn_close;

        private int currentId;
        private Button btn_flower;
        private GameObject flowerTips;
        private UILabel txtFlowerAttrList;
        private UILabel txtFlowerAttrTotal;
        private UILabel txtFlowerCharm;
        private Button btn_love;
        private GameObject loveTips;
        private UILabel txtLoverName;
        private UILabel txtLoveAttrTotal;
        private UILabel txtIntimate;
        private UILabel txtLoveAttrList;

        private Button btn_reborn;
        private GameObject rebornTips;
        private UILabel txtRebornProName;
        private UILabel txtRebornAttrTotal;
        private UILabel txtRebornAttrList;
        private UISprite shuangshi;
        private UISprite zhuangshi;
        private ulong playerId;

        /// <summary>
        /// Clears both sub-view singletons after the base teardown, so the next opening does not
        /// reuse their state.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            Singleton<OtherPropertyView>.Instance.Clear();
            Singleton<OtherEquipList>.Instance.Clear();
        }

        /// <summary>
        /// Looks up child widgets by path under the loaded prefab. The reborn button, all three
        /// tooltips and the star, lucky and title toggles start hidden. The flower button is hidden
        /// later, on every opening.
        /// </summary>
        protected override void Init()
        {
            this.btn_reborn = this.FindInChild<Button>("Property/reborn");
            this.btn_reborn.SetActive(false);
            this.rebornTips = this.FindChild("Property/rebornTips");
            this.txtRebornAttrList = this.FindInChild<UILabel>("Property/rebornTips/txt/attrList");
            this.txtRebornAttrTotal = this.FindInChild<UILabel>("Property/rebornTips/txt/totalAttr");
            // Only the reborn total line gets yellow here. The flower and love totals get their
            // yellow from the markup built when their tooltips are filled in.
            this.txtRebornAttrTotal.color = ColorConst.YELLOW_COLOR;
            this.txtRebornProName = this.FindInChild<UILabel>("Property/rebornTips/txt/curCharm");
            this.rebornTips.SetActive(false);
            this.btn_flower = this.FindInChild<Button>("Property/flower");
            this.flowerTips = this.FindChild("Property/flowerTips");
            this.txtFlowerAttrList = this.FindInChild<UILabel>("Property/flowerTips/txt/attrList");
            this.txtFlowerAttrTotal = this.FindInChild<UILabel>("Property/flowerTips/txt/totalAttr");
            this.txtFlowerCharm = this.FindInChild<UILabel>("Property/flowerTips/txt/curCharm");
            this.flowerTips.SetActive(false);
            this.btn_love = this.FindInChild<Button>("Property/love");
            this.loveTips = this.FindChild("Property/loveTips");
            this.txtLoverName = this.FindInChild<UILabel>("Property/loveTips/txt/loverName");
            this.txtLoveAttrTotal = this.FindInChild<UILabel>("Property/loveTips/txt/totalAttr");
            this.txtIntimate = this.FindInChild<UILabel>("Property/loveTips/txt/loveValue");
            this.txtLoveAttrList = this.FindInChild<UILabel>("Property/loveTips/txt/attrList");
            this.loveTips.SetActive(false);
            this.zhuangshi = this.FindInChild<UISprite>("bg/zhuangshi");
            this.btn_close = this.FindInChild<Button>("btn_close");
            this.btn_close.clickDelegate += new UIWidgetContainer.ClickDelegate(this.CloseView);
            this.ckb_star = this.FindInChild<UIToggle>("left/ckb_star");
            this.ckb_star.SetActive(false);
            // Points OtherPropertyView at this panel's Property node, so the property sub-view
            // draws inside this panel and not in its own prefab.
            Singleton<OtherPropertyView>.Instance.gameObject = this.FindChild("Property");
            this.ckb_Lucky = this.FindInChild<UIToggle>("left/ckb_Lucky");
            this.ckb_Lucky.SetActive(false);
            this.ckb_Title = this.FindInChild<UIToggle>("left/ckb_Title");
            this.ckb_Title.SetActive(false);
        }

        /// <summary>
        /// Viewing yourself opens your own role panel instead. For others, this only records the id
        /// and sends the request; nothing is shown here.
        /// </summary>
        public void OpenView(ulong playerId)
        {
            if (MeVo.instance.Id == playerId)
            {
                Singleton<RoleView>.Instance.OpenProView();
            }
            else
            {
                this.playerId = playerId;
                Singleton<RoleControl>.Instance.RequestOtherInfo(playerId);
            }
        }

        /// <summary>
        /// Relies on RoleMode.otherAttr already holding at least one entry, because index 0 is read
        /// directly. Press handlers are assigned with '=' rather than '+=', so opening again
        /// replaces them rather than stacking them.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<OtherEquipList>.Instance.OpenView();
            Singleton<OtherPropertyView>.Instance.OpenView();
            Singleton<TeamCopyMatchView>.Instance.ShowModel(false, 0);
            this.btn_flower.SetActive(false);
            this.btn_flower.onPress = new UIWidgetContainer.BoolDelegate(this.onFlowerPress);
            this.btn_love.onPress = new UIWidgetContainer.BoolDelegate(this.onLovePress);
            // With no lover name the love button is drawn at 0.2 alpha but stays pressable.
            // Pressing it then shows the no-lover text with intimacy 0.
            this.btn_love.GetComponent<UISprite>().alpha = string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName) ? 0.2f : 1f;
            this.zhuangshi.transform.localPosition = new Vector3(536f, 80f, 0f);
        }

        /// <summary>
        /// NGUI calls onPress with true on press and false on release. The tooltip is therefore
        /// visible only while held, and its content is rebuilt on each press from the current charm
        /// value.
        /// </summary>
        private void onFlowerPress(GameObject go, bool state)
        {
            this.flowerTips.SetActive(state);
            if (state)
            {
                this.showFlowerTips(Singleton<RoleMode>.Instance.otherAttr[0].charm);
            }
        }

        private void onLovePress(GameObject go, bool state)
        {
            this.loveTips.SetActive(state);
            if (state)
            {
                // Moves the tooltip and its children onto the TopUI layer so it draws above the
                // rest of the panel.
                NGUITools.SetLayer(this.loveTips, LayerMask.NameToLayer("TopUI"));
                this.updateLoveTips();
            }
        }

        /// <summary>
        /// Builds the love tooltip from the SysIntimateTargetVo table. Each tier's att string is
        /// parsed into ints: index 0 is an attribute id, named through VoUtils.GetRoleAttr, and
        /// index 1 is its value. Reached tiers get the OtherInfoView_300 format; unreached ones
        /// also show the required intimacy.
        /// </summary>
        private void updateLoveTips()
        {
            bool hasLover = !string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName);
            string nameText = LanguageManager.GetWord("OtherInfoView_100");
            // Stays 0 when there is no lover, so only tiers with a threshold of 0 count as reached
            // in that case.
            uint intimacy = 0;
            if (hasLover)
            {
                nameText = ColorUtils.GetColorText("[c400e1]", Singleton<RoleMode>.Instance.otherAttr[0].loveName) + LanguageManager.GetWord("OtherInfoView_200");
                intimacy = Singleton<RoleMode>.Instance.otherAttr[0].loveIntimate;
            }
            this.txtLoverName.text = nameText;
            Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            SysIntimateTargetVo reachedTier = null;
            string listText = string.Empty;
            // Tiers are listed in the dictionary's enumeration order. reachedTier keeps the last reached
            // tier in that order, so the total is only the highest tier if the table enumerates
            // thresholds in ascending order. For example, with thresholds 100, 300 and 600 and
            // intimacy 350, the first two lines are green, the 600 line is grey, and the total
            // comes from the 300 tier.
            foreach (SysIntimateTargetVo tier in dicByType.Values)
            {
                int[] stringToInt = StringUtils.GetStringToInt(tier.att);
                if (intimacy >= tier.intimate)
                {
                    reachedTier = tier;
                    listText += ColorUtils.GetColorText("[1aba00]", string.Format(LanguageManager.GetWord("OtherInfoView_300"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1]));
                    continue;
                }
                listText += ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("OtherInfoView_400"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1], tier.intimate));
            }
            this.txtLoveAttrList.text = listText;
            this.txtIntimate.text = string.Format(LanguageManager.GetWord("OtherInfoView_500"), ColorUtils.GetColorText("[1aba00]", intimacy.ToString()));
            string totalText;
            // If no tier is reached, the total line shows a fixed OtherInfoView_600 message
            // instead of an attribute.
            if (reachedTier == null)
            {
                totalText = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_600"));
            }
            else
            {
                // The total comes from the reached tier's own att_sum string; the per-tier att
                // values are never added together.
                int[] totalAttr = StringUtils.GetStringToInt(reachedTier.att_sum);
                totalText = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_700")), VoUtils.GetRoleAttr(totalAttr[0]), totalAttr[1]);
            }
            this.txtLoveAttrTotal.text = totalText;
        }

        /// <summary>
        /// Same tier logic as the love tooltip, using SysFlowerTargetVo thresholds against charm,
        /// and it has the same dependence on enumeration order. For example, with thresholds 10 and
        /// 50 and charm 30, the 10 line is green, the 50 line is grey and shows 50, and the total
        /// comes from the 10 tier.
        /// </summary>
        private void showFlowerTips(uint curCharm)
        {
            NGUITools.SetLayer(this.flowerTips, LayerMask.NameToLayer("TopUI"));
            Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
            SysFlowerTargetVo reachedTier = null;
            string attrText = string.Empty;
            foreach (SysFlowerTargetVo tier in dicByType.Values)
            {
                if (curCharm >= tier.charm)
                {
                    reachedTier = tier;
                }
                int[] stringToInt = StringUtils.GetStringToInt(tier.att);
                if (curCharm >= tier.charm)
                {
                    // Colour is applied with inline NGUI tags, [rrggbb] to open and [-] to close,
                    // rather than through ColorUtils. The displayed result matches the love
                    // tooltip.
                    attrText += string.Format("[1aba00]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_100"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1]));
                }
                else
                {
                    attrText += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_200"), VoUtils.GetRoleAttr(stringToInt[0]), stringToInt[1], tier.charm));
                }
            }
            this.txtFlowerAttrList.text = attrText;
            this.txtFlowerCharm.text = LanguageManager.GetWord("OtherEquipList_300") + string.Format("[1aba00]{0}[-]", curCharm);
            // attrText is reused for the total line; the attribute list was already written to its
            // label just above, so overwriting it is harmless.
            if (reachedTier == null)
            {
                attrText = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("OtherEquipList_400"));
            }
            else
            {
                int[] totalAttr = StringUtils.GetStringToInt(reachedTier.att_sum);
                attrText = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_500"), VoUtils.GetRoleAttr(totalAttr[0]), totalAttr[1]));
            }
            this.txtFlowerAttrTotal.text = attrText;
        }

        /// <summary>
        /// Closes both sub-views and shows the TeamCopyMatchView model again with argument 2. Chat
        /// is closed only when the match view and chat are both open. Clearing otherAttr last means
        /// the next viewing depends on freshly requested data.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<OtherEquipList>.Instance.CloseView();
            Singleton<OtherPropertyView>.Instance.CloseView();
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true, 2);
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened && Singleton<ChatView>.Instance.IsOpened)
            {
                Singleton<ChatView>.Instance.CloseView();
            }
            Singleton<RoleMode>.Instance.otherAttr.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        /// <summary>
        /// Reacts only to RoleMode's UPDATE_OTHER_EQUIP code and ignores every other code.
        /// </summary>
        private void UpdateEquipHandler(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_OTHER_EQUIP)
            {
                this.UpdateEquipInfo();
            }
        }

        /// <summary>
        /// Reacts only to RoleMode's UPDATE_OTHER_INFO code.
        /// </summary>
        private void UpdatePlayerInfoHandler(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_OTHER_INFO)
            {
                this.UpdatePlayerInfo();
            }
        }

        private void UpdateEquipInfo()
        {
            Singleton<OtherEquipList>.Instance.updatePanel();
        }

        /// <summary>
        /// If the panel is still closed, it opens it first, so the opening steps run before the
        /// property panel is refreshed. Calling it while already open only refreshes.
        /// </summary>
        private void UpdatePlayerInfo()
        {
            if (!base.IsOpened)
            {
                this.OpenView();
            }
            Singleton<OtherPropertyView>.Instance.updatePanel();
        }

        /// <summary>
        /// Loads the same asset bundle path used for the role UI, which is why the Init paths match
        /// that prefab's layout.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Role/RoleView.assetbundle";
            }
        }

        /// <summary>
        /// Places this panel on the middle UI layer.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        /// <summary>
        /// Reports the panel as not full-screen.
        /// </summary>
        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true for the base class's isDestroy flag.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
