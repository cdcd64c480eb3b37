/*
 * Shows the player's character attributes as text on a role panel and wires the panel's buttons to
 * other role views. Init looks up every child widget once and hides the panel, and ShowProperty
 * later fills the labels from the MeVo.instance snapshot. Opening the panel renders the
 * attributes, then moves the shared EquipList singleton under this panel. Clear detaches that list
 * again. While the update handlers are registered, a RoleMode attribute update re-renders the
 * labels, and a StateLevelModel level-info message is passed to updateStateLevelInfo.
 */
namespace Com.Game.Module.Role
{
    using Assets.Scripts.com.game.consts;
    using com.game;
    using com.game.consts;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// The XLua Hotfix attribute lets this class's methods be replaced by Lua code at run time.
    /// </summary>
    [Hotfix]
    public class RolePropView : BaseView<RolePropView>
    {
        private UILabel lab_attr1;
        private UILabel lab_attr2;
        private UILabel lab_element_1;
        private UILabel lab_element_2;
        private UILabel lab_element_3;
        private UILabel lab_fml;
        private UILabel lab_fmltag;
        private Button btnLY;
        private UIGrid grid;
        private UILabel lblStateLevel;
        private UIWidgetContainer hmContainer;
        private UILabel labHmValue;
        private UILabel labHmState;
        private UILabel labHmDesc;
        private UILabel luckyLabel;
        private UIProgressBar bar;
        private UILabel lab_exp;
        private Button btn_Lucky;
        private UILabel fightPower;
        private float nextTime;
        private static UIWidgetContainer.VoidDelegate fjp;

        public RolePropView()
        {
        }

        public override ViewLayer layerType =>
            ViewLayer.NoneLayer;
        /// <summary>
        /// Every label field is bound here by its child path, so ShowProperty and OnShowHmTips must
        /// not run before Init. Init ends by deactivating the panel's own object, so it stays
        /// hidden until it is opened.
        /// </summary>
        protected override void Init()
        {
            fightPower = this.FindInChild<UILabel>("right/fightPower");
            btn_Lucky = this.FindInChild<Button>("right/btn_Lucky");
            bar = this.FindInChild<UIProgressBar>("right/bar_exp");
            lab_exp = this.FindInChild<UILabel>("right/lab_exp");
            this.luckyLabel = this.FindInChild<UILabel>("right/LuckyLabel");
            this.lab_attr1 = this.FindInChild<UILabel>("right/baseAttr/1");
            this.lab_attr2 = this.FindInChild<UILabel>("right/baseAttr/2");
            this.lab_fml = this.FindInChild<UILabel>("right/fml");
            this.lblStateLevel = this.FindInChild<UILabel>("right/state_level_info");
            this.lab_fmltag = this.FindInChild<UILabel>("right/labfml");
            // The family tag text is fixed, so it is set once here. ShowProperty only writes the
            // value next to it.
            this.lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");
            this.lab_element_1 = this.FindInChild<UILabel>("right/elementAttr/1");
            this.lab_element_2 = this.FindInChild<UILabel>("right/elementAttr/2");
            this.lab_element_3 = this.FindInChild<UILabel>("right/elementAttr/3");
            UIWidgetContainer widgetContainer = this.FindInChild<Button>("right/showDescViewBtn");
            // Both buttons call methods on the RoleControl singleton, so this panel never keeps
            // references to the views they open.
            widgetContainer.onClick = new UIWidgetContainer.VoidDelegate(Singleton<RoleControl>.Instance.OpenDescView);
            UIWidgetContainer container2 = this.FindInChild<Button>("right/showFiveViewBtn");
            container2.onClick = new UIWidgetContainer.VoidDelegate(Singleton<RoleControl>.Instance.OpenFivePropView);
            this.btnLY = this.FindInChild<Button>("right/btn_ly");
            UIWidgetContainer container3 = this.btnLY;
            container3.SetActive(false);
            // The button is hidden right away but still gets a handler, which shows a NORMAL
            // message with no callbacks if the button is later made visible.
            container3.onClick = new UIWidgetContainer.VoidDelegate(obj => MessageManager.Show(LanguageManager.GetWord("RolePropView_200"), MessageManager.ShowType.NORMAL, 0, null, null));
            UIWidgetContainer container4 = this.FindInChild<Button>("right/btn_personalZone");
            container4.SetActive(false);
            this.FindChild("right/RoleAvatarImg").SetActive(false);
            this.grid = this.FindInChild<UIGrid>("left");
            Button convertTrans = this.FindInChild<Button>("btn_hm");
            convertTrans.onClick = new UIWidgetContainer.VoidDelegate(this.OnShowHmTips);
            convertTrans.SetActive(true);
            this.hmContainer = this.FindInChild<UIWidgetContainer>("btn_hm/hmTips");
            UIWidgetContainer widgetContainer3 = this.hmContainer;
            // Clicking the tips container hides it. OnShowHmTips is the only place that shows it
            // again.
            widgetContainer3.onClick = new UIWidgetContainer.VoidDelegate(o => this.hmContainer.gameObject.SetActive(false));
            this.labHmValue = this.FindInChild<UILabel>("btn_hm/hmTips/value");
            this.labHmState = this.FindInChild<UILabel>("btn_hm/hmTips/state");
            this.labHmDesc = this.FindInChild<UILabel>("btn_hm/hmTips/desc");
            // When IS_BANSHU is set, the grid is repositioned and the family label and its tag are
            // hidden. ShowProperty still writes text into the hidden label.
            if (GameConfig.IS_BANSHU)
            {
                this.grid.Reposition();
                NGUITools.SetActive(this.lab_fml, false);
                NGUITools.SetActive(this.lab_fmltag, false);
            }
            base.gameObject.SetActive(false);
            UIWidgetContainer btnCtn = this.btn_Lucky;
            btnCtn.onClick = new UIWidgetContainer.VoidDelegate(this.LuckyBtnOnClick);
        }

