/*
 * Shows one VIP reward tier at a time inside the mall: a 3D preview of the tier's showcase model
 * on the left, and the tier's item list, claim button and claimed stamp on the right.
 * _showVipGiftLevel is an index into the SysVipReward table, and the arrow buttons move it. Every
 * full refresh goes through updateVipDescription, which redraws the button, arrows, preview and
 * grid for that index. On open the view hides behind the waiting view and requests first-pay info;
 * DataUpdatedHandle reveals it when MallMode reports that info, and refreshes only the button and
 * arrows when a claim is reported. Model loads are asynchronous, so each load callback compares
 * the index captured at request time with the current one and discards models that arrive after
 * the player has paged away.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.debug;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPRewardView : BaseView<VIPRewardView>
    {
        /// <summary>
        /// Used as an index into VipRewardList and the SysVipReward table, not as a VIP level. The
        /// arrows keep it between 0 and Count - 1 by hiding themselves at the ends, and the byte
        /// casts at the call sites assume it stays below 256.
        /// </summary>
        private uint _showVipGiftLevel;//当前界面展示的vip奖励最小等级
        private UIGrid grid;
        private GameObject gridGo;
        private Button btn_Get;
        private UISprite hasGet;
        private Button btnLeftArrow;
        private Button btnRightArrow;


        /// <summary>
        /// Role preview for model types 0 to 3; the fight-spirit and maid callbacks also store
        /// their display here, so ClearModel disposes it on the next row change.
        /// </summary>
        public RoleDisplay RoleModel;
        private PetDisplay petModel;
        /// <summary>
        /// Monster preview for model type 5; loadWeaponModel and loadMonsterMode dispose it,
        /// ClearModel does not.
        /// </summary>
        private MonsterDisplay MonModel;

        private bool initAnimator = false;
        /// <summary>
        /// Set by model types 0 to 2 to the per-job wardrobe id being previewed; it is static, so
        /// it can be read without an instance.
        /// </summary>
        public static uint wingId = 0;
        private SpinWithMouse spin;
        private UILabel labWeaponName;
        private UISprite itemBg;
        /// <summary>
        /// Id of the fight-spirit row requested by model type 6; CreateMode reads it back when the
        /// load finishes to look up the scale.
        /// </summary>
        private uint NowFightID = 0;

        /// <summary>
        /// Root object of the last fight-spirit or maid preview; destroyed before a new preview is
        /// loaded or adopted.
        /// </summary>
        private GameObject curMode;

        private GameObject weapon;
        /// <summary>
        /// Right-side decoration variants picked by setLabelGo: one for level 4, one for level 6
        /// and one shared by every other level.
        /// </summary>
        private GameObject Vip4LabelGo, Vip6LabelGo, elseGo;

        public override string url
        {
            get { return "UI/VIP/VIPRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 371;
            }
        }


        public override bool isDestroy
        {
            get { return false; }
        }

        private GameObject roleBackground;
        /// <summary>
        /// Filled in Init from the SysVipReward table; its order defines which row each value of
        /// _showVipGiftLevel points at.
        /// </summary>
        private List<SysVipReward> VipRewardList = new List<SysVipReward>();


        protected override void Init()
        {
            btnLeftArrow = FindInChild<Button>("btn_left_arrow");
            // The compound assignment updates the field before updateVipDescription runs. This
            // matters because SetButton, SetLeftAndRight and loadWeaponModel read the field, not
            // the argument. The arrow is hidden at index 0, so a click here never takes the
            // unsigned field below zero.
            btnLeftArrow.onClick = (o =>
            {
                updateVipDescription((byte) (_showVipGiftLevel -= 1));
            });

            btnRightArrow = FindInChild<Button>("btn_right_arrow");
            // Same pattern as the left arrow; this arrow is hidden on the last row, so the index
            // stays inside the list.
            btnRightArrow.onClick = (o =>
            {
                updateVipDescription((byte) (_showVipGiftLevel += 1));
            });

            _showVipGiftLevel = 0;
            weapon = FindChild("left/weapon");
            labWeaponName = FindInChild<UILabel>("left/name");
            itemBg = FindInChild<UISprite>("left/item");
            roleBackground = FindChild("left/weapon/background");
            spin = FindInChild<SpinWithMouse>("left/weapon/weaponbg");

            grid = FindInChild<UIGrid>("right/items");
            // Row template, cloned by updateVipDescription when a reward has more entries than the
            // grid has children.
            gridGo = FindChild("right/items/1");

            btn_Get = FindInChild<Button>("right/btn_pay");
            // The request is sent by level, not by index: the row at the current index supplies
            // the level byte. When MallMode later reports UPDATE_VIPREWARD, DataUpdatedHandle
            // refreshes the button and arrows.
            btn_Get.onClick = (o =>
            {
                SysVipReward showGiftVo = BaseDataMgr.instance.GetDataListByType<SysVipReward>()[(int) _showVipGiftLevel];
                Singleton<MallControl>.Instance.GetFirstPayReward((byte) showGiftVo.level);//发送领取奖励请求
            });

            hasGet = FindInChild<UISprite>("right/buy");
            VipRewardList = BaseDataMgr.instance.GetDataListByType<SysVipReward>(); //vip等级描述

            Vip4LabelGo = FindChild("right/bg1/4");
            Vip6LabelGo = FindChild("right/bg1/6");
            elseGo = FindChild("right/bg1/else");

        }

        /// <summary>
        /// 打开界面之后执行方法-> 发送首冲信息请求
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // The view stays hidden behind the waiting view until MallMode raises
            // UPDATE_FIRST_PAY_INFO. DataUpdatedHandle then closes the waiting view, reactivates
            // this object and draws the current row, so nothing is drawn from stale claim state.
            Singleton<MallControl>.Instance.RequestFirstPayInfo();

            Singleton<WaitingView>.Instance.OpenView();
            gameObject.SetActive(false);
        }

        protected override void HandleBeforeCloseView()
        {
            // The mount preview (model type 3) switches to mode-camera framing in
            // LoadRoleCallBack2, so closing restores the standard camera.
            CameraManager.AdjustStandardModeCamera();
        }

        /// <summary>
        /// Marks the shown tier as claimed and lists its contents in the new-items alert. The first
        /// reward item's other field is split into one entry per job. The entry at job - 1 is
        /// parsed into rows read as goods id then count; for example, a row {1001, 5} adds five of
        /// goods 1001. addComplete(0) runs once, after all rows are queued.
        /// </summary>
        public void updateAwardState()
        {
            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]); //显示主界面背包礼包
            string[] vlist = StringUtils.GetValueListFromString3(itemVo.other);
            NGUITools.SetActive(hasGet, true);
            btn_Get.SetActive(false);
            // job is 1-based here: job 1 reads vlist[0], so a job of 0 or one past the entry count
            // would index outside the array.
            string jobItems = vlist[MeVo.instance.job - 1];
            int[][] numArr = StringUtils.GetArrayStringToInt2(jobItems);
            for (int i = 0; i < numArr.Length; i++)
            {
                if (numArr.Length > i)
                {
                    var goodId = (uint) numArr[i][0];
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goodId, (uint) numArr[i][1], 1);
                }
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
        }

        public override void Clear()
        {
            base.Clear();
            // Releases the role and pet previews; the monster preview and curMode are released in
            // loadWeaponModel instead.
            ClearModel();
        }

        /// <summary>
        /// 设定左右箭头显示
        /// </summary>
        private void SetLeftAndRight()
        {
            // Left arrow is hidden on the first row and right arrow on the last; with a one-row
            // table both are hidden.
            btnLeftArrow.SetActive(_showVipGiftLevel != 0);
            btnRightArrow.SetActive(VipRewardList.Count - 1 != _showVipGiftLevel);
            var leftSprite = btnLeftArrow.FindInChild<UISprite>("hhhd");
            var rightSprite = btnRightArrow.FindInChild<UISprite>("hhhd");
            // Both red-dot hints start hidden and are turned back on below only when a claimable
            // tier lies in that direction.
            NGUITools.SetActive(leftSprite, false);
            NGUITools.SetActive(rightSprite, false);
            // A tier counts as claimable when its level is not in VIPModel.awardState and the
            // player's vip is at least that level. Direction is judged by level, not list
            // position. Example: rows for levels 1, 2 and 3, current row at level 2, vip 3, only
            // level 1 claimed: the right dot shows for level 3 and the left dot stays off.
            if (VipRewardList.Find(
                o =>
                {
                    return o.level < VipRewardList[(int) _showVipGiftLevel].level &&
                           !Singleton<VIPModel>.Instance.awardState.Contains((byte) o.level) &&
                           MeVo.instance.vip >= o.level;
                }) != null)
            {
                NGUITools.SetActive(leftSprite, true);
            }
            if (VipRewardList.Find(
                o =>
                {
                    return o.level > VipRewardList[(int) _showVipGiftLevel].level &&
                           !Singleton<VIPModel>.Instance.awardState.Contains((byte) o.level) &&
                           MeVo.instance.vip >= o.level;
                }) != null)
            {
                NGUITools.SetActive(rightSprite, true);
            }
        }

        /// <summary>
        /// 设定按钮状态
        /// </summary>
        private void SetButton()
        {
            // The current row gives three states. Unclaimed and reachable: the button is enabled
            // with its red dot. Unclaimed but above the player's vip: the button is visible but
            // disabled. Claimed: the button is hidden and the hasGet stamp is shown.
            var vo = VipRewardList[(int) _showVipGiftLevel];
            var hhhdSprite = btn_Get.FindInChild<UISprite>("hhhd");
            if (!Singleton<VIPModel>.Instance.awardState.Contains((byte) vo.level) && MeVo.instance.vip >= vo.level)
            {
                NGUITools.SetActive(hhhdSprite, true);
                btn_Get.isEnabled = true;
            }
            else
            {
                NGUITools.SetActive(hhhdSprite, false);
                btn_Get.isEnabled = false;
            }
            NGUITools.SetActive(hasGet, Singleton<VIPModel>.Instance.awardState.Contains((byte) vo.level));
            btn_Get.SetActive(!Singleton<VIPModel>.Instance.awardState.Contains((byte) vo.level));
        }

        private void setLabelGo(uint level)
        {
            Vip4LabelGo.SetActive(level == 4);
            Vip6LabelGo.SetActive(level == 6);
            elseGo.SetActive(level != 4 && level != 6);
        }

        /// <summary>
        /// Redraws everything for row v; every caller passes the current _showVipGiftLevel. The
        /// button, arrows and preview are refreshed first, then the mall title, the decoration
        /// variant and the item grid.
        /// </summary>
        private void updateVipDescription(byte v)
        {
            SetButton();
            SetLeftAndRight();
            loadWeaponModel();
            SysVipReward _showGiftVo = VipRewardList[v];
            Singleton<MallMainView>.Instance.LabTitle.text = string.Format(LanguageManager.GetWord("VIPRewardView_100"), VipRewardList[v].level);
            // Only the first reward id is shown. Its item config holds per-job contents in other,
            // parsed the same way as in updateAwardState.
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(_showGiftVo.reward[0]);
            string[] vlist = StringUtils.GetValueListFromString3(itemVo.other);
            setLabelGo(VipRewardList[v].level);
            string jobItems = vlist[MeVo.instance.job - 1];
            int[][] numArr = StringUtils.GetArrayStringToInt2(jobItems);
            var length = numArr.Length;
            // Reuses existing grid children, clones gridGo for extra entries and hides surplus
            // children. Example: 3 children and 5 entries reuse 3 rows and clone 2; 3 children and
            // 2 entries fill 2 rows and hide the third.
            for (int i = 0; i < grid.transform.childCount || i < length; i++)
            {
                GameObject go = null;
                if (i < grid.transform.childCount)
                {
                    go = grid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(gridGo);
                    // Parenting adds the clone to childCount, so later redraws reuse it instead of
                    // cloning again.
                    go.transform.parent = grid.transform; //挂到grid上
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < length)
                {
                    SetItem(go, numArr[i]);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            // Lays the rows out again after their visibility changed above.
            grid.Reposition();
        }

        /// <summary>
        /// items is {goods id, count}. A row without an ItemContainer gets one added and
        /// initialised once; later redraws reuse that container.
        /// </summary>
        private void SetItem(GameObject go, int[] items)
        {
            var vp = go.GetComponent<ItemContainer>();
            if (vp == null)
            {
                go.AddComponent<ItemContainer>().initContainer();
                vp = go.GetComponent<ItemContainer>();
            }
            vp.setGoods((uint) items[0], 0);
            vp.setItemCount((uint) items[1]);
            vp.updateGoodsSprite();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which detaches this handler from the MallMode
            // singleton's dataUpdated event again.
            Singleton<MallMode>.Instance.dataUpdated += DataUpdatedHandle;
        }


        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdatedHandle;
        }

        public void DataUpdatedHandle(object sender, int code)
        {
            // Both branches check gameObject, so an event that arrives after the view's object is
            // gone does nothing.
            if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO && gameObject != null)
            {
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView(); //接收到消息则关闭等待界面
                }
                gameObject.SetActive(true);
                // First draw after opening; the object has been inactive since
                // HandleAfterOpenView.
                updateVipDescription((byte) _showVipGiftLevel);
            }
            if (code == Singleton<MallMode>.Instance.UPDATE_VIPREWARD && gameObject != null)
            {
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView(); //接收到消息则关闭等待界面
                }
                // A claim changes only claim state, so the preview and grid stay as they are and
                // only the button and the arrow dots are recomputed.
                SetButton();
                SetLeftAndRight();
            }
        }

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
        /// Releases the previous preview and starts an asynchronous load chosen by the current
        /// row's model_type; a type outside 0 to 7 only clears. oldShowVipLevel records the index
        /// at request time. Each callback destroys or disposes a model that arrives after the
        /// player has moved to another row.
        /// </summary>
        private void loadWeaponModel()
        {
            if (showGiftVo == null)
            {
                return;
            }
            ClearModel();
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
                GameObject.Destroy(curMode);
            }
            var oldShowVipLevel = _showVipGiftLevel;

            // Only the mount preview changes the camera (in LoadRoleCallBack2), so every other
            // type resets it here in case the previous row was a mount.
            if (showGiftVo.model_type != 3)
            {
                CameraManager.AdjustStandardModeCamera();
            }

            switch (showGiftVo.model_type)
            {
                // Types 0 to 2 read a per-job wardrobe entry from model[job - 1] for the name and
                // build the player's role. Type 0 keeps the player's own fashion and wing, type 1
                // puts the entry in the wing slot, and type 2 puts it in the fashion slot with the
                // wing cleared. A non-zero RelicModelId replaces WeaponId and adds the trailing
                // arguments 1, false, true.
                case 0:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
                    var wingVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = wingVo.name;
                    if (MeVo.instance.RelicModelId == 0)
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar,
                            MeVo.instance.fashionId, 0, MeVo.instance.WingId, 0,
                            (go) =>
                            {
                                if (oldShowVipLevel != _showVipGiftLevel && go != null)
                                {
                                    GameObject.Destroy(go);
                                }
                                else
                                {
                                    LoadRoleCallBack(go);
                                }
                            });
                    }
                    else
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar,
                            MeVo.instance.fashionId, 0, MeVo.instance.WingId, 0,
                            (go) =>
                            {
                                if (oldShowVipLevel != _showVipGiftLevel && go != null)
                                {
                                    GameObject.Destroy(go);
                                }
                                else
                                {
                                    LoadRoleCallBack(go);
                                }
                            }, 1, false, true);
                    }

                    break;
                case 1:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
                    var suitVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = suitVo.name;
                    if (MeVo.instance.RelicModelId == 0)
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar,
                            MeVo.instance.fashionId, 0, wingId, 0,
                            (go) =>
                            {
                                if (oldShowVipLevel != _showVipGiftLevel && go != null)
                                {
                                    GameObject.Destroy(go);
                                }
                                else
                                {
                                    LoadRoleCallBack(go);
                                }
                            });
                    }
                    else
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar,
                            MeVo.instance.fashionId, 0, wingId, 0,
                            (go) =>
                            {
                                if (oldShowVipLevel != _showVipGiftLevel && go != null)
                                {
                                    GameObject.Destroy(go);
                                }
                                else
                                {
                                    LoadRoleCallBack(go);
                                }
                            }, 1, false, true);
                    }

                    break;
                case 2:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
                    var swordVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = swordVo.name;
                    if (MeVo.instance.RelicModelId == 0)
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, wingId,
                            0, 0, 0, (go) =>
                            {
                                if (oldShowVipLevel != _showVipGiftLevel && go != null)
                                {
                                    GameObject.Destroy(go);
                                }
                                else
                                {
                                    LoadRoleCallBack(go);
                                }
                            });
                    }
                    else
                    {
                        RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar,
                            wingId, 0, 0, 0,
                            (go) =>
                            {
                                if (oldShowVipLevel != _showVipGiftLevel && go != null)
                                {
                                    GameObject.Destroy(go);
                                }
                                else
                                {
                                    LoadRoleCallBack(go);
                                }
                            }, 1, false, true);
                    }

                    break;
                // Mount preview: a role with every equipment id zero is created, and the mount
                // from model[0] is applied to it. LoadRoleCallBack2 then frames it with its own
                // camera setup.
                case 3:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    var MountVo = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
                    labWeaponName.text = MountVo.name;
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, (go) =>
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            GameObject.Destroy(go);
                        }
                        else
                        {
                            LoadRoleCallBack2(go);
                        }
                    });
                    RoleModel.ChangeMount(showGiftVo.model[0], 1, 0, 0, true);
                    break;
                // Trump preview: the TrumpVo carries its own load callback, and the created
                // display replaces petModel.
                case 4:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    TrumpVo vo = TrumpLogic.CreateTrumpVo(showGiftVo.model[0], 1, 0, 0);
                    labWeaponName.text = vo.SysTrump.name;
                    vo.ModelLoadCallBack = (go) =>
                    {
                        if (oldShowVipLevel != _showVipGiftLevel && go != null)
                        {
                            go.Dispose();
                        }
                        else
                        {
                            onTrumpModelLoadBack(go);
                        }

                    };
                    petModel = PetDisplay.CreatePet(vo);
                    break;
                // Monster preview: Type 400 and isFast are set on the MonsterVo before loading,
                // and the name comes from the monster table.
                case 5:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    MonsterVo monsterVo = new MonsterVo();
                    monsterVo.Type = 400;
                    monsterVo.isFast = true;
                    monsterVo.monsterId = showGiftVo.model[0];
                    var monsterData = BaseDataMgr.instance.GetDataById<SysMonsterVo>(showGiftVo.model[0]);
                    labWeaponName.text = monsterData.name;
                    loadMonsterMode(monsterVo);
                    break;
                case 6:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    var fightSpiritVo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(showGiftVo.model[0]);
                    labWeaponName.text = fightSpiritVo.name;
                    // Kept so CreateMode can read the fight-spirit row's scale once the load
                    // completes.
                    NowFightID = fightSpiritVo.id;
                    DisplayCreater.CreateFightSpiritObj(fightSpiritVo, (go, rm) =>
                    {
                        if (oldShowVipLevel != _showVipGiftLevel)
                        {
                            if (go != null)
                                GameObject.Destroy(go);
                        }
                        else
                        {
                            CreateMode(go, rm);
                        }
                    });
                    break;
                case 7:
                    weapon.SetActive(true);
                    NGUITools.SetActive(itemBg, false);
                    var maidVo = BaseDataMgr.instance.GetDataById<SysMaidSystemVo>(showGiftVo.model[0]);
                    labWeaponName.text = maidVo.name;
                    DisplayCreater.CreateMaidObj(maidVo, (go, rm) =>
                    {
                        if (oldShowVipLevel != _showVipGiftLevel)
                        {
                            if (go != null)
                                GameObject.Destroy(go);
                        }
                        else
                        {
                            CreateModeMaid(go, rm);
                        }
                    });
                    break;

            }
        }

        private void loadMonsterMode(MonsterVo monsterVo)
        {
            // Only one monster preview exists at a time. The old one is disposed before the new
            // request, which is why LoadMonsterCallback can reach the new display through
            // MonModel.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                monsterVo.ModelLoadCallBack = (dp) => { LoadMonsterCallback(dp, monsterVo); };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
            }
        }

        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            // If the view closed while loading, the display is disposed rather than parented under
            // the background.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            MonModel.GoBase.transform.parent = roleBackground.transform;
            // The model and the weapon panel both go on the Mode layer, as in every other load
            // callback here.
            NGUITools.SetLayer(MonModel.GoBase, LayerMask.NameToLayer("Mode"));
            NGUITools.SetLayer(weapon, LayerMask.NameToLayer("Mode"));
            MonModel.GoBase.transform.localPosition = new Vector3(0f, -60f, 0f);
            MonModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
            MonModel.GoBase.transform.localEulerAngles = new Vector3(4, 360, 5);
            // The AI controller is removed so the preview is not driven by monster AI.
            var vc = MonModel.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != vc)
            {
                GameObject.Destroy(vc);
            }
        }

        private void CreateMode(GameObject go, RoleDisplay rm)
        {
            // Scale comes from the fight-spirit row saved in NowFightID; model_radio2 is applied
            // on all three axes, so 1.5 gives a scale of (1.5, 1.5, 1.5).
            SysFightAwakeVo vo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(NowFightID);
            roleBackground.SetActive(true);
            // The previous RoleModel and curMode are released before the IsOpened check, so a load
            // that finishes after closing still frees them.
            if (RoleModel != null)
                RoleModel.Dispose();
            if (curMode != null)
            {
                GameObject.Destroy(curMode);
            }
            if (!IsOpened)
            {
                GameObject.Destroy(go);
                return;
            }
            // The delivered display becomes RoleModel and its object becomes curMode, so the next
            // row change releases both.
            RoleModel = rm;
            curMode = go;
            go.transform.parent = roleBackground.transform; //挂到scrollagent上
            go.transform.localPosition = new Vector3(0f, -95f, 0f);
            go.transform.localScale = Vector3.one*vo.model_radio2;
            go.transform.localEulerAngles = new Vector3(0f, 135f, 0f);
            if (go.GetComponent<Collider>() != null)
                go.GetComponent<Collider>().enabled = false;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
            NGUITools.SetLayer(weapon, LayerMask.NameToLayer("Mode"));
            spin.target = go.transform;
        }

        private void CreateModeMaid(GameObject go, RoleDisplay rm)
        {
            if (RoleModel != null)
                RoleModel.Dispose();
            if (curMode != null)
            {
                GameObject.Destroy(curMode);
            }
            if (!IsOpened)
            {
                GameObject.Destroy(go);
                return;
            }
            RoleModel = rm;
            curMode = go;
            go.transform.parent = roleBackground.transform; //挂到scrollagent上
            go.transform.localPosition = new Vector3(0f, -100f, 0f);
            // Maid models use fixed framing rather than a table scale: scale 180, turned 180
            // degrees about the Y axis.
            go.transform.localScale = Vector3.one*180;
            go.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            if (go.GetComponent<Collider>() != null)
                go.GetComponent<Collider>().enabled = false;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
            roleBackground.SetActive(true);
            spin.target = go.transform;
            PlayAnimation(go);
        }

        private void PlayAnimation(GameObject go)
        {
            // Needs an Animation with a show clip on go itself. After the clip's length the first
            // Animation found on go or its children switches to idel. The go null test covers a
            // model destroyed in the meantime, since Unity's null comparison is true for destroyed
            // objects.
            Animation animation = go.GetComponent<Animation>();
            animation.Play("show");
            vp_Timer.In(animation.GetClip("show").length, () =>
            {
                if (go != null)
                {
                    go.GetComponentInChildren<Animation>().Play("idel");
                }
            });
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            PetDisplay pd = (PetDisplay) go;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            spin.target = pd.GoBase.transform.GetChild(0);
            pd.GoBase.transform.parent = roleBackground.transform;
            TrumpVo monsterAiController = pd.GetMeVoByType<TrumpVo>();
            // Height is a base of -90 plus a per-trump offset from TrumpView, so an offset of 10
            // places the model at y = -80. Yaw comes from show_angle and uniform scale from
            // model_radio2.
            int modelDisplayYOffset = TrumpView.ModelDisplayYOffset(monsterAiController.SysTrump.id);
            pd.GoBase.transform.localPosition = new Vector3(0f, -90 + modelDisplayYOffset, 0f);
            pd.GoBase.transform.localRotation = Quaternion.Euler(pd.GoBase.transform.localRotation.x,
                monsterAiController.SysTrump.show_angle, pd.GoBase.transform.localRotation.z);
            pd.GoBase.transform.localScale = new Vector3(monsterAiController.SysTrump.model_radio2,
                monsterAiController.SysTrump.model_radio2, monsterAiController.SysTrump.model_radio2);
            NGUITools.SetLayer(pd.GoBase, LayerMask.NameToLayer("Mode"));
            NGUITools.SetLayer(weapon, LayerMask.NameToLayer("Mode"));
            pd.BoxCollider.enabled = false;
            ActionMgr am = pd.GoCloth.GetComponent<ActionMgr>();
            if (am != null)
            {
                // Sets the arder1 action at once on the clothed model, if it has an ActionMgr.
                am.SetImmediately("arder1");
            }
        }

        public void LoadRoleCallBack2(GameObject go)
        {

            if (!IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            // Places the mode camera at x = 0, y = 0 and this view's z, pitched 25 degrees.
            // HandleBeforeCloseView and the non-mount cases in loadWeaponModel restore the
            // standard camera.
            float _x = 0f, _y = 0f;
            var transformPosition = gameObject.transform.position;
            CameraManager.AdjustModeCamera(new Vector3(_x, _y, transformPosition.z), new Vector3(25, 0, 0));
            roleBackground.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Unlike LoadRoleCallBack, drag rotation turns GoBase itself rather than its first
                // child.
                spin.target = RoleModel.GoBase.transform;
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(-0f, -92f, 0);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(0f, 215f, 0f);
                RoleModel.GoBase.transform.localScale = new Vector3(120, 120, 120);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                ActionMgr action = RoleModel.GoCloth.GetComponent<ActionMgr>();
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetLayer(weapon, LayerMask.NameToLayer("Mode"));
                if (action != null)
                {
                    action.SetImmediately("show");
                }
                // Every direct child of GoCloth is deactivated after the show action is set.
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        public void LoadRoleCallBack(GameObject go)
        {
            if (!IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            roleBackground.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Drag rotation turns the first child of GoBase, leaving GoBase's own placement
                // fixed.
                spin.target = RoleModel.GoBase.transform.GetChild(0);
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(4, -100f, -150);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(180, 180, 180);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetLayer(weapon, LayerMask.NameToLayer("Mode"));
                ActionMgr action = RoleModel.GoCloth.GetComponent<ActionMgr>();
                if (action != null)
                {
                    action.CheckIsShowCityState(100, 1);
                    action.SetImmediately("show");
                }
            }
        }

        /// <summary>
        /// Reads the table again on each access at the current index; an index at or past the table
        /// size throws. loadWeaponModel and updateAwardState read the shown row through this.
        /// </summary>
        private SysVipReward showGiftVo //当前vip等级的礼包配置信息
        {
            get
            {
                return BaseDataMgr.instance.GetDataListByType<SysVipReward>()[(int) _showVipGiftLevel];
            }
        }
    }
}
