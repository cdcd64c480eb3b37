/*
 * A VIP panel that lets the player page through VIP levels and shows, for the level on screen, its
 * gift items, a rotatable preview model, the privilege text, the limited-shop price with a buy
 * button, and the player's progress toward the next level. OpenView stores an optional starting
 * level. After opening, updateVipInfo picks the level to show and calls updateVipDescription, the
 * central refresh that reloads the model, rebuilds the gift slots, lays out the text and sets the
 * buy state. The field _showVipGiftLevel is the shared current level: the arrows, tabs, data
 * events and model callbacks all read or change it. Model loads finish asynchronously, so each
 * callback compares the level captured at request time with the current one and discards results
 * that are stale or that arrive after the view has closed.
 */
namespace Assets.Scripts.com.game.module.VIP
{
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module;
    using global::com.game.module.Mall;
    using global::com.game.module.login;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.game.utils;
    using global::com.game.vo;
    using global::com.net.debug;
    using global::com.elrinia.bases.controller;
    using global::com.elrinia.bases.display;
    using global::com.elrinia.bases.display.character;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Trump;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using global::com.game.module.effect;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

    /// <summary>
    /// Init finds every widget by its child path and wires the click handlers; HandleAfterOpenView
    /// then fills them for the chosen level, and data events from VIPModel and MallMode trigger
    /// later refreshes.
    /// </summary>
    public class VIPView : BaseView<VIPView>
    {
        private Button btnClose;

        /// <summary>
        /// Level currently displayed. showGiftVo looks up its gift row, the arrows step it, and the
        /// model callbacks compare it with the level they captured to detect stale loads. Init sets
        /// it to 1 and updateVipInfo replaces it.
        /// </summary>
        private uint _showVipGiftLevel;

        private Button btnPay;

        private uint currentShownVipLevel = 1;
        private UILabel lblBottomVipLevel;
        private UILabel lblRechargeTips;
        private UILabel lblExpProgressValue;
        private UILabel lblPrice1;
        private UILabel lblPrice2;
        private UISprite spriteBuy;
        private UISlider vipExpSplider;
        private UILabel lblArrowTxtLeft;
        private UILabel lblArrowTxtRight;
        /// <summary>
        /// Marker on the buy button, shown only when the displayed level's limited good can be
        /// bought; lefthhhd and righthhhd mark the arrows when such a good lies on that side (see
        /// CheckArrowHHHd).
        /// </summary>
        private GameObject hhhd;
        private GameObject lefthhhd;
        private GameObject righthhhd;
        private UILabel lblTopTitleLevel;
        private Button btnLeftArrow;
        private Button btnRightArrow;
        public Button btnGet;
        /// <summary>
        /// Highest VIP level: the count of VIP info rows minus one. The right arrow hides at this
        /// level, and the "maxed" text replaces the progress bar when the player's vip equals it.
        /// </summary>
        private int vipCount;
        /// <summary>
        /// The eight gift slots bound in Init from right/items/item1 to item8, in that order.
        /// </summary>
        private List<ItemContainer> items;
        /// <summary>
        /// Level passed to OpenView; 0 means show the player's own VIP level.
        /// </summary>
        private uint openVipLevel;
        private GameObject vipBackGround;
        /// <summary>
        /// Reset whenever a new model is requested; Update sets the new cloth object's layer once,
        /// then sets this flag so the layer is not set again.
        /// </summary>
        private bool initAnimator;
        private SpinWithMouse spin;
        private UILabel labWeaponName;
        private UISprite bg, bg1;
        private UILabel vip_Label;
        private GameObject vip_privilege_reward;
        private GameObject textObjMode;
        private UIScrollView vip_privilege_scrollview;
        /// <summary>
        /// Local position of the first privilege line; each further line is placed below the
        /// previous one by that line's height plus 5.
        /// </summary>
        private Vector3 textStartPoint;
        private Button btn_privilege_close;
        private Button btn_vip1;
        private UISprite itemBg;
        private UISprite priceIcon1;
        private UISprite priceIcon2;
        private GameObject weapon;
        private UIToggle Tog1;
        private UIToggle Tog2;
        private GameObject tog1Go, tog2Go;
        private GameObject priceGo;
        /// <summary>
        /// Twelve children right/allLabel/1 to 12. Their names are parsed as numbers, and only the
        /// one equal to the shown level stays active.
        /// </summary>
        private GameObject[] allLabel = new GameObject[12];
        /// <summary>
        /// Destroyed and nulled in HandleBeforeCloseView.
        /// </summary>
        private GameObject _bodyEffect;
        /// <summary>
        /// Job-specific wardrobe id for model types 1 and 2. It is passed in different CreateRole
        /// argument positions for the two types.
        /// </summary>
        public static uint wingId=0;
        public RoleDisplay RoleModel;
        private PetDisplay petModel;
        private MonsterDisplay MonModel;
        /// <summary>
        /// Id of the fight-awake row requested for model type 6; CreateMode looks the row up again
        /// with it to read the scale.
        /// </summary>
        private uint NowFightID;
        /// <summary>
        /// Object created for model type 6. It is destroyed before a replacement is made, both in
        /// loadWeaponModel and in CreateMode.
        /// </summary>
        private GameObject curMode;
        private GameObject roleBackground;