        /// <summary>
        /// Item 100017 is counted in the bag, with -1 passed through as the second argument. A
        /// count of zero or less opens the guide for getting the item. Otherwise its PGoods entry
        /// is fetched and its detail view is opened. If that entry is null, nothing happens.
        /// </summary>
        private void LuckyBtnOnClick(GameObject Go)
        {
            PCustomDataType.PGoods goodsDate;
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100017u, -1);
            if (itemCount <= 0)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100017u, true);
            }
            else
            {
                goodsDate = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100017u);
                if (goodsDate != null)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.OpenView(goodsDate);
                }
            }
        }

        /// <summary>
        /// The value line shows MeVo.instance.Evil. A null RedCostVo selects a fixed state and
        /// description. Otherwise the description is formatted with attr and exp each divided by
        /// 100, so attr 1500 and exp 300 are shown as 15 and 3.
        /// </summary>
        private void OnShowHmTips(GameObject go)
        {
            this.hmContainer.SetActive(true);
            this.labHmValue.text = MeVo.instance.Evil.ToString();
            if (MeVo.instance.RedCostVo == null)
            {
                this.labHmState.text = LanguageManager.GetWord("RolePropView_1900");
                this.labHmDesc.text = LanguageManager.GetWord("RolePropView_2000");
            }
            else
            {
                this.labHmState.text = "[ee0001]" + LanguageManager.GetWord("RolePropView_2100");
                this.labHmDesc.text = string.Format(LanguageManager.GetWord("RolePropView_2500"), (MeVo.instance.RedCostVo.attr / 100), (MeVo.instance.RedCostVo.exp / 100));
            }
        }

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

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// These two subscriptions must be removed by CancelUpdateHandler, or the singletons keep
        /// calling into this panel. Removal works with a new delegate because C# delegates compare
        /// equal when they have the same target and method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateRoleInfoHander);
            Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelModel>.Instance.dataUpdated += new DataUpateHandler(this.UpdateHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateRoleInfoHander);
            Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelModel>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateHandler);
        }

        /// <summary>
        /// Every other RoleMode update code is ignored here; only the attribute update triggers a
        /// re-render.
        /// </summary>
        private void UpdateRoleInfoHander(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR)
            {
                this.ShowProperty();
            }
        }

        /// <summary>
        /// The EquipList is only detached when its parent is exactly this panel's object. Setting
        /// its parent to null before base.Clear takes it out of this panel's hierarchy, and it is
        /// closed as well. A list that is parented elsewhere is left alone.
        /// </summary>
        public override void Clear()
        {
            if ((Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject != null) && (Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject.transform.parent != null) && (Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject.transform.parent.gameObject == base.gameObject))
            {
                Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject.transform.parent = null;
                Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.CloseView();
            }
            base.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Only MSG_GET_LEVEL_INFO is handled, and the model's current stateLevelId is forwarded.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelModel>.Instance.MSG_GET_LEVEL_INFO)
            {
                uint stateLevel = Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelModel>.Instance.stateLevelId;
                this.updateStateLevelInfo(stateLevel);
            }
        }

        private void updateStateLevelInfo(uint stateLevel)
        {
        }

        /// <summary>
        /// The attributes are rendered before the equipment list is attached, so the labels are
        /// filled by the time the list opens inside this panel.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.ShowProperty();
            this.showRolePropEquipList();
        }

        /// <summary>
        /// Nothing is done unless this panel's object exists and is active in the hierarchy. The
        /// list is reparented under this transform in RoleViewMode first, then unregistered from
        /// ViewManager, then opened, so it opens already placed inside this panel.
        /// </summary>
        public void showRolePropEquipList()
        {
            if ((base.gameObject != null) && base.gameObject.activeInHierarchy)
            {
                Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.setParent(base.transform, Com.Game.Module.Role.Equip.EquipList.OpenMode.RoleViewMode);
                ViewManager.UnRegister(Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance);
                Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.OpenView();
            }
        }

        /// <summary>
        /// A guildId of 0 shows the NoAssist word; any other value shows guildName.
        /// </summary>
        private void ShowProperty()
        {
            if (MeVo.instance.guildId == 0)
            {
                this.lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
            }
            else
            {
                this.lab_fml.text = MeVo.instance.guildName.ToString();
            }
            this.fightPower.text = LanguageManager.GetWord("RolePropView_3200") + MeVo.instance.FightPoint;
            // AttType picks two lines of lab_attr1: the attack range and its last entry, hurt_p
            // for physical and hurt_m otherwise. For example, a physical role with AttPMin 10 and
            // AttPMax 20 gets the physical attack word in Color4Text followed by "10-20" in
            // Color1Text.
            bool isPhysical = MeVo.instance.AttType == AttType.phy;
            // lab_attr1 and lab_attr2 each hold seven newline-separated lines. lab_attr1 ends with
            // the attack-type-dependent damage entry, while lab_attr2 always ends with hurt_final.
            this.lab_attr1.text = this.MeVoAttrFormat(PropertyConst.hp) + "\n" + (!isPhysical ? (ColorConst.Color4Text(LanguageManager.GetWord("RolePropView.mogongji") + "：") + ColorConst.Color1Text(MeVo.instance.AttMMin + "-" + MeVo.instance.AttMMax)) : (ColorConst.Color4Text(LanguageManager.GetWord("RolePropView.wugongji") + "：") + ColorConst.Color1Text(MeVo.instance.AttPMin + "-" + MeVo.instance.AttPMax))) + "\n" + this.MeVoAttrFormat(PropertyConst.def_p) + "\n" + this.MeVoAttrFormat(PropertyConst.hit) + "\n" + this.MeVoAttrFormat(PropertyConst.crit) + "\n" + this.MeVoAttrFormat(PropertyConst.hurt_re_p) + "\n" + (!isPhysical ? this.MeVoAttrFormat(PropertyConst.hurt_m) : this.MeVoAttrFormat(PropertyConst.hurt_p));
            this.lab_attr2.text = this.MeVoAttrFormat(PropertyConst.mp) + "\n" + this.MeVoAttrFormat(PropertyConst.luck) + "\n" + this.MeVoAttrFormat(PropertyConst.def_m) + "\n" + this.MeVoAttrFormat(PropertyConst.dodge) + "\n" + this.MeVoAttrFormat(PropertyConst.flex) + "\n" + this.MeVoAttrFormat(PropertyConst.hurt_re_m) + "\n" + this.MeVoAttrFormat(PropertyConst.hurt_final);
            // The three element labels each list fire wall, thunder and ice frost in that order,
            // covering the ratio, hurt and def values respectively.
            this.lab_element_1.text = this.MeVoAttrFormat(PropertyConst.ratio_fire_wall) + "\n" + this.MeVoAttrFormat(PropertyConst.ratio_thunder) + "\n" + this.MeVoAttrFormat(PropertyConst.ratio_ice_frost);
            this.lab_element_2.text = this.MeVoAttrFormat(PropertyConst.hurt_fire_wall) + "\n" + this.MeVoAttrFormat(PropertyConst.hurt_thunder) + "\n" + this.MeVoAttrFormat(PropertyConst.hurt_ice_frost);
            this.lab_element_3.text = this.MeVoAttrFormat(PropertyConst.def_fire_wall) + "\n" + this.MeVoAttrFormat(PropertyConst.def_thunder) + "\n" + this.MeVoAttrFormat(PropertyConst.def_ice_frost);
            this.updateStateLevelInfo(MeVo.instance.stageLevel);
        }

        /// <summary>
        /// Every attribute line goes through VoUtils.RoleAttrFormat with the current MeVo.instance
        /// and true, so all lines are formatted the same way.
        /// </summary>
        private string MeVoAttrFormat(PropertyConst type) =>
            VoUtils.RoleAttrFormat(MeVo.instance, type, true);
    }
}
