/*
 * Shows a first-pay reward panel. The left side holds a 3D preview whose kind comes from the gift
 * record's model_type, the right side holds a job-specific weapon preview, and up to six reward
 * slots are filled from a goods record's text data. Init finds the widgets and fills the slots.
 * HandleAfterOpenView then loads both previews and sets the claim button from
 * MallMode.firstPayStatus, and the model's dataUpdated event refreshes that button while the view
 * is open. Previews and item effects load asynchronously, so each callback checks that the view is
 * still open, or that the shown level is unchanged, before attaching to its parent.
 */
using System;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.login;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Trump;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Tips;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Mall
{
    /// <summary>
    /// Singleton view over BaseView. Both model slot pairs (RoleModel/petModel for the left side,
    /// RoleModel1/petModel1 for the right) are owned here and released in Clear.
    /// </summary>
    class FirstPayView : BaseView<FirstPayView>
    {
        /// <summary>
        /// Six reward slots built in Init from right/items/item1..item6, in that order; initItems
        /// fills them by index.
        /// </summary>
        private List<ItemContainer> items;
        private Vector3 modePoint;

        public override string url
        {
            get
            {
                return "UI/Mall/firstpayView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get { return true; }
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

        public override int panelID
        {
            get
            {
                return 311;
            }
        }

        /// <summary>
        /// Cleared on every loadWeaponModel call, so Update moves the next RoleModel.GoCloth to the
        /// "Mode" layer exactly once after it appears.
        /// </summary>
        private bool initAnimator = false;
        private GameObject weaponGo;
        private SpinWithMouse spin;
        private SpinWithMouse spin1;
        private UILabel labWeaponName;
        private UILabel labWeaponName1;
        private Button btnGet;
        /// <summary>
        /// Gift level the panel is showing. onGetClicked compares it with
        /// MallMode.nextipGiftVo.level, and the load callbacks capture it to detect that the shown
        /// level changed mid-load.
        /// </summary>
        private uint _showVipGiftLevel = 0;
        private Button btn_close;
        private GameObject obj;
        private GameObject _bodyEffect;
        private GameObject _bodyEffect1;
        public RoleDisplay RoleModel;
        private PetDisplay petModel;
        public RoleDisplay RoleModel1;
        private PetDisplay petModel1;
        /// <summary>
        /// Static, so it survives across view instances. Set only by model types 1 and 2 in
        /// loadWeaponModel; onPopTipsClicked reads whatever value was set last.
        /// </summary>
        public static uint wingId = 0;
        /// <summary>
        /// Overwritten per job in loadWeaponModel before RoleModel1 is created, so the initial
        /// value is never passed to CreateRole.
        /// </summary>
        private uint weaponId = 10031;
        private GameObject roleBackground;
        private GameObject roleBackground1;
        private bool isGetWeapon = false;
        /// <summary>
        /// Looks the record up on every access and always asks for id 0, whatever _showVipGiftLevel
        /// holds. initItems and loadWeaponModel return early when it is null.
        /// </summary>
        private SysVipGiftVo showGiftVo
        {
            get {
                return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(0);
            }
        }

        /// <summary>
        /// Runs once when the prefab is ready, before HandleAfterOpenView. The slot list must exist
        /// before initItems runs, so the shown level is reset to 0 first and initItems is called
        /// after it.
        /// </summary>
        protected override void Init()
        {
            obj = FindChild("right/weapon2/obj");
            btn_close = gameObject.FindInChild<Button>("btn_close");
            btn_close.onClick = onCloseClick;
            if (Singleton<MallMode>.Instance.nextipGiftVo != null)
            {
            }

            roleBackground = FindChild("left/weapon/background");
            roleBackground1 = FindChild("right/weapon2/background");

            btnGet = FindInChild<Button>("right/btn_pay");
            btnGet.onClick = onGetClicked;

            spin = FindInChild<SpinWithMouse>("left/weapon/weaponbg");
            spin1 = FindInChild<SpinWithMouse>("right/weapon2/weaponbg");
            labWeaponName = FindInChild<UILabel>("left/name");
            labWeaponName1 = FindInChild<UILabel>("right/name");

            items = new List<ItemContainer>();
            for (int i = 1; i <= 6; i++)
            {
                var item = FindChild("right/items/item" + i);
                // AddMissingComponent reuses an ItemContainer already on the slot, so reopening
                // the prefab does not stack components.
                var container = NGUITools.AddMissingComponent<ItemContainer>(item);
                container.initContainer();
                items.Add(container);
            }
            _showVipGiftLevel = 0;
            initItems();

            weaponGo = FindChild("left/weapon");
            // Puts the whole left preview branch on the TopUI layer; models attached later get
            // their own layer in the load callbacks and Update.
            NGUITools.SetLayer(FindChild("left/weapon"), LayerMask.NameToLayer("TopUI"));
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Closes GoodsView if it is open. It then loads the left preview (modelID 0) and the right
        /// preview (modelID 1) into their background nodes, and sets the button from the current
        /// pay status.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (Singleton<Com.Game.Module.Role.GoodsView>.Instance.IsOpened) {
                Singleton<Com.Game.Module.Role.GoodsView>.Instance.CloseView();
            }
            loadWeaponModel(roleBackground, 0);
            loadWeaponModel(roleBackground1, 1);
            SetButtonStatus();
        }

        /// <summary>
        /// Any status other than CANNOT or CANGET does nothing here. Example: status CANGET with
        /// next level 0 and shown level 0 claims the reward, while the same status with shown level
        /// 3 opens the mall instead.
        /// </summary>
        private void onGetClicked(GameObject go)
        {
            if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT || Singleton<MallMode>.Instance.nextipGiftVo.level != _showVipGiftLevel)
            {
                // With payment closed, only a message is shown and the view stays open;
                // SetButtonStatus gives the button a different label for this case but leaves it
                // clickable.
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    MessageManager.Show(LanguageManager.GetWord("FirstPayView_100"));
                    return;
                }
                Singleton<MallMainView>.Instance.OpenView();
                CloseView();
            }
            else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
            {
                // The cast to byte keeps only the low 8 bits of the level, so a level of 256 would
                // be sent as 0.
                Singleton<MallControl>.Instance.GetFirstPayReward((byte)Singleton<MallMode>.Instance.nextipGiftVo.level);
                // Shows a delayed waiting view tied to the button while the claim request is
                // pending, then closes this view without waiting for the reply.
                Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
                CloseView();
            }
        }

        private void onLeftClicked(GameObject go)
        {
            ShowNextReward(true);
        }

        private void onRightClicked(GameObject go)
        {
            ShowNextReward(false);
        }

        /// <summary>
        /// Steps one entry through MallMode.vipGiftLevels and reloads slots, button and both
        /// previews. Example: levels [0,3,6], shown 3, left gives index 0 and shows level 0. If the
        /// shown level is missing from the list, IndexOf gives -1, so right moves to index 0 and
        /// left returns.
        /// </summary>
        private void ShowNextReward(bool left)
        {
            int index = Singleton<MallMode>.Instance.vipGiftLevels.IndexOf(_showVipGiftLevel);
            index = left ? index - 1 : index + 1;
            // Out-of-range steps return before any state changes, so the ends of the list act as
            // stops rather than wrapping.
            if (index < 0 || index > Singleton<MallMode>.Instance.vipGiftLevels.Count - 1)
            {
                return;
            }
            _showVipGiftLevel = Singleton<MallMode>.Instance.vipGiftLevels[index];
            initItems();
            SetButtonStatus();
            loadWeaponModel(roleBackground, 0);
            loadWeaponModel(roleBackground1, 1);
        }

        /// <summary>
        /// Opens the goods tip for the static wingId.
        /// </summary>
        private void onPopTipsClicked(GameObject go)
        {
            Singleton<GoodsTipsView>.Instance.openViewByGoodsId(wingId, PopupRule.B_ManualRule);
        }

        /// <summary>
        /// Maps firstPayStatus to a label and enabled state. CANNOT and CANGET keep the button
        /// enabled; every other status disables it, which matches onGetClicked doing nothing for
        /// those states.
        /// </summary>
        private void SetButtonStatus()
        {
            if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT)
            {
                btnGet.label.text = LanguageManager.GetWord("FirstPayView_200");
                // Overrides the label just set when payment is closed; the button stays enabled so
                // onGetClicked can show the explanatory message.
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                }
                btnGet.isEnabled = true;
            }
            else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
            {
                btnGet.label.text = LanguageManager.GetWord("FirstPayView_400");
                btnGet.isEnabled = true;
            }
            else
            {
                btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
                btnGet.isEnabled = false;
            }
        }

        /// <summary>
        /// Disposes and nulls all four displays, so later null checks in Update and the load
        /// callbacks treat them as gone.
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
            if (RoleModel1 != null)
            {
                RoleModel1.Dispose();
                RoleModel1 = null;
            }
            if (petModel1 != null)
            {
                petModel1.Dispose();
                petModel1 = null;
            }
        }

        /// <summary>
        /// modelID 0 builds the left preview from showGiftVo.model_type; any other value builds the
        /// right, job-based weapon preview. The previous displays for the chosen side are disposed
        /// before new ones are made, so only the latest request owns that side.
        /// </summary>
        private void loadWeaponModel(GameObject parent, uint modelID = 0)
        {
            if (showGiftVo == null)
            {
                return;
            }
            initAnimator = false;
            if (modelID == 0)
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

                RoleModel = new RoleDisplay();
                petModel = new PetDisplay();
                // Captured per call so each callback can tell whether the shown level changed
                // while its model was loading.
                uint oldShowVipLevel = _showVipGiftLevel;
                // Cases 1 and 2 index model by job - 1 (job 1 reads model[0]), so model needs at
                // least job entries. Cases 3 and 4 read model[0]. Any other type loads nothing,
                // but the new empty displays stay assigned.
                switch (showGiftVo.model_type)
                {
                    case 1:
                        wingId = showGiftVo.model[MeVo.instance.job - 1];
                        SysWardrobeVo wvo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, wingId, 0, (go) =>
                        {
                            // A model finished for an older level is destroyed instead of being
                            // placed, so a slow load cannot replace the preview of the level now
                            // shown.
                            if (oldShowVipLevel != _showVipGiftLevel && go != null) {
                                UnityEngine.Object.Destroy(go);
                                return;
                            }
                            LoadRoleCallBack(go, parent);
                        }, 2, true);
                        break;
                    case 2:
                        wingId = showGiftVo.model[MeVo.instance.job - 1];
                        SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                        // Passes the same id as case 1, but in a different CreateRole argument
                        // position, and leaves case 1's wing argument at 0.
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, wingId, 0, 0, 0, (go) =>
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null) {
                                UnityEngine.Object.Destroy(go);
                                return;
                            }
                            LoadRoleCallBack(go, parent);
                        }, 2, true);
                        break;
                    case 3:
                        SysMount mountVo = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, (go) =>
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null) {
                                UnityEngine.Object.Destroy(go);
                                return;
                            }
                            LoadRoleCallBack2(go, parent);
                        }, 1, true);
                        // Applied right after CreateRole, outside the callback; the mount-specific
                        // placement happens in LoadRoleCallBack2.
                        RoleModel.ChangeMount(showGiftVo.model[0]);
                        break;
                    case 4:
                        // Builds a level-1 TrumpVo for model[0]. The callback is set before
                        // CreatePet so the load result reaches onTrumpModelLoadBack; a stale pet
                        // display is disposed, not destroyed.
                        TrumpVo tempTrumpVo = Com.Game.Module.Trump.TrumpLogic.CreateTrumpVo(showGiftVo.model[0], 1);
                        tempTrumpVo.isFast = true;
                        tempTrumpVo.ModelLoadCallBack = (go) =>
                        {
                            if (oldShowVipLevel != _showVipGiftLevel && go != null) {
                                go.Dispose();
                                return;
                            }
                            onTrumpModelLoadBack(go, parent);
                        };
                        // Replaces the empty PetDisplay created above with the one built from the
                        // TrumpVo.
                        petModel = PetDisplay.CreatePet(tempTrumpVo);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (RoleModel1 != null)
                {
                    RoleModel1.Dispose();
                    RoleModel1 = null;
                }
                if (petModel1 != null)
                {
                    petModel1.Dispose();
                    petModel1 = null;
                }
                if (RoleModel1 == null || RoleModel1.GoBase == null)
                {
                    // Job 1 and job 2 get their own weapon id and obj offset; every other job
                    // value falls to the default pair.
                    switch (MeVo.instance.job)
                    {
                        case 1:
                            weaponId = 10331;
                            obj.transform.localPosition = new Vector3(-4.7f, 72.4f, -116.6f);
                            break;
                        case 2:
                            weaponId = 20331;
                            obj.transform.localPosition = new Vector3(-12.4f, 59f, -81.5f);
                            break;
                        default:
                            weaponId = 30331;
                            obj.transform.localPosition = new Vector3(1f, 59f, -175f);
                            break;
                    }
                    RoleModel1 = new RoleDisplay();
                    // Unlike the left side, this callback has no stale-level check, because the
                    // right preview depends only on job.
                    RoleModel1.CreateRole(MeVo.instance.job, weaponId, 0, 0, 0, 0, 0, (go) => { LoadRoleCallBackNew(go, parent); }, 1, true);
                }
            }
        }

        /// <summary>
        /// Places the right-side weapon role under parent. The starting pos, rotation and scale are
        /// kept only for jobs outside 1-3, and parent is shown even when the model is missing.
        /// </summary>
        public void LoadRoleCallBackNew(GameObject go, GameObject parent)
        {
            Vector3 pos = new Vector3(0, 90, -90);
            Quaternion rotation = new Quaternion(11, 260, 320, 0);
            Vector3 scale = new Vector3(120, 120, 120);
            parent.SetActive(true);
            // Both checks are needed, because RoleModel1 is replaced on each load and GoBase may
            // not exist yet.
            if (RoleModel1 != null && RoleModel1.GoBase != null)
            {
                RoleModel1.GoBase.transform.parent = parent.transform;
                NGUITools.SetActive(RoleModel1.GoBase, true);
                switch (MeVo.instance.job)
                {
                    case 1:
                        pos = new Vector3(101, 51, -137.5f);
                        rotation = Quaternion.Euler(18, 204, 325);
                        scale = new Vector3(160, 160, 160);
                        break;
                    case 2:
                        pos = new Vector3(235, -551, -66);
                        rotation = Quaternion.Euler(0, 180, 0);
                        scale = new Vector3(600, 600, 600);
                        break;
                    case 3:
                        pos = new Vector3(-75, -43, -103.9f);
                        rotation = Quaternion.Euler(2, 45.8f, 320.4f);
                        scale = new Vector3(350, 350, 350);
                        break;
                    default:
                        break;
                }
                RoleModel1.GoBase.transform.localPosition = pos;
                RoleModel1.GoBase.transform.localRotation = rotation;
                RoleModel1.GoBase.transform.localScale = scale;
                RoleModel1.GoCloth.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetLayer(RoleModel1.GoBase, LayerMask.NameToLayer("Viewport"));
                // Keeps only the child named "Bip001" active under GoCloth and hides every other
                // child.
                for (int i = 0; i < RoleModel1.GoCloth.transform.childCount; i++)
                {
                    Transform transform = RoleModel1.GoCloth.transform.GetChild(i);
                    if (transform.gameObject.name == "Bip001")
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Places a loaded trump pet under parent. If the view closed during loading, the display
        /// is disposed and not attached.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go, GameObject parent)
        {
            PetDisplay pet = (PetDisplay)go;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            parent.SetActive(true);
            pet.GoBase.transform.parent = parent.transform;
            var trumpVo = pet.GetMeVoByType<TrumpVo>();
            var pointOffset = TrumpView.ModelDisplayYOffset(trumpVo.SysTrump.id);
            // The Y position is -90 plus the per-trump offset; for example, an offset of 20 gives
            // a local Y of -70.
            pet.GoBase.transform.localPosition = new Vector3(0, -90 + pointOffset, 0);
            pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x, trumpVo.SysTrump.show_angle, pet.GoBase.transform.localRotation.z);
            // Uniform scale from the trump table's model_radio2, the same value on all three axes.
            pet.GoBase.transform.localScale = new Vector3(trumpVo.SysTrump.model_radio2, trumpVo.SysTrump.model_radio2, trumpVo.SysTrump.model_radio2);
            NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
            pet.BoxCollider.enabled = false;
        }

        /// <summary>
        /// Placement for model type 3. The object is destroyed if the view closed while it loaded;
        /// otherwise RoleModel.GoBase gets a fixed pose and every child of GoCloth is hidden.
        /// </summary>
        public void LoadRoleCallBack2(GameObject go, GameObject parent)
        {
            if (!IsOpened && go != null) {
                UnityEngine.Object.Destroy(go);
                return;
            }
            parent.SetActive(true);

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = parent.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0, -130, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Placement for model types 1 and 2. It adds a Rotation that spins GoCloth at speed 60,
        /// points the mouse spinner at GoBase's first child, fixes the pose, and hides both weapon
        /// objects if present.
        /// </summary>
        public void LoadRoleCallBack(GameObject go, GameObject parent)
        {
            if (!IsOpened && go != null) {
                UnityEngine.Object.Destroy(go);
                return;
            }
            parent.SetActive(true);

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                NGUITools.AddMissingComponent<Rotation>(RoleModel.GoBase).SetSpeed(RoleModel.GoCloth, 60);
                // Read before reparenting; GoBase must already have at least one child, or
                // GetChild(0) throws.
                spin.target = RoleModel.GoBase.transform.GetChild(0);
                RoleModel.GoBase.transform.parent = parent.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(90, -86.15f, -144);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 140, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(210, 210, 210);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
                if (RoleModel.GoWeapon02 != null)
                {
                    RoleModel.GoWeapon02.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Polls each frame because GoCloth appears only after the asynchronous load; the flag
        /// stops the layer from being set again until the next loadWeaponModel.
        /// </summary>
        public override void Update()
        {
            if (!initAnimator && RoleModel != null && RoleModel.GoCloth != null)
            {
                NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
                initAnimator = true;
            }
        }

        #region update handler
        /// <summary>
        /// Must stay paired with CancelUpdateHandler, so the MallMode event does not keep calling
        /// into this view after it is released.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdatedHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdatedHandle;
        }

        protected override void HandleBeforeCloseView()
        {
            if (_bodyEffect != null)
            {
                GameObject.Destroy(_bodyEffect);
                _bodyEffect = null;
            }
        }

        /// <summary>
        /// Ignored while closed. Both the info and reward updates only refresh the button, because
        /// the slots and previews do not depend on pay status.
        /// </summary>
        public void DataUpdatedHandle(object sender, int code)
        {
            if (!IsOpened)
            {
                return;
            }
            if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
            {
                SetButtonStatus();
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD)
            {
                SetButtonStatus();
            }
        }
        #endregion

        /// <summary>
        /// Runs the base cleanup first, then disposes the four model displays this view owns.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearModel();
        }
        /// <summary>
        /// Reads reward[0] as a goods id and parses that goods record's `other` text into one entry
        /// per job. It takes entry job - 1 and turns it into rows of [goodsId, count]. Example:
        /// four rows show slots 1-4 and hide slots 5 and 6.
        /// </summary>
        private void initItems()
        {
            if (showGiftVo == null)
            {
                return;
            }
            var voCopy = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]);
            var reward = StringUtils.GetValueListFromString3(voCopy.other);
            var valueListString = reward[MeVo.instance.job - 1];
            var valueList = StringUtils.GetArrayStringToInt2(valueListString);
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (valueList.Length > i)
                {
                    item.SetActive(true);
					item.setTipsActive(true);
                    item.setGoods((uint)valueList[i][0]);
                    item.updateGoodsSprite(true);
                    item.setItemCount((uint)valueList[i][1], true);
                    item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    createItemEffect(item);
                    // Only for the gift record with level 0, and only for equipment slots: fixed
                    // appraise rows are appended to the first equip entry, chosen by job. Jobs
                    // outside 1-3 get none.
                    if (showGiftVo.level == 0 && item.IsEquip) {
                        int jobId = MeVo.instance.job;
                        if (jobId == 1) {
                            int[,] attr = new int[,] { { 4, 0, 198, 4 }, { 18, 0, 99, 4 }, { 27, 0, 149, 4 }, { 11, 2, 200, 5 } };
                            SetEquipAppraiseAttr(item.GoodsInfo.equip[0], attr);
                        } else if (jobId == 2) {
                            int[,] attr = new int[,] { { 6, 0, 198, 4 }, { 19, 0, 99, 4 }, { 28, 0, 149, 4 }, { 11, 2, 200, 5 } };
                            SetEquipAppraiseAttr(item.GoodsInfo.equip[0], attr);
                        } else if (jobId == 3) {
                            int[,] attr = new int[,] { { 4, 0, 198, 4 }, { 18, 0, 99, 4 }, { 29, 0, 149, 4 }, { 11, 2, 200, 5 } };
                            SetEquipAppraiseAttr(item.GoodsInfo.equip[0], attr);
                        }
                    }
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Appends one PEquipAppraise per row; nothing is cleared first. Columns are type, percent
        /// flag (any nonzero value means true), value and color. Example: row {11, 2, 200, 5} gives
        /// type 11, isPerc true, val 200, color 5.
        /// </summary>
        private void SetEquipAppraiseAttr(PEquip equip, int[,] attrs) {
            for (int i = 0; i < attrs.GetLength(0); i++) {
                PEquipAppraise pEquipAppraise = new PEquipAppraise();
                pEquipAppraise.type = (byte)attrs[i, 0];
                pEquipAppraise.isPerc = attrs[i, 1] != 0;
                pEquipAppraise.val = (uint)attrs[i, 2];
                pEquipAppraise.color = (byte)attrs[i, 3];
                equip.appraiseAttr.Add(pEquipAppraise);
            }
        }

        /// <summary>
        /// Picks an effect clip from the slot's color, using EquipVo when ItemVo is null. Colors
        /// 2-7 each map to a clip, and any other color only removes the old effect.
        /// </summary>
        private void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                string effectClip = string.Empty;
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 2:
                        effectClip = "30045";
                        break;
                    case 3:
                        effectClip = "30046";
                        break;
                    case 4:
                        effectClip = "30047";
                        break;
                    case 5:
                        effectClip = "30048";
                        break;
                    case 6:
                        effectClip = "30049";
                        break;
                    case 7:
                        effectClip = "30050";
                        break;
                    default:
                        break;
                }
                // Removes any earlier effect right away, so a slot that changes goods or color
                // never keeps a stale effect while the new one loads.
                GameObject effect = NGUITools.FindChild(item.gameObject, "effect");
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                }
                if (!string.IsNullOrEmpty(effectClip))
                {
                    string url = com.game.utils.UrlUtils.GetUIEffectUrl(effectClip);
					AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                    {
                        // Checks again after loading, since the view may have closed or another
                        // load may have added an effect to this slot in the meantime.
                        if (IsOpened && (prefab != null))
                        {
                            effect = NGUITools.FindChild(item.gameObject, "effect");
                            if (effect != null)
                            {
                                GameObject.Destroy(effect);
                                effect = null;
                            }
                            GameObject clone = GameObject.Instantiate(prefab);
							CommonEffectControler.DoGameObject(clone, url);
                            // Chooses the clone's layer from the view's own layer: Viewport when
                            // the view is on NGUI, TopUI otherwise.
                            switch (LayerMask.LayerToName(gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(clone, LayerMask.NameToLayer("Viewport"));
                                    break;
                                default:
                                    NGUITools.SetLayer(clone, LayerMask.NameToLayer("TopUI"));
                                    break;
                            }
                            // Kept inactive while it is renamed, reparented and reset, then
                            // activated with its final pose; the name "effect" is what the lookups
                            // above search for.
                            clone.SetActive(false);
                            clone.name = "effect";
                            Vector3 pos = clone.transform.localScale;
                            clone.transform.parent = item.transform;
                            clone.transform.localPosition = Vector3.zero;
                            clone.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            clone.transform.localEulerAngles = Vector3.zero;
                            clone.SetActive(true);
                        }
                    });
                }
            }
        }
    }
}