        public VIPView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/VIP/VIPView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 10;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override bool IsNeedGC
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// After the base collection, the texture on the material of the atlas used by right/bg is
        /// cleared.
        /// </summary>
        protected override void GC()
        {
            base.GC();
            //防止被挡在VIP界面下面的时候被回收
            UIAtlas atlas = FindInChild<UISprite>("right/bg").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Looked up on every access, so it always follows _showVipGiftLevel. It is null when no
        /// gift row exists, and loadWeaponModel and initItems then return without doing anything.
        /// </summary>
        private SysVipGiftVo showGiftVo
        {
            get
            {
                return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(_showVipGiftLevel);
            }
        }

        /// <summary>
        /// Order matters here: items must be filled and _showVipGiftLevel set before initItems
        /// runs, and the toggle handlers depend on widgets bound earlier in this method.
        /// </summary>
        protected override void Init()
        {
            priceGo = FindChild("right/price");
            this.lblPrice1 = this.FindInChild<UILabel>("right/price/old_price");
            this.lblPrice2 = this.FindInChild<UILabel>("right/price/cur_price");
            priceIcon1 = this.FindInChild<UISprite>("right/price/old_price/icon");
            priceIcon2 = this.FindInChild<UISprite>("right/price/cur_price/icon");
            this.btnPay = this.FindInChild<Button>("vip_exp_panel/btn_join");
            this.btnPay.onClick = onPayClick;
            this.lblBottomVipLevel = this.FindInChild<UILabel>("vip_exp_panel/vip_level");
            vipBackGround = FindChild("vip_exp_panel/background").gameObject;
            this.lblRechargeTips = this.FindInChild<UILabel>("vip_exp_panel/recharge_tips");
            this.lblExpProgressValue = this.FindInChild<UILabel>("vip_exp_panel/exp_progress_bar/progress_value");
            this.vipExpSplider = this.FindInChild<UISlider>("vip_exp_panel/exp_progress_bar");
            this.lblArrowTxtLeft = this.FindInChild<UILabel>("btn_left_arrow/left_arrow_txt");
            this.lblArrowTxtRight = this.FindInChild<UILabel>("btn_right_arrow/right_arrow_txt");
            this.lblTopTitleLevel = this.FindInChild<UILabel>("top_title/vip_level");
            this.vip_privilege_reward = this.FindChild("vip_privilege_reward");
            vip_privilege_scrollview = this.FindInChild<UIScrollView>("vip_privilege_reward/Scroll View");
            this.textObjMode = FindChild("vip_privilege_reward/Scroll View/text");
            // Fixed start point inside the scroll view used by the layout loop in
            // updateVipDescription.
            this.textStartPoint = new Vector3(-116, 99);
            this.btn_privilege_close = this.FindInChild<Button>("vip_privilege_reward/btn_Close");
            btn_privilege_close.onClick = o => this.vip_privilege_reward.SetActive(false);
            vip_privilege_reward.SetActive(false);
            this.btn_vip1 = this.FindInChild<Button>("vip_privilege/btn_vip1");
            btn_vip1.onClick = e => this.vip_privilege_reward.SetActive(true);

            items = new List<ItemContainer>();
            // AddMissingComponent adds an ItemContainer only if the slot lacks one; initContainer
            // is called on every slot before use.
            for (int i = 1; i <= 8; i++)
            {
                GameObject itemGo = FindChild("right/items/item" + i);
                ItemContainer item = itemGo.AddMissingComponent<ItemContainer>();
                item.initContainer();
                items.Add(item);
            }
            btnLeftArrow = this.FindInChild<Button>("btn_left_arrow");
            // The prefix decrement and increment change the shared field before the refresh, so
            // the refresh and the stale-load checks see the new level. updateVipDescription hides
            // the left arrow at level 1 and the right arrow at vipCount, which keeps clicks within
            // 1..vipCount.
            btnLeftArrow.onClick = go => updateVipDescription((byte)--_showVipGiftLevel);
            btnRightArrow = this.FindInChild<Button>("btn_right_arrow");
            btnRightArrow.onClick = go => updateVipDescription((byte)++_showVipGiftLevel);
            this.spriteBuy = this.FindInChild<UISprite>("right/buy");
            btnClose = this.FindInChild<Button>("btn_guanbi");
            btnClose.onClick = go => CloseView();

            // Example: with 16 VIP info rows, covering levels 0 to 15, vipCount is 15.
            vipCount = BaseDataMgr.instance.GetDicByType<SysVipInfoVo>().Values.Count - 1; // 0 为空

            weapon = FindChild("left/weapon");
            labWeaponName = this.FindInChild<UILabel>("left/name");
            itemBg = this.FindInChild<UISprite>("left/item");
            roleBackground = FindChild("left/weapon/background");
            btnGet = this.FindInChild<Button>("right/btn_pay");

            hhhd = FindChild("right/btn_pay/hhhd");
            hhhd.SetActive(false);
            lefthhhd = FindChild("btn_left_arrow/hhhd");
            righthhhd = FindChild("btn_right_arrow/hhhd");
            lefthhhd.SetActive(false);
            righthhhd.SetActive(false);
            bg = FindInChild<UISprite>("right/bg");
            bg1 = FindInChild<UISprite>("right/bg1");
            vip_Label = FindInChild<UILabel>("right/vip_label");
            // The first gift row is used until updateVipInfo picks the real level after opening.
            _showVipGiftLevel = 1;
            initItems();
            Singleton<MallControl>.Instance.RequestFirstPayInfo();
            // The top-up button is visible only when LoginMode reports payment as opened.
            btnPay.SetActive(Singleton<LoginMode>.Instance.PaymentOpened);
            spin = FindInChild<SpinWithMouse>("left/weapon/weaponbg");
            tog1Go = FindChild("right/items");
            tog2Go = vip_privilege_reward;
            Tog1 = FindInChild<UIToggle>("right/1");
            Tog2 = FindInChild<UIToggle>("right/2");
            // Selecting the first tab redraws the current level, then shows the item grid and
            // price and hides the privilege panel; tog2Go is the same object as
            // vip_privilege_reward.
            Tog1.onStateChange = o =>
            {
                if (o)
                {
                    updateVipDescription((byte)_showVipGiftLevel);
                    tog1Go.gameObject.SetActive(true);
                    priceGo.SetActive(true);
                    tog2Go.gameObject.SetActive(false);
                }
            };
            // The second tab hides the gift grid, price, buy button and sold-out sprite.
            // UpdateVipMallByVipLevel also checks Tog2.value, so later refreshes keep the button
            // hidden while this tab is on.
            Tog2.onStateChange = s =>
            {
                if (s)
                {
                    tog1Go.gameObject.SetActive(false);
                    btnGet.SetActive(false);
                    priceGo.SetActive(false);
                    NGUITools.SetActive(spriteBuy, false);
                    tog2Go.gameObject.SetActive(true);
                }
            };
            // The toggle has not started yet, so this only marks the first tab; its onStateChange
            // runs when the toggle starts, after allLabel below is filled.
            Tog1.value = true;
            // The names "1" to "12" are read back with Int32.Parse in UpdateVipMallByVipLevel, so
            // every child must be named with a plain number.
            for (int i = 0; i < 12; i++)
            {
                allLabel[i] = FindChild("right/allLabel/" + (i + 1));
            }
        }

        /// <summary>
        /// loadWeaponModel runs for the current field value first. updateVipInfo may then change
        /// the level and load again; the first load's callback sees the changed level and discards
        /// its object.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetLayer(FindChild("vip_privilege_reward"), LayerMask.NameToLayer("TopUI"));
            loadWeaponModel();
            Singleton<VIPModel>.Instance.vipClicked = true;
            Singleton<VIPModel>.Instance.IsOpenVipView = true;
            updateVipInfo();
            // Requests limit info for shop 3. updateHandler redraws when MallMode later reports
            // UPDATE_LIMIT_INFO.
            Singleton<MallMode>.Instance.ApplyLimitInfo(3, false);
        }

