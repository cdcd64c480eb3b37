/*
 * Shows the detail panel for one companion entry. OpenView looks up the owned record, or builds
 * one with TrumpLogic.CreateTrumpVo when none exists, then fills the bottom action area, the
 * evolution-bonus tip and the property labels. OnRegiest attaches DataUpdated, DataHandlerParm and
 * UpdateTrumpTeamInfo to the companion, goods, player and chat models, and OnRemove detaches the
 * same handlers. currentTrumpVo, trumpId and curPetIsOwn are shared state read by those handlers
 * and by the click callbacks, so OpenView has to set them first. Button clicks either open other
 * views or send requests through TrumpControl, and the model events that follow come back through
 * DataUpdated to redraw.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Trump;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Panel view built on SimpleView. Init caches widgets by child path, and every later redraw
    /// reads those cached references or looks children up again by path.
    /// </summary>
    internal class TrumpInfoView : SimpleView
    {
        public EventDelegate.Callback TweenPlayEndCallback;
        private GameObject light;
        private GameObject chose;
        private uint choseItemId;
        /// <summary>
        /// One-shot hook. OpenView invokes it after the first full redraw and then clears it, so a
        /// hook set once runs for one open only.
        /// </summary>
        public EventDelegate.Callback GuideAfterOpenPetInfoView;
        public Button GuideEquipButton;
        public Button btn_show;
        public Button btn_cn;
        public Button btn_trans;
        private Button btn_allUp;
        private Button btn_Praise;
        private UILabel txt_Praise;
        private Button btn_reborn;
        private Button btnEvolve;
        public Button btnUpgrade;
        private Button btnSkill;
        private GameObject bottomGo1;
        private GameObject bottomGo2;
        private GameObject bottomGo3;
        private GameObject hhhUpgrade;
        private GameObject hhhEvolve;
        private GameObject hhhRebirth;
        private GameObject hhhAllUp;
        private GameObject hhhReborn;
        private GameObject rebornObj;
        private GameObject upgradeObj;
        private GameObject effectGo;
        private GameObject DetailtedTips;
        private Button Detailted;
        private Button btn_CloseTips;
        /// <summary>
        /// Holds either the model's real record or the record built by TrumpLogic.CreateTrumpVo.
        /// Most handlers dereference it without a null check, so it is expected to be non-null
        /// after OpenView.
        /// </summary>
        public TrumpVo currentTrumpVo;
        /// <summary>
        /// True when the model had a record for trumpId. setBottomInfo uses it to choose between
        /// the "bottom" block (owned) and the "bottom_2" block (not owned).
        /// </summary>
        private bool curPetIsOwn = true;
        /// <summary>
        /// Kept apart from currentTrumpVo so that DataUpdated can look the entry up again, or
        /// rebuild it, after the record has gone.
        /// </summary>
        private uint trumpId;
        /// <summary>
        /// Read live from TrumpOperationView on each access. When true, setBottomInfo shows only
        /// "bottom_3" and setTrumpHeadInfo hides the follow button.
        /// </summary>
        private bool IsOtherPet
        {
            get
            {
                return TrumpOperationView.Instance.IsOtherPet;
            }
        }

        /// <summary>
        /// Resolves child widgets by path and wires their click handlers once. The detail tip, the
        /// upgrade and reborn blocks and the hhhd marker children all start hidden; setBottomInfo
        /// later decides which of them to show.
        /// </summary>
        protected override void Init()
        {
            this.DetailtedTips = base.FindChild("DetailedTip");
            this.DetailtedTips.SetActive(false);
            this.btnEvolve = base.FindInChild<Button>("bottom/evolve/btn");
            this.btnEvolve.onClick = new UIWidgetContainer.VoidDelegate(this.OnEvolveClick);
            this.btnUpgrade = base.FindInChild<Button>("bottom/upgrade/btn");
            this.Detailted = base.FindInChild<Button>("Detailed");
            this.btn_CloseTips = NGUITools.FindInChild<Button>(this.DetailtedTips, "btn_CloseTips");
            this.btn_CloseTips.onClick = new UIWidgetContainer.VoidDelegate(this.OnTipsClose);
            this.Detailted.onClick = new UIWidgetContainer.VoidDelegate(this.OnDetailtedClick);

            // The upgrade button starts hidden and gets no click handler here. The allUp button in
            // the same block is the one wired to an upgrade action.
            this.btnUpgrade.SetActive(false);

            this.hhhEvolve = base.FindChild("bottom/evolve/btn/hhhd");
            this.hhhEvolve.SetActive(false);
            // upgradeObj and rebornObj start hidden. For an owned companion, setBottomInfo turns
            // on exactly one of them, based on TrumpLogic.TrumpCanReborn.
            this.upgradeObj = base.FindChild("bottom/upgrade");
            this.upgradeObj.SetActive(false);
            this.rebornObj = base.FindChild("bottom/reborn");
            this.rebornObj.SetActive(false);

            this.btn_reborn = base.FindInChild<Button>("bottom/reborn/btn_Reborn");
            this.btn_reborn.onClick = new UIWidgetContainer.VoidDelegate(this.OnRebornClick);

            this.btn_allUp = base.FindInChild<Button>("bottom/upgrade/btn_allUp");
            this.btn_allUp.onClick = new UIWidgetContainer.VoidDelegate(this.OnAllLevelUpClick);
            this.hhhAllUp = base.FindChild("bottom/upgrade/btn_allUp/hhhd");
            this.hhhAllUp.SetActive(false);
            this.hhhUpgrade = base.FindChild("bottom/upgrade/btn/hhhd");
            this.hhhUpgrade.SetActive(false);
            // The two "add" buttons open item-source views. OnAddEvolveItemClick and
            // OnAddUpgradeItemClick resolve the item from currentTrumpVo at click time, not at
            // wiring time.
            base.FindInChild<Button>("bottom/evolve/cost/item/add").onClick = new UIWidgetContainer.VoidDelegate(this.OnAddEvolveItemClick);
            base.FindInChild<Button>("bottom/upgrade/cost/item/add").onClick = new UIWidgetContainer.VoidDelegate(this.OnAddUpgradeItemClick);
            // Three alternative bottom areas. setBottomInfo activates one of them for each state:
            // owned, not owned, or another player's companion.
            this.bottomGo1 = base.FindChild("bottom");
            this.bottomGo2 = base.FindChild("bottom_2");
            this.bottomGo3 = base.FindChild("bottom_3");
        }

        private void ChangeName(GameObject go)
        {
        }

        /// <summary>
        /// Loads effect prefab "30053" asynchronously and places one instance of it under parent.
        /// Whatever ran before the load finished is left untouched until the callback fires.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string uIEffectUrl = UrlUtils.GetUIEffectUrl("30053");
            AssetManager.Instance.LoadAsset<GameObject>(uIEffectUrl, delegate(GameObject prefab)
            {
                // The callback can run after the parent has been destroyed. Unity's overloaded ==
                // reports a destroyed object as null, so the load is dropped in that case.
                if (parent == null)
                {
                    return;
                }
                if (prefab != null)
                {
                    this.effectGo = NGUITools.FindChild(parent, "30053");
                    if (this.effectGo != null)
                    {
                        UnityEngine.Object.Destroy(this.effectGo);
                        this.effectGo = null;
                    }
                    GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
                    CommonEffectControler.DoGameObject(gameObject, uIEffectUrl);
                    // An instance under an "NGUI"-layer parent goes to the "Viewport" layer; under
                    // any other layer it goes to "TopUI". SetLayer applies the layer to the whole
                    // hierarchy.
                    string layerName = LayerMask.LayerToName(parent.layer);
                    if (layerName == "NGUI")
                    {
                        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
                    }
                    else
                    {
                        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
                    }
                    // The object is kept inactive while it is re-parented and reset. The prefab's
                    // local scale is captured first and restored after parenting, because setting
                    // transform.parent keeps the world transform and so changes localScale under a
                    // scaled parent.
                    gameObject.SetActive(false);
                    gameObject.name = "30053";
                    Vector3 localScale = gameObject.transform.localScale;
                    gameObject.transform.parent = parent.transform;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = localScale;
                    gameObject.transform.localEulerAngles = Vector3.zero;
                    gameObject.SetActive(true);
                }
            }, null, true, true, false, false, true);
        }

        /// <summary>
        /// Entry point for showing a companion. It resolves the record, records whether it is
        /// owned, redraws everything through SetTrumpInfo, and then fires the one-shot guide hook.
        /// </summary>
        public void OpenView(uint trumpId)
        {
            this.trumpId = trumpId;
            this.currentTrumpVo = TrumpOperationView.Instance.getTrumpVo(trumpId);
            // A missing record is not an error. The panel still opens with a record built from the
            // id alone, and curPetIsOwn = false switches the bottom area to the acquisition block.
            if (this.currentTrumpVo == null)
            {
                this.curPetIsOwn = false;
                this.currentTrumpVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            }
            else
            {
                this.curPetIsOwn = true;
            }
            this.SetTrumpInfo();
            if (this.GuideAfterOpenPetInfoView != null)
            {
                this.GuideAfterOpenPetInfoView();
                this.GuideAfterOpenPetInfoView = null;
            }
        }

        /// <summary>
        /// DataUpdated is attached to three sources. It tells them apart by comparing sender, so
        /// one handler serves companion, goods and player events.
        /// </summary>
        protected override void OnRegiest()
        {
            TrumpMode.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            GoodsMode.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            MeVo.instance.DataUpdated += new MeDataUpateHandler(this.DataUpdated);
            ChatMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataHandlerParm);
            TrumpMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdateTrumpTeamInfo);
        }

        /// <summary>
        /// The -= lines build new delegates from the same method and target. Delegates with equal
        /// target and method compare equal, so these remove the handlers attached in OnRegiest.
        /// </summary>
        protected override void OnRemove()
        {
            TrumpMode.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            GoodsMode.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            MeVo.instance.DataUpdated -= new MeDataUpateHandler(this.DataUpdated);
            ChatMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataHandlerParm);
            TrumpMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdateTrumpTeamInfo);
        }

        /// <summary>
        /// Only reacts to UPDATE_TRUMP_TEAM_INFO. It redraws the property labels from the vo
        /// carried in param, not from currentTrumpVo, and leaves the bottom area and the tip
        /// unchanged.
        /// </summary>
        public void UpdateTrumpTeamInfo(object sender, int code, object param)
        {
            if (code == TrumpMode.UPDATE_TRUMP_TEAM_INFO)
            {
                TrumpVo trumpVo = param as TrumpVo;
                this.SetProperty(trumpVo);
            }
        }

        /// <summary>
        /// Full redraw. It closes the detail tip and re-shows the model container, the same pairing
        /// as OnTipsClose, and returns early when no record is set.
        /// </summary>
        private void SetTrumpInfo()
        {
            this.DetailtedTips.SetActive(false);
            if (this.currentTrumpVo == null)
            {
                return;
            }
            TrumpListView.Instance.modelContianer.SetActive(true);
            // Order: bottom area first, then the evolution tip, then the properties. All three
            // read currentTrumpVo, which the callers set beforehand.
            this.setBottomInfo();
            this.setEvloveDesc();
            this.SetProperty(this.currentTrumpVo);
        }

        /// <summary>
        /// Fills the main property labels and the three element labels in the detail tip from
        /// TrumpLogic.calcTrumpAllProperty. SysTrump.type 1 selects the physical min/max keys; any
        /// other type selects the magic ones.
        /// </summary>
        private void SetProperty(TrumpVo vo)
        {
            Dictionary<PropertyConst, int> properties = TrumpLogic.calcTrumpAllProperty(vo);
            UILabel leftLabel = base.FindInChild<UILabel>("property/txt1");
            UILabel rightLabel = base.FindInChild<UILabel>("property/txt2");
            UILabel attackLabel = base.FindInChild<UILabel>("property/txt");
            UILabel ratioLabel = base.FindInChild<UILabel>("DetailedTip/txt3");
            UILabel hurtLabel = base.FindInChild<UILabel>("DetailedTip/txt4");
            UILabel defLabel = base.FindInChild<UILabel>("DetailedTip/txt5");
            string leftText = string.Empty;
            string rightText = string.Empty;
            string ratioText = string.Empty;
            string hurtText = string.Empty;
            string defText = string.Empty;
            string attackText = string.Empty;
            bool isPhysical = vo.SysTrump.type == 1;
            // When a flat att value exists, it is added to both ends of the range. Example:
            // att_p_min 100, att_p_max 150 and att 20 display as 120-170. The min and max keys are
            // read with the indexer, so they must be present in the dictionary or the lookup
            // throws.
            if (isPhysical)
            {
                if (properties.ContainsKey(PropertyConst.att))
                {
                    attackText = string.Concat(new object[]
					{
						attackText,
						"[8b7560]",
						LanguageManager.GetWord("RolePropView.wugongji"),
						" ：[-][5e4641]",
						properties[PropertyConst.att_p_min] + properties[PropertyConst.att],
						"-",
						properties[PropertyConst.att_p_max] + properties[PropertyConst.att],
						"[-]\n"
					});
                }
                else
                {
                    attackText = string.Concat(new object[]
					{
						attackText,
						"[8b7560]",
						LanguageManager.GetWord("RolePropView.wugongji"),
						" ：[-][5e4641]",
						properties[PropertyConst.att_p_min],
						"-",
						properties[PropertyConst.att_p_max],
						"[-]\n"
					});
                }
            }
            else if (properties.ContainsKey(PropertyConst.att))
            {
                attackText = string.Concat(new object[]
				{
					attackText,
					"[8b7560]",
					LanguageManager.GetWord("RolePropView.mogongji"),
					" ：[-][5e4641]",
					properties[PropertyConst.att_m_min] + properties[PropertyConst.att],
					"-",
					properties[PropertyConst.att_m_max] + properties[PropertyConst.att],
					"[-]\n"
				});
            }
            else
            {
                attackText = string.Concat(new object[]
				{
					attackText,
					"[8b7560]",
					LanguageManager.GetWord("RolePropView.mogongji"),
					" ：[-][5e4641]",
					properties[PropertyConst.att_m_min],
					"-",
					properties[PropertyConst.att_m_max],
					"[-]\n"
				});
            }
            // The hp row is appended to the attack label, under the range line, not to either
            // column.
            attackText += this.GetAttStr(properties, PropertyConst.hp);
            leftText += this.GetAttStr(properties, PropertyConst.def_p);
            leftText += "\n";
            leftText += this.GetAttStr(properties, PropertyConst.hit);
            leftText += "\n";
            leftText += this.GetAttStr(properties, PropertyConst.crit);
            leftText += "\n";
            leftText += this.GetAttStr(properties, PropertyConst.hurt_re_p);
            leftText += "\n";
            // The fifth left row follows the attack type: hurt_p for physical, hurt_m otherwise.
            // Both columns hold five rows joined by newlines.
            leftText += ((!isPhysical) ? this.GetAttStr(properties, PropertyConst.hurt_m) : this.GetAttStr(properties, PropertyConst.hurt_p));
            rightText += this.GetAttStr(properties, PropertyConst.def_m);
            rightText += "\n";
            rightText += this.GetAttStr(properties, PropertyConst.dodge);
            rightText += "\n";
            rightText += this.GetAttStr(properties, PropertyConst.flex);
            rightText += "\n";
            rightText += this.GetAttStr(properties, PropertyConst.hurt_re_m);
            rightText += "\n";
            rightText += this.GetAttStr(properties, PropertyConst.hurt_final);
            // The fire_wall, thunder and ice_frost rows for ratio, hurt and def feed the three
            // DetailedTip labels. They are always written, even while the tip is hidden.
            ratioText += this.GetAttStr(properties, PropertyConst.ratio_fire_wall);
            ratioText += "\n";
            ratioText += this.GetAttStr(properties, PropertyConst.ratio_thunder);
            ratioText += "\n";
            ratioText += this.GetAttStr(properties, PropertyConst.ratio_ice_frost);
            hurtText += this.GetAttStr(properties, PropertyConst.hurt_fire_wall);
            hurtText += "\n";
            hurtText += this.GetAttStr(properties, PropertyConst.hurt_thunder);
            hurtText += "\n";
            hurtText += this.GetAttStr(properties, PropertyConst.hurt_ice_frost);
            defText += this.GetAttStr(properties, PropertyConst.def_fire_wall);
            defText += "\n";
            defText += this.GetAttStr(properties, PropertyConst.def_thunder);
            defText += "\n";
            defText += this.GetAttStr(properties, PropertyConst.def_ice_frost);
            leftLabel.text = leftText;
            rightLabel.text = rightText;
            ratioLabel.text = ratioText;
            hurtLabel.text = hurtText;
            defLabel.text = defText;
            attackLabel.text = attackText;
        }

        /// <summary>
        /// A key missing from the dictionary is shown as 0, so every row in the fixed layout still
        /// renders. NGUI color tags wrap the name and the value.
        /// </summary>
        private string GetAttStr(Dictionary<PropertyConst, int> dic, PropertyConst key)
        {
            int value = 0;
            if (dic.ContainsKey(key))
            {
                value = dic[key];
            }
            return VoUtils.RoleAttrFormat(key, ((uint)value), true, true, true, " : ", "[8b7560]{0}[-]", "[5e4641]{0}[-]");
        }

        /// <summary>
        /// Fills the bottom area for the current record. Another player's companion shows only
        /// bottom_3. An owned one shows the upgrade or reborn block, the cost and the evolve cost.
        /// One that is not owned shows the soul-count block with a source button.
        /// </summary>
        private void setBottomInfo()
        {
            PCustomDataType.PTrump pTrump = this.currentTrumpVo.pTrump;
            SysTrumpVo sysTrump = this.currentTrumpVo.SysTrump;
            if (this.IsOtherPet)
            {
                this.bottomGo1.SetActive(false);
                this.bottomGo2.SetActive(false);
                this.bottomGo3.SetActive(true);
            }
            else
            {
                this.bottomGo1.SetActive(this.curPetIsOwn);
                this.bottomGo2.SetActive(!this.curPetIsOwn);
                this.bottomGo3.SetActive(false);
                if (this.curPetIsOwn)
                {
                    // needTopo means the current level needs a breakthrough (item cost). canReborn means
                    // the companion can be reborn, and in that case the reborn block replaces the
                    // upgrade block.
                    bool needTopo = TrumpLogic.JudgeCurNeedToPo(pTrump.level, pTrump.quality);
                    bool canReborn = TrumpLogic.TrumpCanReborn(pTrump.level);
                    this.upgradeObj.SetActive(!canReborn);
                    this.rebornObj.SetActive(canReborn);
                    this.btn_allUp.label.text = ((!needTopo) ? LanguageManager.GetWord("TrumpInfoView_2300") : LanguageManager.GetWord("TrumpInfoView_2200"));
                    // AddMissingComponent adds an ItemContainer only on the first call and reuses
                    // it afterwards, so repeated redraws do not pile up components.
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("bottom/upgrade/cost/item")).initContainer();
                    UISprite upgradeFrame = base.FindInChild<UISprite>("bottom/upgrade/cost/item/bg/effect_background");
                    if (needTopo)
                    {
                        base.FindInChild<Button>("bottom/upgrade/cost/item/add").SetActive(true);
                        // advance_needs is indexed by GetNowQuality, and its first entry is read
                        // as [itemId, count]. Example: 3 of the item in the bag against a required
                        // 5 shows "3/5".
                        uint[][][] advance_needs = sysTrump.advance_needs;
                        ushort index = TrumpMode.Instance.GetNowQuality(pTrump);
                        SysItemVo advanceItem = BaseDataMgr.instance.GetDataById<SysItemVo>(advance_needs[index][0][0]);
                        itemContainer.setGoods(advance_needs[index][0][0], 0u, true);
                        itemContainer.updateGoodsSprite(true);
                        upgradeFrame.spriteName = UIUtils.getItemFrameNameByColor(advanceItem.color) + "1";
                        int goodsCountInBag = GoodsMode.Instance.getGoodsCountInBag(advance_needs[index][0][0], -1);
                        this.FindInChild<UILabel>("bottom/upgrade/cost").text = goodsCountInBag.ToString() + "/" + advance_needs[index][0][1].ToString();
                    }
                    else
                    {
                        upgradeFrame.spriteName = "frame_item_O1";
                        itemContainer.setGoods(900003u, 0u, true);
                        itemContainer.updateGoodsSprite(true);
                        uint id;
                        // The gold-cost table is keyed by level up to 150 and by level % 150 above
                        // that. Example: level 160 reads row 10.
                        if (pTrump.level <= 150)
                        {
                            id = pTrump.level;
                        }
                        else
                        {
                            id = (uint)(pTrump.level % 150);
                        }
                        SysTrumpGropUp upgradeCost = BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(id);
                        // The first color tag is used when the cost is above the player's gold,
                        // the second otherwise. Gold is widened to long for the comparison.
                        string costColor = (upgradeCost.golds > (long)((ulong)MeVo.instance.gold)) ? "[ee0001]" : "[FFFFFF]";
                        // Costs of 100000 or more go through a localized format with golds /
                        // 10000, using integer division. Example: 259999 passes 25.
                        if (upgradeCost.golds >= 100000L)
                        {
                            this.FindInChild<UILabel>("bottom/upgrade/cost").text = ColorUtils.GetColorText(costColor, string.Format(LanguageManager.GetWord("TrumpInfoView_3400"), upgradeCost.golds / 10000L));
                        }
                        else
                        {
                            this.FindInChild<UILabel>("bottom/upgrade/cost").text = ColorUtils.GetColorText(costColor, upgradeCost.golds.ToString());
                        }
                        base.FindInChild<Button>("bottom/upgrade/cost/item/add").SetActive(false);
                    }
                    // Fills the evolve cost slot with the companion's own icon and a frame taken
                    // from the soul item's color.
                    int soulCount = GoodsMode.Instance.getGoodsCountInBag((uint)sysTrump.soul_id, -1);
                    UISprite evolveIcon = base.FindInChild<UISprite>("bottom/evolve/cost/item/icon");
                    UISprite evolveFrame = base.FindInChild<UISprite>("bottom/evolve/cost/item/bg/effect_background");
                    UISprite evolveTag = base.FindInChild<UISprite>("bottom/evolve/cost/item/lv_tag");
                    evolveIcon.atlas = ItemManager.Instance.GetAtlasFromeIconId((uint)sysTrump.icon);
                    evolveIcon.spriteName = sysTrump.icon.ToString();
                    SysItemVo soulItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)sysTrump.soul_id);
                    evolveFrame.spriteName = UIUtils.getItemFrameNameByColor(soulItem.color) + "1";
                    evolveTag.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    evolveTag.spriteName = "lvl_102";
                    // The marker children reflect TrumpLogic.CanEvolve and CanUpgradeOrTopo for
                    // the current record, and are redrawn on every refresh.
                    this.hhhEvolve.SetActive(TrumpLogic.CanEvolve(this.currentTrumpVo.pTrump));
                    this.hhhAllUp.SetActive(TrumpLogic.CanUpgradeOrTopo(this.currentTrumpVo.pTrump));
                    float needStone = 0f;
                    // Below MaxEvlove the label reads "souls in bag / stones needed" for the next
                    // evolution. At or above it, a fixed localized text replaces the count.
                    if (pTrump.evolution < TrumpLogic.MaxEvlove)
                    {
                        needStone = TrumpLogic.GetNeedStone(sysTrump.id, pTrump.evolution, true);
                        NGUITools.FindInChild<UILabel>(this.bottomGo1, "evolve/cost").text = soulCount + "/" + needStone;
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(this.bottomGo1, "evolve/cost").text = LanguageManager.GetWord("TrumpInfoView_200");
                    }
                }
                else
                {
                    // Not-owned branch. It shows the soul item and the count held against
                    // compound_soul[0], the amount needed to obtain the companion.
                    UISprite soulIcon = base.FindInChild<UISprite>("bottom_2/btn_get/item/icon");
                    UISprite soulFrame = base.FindInChild<UISprite>("bottom_2/btn_get/item/bg/effect_background");
                    UISprite soulTag = base.FindInChild<UISprite>("bottom_2/btn_get/item/lv_tag");
                    UILabel countLabel = base.FindInChild<UILabel>("bottom_2/btn_get/item/Label");
                    soulIcon.atlas = ItemManager.Instance.GetAtlasFromeIconId((uint)sysTrump.icon);
                    soulIcon.spriteName = BaseDataMgr.instance.getGoodsVo((uint)sysTrump.soul_id).icon.ToString();
                    SysItemVo soulItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)sysTrump.soul_id);
                    soulFrame.spriteName = UIUtils.getItemFrameNameByColor(soulItem.color) + "1";
                    soulTag.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    soulTag.spriteName = "lvl_102";
                    int soulCount = GoodsMode.Instance.getGoodsCountInBag((uint)sysTrump.soul_id, -1);
                    countLabel.text = soulCount + "/" + sysTrump.compound_soul[0];
                    // The count turns white once the bag holds at least compound_soul[0], and red
                    // otherwise. Example: 30 of 50 shows "30/50" in red.
                    if (soulCount >= sysTrump.compound_soul[0])
                    {
                        countLabel.color = Color.white;
                    }
                    else
                    {
                        countLabel.color = Color.red;
                    }
                    // Assigned with =, not +=, so each redraw replaces the previous click handler.
                    // The lambda captures this call's sysTrump.
                    NGUITools.FindInChild<Button>(this.bottomGo2, "btn_get").onClick = delegate(GameObject obj)
                    {
                        TrumpSourceView.Instance.show(sysTrump.id);
                    };
                }
            }
        }

        /// <summary>
        /// Fills a header block under a caller-supplied parent, so it can draw into other views'
        /// widgets. The follow and property buttons, the level label and the evolution label are
        /// optional; fight and name are required.
        /// </summary>
        public void setTrumpHeadInfo(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;
            GameObject go = NGUITools.FindChild(parent, "head");
            UISprite uISprite = NGUITools.FindInChild<UISprite>(parent, "icon");
            uISprite.spriteName = UIUtils.GetAttTypeImageName(sysTrump.type);
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(parent, "name");
            UILabel levelLabel = NGUITools.FindInChild<UILabel>(parent, "dengji");
            UILabel evolutionLabel = NGUITools.FindInChild<UILabel>(parent, "jinhua");
            UILabel fightLabel = NGUITools.FindInChild<UILabel>(parent, "fightvalue");
            Button followButton = NGUITools.FindInChild<Button>(parent, "btn_follow");
            Button propertyButton = NGUITools.FindInChild<Button>(parent, "btn_property");
            // txt_Praise is taken from whichever parent was passed last.
            this.txt_Praise = NGUITools.FindInChild<UILabel>(parent, "praise");
            if (followButton != null)
            {
                // Following is offered only for the player's own companions. The button is hidden
                // while IsOtherPet is true.
                followButton.SetActive(!this.IsOtherPet);
                followButton.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnFollowClick);
            }
            if (propertyButton != null)
            {
                propertyButton.onClick = new UIWidgetContainer.VoidDelegate(this.OnBtnPropertyClick);
                propertyButton.onPress = new UIWidgetContainer.BoolDelegate(this.OnBtnPropertyPress);
            }
            ItemManager.Instance.InitItem(go, trumpVo.trumpId, ItemType.Trump, null, true);
            NGUITools.FindInChild<UISprite>(go, ItemContainer.IC_COLOR_BORDER).spriteName = TrumpLogic.GetTrumpColorBorder(pTrump.quality);
            // The shown name depends on the evolution stage and on the configured title, combined
            // by TrumpLogic.GetPetName.
            nameLabel.text = TrumpLogic.GetPetName(pTrump.evolution, trumpVo.Name, trumpVo.SysTrump.title);
            fightLabel.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_2500") + "[-][5e4641]" + trumpVo.fight + "[-]";
            if (levelLabel != null)
            {
                levelLabel.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_100") + "[-][5e4641]" + pTrump.level.ToString() + "[-]";
            }
            if (evolutionLabel != null)
            {
                evolutionLabel.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_2700") + "[-][5e4641]" + pTrump.evolution.ToString() + "[-]";
            }
        }

        public void SkillGoOnClick(GameObject go)
        {
        }

        /// <summary>
        /// Wires the normal-skill slots. From evolution 1 upward, it fills slots under parent, and
        /// each tip uses pTrump.skills at the slot's index.
        /// </summary>
        public void setBaseSkill(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;
            if (pTrump.evolution >= 1)
            {
                for (int i = 0; i < trumpVo.normalSkillList.Count; i++)
                {
                    TrumpNormalSkillVo trumpNormalSkillVo = trumpVo.normalSkillList[i];
                    // skillNo is declared inside the loop, so each click handler captures its own slot
                    // number rather than the final one.
                    int skillNo = i + 1;
                    GameObject skill = NGUITools.FindChild(parent, "skill" + skillNo);
                    TrumpLogic.setSkillItem(trumpNormalSkillVo.skillInfo, skill, false, false);
                    skill.GetComponent<UIWidgetContainer>().onClick = delegate (GameObject obj)
                    {
                        TrumpSkillTips.Instance.ShowNormalSkill3Tips(pTrump.skills[skillNo - 1], skillNo, 0, 0);
                    };
                }
                return;
            }
            // At evolution 0, the configured normal_skill string is parsed into ids. Slots are
            // looked up under this view's "left/topleft/skills" rather than under parent, and each
            // tip uses the configured skill id. normalSkillList needs at least as many entries as
            // parsed ids.
            SysTrumpVo trumpConfig = BaseDataMgr.instance.GetSysTrump(trumpVo.trumpId);
            int[] stringToInt = StringUtils.GetStringToInt(trumpConfig.normal_skill);
            for (int j = 0; j < stringToInt.Length; j++)
            {
                TrumpNormalSkillVo trumpNormalSkillVo = trumpVo.normalSkillList[j];
                // skillNo is declared inside the loop, so each lambda keeps its own slot number.
                int skillNo = j + 1;
                GameObject skill = NGUITools.FindChild(this.FindChild("left/topleft/skills"), "skill" + skillNo);
                TrumpLogic.setSkillItem(trumpNormalSkillVo.skillInfo, skill, false, false);
                SysSkillBaseVo SkillInfoVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)stringToInt[j]);
                skill.GetComponent<UIWidgetContainer>().onClick = delegate (GameObject obj)
                {
                    TrumpSkillTips.Instance.ShowNormalSkill3Tips((uint)SkillInfoVo.id, skillNo, 0, 0);
                };
            }
        }

        /// <summary>
        /// Walks the eight children named "1" to "8" and clears each click handler first. Slots 2
        /// to 8 are then drawn with a null skill and get an empty click handler.
        /// </summary>
        public void setLearnedSkill(GameObject parent, TrumpVo trumpVo)
        {
            PCustomDataType.PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo sysTrump = trumpVo.SysTrump;
            for (int i = 0; i < 8; i++)
            {
                int index = i + 1;
                GameObject gameObject = NGUITools.FindChild(parent, index.ToString());
                UIWidgetContainer component = gameObject.GetComponent<UIWidgetContainer>();
                component.onClick = null;
                if (i > 0)
                {
                    SysSkillBaseVo SkillInfoVo = null;
                    TrumpLogic.setSkillItem(SkillInfoVo, gameObject, false, false);
                    component.onClick = delegate (GameObject obj)
                    {
                    };
                }
                else if (i < TrumpLogic.GetPetLearnSkillHoleCount(pTrump.quality))
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Fills the evolution tip from sysTrump.evolve. Each stage is an array of [attributeId,
        /// value] pairs, and the title shows the current evolution number.
        /// </summary>
        private void setEvloveDesc()
        {
            PCustomDataType.PTrump pTrump = this.currentTrumpVo.pTrump;
            SysTrumpVo sysTrump = this.currentTrumpVo.SysTrump;
            UILabel curLabel = base.FindInChild<UILabel>("DetailedTip/evlove/txt2");
            UILabel addLabel = base.FindInChild<UILabel>("DetailedTip/evlove/txt3");
            UILabel maxLabel = base.FindInChild<UILabel>("DetailedTip/evlove/txt4");
            UILabel titleLabel = base.FindInChild<UILabel>("DetailedTip/evlove/title");
            curLabel.text = string.Empty;
            addLabel.text = string.Empty;
            maxLabel.text = string.Empty;
            string curText = string.Empty;
            string addText = string.Empty;
            string maxText = string.Empty;
            uint[][] prevStage = null;
            uint[][] nextStage = null;
            titleLabel.text = LanguageManager.GetWord("TrumpInfoView_3500") + pTrump.evolution;
            // At evolution 0 there is no earlier stage. Each non-zero attribute of stage 0 is
            // listed with a current value of 0 and a gain equal to its stage value.
            if (pTrump.evolution == 0)
            {
                NGUITools.SetActive(maxLabel, false);
                NGUITools.SetActive(curLabel, true);
                NGUITools.SetActive(addLabel, true);
                nextStage = sysTrump.evolve[pTrump.evolution];
                if (prevStage == null)
                {
                    uint[][] entries = nextStage;
                    for (int i = 0; i < entries.Length; i++)
                    {
                        uint[] entry = entries[i];
                        if (entry[1] != 0u)
                        {
                            curText += "[8b7560]";
                            string previousCur = curText;
                            curText = string.Concat(new string[]
							{
								previousCur,
								VoUtils.GetRoleAttr((int)entry[0]),
								" : [-][5e4641]0[-]\n"
							});
                            string previous = addText;
                            addText = string.Concat(new object[]
							{
								previous,
								"+",
								entry[1],
								"\n"
							});
                        }
                    }
                    curLabel.text = curText;
                    addLabel.text = addText;
                }
            }
            else if (pTrump.evolution < sysTrump.evolve.Length)
            {
                NGUITools.SetActive(maxLabel, false);
                NGUITools.SetActive(curLabel, true);
                NGUITools.SetActive(addLabel, true);
                nextStage = sysTrump.evolve[pTrump.evolution];
                prevStage = sysTrump.evolve[(pTrump.evolution - 1)];
                uint[][] nextEntries = nextStage;
                for (int j = 0; j < nextEntries.Length; j++)
                {
                    uint[] incressArr = nextEntries[j];
                    if (incressArr[1] != 0u)
                    {
                        uint[][] prevEntries = prevStage;
                        for (int k = 0; k < prevEntries.Length; k++)
                        {
                            uint[] prevEntry = prevEntries[k];
                            if (prevEntry[0] == incressArr[0])
                            {
                                curText += "[8b7560]";
                                string previousCur = curText;
                                curText = string.Concat(new object[]
								{
									previousCur,
									VoUtils.GetRoleAttr((int)incressArr[0]),
									" : [-][5e4641]",
									prevEntry[1],
									"[-]\n"
								});
                                string previous = addText;
                                addText = string.Concat(new object[]
								{
									previous,
									"+",
									incressArr[1] - prevEntry[1],
									"\n"
								});
                            }
                        }
                    }
                }
                curLabel.text = curText;
                addLabel.text = addText;
            }
            else
            {
                NGUITools.SetActive(addLabel, false);
                NGUITools.SetActive(curLabel, false);
                NGUITools.SetActive(maxLabel, true);
                uint[][] lastStage = sysTrump.evolve[(pTrump.evolution - 1)];
                uint[][] lastEntries = lastStage;
                for (int l = 0; l < lastEntries.Length; l++)
                {
                    uint[] lastEntry = lastEntries[l];
                    if (lastEntry[0] != 0u)
                    {
                        string previous = maxText;
                        maxText = string.Concat(new object[]
						{
							previous,
							"[8b7560]",
							VoUtils.GetRoleAttr((int)lastEntry[0]),
							" : [-][5e4641]",
							lastEntry[1],
							"[-]\n"
						});
                    }
                }
                maxLabel.text = maxText;
            }
        }

        /// <summary>
        /// Thin pass-through to ColorUtils.SetTextColor with both extra arguments empty.
        /// </summary>
        public string setTextColor(string name, string value)
        {
            return ColorUtils.SetTextColor(name, value, string.Empty, string.Empty);
        }

        /// <summary>
        /// Shared handler for companion, goods and player events. The companion is re-read by its
        /// instance Id, or by its companion id when that finds none, after every companion event,
        /// and the placeholder vo is rebuilt if the companion is no longer owned.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (sender == TrumpMode.Instance)
            {
                // The instance Id is tried first and the companion id second, so a record whose
                // instance changed is still found.
                this.currentTrumpVo = TrumpMode.Instance.GetTrumpById((uint)this.currentTrumpVo.Id) ?? TrumpMode.Instance.GetTrumpByTrumpId(this.trumpId);
                this.curPetIsOwn = this.currentTrumpVo != null;
                if (this.currentTrumpVo == null)
                {
                    this.currentTrumpVo = TrumpLogic.CreateTrumpVo(this.trumpId, 1, 0, 0);
                }
                // Code 3 redraws everything and shows attribute-change tips. Codes 4 and 5 open
                // TrumpEvloveUpView with the pre-change snapshot, UpStar and UpQuality
                // respectively. Other codes only refresh the lookup above.
                if (code == 3)
                {
                    this.SetTrumpInfo();
                    this.ShowUpdatedTrumpAttTips(base.FindInChild<UILabel>("title/name"));
                }
                else if (code == 4)
                {
                    TrumpEvloveUpView.Instance.OpenView(TrumpMode.Instance.trumpVoOld, TrumpEvloveUpView.Type.UpStar);
                }
                else if (code == 5)
                {
                    TrumpEvloveUpView.Instance.OpenView(TrumpMode.Instance.trumpVoOld, TrumpEvloveUpView.Type.UpQuality);
                }
            }
            else if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_PET_GOODS)
            {
                if (this.currentTrumpVo != null)
                {
                    this.SetTrumpInfo();
                }
                else
                {
                    this.currentTrumpVo = TrumpLogic.CreateTrumpVo(this.trumpId, 1, 0, 0);
                    this.SetTrumpInfo();
                }
            }
            else if (sender == MeVo.instance && code == MeVo.DataMyPetSummon)
            {
                this.CheckBtnFollow();
            }
            // Runs for every event from every subscribed source. It updates TrumpListView's marker
            // from TrumpMode's ShowTips or isCanCallTrump flags.
            NGUITools.SetActive(TrumpListView.Instance.shuxinghhhd, TrumpMode.Instance.ShowTips || TrumpMode.Instance.isCanCallTrump);
        }

        /// <summary>
        /// Compares the current model record with TrumpMode's trumpVoOld snapshot and shows one tip
        /// per attribute. It does nothing when the snapshot belongs to a different companion.
        /// </summary>
        private void ShowUpdatedTrumpAttTips(UILabel name)
        {
            if (this.currentTrumpVo == null)
            {
                return;
            }
            TrumpVo trumpVoOld = TrumpMode.Instance.trumpVoOld;
            if (this.currentTrumpVo.trumpId != trumpVoOld.trumpId)
            {
                return;
            }
            TrumpVo trumpByTrumpId = TrumpMode.Instance.GetTrumpByTrumpId(trumpVoOld.trumpId);
            Vector2 position = Vector2.zero;
            // Each delta is new minus old. Example: Hp going from 1000 to 1200 shows +200. Hp is
            // cast before subtracting, and the other attributes are subtracted first and then
            // cast.
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.hp, ((int)trumpByTrumpId.Hp - (int)trumpVoOld.Hp), position);
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.hit, ((int)(trumpByTrumpId.Hit - trumpVoOld.Hit)), position);
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.flex, ((int)(trumpByTrumpId.Flex - trumpVoOld.Flex)), position);
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.dodge, ((int)(trumpByTrumpId.Dodge - trumpVoOld.Dodge)), position);
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.crit, ((int)(trumpByTrumpId.Crit - trumpVoOld.Crit)), position);
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.hurt_p, ((int)(trumpByTrumpId.HurtP - trumpVoOld.HurtP)), position);
            AttributeTipsView.Instance.ShowAttributeTips(PropertyConst.hurt_m, ((int)(trumpByTrumpId.HurtM - trumpVoOld.HurtM)), position);
        }

        /// <summary>
        /// The detail tip and the model container are toggled in opposite states, so the 3D model
        /// is not shown over the tip. OnTipsClose reverses this.
        /// </summary>
        private void OnDetailtedClick(GameObject obj)
        {
            this.DetailtedTips.SetActive(true);
            TrumpListView.Instance.modelContianer.SetActive(false);
        }

        private void OnTipsClose(GameObject obj)
        {
            this.DetailtedTips.SetActive(false);
            TrumpListView.Instance.modelContianer.SetActive(true);
        }

        /// <summary>
        /// Three outcomes. If evolution is possible, the request is sent and the button is passed
        /// to WaitingView. At MaxEvlove a message is shown. Otherwise the source view for the
        /// companion is opened.
        /// </summary>
        private void OnEvolveClick(GameObject obj)
        {
            if (TrumpLogic.CanEvolve(this.currentTrumpVo.pTrump))
            {
                TrumpControl.Instance.SendUpStarTrump(TrumpVo.long2int(this.currentTrumpVo.Id));
                WaitingView.Instance.DelayOpenView(new Button[]
				{
					this.btnEvolve
				});
            }
            else if (this.currentTrumpVo.pTrump.evolution >= TrumpLogic.MaxEvlove)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1100"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                this.OnAddEvolveItemClick(null);
            }
        }

        /// <summary>
        /// Upgrade button handler. When TrumpLogic allows it, it either breaks through (directly
        /// for a single item, or through TrumpTuPoView when several items are needed) or sends
        /// AlllevelUp with pTrump.id. Otherwise it explains why or points to where to get
        /// resources.
        /// </summary>
        private void OnAllLevelUpClick(GameObject go)
        {
            bool needTopo = TrumpLogic.JudgeCurNeedToPo(this.currentTrumpVo.pTrump.level, this.currentTrumpVo.pTrump.quality);
            ushort nowQuality = TrumpMode.Instance.GetNowQuality(this.currentTrumpVo.pTrump);
            // A breakthrough row with more than one item is handled by TrumpTuPoView rather than
            // by a direct request.
            bool multiItemNeed = this.currentTrumpVo.SysTrump.advance_needs[nowQuality].Length > 1;
            if (TrumpLogic.CanUpgradeOrTopo(this.currentTrumpVo.pTrump))
            {
                if (needTopo)
                {
                    byte tupoNeedEvo = TrumpLogic.GetTupoNeedEvo((byte)(this.currentTrumpVo.pTrump.quality + 1), this.currentTrumpVo.pTrump.level);
                    if (multiItemNeed)
                    {
                        TrumpTuPoView.Instance.OpenView(this.currentTrumpVo);
                        return;
                    }
                    TrumpControl.Instance.SendUpQuality(TrumpVo.long2int(this.currentTrumpVo.Id));
                }
                else
                {
                    TrumpControl.Instance.AlllevelUp(this.currentTrumpVo.pTrump.id);
                }
                return;
            }
            // The breakthrough checks come in order: the evolution required by GetTupoNeedEvo for
            // the next quality and level, then multi-item handling, then the guide for the single
            // required item.
            if (needTopo)
            {
                byte needEvolution = TrumpLogic.GetTupoNeedEvo((byte)(this.currentTrumpVo.pTrump.quality + 1), this.currentTrumpVo.pTrump.level);
                if (this.currentTrumpVo.pTrump.evolution < needEvolution)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("TrumpInfoView_2800"), needEvolution), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else if (multiItemNeed)
                {
                    TrumpTuPoView.Instance.OpenView(this.currentTrumpVo);
                }
                else
                {
                    uint[][][] advance_needs = BaseDataMgr.instance.GetDataById<SysTrumpVo>(this.currentTrumpVo.pTrump.trumpId).advance_needs;
                    GoodsGuideToGetView.Instance.OpenTheView(advance_needs[nowQuality][0][0], true);
                }
            }
            else if (MeVo.instance.Level + 50u <= this.currentTrumpVo.pTrump.level)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_3000"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                CommonMode.Instance.OpenPanel(140);
            }
        }

        private void OnRebornClick(GameObject go)
        {
            TrumpRebornView.Instance.OpenTheView(this.currentTrumpVo);
        }

        /// <summary>
        /// Same decision tree as OnAllLevelUpClick, with three differences. It sends SendUplv
        /// instead of AlllevelUp, passes btn_allUp to WaitingView after a request, and takes the
        /// required evolution from GetTopoNeedEvlove using only the next quality.
        /// </summary>
        private void OnUpgradeClick(GameObject obj)
        {
            bool needTopo = TrumpLogic.JudgeCurNeedToPo(this.currentTrumpVo.pTrump.level, this.currentTrumpVo.pTrump.quality);
            ushort nowQuality = TrumpMode.Instance.GetNowQuality(this.currentTrumpVo.pTrump);
            bool multiItemNeed = this.currentTrumpVo.SysTrump.advance_needs[nowQuality].Length > 1;
            if (TrumpLogic.CanUpgradeOrTopo(this.currentTrumpVo.pTrump))
            {
                if (needTopo)
                {
                    if (multiItemNeed)
                    {
                        TrumpTuPoView.Instance.OpenView(this.currentTrumpVo);
                        return;
                    }
                    TrumpControl.Instance.SendUpQuality(TrumpVo.long2int(this.currentTrumpVo.Id));
                }
                else
                {
                    TrumpControl.Instance.SendUplv(TrumpVo.long2int(this.currentTrumpVo.Id));
                }
                WaitingView.Instance.DelayOpenView(new Button[]
				{
					this.btn_allUp
				});
                return;
            }
            if (needTopo)
            {
                byte topoNeedEvlove = TrumpLogic.GetTopoNeedEvlove((byte)(this.currentTrumpVo.pTrump.quality + 1));
                if (this.currentTrumpVo.pTrump.evolution < topoNeedEvlove)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("TrumpInfoView_2800"), topoNeedEvlove), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else if (multiItemNeed)
                {
                    TrumpTuPoView.Instance.OpenView(this.currentTrumpVo);
                }
                else
                {
                    uint[][][] advance_needs = BaseDataMgr.instance.GetDataById<SysTrumpVo>(this.currentTrumpVo.pTrump.trumpId).advance_needs;
                    // The item guide here indexes advance_needs by pTrump.quality, while
                    // setBottomInfo and OnAllLevelUpClick use GetNowQuality.
                    GoodsGuideToGetView.Instance.OpenTheView(advance_needs[this.currentTrumpVo.pTrump.quality][0][0], true);
                }
            }
            else if (MeVo.instance.Level + 50u <= this.currentTrumpVo.pTrump.level)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_3000"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                CommonMode.Instance.OpenPanel(140);
            }
        }

        /// <summary>
        /// The default null parameter lets OnEvolveClick call this directly as well as through the
        /// button.
        /// </summary>
        private void OnAddEvolveItemClick(GameObject go = null)
        {
            if (this.currentTrumpVo != null)
            {
                TrumpSourceView.Instance.show(this.currentTrumpVo.trumpId);
            }
        }

        /// <summary>
        /// Opens the source view for the first item of the current breakthrough row, the same item
        /// that setBottomInfo shows in the cost slot.
        /// </summary>
        private void OnAddUpgradeItemClick(GameObject go)
        {
            uint[][][] advance_needs = this.currentTrumpVo.SysTrump.advance_needs;
            ushort nowQuality = TrumpMode.Instance.GetNowQuality(this.currentTrumpVo.pTrump);
            TrumpSourceView.Instance.show(advance_needs[nowQuality][0][0]);
        }

        /// <summary>
        /// Looks up the owned record by companion id. If MeVo already returns a vo for that
        /// instance Id, PetFollow is sent 0; otherwise it is sent the instance Id.
        /// </summary>
        private void onBtnFollowClick(GameObject go)
        {
            if (TrumpMode.Instance.GetTrumpByTrumpId(this.currentTrumpVo.trumpId) != null)
            {
                uint followId = (uint)TrumpMode.Instance.GetTrumpByTrumpId(this.currentTrumpVo.trumpId).Id;
                TrumpVo lingBaoVO = MeVo.instance.GetLingBaoVO(followId);
                if (lingBaoVO != null)
                {
                    TrumpChoiceControl.Instance.PetFollow(0u);
                }
                else
                {
                    TrumpChoiceControl.Instance.PetFollow((uint)TrumpMode.Instance.GetTrumpByTrumpId(this.currentTrumpVo.trumpId).Id);
                }
            }
        }

        private void CheckBtnFollow()
        {
        }

        private void OnBtnPropertyClick(GameObject go)
        {
        }

        /// <summary>
        /// Press-and-hold behaviour: the tips object in TrumpOperationView is shown while pressed
        /// and hidden on release.
        /// </summary>
        private void OnBtnPropertyPress(GameObject go, bool state)
        {
            if (state)
            {
                this.ShowPropertyTips(TrumpOperationView.Instance.propertyTipsGo);
            }
            else
            {
                TrumpOperationView.Instance.propertyTipsGo.SetActive(false);
            }
        }

        private void OnBtnSkillClick(GameObject go)
        {
            TrumpSkillView.Instance.OpenView(this.currentTrumpVo.trumpId);
        }

        /// <summary>
        /// Opens the rebirth view only when RoleRebornMode reports a non-zero reborn count for the
        /// player's level, and shows a localized error otherwise.
        /// </summary>
        private void OnBtnTransClick(GameObject go)
        {
            if (RoleRebornMode.Instance.GetReborn(MeVo.instance.Level) > 0u)
            {
                TrumpRebirthView.Instance.OpenView(this.currentTrumpVo.trumpId);
            }
            else
            {
                ErrorCodeManager.ShowError(LanguageManager.GetWord("TrumpInfoView_3700"));
            }
        }

        public Button GetGuideEquip()
        {
            return null;
        }

        /// <summary>
        /// Lists every attribute with a positive value, excluding revenge and combo, sorted by
        /// ascending PropertyConst value. The first 12 go to the left label and the rest to the
        /// right. Example: 15 qualifying attributes give 12 left and 3 right.
        /// </summary>
        private void ShowPropertyTips(GameObject go)
        {
            go.SetActive(true);
            UILabel leftLabel = NGUITools.FindInChild<UILabel>(go, "window/txt1");
            UILabel rightLabel = NGUITools.FindInChild<UILabel>(go, "window/txt2");
            List<KeyValuePair<PropertyConst, UlongMixer>> list = this.currentTrumpVo.AllAtts.ToList<KeyValuePair<PropertyConst, UlongMixer>>();
            list.Sort((KeyValuePair<PropertyConst, UlongMixer> a, KeyValuePair<PropertyConst, UlongMixer> b) => (int)a.Key - (int)b.Key);
            string leftText = string.Empty;
            string rightText = string.Empty;
            int attrCount = 0;
            foreach (KeyValuePair<PropertyConst, UlongMixer> attr in list)
            {
                if (attr.Value.Value > 0uL && attr.Key != PropertyConst.revenge && attr.Key != PropertyConst.combo)
                {
                    if (attrCount < 12)
                    {
                        leftText += VoUtils.RoleAttrFormat(attr.Key, attr.Value.Value, true, true, true, " : ", "[8b7560]{0}[-]", "[5e4641]{0}[-]");
                        leftText += "\n";
                    }
                    else
                    {
                        rightText += VoUtils.RoleAttrFormat(attr.Key, attr.Value.Value, true, true, true, " : ", "[8b7560]{0}[-]", "[5e4641]{0}[-]");
                        rightText += "\n";
                    }
                    attrCount++;
                }
            }
            leftLabel.text = leftText;
            rightLabel.text = rightText;
        }

        /// <summary>
        /// A PlayerRoleId of 0 is treated as the player's own companion, so the request uses MeVo's
        /// Id. The 2 passed here matches the type value that DataHandlerParm checks.
        /// </summary>
        private void onClickParise(GameObject go)
        {
            if (this.currentTrumpVo != null)
            {
                ulong roleId = 0uL;
                if (this.currentTrumpVo.PlayerRoleId == 0uL)
                {
                    roleId = MeVo.instance.Id;
                }
                else
                {
                    roleId = this.currentTrumpVo.PlayerRoleId;
                }
                ChatControl.Instance.ReqParise(roleId, 2, this.currentTrumpVo.pTrump.id);
            }
        }

        /// <summary>
        /// Only acts on UPDATE_PRAISE events whose first element is 2. The code test is evaluated
        /// first, so praiseArgs is indexed only for that code, and the second element is looked up
        /// as a companion instance Id.
        /// </summary>
        private void DataHandlerParm(object sender, int code, object param)
        {
            uint[] praiseArgs = param as uint[];
            TrumpVo trumpVo = null;
            if (code == ChatMode.Instance.UPDATE_PRAISE && praiseArgs[0] == 2u)
            {
                trumpVo = TrumpMode.Instance.GetTrumpById(praiseArgs[1]);
            }
        }
    }
}
