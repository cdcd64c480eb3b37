/*
 * Drives the character equipment panel. Init binds its labels, a 14-slot equipment grid and
 * shortcut buttons once. Each open then places the panel under the parent and OpenMode stored by
 * setParent, refreshes the player's stats and slots, and builds or repositions a 3D role model.
 * Slots are filled from RoleMode's current equipment set, and the MarryRing slot (position 13)
 * falls back to MarryRingMode's lists when nothing is equipped there. RoleMode and GoodsMode data
 * events, hooked up in RegisterUpdateHandler, re-run the text, slot and model refreshes. A loaded
 * model arrives through LoadRoleCallBack, which attaches spin control and then calls
 * SetModelPosition.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Role.Tips;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.module.Tips;
using com.game.Public.UICommon;
using com.game.vo;
using Com.Game.Module.Tips;
using UnityEngine;

namespace Com.Game.Module.Role.Equip
{
    public class EquipList : BaseView<EquipList>
    {
        /// <summary>
        /// Null until HandleAfterOpenView or UpdateRoleMode creates it, and set back to null by
        /// DestroyRole. LoadRoleCallBack, SetModelPosition and OnClickContainer check it and its
        /// GoBase/GoCloth before touching it.
        /// </summary>
        public RoleDisplay RoleModel;
        /// <summary>
        /// When set, the next HandleAfterOpenView disposes the existing model and clears the flag,
        /// so the null check that follows builds a fresh model from current MeVo data.
        /// </summary>
        public bool ReLoginTag;

        /// <summary>
        /// Compared in three ways: against GoodsConst.EquipIndex2VoPos output, against a slot
        /// object's numeric name, and against an item's pos field.
        /// </summary>
        private const int MarryRingItemPos = 13;
        private SpinWithMouse modelSpin; //获取操作角色脚本
        private UILabel lab_rname;
        private UILabel labLvl;
        private UILabel zhanLi;
        private UILabel lab_jy;
        private UISlider sld_jy;
        private UILabel vipLv;
        private OpenMode _openMode;
        public Transform parent;
        /// <summary>
        /// Filled once in Init by GetLeftItemList with 14 containers in child-name order, so index
        /// i holds the child named i+1. UpdateEquipInfo indexes it with EquipVoPos2Index.
        /// </summary>
        public List<ItemContainer> equipList;
        public ItemContainer currentSelectedItem;
        private bool _firstLoadEquipments = true;
        private GameObject roleMode;
        public Button btn1;
        public Button btn2;
        public Button btn3;
        public Button btn4;
        public Button btn5;
        private GameObject roleBackground;
        private GameObject vipGo;

        /// <summary>
        /// Chooses where HandleAfterOpenView places the panel and which host view's panel depth it
        /// stacks above.
        /// </summary>
        public enum OpenMode
        {
            RoleViewMode,
            BagMode,
            LuckyMode
        };

        public EquipList()
        {
            equipList = new List<ItemContainer>();
        }

        public override string url { get { return "UI/Role/EquipList.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override bool isDestroy { get { return true; } }


        public static event AlchemyEquipNotification AlchemyEquipSelected;
        public static event UIWidgetContainer.VoidDelegate EquipListLoadFinished;


        protected override void Init()
        {
            zhanLi = this.FindInChild<UILabel>("Background/zl");
            lab_rname = this.FindInChild<UILabel>("Background/rname");
            vipLv = this.FindInChild<UILabel>("Background/btn_vip/Label");
            vipGo = FindChild("Background/btn_vip");
            // Hidden until ShowText finds a VIP level above zero.
            vipGo.SetActive(false);
            labLvl = this.FindInChild<UILabel>("Background/lvl");
            sld_jy = this.FindInChild<UISlider>("Background/sld_jy");
            lab_jy = this.FindInChild<UILabel>("Background/sld_jy/label");
            roleMode = FindChild("Background/mode");
            GetLeftItemList();
            roleBackground = FindChild("rolebackground");
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(roleBackground, "rolebackgroundl");
            var container = NGUITools.FindInChild<UIWidgetContainer>(roleBackground, "rolebackgroundl");
            container.onClick = OnClickContainer;

            btn5 = this.FindInChild<Button>("Background/btns/btn_5");
            btn4 = this.FindInChild<Button>("Background/btns/btn_4");
            btn2 = this.FindInChild<Button>("Background/btns/btn_2");
            btn3 = this.FindInChild<Button>("Background/btns/btn_3");
            btn1 = this.FindInChild<Button>("Background/btns/btn_1");

            btn5.onClick = go =>
            {
                Singleton<GotoTips_RebornView>.Instance.OpenView();
            };
            btn4.onClick = (go) =>
            {
                Singleton<GotoTips_RefineView>.Instance.OpenView();
            };
            btn3.onClick = go =>
            {
                Singleton<GotoTips_StrengView>.Instance.OpenView();
            };
            // btn1 and btn2 close every open view before starting a guide flow by a fixed guide
            // ID; btn3 to btn5 only open a tips view on top.
            btn2.onClick = (go) =>
            {
                ViewManager.CloseAllView();
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(283);
            };
            btn1.onClick = go =>
            {
                ViewManager.CloseAllView();
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(180);
            };
            // In this config mode only the btn3 shortcut stays visible.
            if (GameConfig.IS_BANSHU)
            {
                btn1.SetActive(false);
                btn2.SetActive(false);
                btn4.SetActive(false);
                btn5.SetActive(false);
            }
        }

        /// <summary>
        /// Plays the feedback action only when the model and both of its parts exist, so clicks
        /// while the model is still loading do nothing.
        /// </summary>
        private void OnClickContainer(GameObject go)
        {
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("feedback");
            }
        }

        public override void Update()
        {
            if (gameObject != null)
            {
            }
        }


        /// <summary>
        /// After the first call RoleModel is null, so a second call does nothing.
        /// </summary>
        public void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        /// <summary>
        /// A callback that arrives after DestroyRole has cleared RoleModel does nothing.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                return;
            }
            // Spin rotates the first child of the model base, not the base itself, at speed 3.
            modelSpin.target = RoleModel.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;

            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                // Multiplies the current scale rather than setting it, so a base at scale 1
                // becomes 1.2.
                RoleModel.GoBase.transform.localScale *= 1.2f;
            }
            SetModelPosition();
        }

        /// <summary>
        /// Called after a load and on reopen when a model already exists. It reparents the base
        /// under rolebackground, activates it, places it at a fixed local offset and turns it 180
        /// degrees about the vertical axis.
        /// </summary>
        public void SetModelPosition()
        {
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);

                RoleModel.GoBase.transform.localPosition = new Vector3(-5, -104, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                var rolemodel = RoleModel.GoCloth.GetComponent<ActionMgr>();
                if (rolemodel != null)
                {
                    rolemodel.CheckIsShowCityState(100, 1, false);
                    rolemodel.SetImmediately("show");
                }
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

            }
        }

        /// <summary>
        /// The base teardown runs before the model is disposed.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            DestroyRole();
        }

        /// <summary>
        /// Only stores the values; nothing moves until HandleAfterOpenView runs, which reparents to
        /// this transform and lays out by the mode.
        /// </summary>
        public void setParent(Transform transform, OpenMode openMode)
        {
            parent = transform;
            _openMode = openMode;
        }

        public OpenMode GetOpenMode()
        {
            return _openMode;
        }

        /// <summary>
        /// Each handler pairs with the matching removal in CancelUpdateHandler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(UpdateInfoHander);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(GoodsUpdate);
        }

        public override void CancelUpdateHandler()
        {
            // New delegate objects still remove the handlers added earlier, because delegate
            // equality compares target and method.
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateInfoHander);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(GoodsUpdate);
        }

        /// <summary>
        /// Shows or hides the mode object only while GoodsView is open; any other code is ignored.
        /// </summary>
        private void GoodsUpdate(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.CLOSE_MODE)
            {
                if ((Singleton<GoodsView>.Instance.IsOpened))
                    roleMode.SetActive(false);

            }
            else if ((code == Singleton<GoodsMode>.Instance.SHOW_MODE))
            {
                if ((Singleton<GoodsView>.Instance.IsOpened))
                    roleMode.SetActive(true);
            }
        }

        /// <summary>
        /// The tests are separate ifs, not else-if, so a code that matches more than one runs each
        /// matching refresh. Code 18 rebuilds the model through UpdateRoleMode.
        /// </summary>
        private void UpdateInfoHander(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR
                || code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                ShowText();
            }
            if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                UpdateEquipInfo();
            }
            if (code == 18)
            {
                UpdateRoleMode();
            }
        }

        private void UpdateVipSpriteByVIPLevel()
        {
            // Integer division groups VIP levels in fives: vip 1 to 4 gives suffix 1, vip 5 to 9
            // gives 2, and vip 12 gives 3.
            vipGo.gameObject.FindChild("background").GetComponent<UISprite>().spriteName = "VIP_background" + (MeVo.instance.vip / 5 + 1);
            vipGo.gameObject.FindChild("hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" + (MeVo.instance.vip / 5 + 1);
        }
        public void ShowText()
        {
            if (MeVo.instance.vip > 0)
            {
                vipGo.SetActive(true);
                UpdateVipSpriteByVIPLevel();
                vipLv.text = MeVo.instance.vip.ToString();
            }
            else
            {
                vipGo.SetActive(false);
            }

            zhanLi.text = MeVo.instance.FightPoint.ToString();
            labLvl.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv() + LanguageManager.GetWord("EquipList_1200");
            lab_rname.text = MeVo.instance.Name;
            // Casting expFull to float avoids integer division; for example, exp 250 of expFull
            // 1000 gives a slider value of 0.25.
            sld_jy.value = MeVo.instance.exp / (float)MeVo.instance.expFull;
            lab_jy.text = MeVo.instance.exp.ToString() + "/" + MeVo.instance.expFull.ToString();
        }

        /// <summary>
        /// Layout comes first, then the selection reset, the text and the slots. The model is
        /// handled last, so a relogin discards the old model before the null check builds a new
        /// one.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            transform.parent = parent;
            if (_openMode == OpenMode.RoleViewMode)
            {
                transform.localPosition = new Vector3(-443.6f, 1f, 0);
                // Panel depth is set one above the host view's panel so this panel draws over it.
                // Only RoleViewMode also resets the scale to one, and LuckyMode stacks over
                // RoleView too.
                gameObject.GetComponent<UIPanel>().depth = Singleton<RoleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
                transform.localScale = Vector3.one;
            }
            else if (_openMode == OpenMode.BagMode)
            {
                transform.localPosition = new Vector3(-221.4f, 13.6f, 0);
                gameObject.GetComponent<UIPanel>().depth = Singleton<GoodsView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            else if (_openMode == OpenMode.LuckyMode)
            {
                transform.localPosition = new Vector3(-224.7f, 14.1f, 0);
                gameObject.GetComponent<UIPanel>().depth = Singleton<RoleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            // Clearing the selection drops any highlight left from a previous open.
            SetSelectItem(null);
            ShowText();
            UpdateEquipInfo();

            if (ReLoginTag)
            {
                DestroyRole();
                ReLoginTag = false;
            }

            // A model that survived from an earlier open is only repositioned, not rebuilt.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                // With a nonzero RelicModelId, the relic id goes in place of WeaponId and the last
                // CreateRole flag is true.
                if (MeVo.instance.RelicModelId == 0)
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId,
                        MeVo.instance.FashionStar, MeVo.instance.WingId,
                        MeVo.instance.WingStar, LoadRoleCallBack, 1, false, false);
                }
                else
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, MeVo.instance.fashionId,
                        MeVo.instance.FashionStar, MeVo.instance.WingId,
                        MeVo.instance.WingStar, LoadRoleCallBack, 1, false, true);
                }

            }
            else
            {
                SetModelPosition();
            }

            // Runs after ShowText, so this hide overrides the VIP display ShowText may have turned
            // on.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                vipGo.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the relic form when RelicModelId is set, as the open path does.
        /// </summary>
        private void UpdateRoleMode()
        {
            // Unlike the open path, this discards the current model unconditionally before the new
            // load starts. LoadRoleCallBack later scales and positions the new one.
            DestroyRole();
            RoleModel = new RoleDisplay();
            if (MeVo.instance.RelicModelId == 0)
            {
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId,
                    MeVo.instance.FashionStar, MeVo.instance.WingId,
                    MeVo.instance.WingStar, LoadRoleCallBack, 1, false, false);
            }
            else
            {
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, MeVo.instance.fashionId,
                    MeVo.instance.FashionStar, MeVo.instance.WingId,
                    MeVo.instance.WingStar, LoadRoleCallBack, 1, false, true);
            }
        }

        /// <summary>
        /// When RoleView is still active, RolePropView is asked to show its equipment list as this
        /// panel closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            if (Singleton<RoleView>.Instance.gameObject != null && Singleton<RoleView>.Instance.gameObject.activeInHierarchy)
            {
                Singleton<RolePropView>.Instance.showRolePropEquipList();
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Resets each non-null, active slot to empty: disabled (except the one mapping to
        /// MarryRingItemPos), white background and cleared contents. tempIndex counts only those
        /// slots, so the arrow handling below covers the first ten active ones.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int tempIndex = 1;
            foreach (ItemContainer equipItem in equipList)
            {
                if (equipItem == null)
                {
                    continue;
                }
                if (!equipItem.gameObject.activeSelf)
                {
                    continue;
                }
                // Slot objects are named by number from 1; pos - 1 turns the name into a
                // zero-based index before mapping it to an equipment position.
                int pos = int.Parse(equipItem.name);

                equipItem.isEnabled = false;
                if (GoodsConst.EquipIndex2VoPos(pos - 1) == MarryRingItemPos)
                    equipItem.isEnabled = true;


                equipItem.background.color = Color.white;
                equipItem.Clear();
                if (tempIndex <= 10)
                {
                    var jiantou = NGUITools.FindInChild<UISprite>(equipItem.gameObject, "jiantou");
                    var tweenp = jiantou.GetComponent<TweenPosition>();
                    // The tween is added only on the first reset; later resets find it and just
                    // hide the sprite. It moves the arrow 10 units up and back every 0.5 seconds
                    // in a loop.
                    if (tweenp == null)
                    {
                        tweenp = TweenPosition.Begin(jiantou.gameObject, 0.5f, new Vector3(jiantou.transform.localPosition.x, jiantou.transform.localPosition.y + 10));
                        tweenp.method = UITweener.Method.PingPong;
                        tweenp.style = UITweener.Style.Loop;
                    }
                    NGUITools.SetActive(jiantou, false);
                }
                tempIndex++;
            }
        }

        /// <summary>
        /// Expects children named 1 through 14 under Background/left. AddMissingComponent reuses an
        /// existing ItemContainer, and the list is cleared first so a repeat call doesn't add
        /// duplicate entries.
        /// </summary>
        private void GetLeftItemList()
        {
            equipList.Clear();
            for (int i = 1; i <= 14; i++)
            {
                ItemContainer itemContainer =
                NGUITools.AddMissingComponent<ItemContainer>(FindChild("Background/left/" + i)).initContainer();
                itemContainer.onClick = onEquipClicked;
                itemContainer.highLight = this.FindInChild<UISprite>("Background/left/" + i + "/hightlight");
                equipList.Add(itemContainer);
            }
            InitDefalutEquipItem();
        }

        /// <summary>
        /// Checks run in order and the first match wins. An empty slot named MarryRingItemPos with
        /// a ring on record opens the first ring. A filled slot whose item pos is MarryRingItemPos
        /// or 0 opens MarryRingView for that item. Other equipment opens equipment tips, and medals
        /// open medal tips at the click position.
        /// </summary>
        private void onEquipClicked(GameObject go)
        {
            ItemContainer itemContainer = go.GetComponent<ItemContainer>();
            if (_openMode == OpenMode.RoleViewMode || _openMode == OpenMode.BagMode || _openMode == OpenMode.LuckyMode)
            {
                if (itemContainer.GoodsInfo == null && Singleton<MarryRingMode>.Instance.MarryRingList.Count >= 1 &&
                        int.Parse(go.name) == MarryRingItemPos)
                {
                    Singleton<MarryRingView>.Instance.open(Singleton<MarryRingMode>.Instance.MarryRingList[0].goodsId);
                }
                else if (itemContainer.GoodsInfo != null && itemContainer.GoodsInfo.pos == MarryRingItemPos &&
                    Singleton<MarryRingMode>.Instance.MarryRingList.Count >= 1)
                {
                    Singleton<MarryRingView>.Instance.open(itemContainer.GoodsInfo.goodsId);
                }
                else if (itemContainer.GoodsInfo != null && itemContainer.GoodsInfo.pos == MarryRingItemPos)
                {
                    Singleton<MarryRingView>.Instance.open(itemContainer.GoodsInfo.goodsId);
                }
                else if (itemContainer.GoodsInfo != null && itemContainer.GoodsInfo.pos == 0)
                {
                    Debug.Log(itemContainer.GoodsInfo.goodsId);
                    Singleton<MarryRingView>.Instance.open(itemContainer.GoodsInfo.goodsId);
                }
                else if (itemContainer.GoodsInfo != null && GoodsConst.IsEquip(itemContainer.GoodsId))
                {
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(itemContainer.GoodsInfo, EquiptTipsState.EquipListShow, PopupRule.A_AutoRule, go);
                }
                else if (GoodsConst.IsMedal(itemContainer.GoodsId))//如果是勋章
                {
                    Singleton<MedalTips>.Instance.openViewByID(itemContainer.GoodsId, PopupRule.A_AutoRule, go.transform.position.x, go.transform.position.y);
                }
            }
        }

        /// <summary>
        /// Highlights only the container equal to selectItem; passing null turns every highlight
        /// off.
        /// </summary>
        public void SetSelectItem(ItemContainer selectItem)
        {
            currentSelectedItem = selectItem;
            foreach (ItemContainer itemContainer in equipList)
            {
                if (itemContainer == selectItem)
                {
                    NGUITools.SetActive(itemContainer.highLight, true);
                }
                else
                {
                    NGUITools.SetActive(itemContainer.highLight, false);
                }
            }
        }

        /// <summary>
        /// Adds the first equip record's fightPoint for each RoleMode equipment entry whose
        /// configured position is below 11. For example, entries at positions 2 and 5 worth 300 and
        /// 120 give 420, while one at position 12 adds nothing.
        /// </summary>
        public double getEquipmentsTotalPower()
        {
            double fightPoint = 0;

            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.equipList;
            foreach (PCustomDataType.PGoods goods in list)
            {
                if (BaseDataMgr.instance.getEquipVo(goods.goodsId).pos < 11) //不包括勋章
                {
                    fightPoint += goods.equip[0].fightPoint;
                }
            }
            return fightPoint;
        }

        /// <summary>
        /// Fills only the slots that have current equipment. Items with no config entry or no
        /// matching slot index (-1) are skipped, and slots that are not filled are reset to empty.
        /// </summary>
        private void UpdateEquipInfo()
        {
            InitDefalutEquipItem();

            List<PCustomDataType.PGoods> curEquipList = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            List<PCustomDataType.PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;

            foreach (PCustomDataType.PGoods vo in curEquipList)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);

                if (equipVo == null)
                {
                    continue;
                }

                // posvo is null when no equipPos entry matches this position, and it is then
                // passed to setEquipEffect as is.
                PCustomDataType.PEquipPos posvo = equipPos.Find((PCustomDataType.PEquipPos e) =>
                {
                    return e.pos == (uint)equipVo.pos;
                });

                // Maps the configured equipment position to an equipList index.
                int curIndex = GoodsConst.EquipVoPos2Index(equipVo.pos);

                if (curIndex == -1)
                {
                    continue;
                }
                var itemcontainer = equipList[curIndex];
                itemcontainer.setTipsActive(false);
                itemcontainer.setGoods(vo.goodsId, vo.id);
                itemcontainer.SetBind(vo.bind);
                itemcontainer.updateGoodsSprite();
                itemcontainer.isEnabled = true;
                itemcontainer.setMaskColor(Color.white);
                itemcontainer.setEquipEffect(posvo);
                itemcontainer.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipVo.color);

            }

            // MarryRing fallback, taken only when the current set has nothing at MarryRingItemPos
            // and both MarryRing lists are non-empty. The slot shows the first MarryRingListNew
            // item, while the index, effect and frame color come from the config of the first
            // MarryRingList item.
            if (curEquipList.Find((PCustomDataType.PGoods e) =>
            {
                return e.pos == MarryRingItemPos;
            }) == null)
            {
                if (Singleton<MarryRingMode>.Instance.MarryRingList.Count > 0 || Singleton<MarryRingMode>.Instance.MarryRingListNew.Count > 0)
                {
                    if (Singleton<MarryRingMode>.Instance.MarryRingListNew.Count > 0 && Singleton<MarryRingMode>.Instance.MarryRingList.Count > 0)
                    {
                        SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(Singleton<MarryRingMode>.Instance.MarryRingList[0].goodsId);

                        PCustomDataType.PEquipPos posvo = equipPos.Find((PCustomDataType.PEquipPos e) =>
                        {
                            return e.pos == (uint)equipVo.pos;
                        });
                        int curIndex = GoodsConst.EquipVoPos2Index(equipVo.pos);
                        var itemcontainer = equipList[curIndex];
                        itemcontainer.setTipsActive(false);
                        itemcontainer.setGoods(Singleton<MarryRingMode>.Instance.MarryRingListNew[0].goodsId, Singleton<MarryRingMode>.Instance.MarryRingListNew[0].id);
                        itemcontainer.SetBind(Singleton<MarryRingMode>.Instance.MarryRingListNew[0].bind);
                        itemcontainer.updateGoodsSprite();
                        itemcontainer.isEnabled = true;
                        itemcontainer.setMaskColor(Color.white);
                        itemcontainer.setEquipEffect(posvo);
                        itemcontainer.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipVo.color);

                    }
                }
            }

            // Re-applies the stored selection so its highlight matches the refreshed slots.
            SetSelectItem(currentSelectedItem);
        }
    }
}