        /// <summary>
        /// Only the role and pet displays are freed here; the monster display and the type-6 object
        /// are released in loadWeaponModel and CreateMode.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (petModel != null)
            {
                petModel.Dispose();
                petModel = null;
            }
        }

        /// <summary>
        /// Chooses the preview by showGiftVo.model_type: 1 and 2 build the player's role with a
        /// job-specific wardrobe id, 3 a role on a mount, 4 a trump pet, 5 a monster, and 6 a
        /// fight-spirit object. Any other value leaves the old models cleared and the weapon node
        /// untouched.
        /// </summary>
        private void loadWeaponModel()
        {
            if (showGiftVo == null)
            {
                return;
            }
            ClearModel();
            // Lets Update re-layer the cloth of whichever role the new load produces.
            initAnimator = false;
            RoleModel = new RoleDisplay();
            petModel = new PetDisplay();
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (curMode != null)
            {
                UnityEngine.Object.Destroy(curMode);
            }
            // Captured so each async callback can tell whether the user moved to another level
            // meanwhile. Example: clicking the right arrow twice quickly starts two loads, and the
            // first one's object is destroyed when it arrives because the field has moved on.
            uint oldShowVipLevel = _showVipGiftLevel;
            // Mount previews set their own camera in LoadRoleCallBack2; HandleBeforeCloseView
            // restores the standard camera.
            if (showGiftVo.model_type != 3)
            {
                CameraManager.AdjustStandardModeCamera();
            }
            switch (showGiftVo.model_type)
            {
                case 1:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    // model holds one id per job, indexed job - 1, so job 2 reads model[1].
                    VIPView.wingId = showGiftVo.model[MeVo.instance.job - 1];
                    SysWardrobeVo skin = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = skin.name;

                    // When the player has a relic model, its id takes the place of WeaponId and
                    // the last CreateRole argument becomes true.
                    if (MeVo.instance.RelicModelId == 0)
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, 0, wingId, 0, delegate(GameObject go)
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null)
                            {
                                GameObject.Destroy(go);
                            }
                            else
                            {
                                this.LoadRoleCallBack(go);
                            }
                        }, 1, false, false);
                    }
                    else
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, 0, wingId, 0, delegate(GameObject go)
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null)
                            {
                                GameObject.Destroy(go);
                            }
                            else
                            {
                                this.LoadRoleCallBack(go);
                            }
                        }, 1, false, true);
                    }
                    break;
                // Same flow as type 1, but the wardrobe id goes in the fashion position and the
                // wing position gets 0.
                case 2:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    VIPView.wingId = showGiftVo.model[MeVo.instance.job - 1];
                    SysWardrobeVo dress = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = dress.name;

                    if (MeVo.instance.RelicModelId == 0)
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, wingId, 0, 0, 0, delegate(GameObject go)
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null)
                            {
                                GameObject.Destroy(go);
                            }
                            else
                            {
                                this.LoadRoleCallBack(go);
                            }
                        }, 1, false, false);
                    }
                    else
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, wingId, 0, 0, 0, delegate(GameObject go)
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null)
                            {
                                GameObject.Destroy(go);
                            }
                            else
                            {
                                this.LoadRoleCallBack(go);
                            }
                        }, 1, false, true);
                    }
                    break;
                // A plain role with no weapon, fashion or wing; its callback goes to
                // LoadRoleCallBack2, which frames the mount.
                case 3:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
                    labWeaponName.text = sysMount.name;
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate(GameObject go)
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            GameObject.Destroy(go);
                        }
                        else
                        {
                            this.LoadRoleCallBack2(go);
                        }
                    }, 1, false, false);
                    // The mount is applied right after CreateRole is requested, not inside its
                    // callback.
                    RoleModel.ChangeMount(showGiftVo.model[0], 1, 0, 0, true, false);
                    break;
                case 4:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(showGiftVo.model[0], 1);
                    labWeaponName.text = trumpVo.SysTrump.name;
                    // The callback must be set on the TrumpVo before CreatePet. Stale displays are
                    // disposed instead of shown.
                    trumpVo.ModelLoadCallBack = delegate(BaseDisplay go)
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            go.Dispose();
                        }
                        else
                        {
                            this.onTrumpModelLoadBack(go);
                        }
                    };
                    petModel = PetDisplay.CreatePet(trumpVo);
                    break;
                // The monster path has no level check in its callback; LoadMonsterCallback only
                // checks whether the view is still open.
                case 5:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    MonsterVo monster = new MonsterVo();
                    monster.Type = 400;
                    monster.isFast = true;
                    monster.monsterId = showGiftVo.model[0];
                    SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(showGiftVo.model[0]);
                    labWeaponName.text = monsterVo.name;
                    loadMonsterMode(monster);
                    break;
                case 6:
                    {
                        weapon.SetActive(true);
                        NGUITools.SetActive(itemBg, false);
                        SysFightAwakeVo awakeVo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(showGiftVo.model[0]);
                        labWeaponName.text = awakeVo.name;
                        // Stored so CreateMode, which only receives the object and a role display,
                        // can look the same row up again.
                        NowFightID = awakeVo.id;
                        DisplayCreater.CreateFightSpiritObj(awakeVo, new DisplayCreater.FightAssetFinish(CreateMode));
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Any earlier monster is disposed first, so the inner check always passes and the new
        /// display replaces it.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                monsterVo.ModelLoadCallBack = delegate(BaseDisplay dp)
                {
                    LoadMonsterCallback(dp, monsterVo);
                };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
            }
        }

        /// <summary>
        /// If the view has closed, the display is disposed. Otherwise it is placed under
        /// roleBackground on the Viewport layer with a fixed offset, scale and angle.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!this.IsOpened)
            {
                display.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            MonModel.GoBase.transform.parent = roleBackground.transform;
            NGUITools.SetLayer(MonModel.GoBase, LayerMask.NameToLayer("Viewport"));
            MonModel.GoBase.transform.localPosition = new Vector3(0, -60, 0);
            MonModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
            MonModel.GoBase.transform.localEulerAngles = new Vector3(4, 360, 5);

            // Removes the MonsterAiController from the monster's controller object, when one is
            // present.
            MonsterAiController MonsterAiController = MonModel.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != MonsterAiController)
                UnityEngine.Object.Destroy(MonsterAiController);
        }

        /// <summary>
        /// Receives the type-6 fight-spirit object. The previous RoleModel and curMode are released
        /// before the open check, so when the view has closed only the new object is destroyed and
        /// nothing is kept.
        /// </summary>
        private void CreateMode(GameObject go, RoleDisplay rm)
        {
            SysFightAwakeVo mInfo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(NowFightID);
            roleBackground.SetActive(true);
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            if (curMode != null)
            {
                UnityEngine.Object.Destroy(curMode);
            }
            if (!this.IsOpened)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            // The view now owns rm and go; the next loadWeaponModel or CreateMode releases them.
            RoleModel = rm;
            curMode = go;
            go.transform.parent = roleBackground.transform;
            go.transform.localPosition = new Vector3(0, -95, 0);
            go.transform.localScale = Vector3.one * mInfo.model_radio2;
            go.transform.localEulerAngles = new Vector3(0, 135, 0);
            if (go.GetComponent<Collider>() != null)
            {
                go.GetComponent<Collider>().enabled = false;
            }
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
            spin.target = go.transform;
        }

        /// <summary>
        /// The object is cast to PetDisplay before the open check. If the view has closed, the
        /// display is disposed; otherwise its TrumpVo drives the placement.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            PetDisplay petDisplay = (PetDisplay)go;
            if (!this.IsOpened)
            {
                go.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            petDisplay.GoBase.transform.parent = roleBackground.transform;
            TrumpVo newPetVo = petDisplay.GetMeVoByType<TrumpVo>();
            // The per-trump y offset is added to a base of -90; for example, an offset of 10 puts
            // the model at y = -80. The yaw comes from show_angle and the uniform scale from
            // model_radio2.
            int offsetY = TrumpView.ModelDisplayYOffset(newPetVo.SysTrump.id);
            petDisplay.GoBase.transform.localPosition = new Vector3(0, -90 + offsetY, 0);
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, newPetVo.SysTrump.show_angle,
                petDisplay.GoBase.transform.localRotation.z);
            petDisplay.GoBase.transform.localScale = new Vector3(newPetVo.SysTrump.model_radio2, newPetVo.SysTrump.model_radio2, newPetVo.SysTrump.model_radio2);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;

            ActionMgr actionMgr = petDisplay.GoCloth.GetComponent<ActionMgr>();
            if (actionMgr != null)
            {
                actionMgr.SetImmediately("arder1");
            }
        }

        /// <summary>
        /// Frames the mount preview: the camera is set at the view's z with a 25-degree tilt, the
        /// role is placed under roleBackground, and its "show" action starts. The check passes only
        /// when go is not null, so a closed view with a null go continues.
        /// </summary>
        public void LoadRoleCallBack2(GameObject go)
        {
            if (!this.IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            float x = 0f;
            float y = 0f;
            Vector3 pos = base.gameObject.transform.position;
            CameraManager.AdjustModeCamera(new Vector3(x, y, pos.z), new Vector3(25f, 0, 0));
            roleBackground.SetActive(true);
            if (this.RoleModel != null && this.RoleModel.GoBase != null)
            {
                this.spin.target = this.RoleModel.GoBase.transform;
                this.RoleModel.GoBase.transform.parent = this.roleBackground.transform;
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.GoBase.transform.localPosition = new Vector3(0f, -92f, 0f);
                this.RoleModel.GoBase.transform.localEulerAngles = new Vector3(0f, 215f, 0f);
                this.RoleModel.GoBase.transform.localScale = new Vector3(120f, 120f, 120f);
                this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                ActionMgr component = this.RoleModel.GoCloth.GetComponent<ActionMgr>();
                if (component != null)
                {
                    component.SetImmediately("show");
                }
                // Deactivates every child of GoCloth.
                for (int i = 0; i < this.RoleModel.GoCloth.transform.childCount; i++)
                {
                    this.RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Frames the role for model types 1 and 2 at a fixed position and a scale of 180, turned
        /// 180 degrees around the up axis. The spin widget turns GoBase's first child, not GoBase
        /// itself.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (!this.IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            this.roleBackground.SetActive(true);
            if (this.RoleModel != null && this.RoleModel.GoBase != null)
            {
                this.spin.target = this.RoleModel.GoBase.transform.GetChild(0);
                this.RoleModel.GoBase.transform.parent = this.roleBackground.transform;
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.GoBase.transform.localPosition = new Vector3(4, -100, -150);
                this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                this.RoleModel.GoBase.transform.localScale = new Vector3(180f, 180f, 180f);
                this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                ActionMgr component = this.RoleModel.GoCloth.GetComponent<ActionMgr>();
                if (component != null)
                {
                    component.CheckIsShowCityState(100, 1, false, 0);
                    component.SetImmediately("show");
                }
            }
        }

        /// <summary>
        /// Runs every frame but acts once per model load: on the first frame GoCloth exists, its
        /// hierarchy moves to the Mode layer.
        /// </summary>
        public override void Update()
        {
            if (!initAnimator &&
                RoleModel != null &&
                RoleModel.GoCloth != null)
            {
                NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
                initAnimator = true;
            }
        }

        /// <summary>
        /// The mount path changed the mode camera, so it is reset to standard before closing.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (_bodyEffect != null)
            {
                GameObject.Destroy(_bodyEffect);
                _bodyEffect = null;
            }

            CameraManager.AdjustStandardModeCamera();
        }

        public override void Clear()
        {
            base.Clear();
            this.ClearModel();
        }

        /// <summary>
        /// Background is chosen in bands of five by integer division: vip 0 to 4 gives
        /// VIP_background1, and 5 to 9 gives VIP_background2.
        /// </summary>
        private void UpdateVipSpriteByVIPLevel()
        {
            this.vipBackGround.gameObject.GetComponent<UISprite>().spriteName = "VIP_background" +
                ((MeVo.instance.vip / 5) + 1);
        }

        /// <summary>
        /// Picks the level to show, either openVipLevel or the model's vipLevel, then hands it to
        /// updateVipDescription. It returns early while the widgets are still unbound.
        /// </summary>
        public void updateVipInfo()
        {
            uint level = openVipLevel == 0 ? Singleton<VIPModel>.Instance.vipLevel : openVipLevel;
            if (lblBottomVipLevel == null)
            {
                return;
            }
            UpdateVipSpriteByVIPLevel();
            lblBottomVipLevel.text = level.ToString();

            // At the top level the tip shows the "maxed" word, the bar is full and the value text
            // is cleared; updateVipDescription then skips updateVipProgress, so these stay.
            if (MeVo.instance.vip == vipCount)
            {
                lblRechargeTips.color = ColorConst.Color1_color;
                lblRechargeTips.text = LanguageManager.GetWord("VIPView_100");
                vipExpSplider.value = 1;
                lblExpProgressValue.text = null;
            }

            // A level of 0 is shown as level 1.
            if (level == 0)
            {
                level = 1;
            }
            _showVipGiftLevel = level;
            updateVipDescription((byte)level);
        }

        /// <summary>
        /// Full redraw for one level. In order: reload the model, re-request first-pay info, parse
        /// the description, rebuild the gift slots, set the buy state, set the two info boxes, lay
        /// out the privilege lines, set the shop state and arrows, and finally update progress. The
        /// byte parameter can hold levels up to 255.
        /// </summary>
        private void updateVipDescription(byte vipLevel)
        {
            loadWeaponModel();
            Singleton<MallControl>.Instance.RequestFirstPayInfo();
            SysVipInfoVo vo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);

            // Each newline-separated line of the description becomes one label in the privilege
            // scroll view.
            string[] vipdesc = vo.describe.Split(new char[] { '\n' });

            // True when the model's awardState list holds this level.
            bool isAlreadyGet = false;
            foreach (byte awardVipLevel in Singleton<VIPModel>.Instance.awardState)
            {
                if (awardVipLevel == vipLevel)
                {
                    isAlreadyGet = true;
                    break;
                }
            }
            initItems();
            // UpdateVipMallByVipLevel, called further down in this method, sets btnGet's active
            // and enabled state again from the shop data, so that call decides the final state.
            if (Singleton<VIPModel>.Instance.exp < vo.exp)
            {
                btnGet.SetActive(true);
                btnGet.isEnabled = false;
            }
            else
            {
                if (MeVo.instance.vip >= _showVipGiftLevel && !isAlreadyGet && Singleton<VIPModel>.Instance.exp >= vo.exp)
                {
                    btnGet.SetActive(true);
                    btnGet.isEnabled = true;
                }
                else if (MeVo.instance.vip >= _showVipGiftLevel && isAlreadyGet && Singleton<VIPModel>.Instance.exp >= vo.exp)
                {
                    btnGet.isEnabled = false;
                    btnGet.SetActive(false);
                }
            }

            // display_id supplies the sprite suffixes of the two info boxes, and each box's
            // bg_desc label gets the matching display_des text.
            bg.spriteName = "vipinfo_" + vo.display_id[0];
            NGUITools.FindChild(bg.gameObject, "bg_desc").GetComponent<UILabel>().text = vo.display_des1;
            bg1.spriteName = "vipinfo_" + vo.display_id[1];
            NGUITools.FindChild(bg1.gameObject, "bg_desc").GetComponent<UILabel>().text = vo.display_des2;
            vip_Label.text = "VIP" + vipLevel.ToString() + LanguageManager.GetWord("VIPView_1100");

            // Including inactive labels lets ones hidden by an earlier, longer description be
            // reused.
            UILabel[] scrollViewLabel = vip_privilege_scrollview.GetComponentsInChildren<UILabel>(true);
            Vector3 localPos = this.textStartPoint;
            // Runs over the larger of the line count and the label count. Labels are reused by
            // index, new ones are cloned from textObjMode when there are more lines, and labels
            // for empty lines or beyond the last line are hidden. Example: 3 lines and 5 labels
            // fill labels 0 to 2 and hide 3 and 4.
            for (int i = 0; i < vipdesc.Length || i < scrollViewLabel.Length; ++i)
            {
                if (i < vipdesc.Length)
                {
                    String txt = vipdesc[i];
                    if (!string.IsNullOrEmpty(txt))
                    {
                        UILabel item;
                        if (i < scrollViewLabel.Length)
                        {
                            item = scrollViewLabel[i];
                        }
                        else
                        {
                            // New clones go under the scroll view, so the next refresh finds them
                            // with GetComponentsInChildren.
                            item = GameObject.Instantiate(textObjMode).GetComponent<UILabel>();
                            item.transform.parent = this.vip_privilege_scrollview.transform;
                        }
                        item.text = txt;
                        item.MakePixelPerfect();//大小自适应
                        item.transform.localPosition = localPos;
                        item.transform.localScale = Vector3.one;
                        item.gameObject.GetComponent<BoxCollider>().size = new Vector3(320, item.height, 0);
                        // Example: the first line sits at y = 99; if it is 20 pixels tall, the
                        // next line goes to y = 74.
                        localPos.y -= item.height + 5;
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (i < scrollViewLabel.Length)
                        {
                            scrollViewLabel[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Reached only when i is past the last line but still within the existing
                    // labels.
                    scrollViewLabel[i].gameObject.SetActive(false);
                }
            }
            // Called after the layout so the view starts from the top of the new content.
            this.vip_privilege_scrollview.ResetPosition();

            // Uses the same five-level banding as UpdateVipSpriteByVIPLevel, but for the displayed
            // level rather than the player's.
            NGUITools.FindChild(vip_privilege_reward, "background").gameObject.GetComponent<UISprite>().spriteName =
                "VIP_background" + ((vipLevel / 5) + 1);
            NGUITools.FindChild(vip_privilege_reward, "vip_level").GetComponent<UILabel>().text = vipLevel.ToString();

            UpdateVipRightView(vipLevel);

            lblTopTitleLevel.text = "VIP" + vipLevel.ToString() + LanguageManager.GetWord("VIPView_400");
            // The left arrow exists only above level 1 and the right one only below vipCount; each
            // is labelled with the neighbouring level.
            if (vipLevel > 1)
            {
                btnLeftArrow.SetActive(true);
                lblArrowTxtLeft.text = "VIP" + (vipLevel - 1).ToString() + LanguageManager.GetWord("VIPView_500");
            }
            else
            {
                btnLeftArrow.SetActive(false);
            }

            if (vipLevel < vipCount)
            {
                btnRightArrow.SetActive(true);
                lblArrowTxtRight.text = "VIP" + (vipLevel + 1).ToString() + LanguageManager.GetWord("VIPView_600");
            }
            else
            {
                btnRightArrow.SetActive(false);
            }
            // A pending updateCallback runs once, only if btnGet ended up active, and is then
            // cleared.
            if (btnGet.gameObject.activeSelf && updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
            // Skipped at the top level so the "maxed" text set by updateVipInfo stays.
            if (MeVo.instance.vip != vipCount)
            {
                updateVipProgress(vipLevel);
            }
        }

        /// <summary>
        /// Only the shop state is drawn for the right side.
        /// </summary>
        private void UpdateVipRightView(byte vipLevel)
        {
            UpdateVipMallByVipLevel(vipLevel);
        }

        /// <summary>
        /// Lights the arrow markers. Shop 3's limited list is read with index i meaning level i +
        /// 1, the same mapping UpdateVipMallByVipLevel uses. A good counts as buyable when the
        /// player's vip reaches its vipLimit and it is not sold out; count 0 with a nonzero sum
        /// means sold out, and a sum of 0 never does.
        /// </summary>
        private void CheckArrowHHHd(int curLvl)
        {
            bool toggleRight = false;
            bool toggleLeft = false;
            if (!Singleton<MallMode>.Instance.limit.ContainsKey(3))
            {
                toggleLeft = toggleRight = false;
            }
            else
            {
                bool reachLimitLevel = false;
                bool isSellOut = false;
                // Left scans the levels below curLvl, clamped to the list length; right scans from
                // index curLvl to the end, which are the levels above. Example: curLvl 3 checks
                // indices 0 and 1 on the left and starts at index 3 on the right.
                var limitList = Singleton<MallMode>.Instance.getPlimitgoods(3);
                //checkleft
                var leftSum = Math.Min(curLvl - 1, limitList.Count);
                for (int i = 0; i < leftSum; i++)
                {
                    var go = limitList[i];
                    reachLimitLevel = MeVo.instance.vip >= go.vipLimit;
                    isSellOut = go.count == 0 && go.sum != 0;
                    if (reachLimitLevel && (!isSellOut))
                    {
                        toggleLeft = true;
                        break;
                    }
                }
                //checkRight
                for (int i = curLvl; i < limitList.Count; i++)
                {
                    var go = limitList[i];
                    reachLimitLevel = MeVo.instance.vip >= go.vipLimit;
                    isSellOut = go.count == 0 && go.sum != 0;
                    if (reachLimitLevel && (!isSellOut))
                    {
                        toggleRight = true;
                        break;
                    }
                }
            }

            lefthhhd.SetActive(toggleLeft);
            righthhhd.SetActive(toggleRight);
        }

        /// <summary>
        /// Shows the price and buy state of the limited good at index vipLevel - 1 in shop 3.
        /// Without limit data for shop 3, or when the list is shorter than vipLevel, both flags
        /// stay false, so the button shows disabled.
        /// </summary>
        private void UpdateVipMallByVipLevel(byte vipLevel)
        {
            CheckArrowHHHd(vipLevel);
            bool sellOut = false;
            bool reachVipLevel = false;
            var mode = Singleton<MallMode>.Instance;
            // Empty branch: no limit data means no price update and no new click handler.
            if (!mode.limit.ContainsKey(3))
            {
            }
            else
            {
                var limitList = mode.getPlimitgoods(3);
                if (limitList.Count >= vipLevel)
                {
                    PLimitGoods plGoods = limitList[vipLevel - 1];
                    lblPrice1.text = plGoods.value.ToString();
                    lblPrice2.text = plGoods.price.ToString();
                    string iconName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
                    priceIcon2.spriteName = priceIcon1.spriteName = iconName;
                    reachVipLevel = MeVo.instance.vip >= plGoods.vipLimit;
                    sellOut = plGoods.count == 0 && plGoods.sum != 0;
                    // The handler captures this level's good and checks the VIP requirement again
                    // at click time before buying one unit.
                    btnGet.onClick = obj =>
                    {
                        if (MeVo.instance.vip < plGoods.vipLimit)
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("MallVipView_300"));
                            return;
                        }
                        mode.ApplyBuyGoods(3, plGoods.id, 1);
                    };
                }
            }
            // Final state: reached and not sold out means an active, enabled button with its
            // marker; reached and sold out hides the button and shows the sold-out sprite; not
            // reached shows the button disabled.
            btnGet.SetActive(reachVipLevel && !sellOut);
            hhhd.SetActive(reachVipLevel && !sellOut);
            btnGet.isEnabled = true;
            if (reachVipLevel && sellOut)//触发卖光
            {
                NGUITools.SetActive(spriteBuy, true);
            }
            else
            {
                NGUITools.SetActive(spriteBuy, false);
            }

            if (!reachVipLevel)//未达到VIP等级
            {
                btnGet.SetActive(true);
                btnGet.isEnabled = false;
            }
            // The privilege tab always hides the button and the sold-out sprite, overriding the
            // cases above.
            if (Tog2.value == true)
            {
                btnGet.SetActive(false);
                NGUITools.SetActive(spriteBuy, false);
            }
            // Levels above 12 leave every label hidden.
            for (int i = 0; i < allLabel.Length; ++i)
            {
                if (Int32.Parse(allLabel[i].name) == vipLevel)
                {
                    allLabel[i].SetActive(true);
                }
                else
                {
                    allLabel[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Queues every item of the displayed gift for the player's job into the new-items alert,
        /// with its count, then completes the alert and hides the button. It parses the gift the
        /// same way initItems does.
        /// </summary>
        public void updateAwardState()
        {
            SysItemVo v = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]);
            string[] valuesString = StringUtils.GetValueListFromString3(v.other);

            string itemstr = valuesString[MeVo.instance.job - 1];
            int[][] item = StringUtils.GetArrayStringToInt2(itemstr);
            for (int i = 0; i < items.Count; i++)
            {
                ItemContainer c = items[i];
                if (item.Length > i)
                {
                    uint itemid = (uint)item[i][0];
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(itemid, (uint)item[i][1], 1);
                }
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            btnGet.SetActive(false);
        }

        /// <summary>
        /// Every view is closed before the mall opens.
        /// </summary>
        private void onPayClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<MallMainView>.Instance.OpenView();
        }

        /// <summary>
        /// Both models raise dataUpdated with a sender and a code; updateHandler tells them apart
        /// by sender.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated += updateHandler;
            Singleton<MallMode>.Instance.dataUpdated += updateHandler;
        }

        /// <summary>
        /// Removes exactly the two handlers RegisterUpdateHandler adds.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated -= updateHandler;
            Singleton<MallMode>.Instance.dataUpdated -= updateHandler;
        }

        /// <summary>
        /// A VIPModel code of 1 redraws from the player's level. MallMode limit or buy updates
        /// redraw the level already shown.
        /// </summary>
        public void updateHandler(object sender, int code)
        {
            if (Singleton<VIPModel>.Instance == sender)
            {
                if (code == 1)
                {
                    updateVipInfo();
                }
            }
            else if (Singleton<MallMode>.Instance == sender)
            {
                // initItems also runs inside updateVipDescription, so this second call repeats the
                // slot fill.
                if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
                {
                    this.updateVipDescription((byte)this._showVipGiftLevel);
                    this.initItems();
                }
                else if (code == Singleton<MallMode>.Instance.UPDATE_BUY_INFO)//购买成功
                {
                    StatisLog.SendNewbieStep(10420);
                    updateVipDescription((byte)_showVipGiftLevel);
                    initItems();
                }
            }
        }

        /// <summary>
        /// Shows how much experience remains to the next level above the player's own. Example: the
        /// player is at level 2 with 300 exp and is viewing level 1, so the target becomes 3; if
        /// level 3 needs 500, the tip shows 200, the slider is 0.6 and the value reads 300/500.
        /// </summary>
        private void updateVipProgress(byte vipLevel)
        {
            uint exp = Singleton<VIPModel>.Instance.exp;
            uint lvl = Singleton<VIPModel>.Instance.vipLevel;
            // Viewing the player's own level or a lower one always measures toward the player's
            // level plus one.
            if (vipLevel <= lvl)
            {
                vipLevel = (byte)(lvl + 1);
            }
            SysVipInfoVo vo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);
            // The tip shows the difference and the slider shows exp divided by the target's exp;
            // the text uses NGUI colour tags.
            uint diffExp = (uint)vo.exp - exp;
            uint sPoint = diffExp;
            float factor = (float)exp / vo.exp;
            lblRechargeTips.color = ColorConst.WHITE_COLOR;
            lblRechargeTips.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("VIPView_900")) +
                string.Format("[4958c5]{0}[-]", sPoint) +
                string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("VIPView_1000") + vipLevel);
            vipExpSplider.value = factor;
            lblExpProgressValue.text = string.Format("{0}/{1}", exp, vo.exp);
        }

        /// <summary>
        /// The level is stored before base.OpenView so updateVipInfo can read it after the view
        /// opens.
        /// </summary>
        public void OpenView(uint openVipLevel = 0)
        {
            Singleton<MallControl>.Instance.RequestFirstPayInfo();
            this.openVipLevel = openVipLevel;
            base.OpenView();
        }

        /// <summary>
        /// Fills the eight slots from the displayed gift: reward[0]'s item carries a per-job string
        /// in other, the entry at job - 1 is parsed into [id, count] pairs, and slots beyond the
        /// pair count are hidden.
        /// </summary>
        private void initItems()
        {
            if (showGiftVo == null)
            {
                return;
            }
            SysItemVo v = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]);
            string[] valuesString = StringUtils.GetValueListFromString3(v.other);

            string itemstr = valuesString[MeVo.instance.job - 1];
            int[][] item = StringUtils.GetArrayStringToInt2(itemstr);
            for (int i = 0; i < items.Count; i++)
            {
                ItemContainer c = items[i];
                if (item.Length > i)
                {
                    c.SetActive(true);
                    c.setTipsActive(true);
                    c.setGoods((uint)item[i][0]);
                    c.updateGoodsSprite(true);
                    c.setItemCount((uint)item[i][1]);
                    // Each filled slot is scaled to 0.9 and gets an effect by item colour.
                    c.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    createItemEffect(c);
                    // Only for gift rows with level 0, equipment items get a fixed per-job
                    // attribute table for jobs 1 to 3. Other jobs keep the empty array, and the
                    // Length check skips them.
                    if (showGiftVo.level == 0 && c.IsEquip == true)
                    {
                        int[,] appraiseAttrs = new int[0, 0];
                        int Job = MeVo.instance.job;
                        if (Job == 1)
                        {
                            appraiseAttrs = new int[,]
                            {
                            {4,0,198,4},
                            {18,0,99,4},
                            {27,0,149,4},
                            {13,2,400,5},
                            {11,2,400,5}
                            };
                        }
                        else if (Job == 2)
                        {
                            appraiseAttrs = new int[,]
                            {
                            {6,0,198,4},
                            {19,0,99,4},
                            {28,0,149,4},
                            {13,2,400,5},
                            {11,2,400,5}
                            };
                        }
                        else if (Job == 3)
                        {
                            appraiseAttrs = new int[,]
                            {
                            {4,0,198,4},
                            {18,0,99,4},
                            {29,0,149,4},
                            {13,2,400,5},
                            {11,2,400,5}
                            };
                        }
                        if (appraiseAttrs.Length > 0)
                        {
                            SetEquipAppraiseAttr(c.GoodsInfo.equip[0], appraiseAttrs);
                        }
                    }
                }
                else
                {
                    c.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each row of attrs becomes one appraise attribute appended to the equip: column 0 is the
        /// type, a nonzero column 1 marks a percentage, column 2 is the value and column 3 the
        /// colour.
        /// </summary>
        private void SetEquipAppraiseAttr(PEquip equip, int[,] attrs)
        {
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                PEquipAppraise appraiseAttr = new PEquipAppraise();
                appraiseAttr.type = (byte)attrs[i, 0];
                appraiseAttr.isPerc = (attrs[i, 1] == 0 ? false : true);
                appraiseAttr.val = (uint)attrs[i, 2];
                appraiseAttr.color = (byte)attrs[i, 3];
                equip.appraiseAttr.Add(appraiseAttr);
            }
        }

        /// <summary>
        /// Replaces the slot's "effect" child with one chosen by item colour; colours outside 2 to
        /// 7 get no new effect. The old child is removed at once and again when the asset arrives,
        /// since another load may have attached one meanwhile.
        /// </summary>
        private void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                string effectUrl = string.Empty;
                int itemColor;
                // Items without an ItemVo take their colour from EquipVo.
                if (item.ItemVo == null)
                {
                    itemColor = item.EquipVo.color;
                }
                else
                {
                    itemColor =item.ItemVo.color;
                }
                switch (itemColor)
                {
                    case 2:
                        effectUrl = "30045";
                        break;
                    case 3:
                        effectUrl = "30046";
                        break;
                    case 4:
                        effectUrl = "30047";
                        break;
                    case 5:
                        effectUrl = "30048";
                        break;
                    case 6:
                        effectUrl = "30049";
                        break;
                    case 7:
                        effectUrl = "30050";
                        break;
                }
                GameObject effect = NGUITools.FindChild(item.gameObject, "effect");
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                }
                if (!string.IsNullOrEmpty(effectUrl))
                {
                    string path = UrlUtils.GetUIEffectUrl(effectUrl);
                    AssetManager.Instance.LoadAsset<GameObject>(path, prefab =>
                    {
                        // Ignored after the view closes or when the prefab failed to load.
                        if (this.IsOpened && prefab != null)
                        {
                            effect = NGUITools.FindChild(item.gameObject, "effect");
                            if (effect != null)
                            {
                                GameObject.Destroy(effect);
                                effect = null;
                            }

                            GameObject go = GameObject.Instantiate(prefab);
                            CommonEffectControler.DoGameObject(go, path);
                            // The effect's layer follows the view's own layer: Viewport when the
                            // view is on NGUI, TopUI otherwise.
                            switch (LayerMask.LayerToName(gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport")); break;
                                default:
                                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI")); break;
                            }

                            // The effect stays inactive while it is named, parented and scaled,
                            // and is activated only once it sits in place under the slot.
                            go.SetActive(false);
                            go.name = "effect";
                            go.transform.parent = item.transform;
                            go.transform.localPosition = Vector3.zero;
                            go.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
                            go.transform.localEulerAngles = Vector3.zero;
                            go.SetActive(true);
                        }
                    }, null, true, true, false);
                }
            }
        }

    }
}
