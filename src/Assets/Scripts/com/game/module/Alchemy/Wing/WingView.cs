/*
 * Runs the wing screen. It builds a selectable list of wings from WingMode, shows the player's
 * model with the selected wing on it, and hosts three sub-views (WingAdvancedView, WingAwakenView,
 * WingChangeView) that the tab toggles switch between. Opening stores the wanted tab, asks
 * WingControl for wing data, builds the list, loads the model and opens the tab's sub-view.
 * WingMode's dataUpdated events then rebuild the list, the equip button or the red dot.
 * subViewType is the shared state: the toggle handler, the empty-state prompt, list selection and
 * the equip button all read it, so it must name the sub-view that is actually open.
 */
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Closet;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.RoleReborn;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elrinia.bases.debug;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Other code reaches this view as Singleton&lt;WingView&gt;.Instance, and its own grid handler
    /// also calls ChangeWing through that instance.
    /// </summary>
    class WingView : BaseView<WingView>
    {
        /// <summary>
        /// The tab now in use. onUIToggleChange reads it to know which sub-view to close before it
        /// overwrites it, so it must always match the open sub-view.
        /// </summary>
        private WingViewType subViewType;
        
        /// <summary>
        /// All three tab toggles share onUIToggleChange, which tells them apart by comparing
        /// UIToggle.current against these fields.
        /// </summary>
        private UIToggle ckb_advanced;
        private UIToggle ckb_awaken;
        private UIToggle ckb_change;
        /// <summary>
        /// Red-dot sprites on the tabs, all hidden in Init. Only hhhd_advanced is switched on
        /// again, by setRedTips.
        /// </summary>
        private UISprite hhhd_advanced;
        private UISprite hhhd_awaken;
        private UISprite hhhd_change;
        //按钮
        private Button btn_equip;
        private Button btnNext;
        private Button btnPrev;
        //提示文字
        private UILabel txtNone;
        private Button btnProperty;
        private Button btnCloset;

        /// <summary>
        /// The grid's children are the list items, and centerOnChild reports which of them is
        /// centred in scrollView.
        /// </summary>
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        //VIP
        private UILabel vipLevel;
        //角色信息
        private UILabel roleName;
        private UILabel roleLv;
        private GameObject vipGo;

        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private GameObject attrPrevGo;
        /// <summary>
        /// The list-item template. It sits at a path under the grid, so it is itself one of the
        /// reused items, and initWingGrid clones it only when the id list has more entries than the
        /// grid has children.
        /// </summary>
        private GameObject gridItemBase;
        private GameObject wingListGo;
        private GameObject noneObj;

        // 当前选中翅膀Id
        public uint curSeclectGoodsId;

        /// <summary>
        /// Finds every widget by path once, so the paths must match the prefab hierarchy. It also
        /// wires handlers and hides the parts that are shown later on demand.
        /// </summary>
        protected override void Init()
        {
            vipGo = FindChild("left/btn_vip");
            vipLevel = NGUITools.FindInChild<UILabel>(vipGo, "Label");

            roleName = FindInChild<UILabel>("left/rname");
            roleLv = FindInChild<UILabel>("left/lvl");

            ckb_advanced = FindInChild<UIToggle>("tab/jinjie");
            ckb_awaken = FindInChild<UIToggle>("tab/juexing");
            ckb_change = FindInChild<UIToggle>("tab/huanhua");
            hhhd_advanced = FindInChild<UISprite>("tab/jinjie/hhhd");
            hhhd_awaken = FindInChild<UISprite>("tab/juexing/hhhd");
            hhhd_change = FindInChild<UISprite>("tab/huanhua/hhhd");
            NGUITools.SetActive(hhhd_advanced, false);
            NGUITools.SetActive(hhhd_awaken, false);
            NGUITools.SetActive(hhhd_change, false); 
            ckb_advanced.onStateChange = onUIToggleChange;
            ckb_awaken.onStateChange = onUIToggleChange;
            ckb_change.onStateChange = onUIToggleChange;

            btnProperty = FindInChild<Button>("left/btn_property");
            btnCloset = FindInChild<Button>("left/btn_closet");
            // Sets the closet's tab type before calling OpenView so the closet opens on wing data,
            // then closes RoleView.
            btnCloset.onClick = (go) =>
             {
                 Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
                 Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
                 Singleton<RoleView>.Instance.CloseView();
             };
            btnNext = FindInChild<Button>("list/btn_next");
            btnPrev = FindInChild<Button>("list/btn_prev");
            btnNext.onClick = onBtnNextClick;
            btnPrev.onClick = onBtnPrevClick;

            noneObj = FindChild("none");
            noneObj.SetActive(false);
            txtNone = FindInChild<UILabel>("none/label");

            wingListGo = FindChild("list");
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");

            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");

            attrPrevGo = FindChild("tipsYulan");
            attrPrevGo.SetActive(false);
            btn_equip = FindInChild<Button>("left/btn_equip"); //装备按钮
            btn_equip.label.text = LanguageManager.GetWord("WingView_100");
            btn_equip.SetActive(false);
            btn_equip.onClick = onEquipClick;

            // Each sub-view singleton is bound here to its child panel, before anything opens it.
            // All start hidden, and onUIToggleChange or setNoneObj shows them.
            Singleton<WingAdvancedView>.Instance.gameObject = FindChild("advanced");
            Singleton<WingAdvancedView>.Instance.gameObject.SetActive(false);
            Singleton<WingAwakenView>.Instance.gameObject = FindChild("awaken");
            Singleton<WingAwakenView>.Instance.gameObject.SetActive(false);
            Singleton<WingChangeView>.Instance.gameObject = FindChild("change");
            Singleton<WingChangeView>.Instance.gameObject.SetActive(false); 
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }

        }

        public override int panelID
        {
            get
            {
                return 65;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the tab first, because HandleAfterOpenView reads subViewType to choose the
        /// initial toggle.
        /// </summary>
        public void OpenView(WingViewType _subViewType = WingViewType.Advanced)
        {
            subViewType = _subViewType;
            base.OpenView();
        }

        /// <summary>
        /// Runs the open sequence. The grid, model and prompts are first built from whatever
        /// WingMode already holds, and the data requested here arrives later through DataUpdated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // 请求翅膀信息
            Singleton<WingControl>.Instance.request2();

            // Hidden until setEquipBtn decides, which happens once the model has loaded and
            // RoleModel has a vo.
            btn_equip.SetActive(false);

            // Pressing shows the attribute preview panel and releasing hides it again, as handled
            // in onAttrPriViewClick.
            if (btnProperty != null)
                btnProperty.onPress += onAttrPriViewClick;
            initWingGrid();
            loadRoleMode();
            setRedTips();
            UpdateRoleInfo(); 
            // Marks the starting toggle as active for the Advanced and Change tabs.
            switch (subViewType)
            {
                case WingViewType.Advanced:
                    ckb_advanced.startsActive = true;
                    ckb_advanced.value = true;
                    break;
                case WingViewType.Change:
                    ckb_change.startsActive = true;
                    ckb_change.value = true;
                    break;

            }
            // onUIToggleChange picks the sub-view by UIToggle.current. For the Change tab it is
            // pointed at ckb_change for this one call and then restored. On other tabs, the value
            // UIToggle.current already holds decides.
            UIToggle lastToggle = UIToggle.current;
            if (subViewType == WingViewType.Change)
                UIToggle.current = ckb_change;
            onUIToggleChange(true);
            UIToggle.current = lastToggle;
        }

        /// <summary>
        /// The sprite suffix is vip / 5 + 1 in integer division. For example, VIP 7 gives 7 / 5 + 1
        /// = 2, so "VIP_background2" and "VIP_hightlight2" are used.
        /// </summary>
        private void UpdateVipSpriteByVIPLevel()
        { 
            NGUITools.FindChild(vipGo.gameObject, "background").GetComponent<UISprite>().spriteName = "VIP_background" + (MeVo.instance.vip / 5 + 1);
            NGUITools.FindChild(vipGo.gameObject, "hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" + (MeVo.instance.vip / 5 + 1);
        }

        private void UpdateRoleInfo()
        {
            roleName.text = MeVo.instance.Name;
            roleLv.text = Singleton<RoleRebornMode>.Instance.GetShowLv(MeVo.instance.Level);
            // VIP 0 hides the badge. With a VIP above 0 the badge stays hidden when FuncMode is
            // TW_CHECK, but its sprites and label are updated either way.
            if (MeVo.instance.vip > 0)
            {
                if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
                {
                    vipGo.SetActive(true);
                }
                else
                {
                    vipGo.SetActive(false);
                }
                UpdateVipSpriteByVIPLevel();
                vipLevel.spacingX = -5;
                vipLevel.text = "" + MeVo.instance.vip;
            }
            else
            {
                vipGo.SetActive(false);
            }
        }

        /// <summary>
        /// Asks WingMode to raise CHECK_WING_RED_POINT through DataUpdate before the view closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            //检查推送红点
            Singleton<WingMode>.Instance.DataUpdate(WingMode.CHECK_WING_RED_POINT);
        }

        /// <summary>
        /// This pairs with CancelUpdateHandler; both must use the same DataUpdated delegate so that
        /// removing it works.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only events from the WingMode singleton count. UPDATE_CODE_2 rebuilds the grid only
        /// while Advanced is current, then refreshes the prompt on any tab. UPDATE_CODE_5 refreshes
        /// the equip button, and UPDATA_RED_TIPS refreshes the tab dot.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender as WingMode == Singleton<WingMode>.Instance)
            {
                if (code == Singleton<WingMode>.Instance.UPDATE_CODE_2)
                {
                    if (subViewType == WingViewType.Advanced)
                        initWingGrid();
                    setNoneObj();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_5)
                {
                    setEquipBtn();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATA_RED_TIPS)
                {
                    setRedTips();
                }

            }
        }

        /// <summary>
        /// Only the turn-on event continues. The sub-view named by the old subViewType is closed
        /// first; then the one for UIToggle.current is opened and recorded. The list shows for
        /// Advanced and Awaken and is hidden for Change.
        /// </summary>
        private void onUIToggleChange(bool state)
        {
            if (!state)
                return;
            switch (subViewType)
            {
                case WingViewType.Advanced:
                    Singleton<WingAdvancedView>.Instance.CloseView();
                    break;
                case WingViewType.Awaken:
                    Singleton<WingAwakenView>.Instance.CloseView();
                    break;
                case WingViewType.Change:
                    Singleton<WingChangeView>.Instance.CloseView();
                    break;
            }
            // These are separate if statements, not else-if, but a toggle matches only one of
            // them, so exactly one sub-view opens when current is a tab toggle.
            if (UIToggle.current == ckb_advanced)
            {
                Singleton<WingAdvancedView>.Instance.OpenView();
                wingListGo.SetActive(true);
                subViewType = WingViewType.Advanced;
            }
            if (UIToggle.current == ckb_awaken)
            {
                Singleton<WingAwakenView>.Instance.OpenView();
                wingListGo.SetActive(true);
                subViewType = WingViewType.Awaken;
            }
            if (UIToggle.current == ckb_change)
            {
                Singleton<WingChangeView>.Instance.OpenView();
                wingListGo.SetActive(false);
                subViewType = WingViewType.Change;
            }
            setNoneObj();
        }

        /// <summary>
        /// state is true on press and false on release. The panel is only filled when it becomes
        /// visible.
        /// </summary>
        private void onAttrPriViewClick(GameObject go, bool state)
        {
            attrPrevGo.SetActive(state);
            if (state)
            {
                setAttrPrevView();
            }
        }
        /// <summary>
        /// 设置属性预览面板
        /// </summary>
        private void setAttrPrevView()//设置属性预览面板
        {
            // Each label first gets its default text from the language table. A section is blanked
            // only when its list has entries, so an empty list keeps the default text.
            UILabel txtAttr_jinjie = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_jinjie");
            UILabel txtAttr_juexin = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_juexin");
            UILabel txtAttr_huanhua = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_huanhua");

            txtAttr_jinjie.text = LanguageManager.GetWord("WingView_200");
            txtAttr_juexin.text = LanguageManager.GetWord("WingView_300");
            txtAttr_huanhua.text = LanguageManager.GetWord("WingView_400");

            // With no wing info yet, the three default texts stay as they are.
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            if (wingInfo == null)
                return;
            if (wingInfo.growAdd.Count > 0)//升阶属性
			{
				txtAttr_jinjie.text = string.Empty;
			}
            if (wingInfo.awakeAdd.Count > 0)//觉醒属性
			{
				txtAttr_juexin.text = string.Empty;
			}
            if (wingInfo.changeAdd.Count > 0)//幻化属性
			{
				txtAttr_huanhua.text = string.Empty;
			}
            int i = 0;

            // growAdd is read by position: index 0 takes the attack name, 1 takes defMin and 2
            // takes defMax, and entries after index 2 are not shown. For example, {50, 20, 30}
            // gives three lines, and the last has no trailing newline.
            for (i = 0; i < wingInfo.growAdd.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        txtAttr_jinjie.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)AttributeType.attack), Singleton<WingMode>.Instance.wingInfo.growAdd[i]) + "\n";
                        break;
                    case 1:
                        txtAttr_jinjie.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)AttributeType.defMin), Singleton<WingMode>.Instance.wingInfo.growAdd[i]) + "\n";
                        break;
                    case 2:
                        txtAttr_jinjie.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)AttributeType.defMax), Singleton<WingMode>.Instance.wingInfo.growAdd[i]);
                        break;
                }
            }

            // awakeAdd entries carry their own attribute key. Values of 0 or below are skipped.
            // The newline test compares against the list's last index, not the last shown entry.
            for (i = 0; i < wingInfo.awakeAdd.Count; i++)
            {
                if (wingInfo.awakeAdd[i].val > 0)
                {
                    txtAttr_juexin.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)wingInfo.awakeAdd[i].key), wingInfo.awakeAdd[i].val);
                    if (i < wingInfo.awakeAdd.Count - 1)
                        txtAttr_juexin.text += "\n";
                }
            }

            // changeAdd follows the same rule as awakeAdd.
            for (i = 0; i < wingInfo.changeAdd.Count; i++)
            {
                if (wingInfo.changeAdd[i].val > 0)
                {
                    txtAttr_huanhua.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)wingInfo.changeAdd[i].key), wingInfo.changeAdd[i].val);
                    if (i < wingInfo.changeAdd.Count - 1)
                        txtAttr_huanhua.text += "\n";
                }
            }
        }

        /// <summary>
		/// 无信息提示
		/// </summary>
		private void setNoneObj()
        {
            // Chooses between the empty-state prompt and the sub-view for the current tab; the
            // Change tab never shows the prompt.
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            if (subViewType == WingViewType.Advanced)
            {
                txtNone.text = LanguageManager.GetWord("WingView_500");

                // When wingInfo is null, noneObj keeps its previous active state, and that state
                // then decides the branch below.
                if (wingInfo != null)
                    noneObj.SetActive(wingInfo.growList.Count <= 0);
				
                // An empty growList closes the Advanced sub-view. Otherwise the sub-view is
                // reopened, and ckbAutoBuyItem is reset to false unless the sub-view was already
                // open with its panel active. So refreshing a visible panel keeps the checkbox as
                // it was.
                if (noneObj.activeSelf)
                    Singleton<WingAdvancedView>.Instance.CloseView();
                else
                {
                    if (Singleton<WingAdvancedView>.Instance.IsOpened)
                    {
                        if (Singleton<WingAdvancedView>.Instance.gameObject.activeSelf)
                        {
                            Singleton<WingAdvancedView>.Instance.OpenView();
                        }
                        else
                        {
                            Singleton<WingAdvancedView>.Instance.OpenView();
							Singleton<WingAdvancedView>.Instance.ckbAutoBuyItem.value = false;
                        }
                    }
                    else
                    {
                        Singleton<WingAdvancedView>.Instance.OpenView();
                        Singleton<WingAdvancedView>.Instance.ckbAutoBuyItem.value = false;
                    }
                }
            }
            else if (subViewType == WingViewType.Awaken)
            {
                txtNone.text = LanguageManager.GetWord("WingView_600");
                // Awaken checks the selected grid item, curSeclectGoodsId, and opens the awaken
                // sub-view only if FindOwnWingAll reports that wing as owned.
                bool hasWing = Singleton<WingMode>.Instance.FindOwnWingAll(curSeclectGoodsId);
                noneObj.SetActive(!hasWing);
                if (!hasWing)
                    Singleton<WingAwakenView>.Instance.CloseView();
                else
                    Singleton<WingAwakenView>.Instance.OpenView();
            }
            else
                noneObj.SetActive(false);
        }

        /// <summary>
        /// Grid children are reused by index, and copies of the template are added only for ids
        /// past the existing children. Children past the list length are left untouched.
        /// </summary>
        private void initWingGrid()
        {
            List<uint> wingIdList = Singleton<WingMode>.Instance.WingAdvancedIdList;
            GameObject goItemBase;
            int selectIndex = 0;
            for (int i = 0; i < wingIdList.Count; i++)
            {
                if(i<grid.transform.childCount)
                {
                    goItemBase = grid.transform.GetChild(i).gameObject;
                }else
                {
                    goItemBase = NGUITools.AddChild(grid.gameObject, gridItemBase);
                }

                // The object name is the wing id as text; onGridItemSelectChange parses it back
                // with uint.Parse.
                goItemBase.name = wingIdList[i] + "";
                goItemBase.SetActive(true);
                Singleton<ItemManager>.Instance.InitItem(goItemBase, wingIdList[i], ItemType.Equip, other: null, isHideLevel: true);
                
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(wingIdList[i]);
                UILabel nameText = NGUITools.FindInChild<UILabel>(goItemBase, "name");
                nameText.text = ColorUtils.GetEquipColor(equipVo.color, equipVo.name);
                // 注册tooggle事件
                UIToggle ownerWingtoggle = goItemBase.GetComponent<UIToggle>();
                ownerWingtoggle.onStateChange = onGridItemSelectChange;

                // 判断拥有
                UISprite btnSprite = NGUITools.FindInChild<UISprite>(goItemBase, "icon");
                UISprite effSprite = NGUITools.FindInChild<UISprite>(goItemBase, "effect_background");

                // Unowned wings are greyed, and their name is replaced by red text built with
                // GetWingMinlvl's level. selectIndex ends at the last owned index, or 0 if none is
                // owned. For example, owned flags [yes, no, yes, no] select index 2.
                if (Singleton<WingMode>.Instance.FindOwnWing(wingIdList[i]) == null)
                {
                    btnSprite.IsGray = true;
                    effSprite.IsGray = true;
                    uint minLvl = BaseDataMgr.instance.GetWingMinlvl(wingIdList[i]);
                    nameText.text = ColorConst.RedText(string.Format(LanguageManager.GetWord("WingView_700"), minLvl.ToString()));
                }
                else
                {
                    btnSprite.IsGray = false;
                    effSprite.IsGray = false;
                    selectIndex = i;
                }
            }
            // Turns on the chosen item's toggle. The template is a grid child, so child 0 exists
            // even for an empty id list.
            grid.transform.GetChild(selectIndex).GetComponent<UIToggle>().value = true;

            scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// Only the turn-on event acts, and the wing id comes from the toggle's object name.
        /// </summary>
        private void onGridItemSelectChange(bool state)
        {
            if (state)
            {                
                curSeclectGoodsId = uint.Parse(UIToggle.current.name);
                // On the Awaken tab the model is shown with star 10; on other tabs it uses the
                // wing's own star from GetWingStar.
                Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId, subViewType == WingViewType.Awaken ? (byte)10 : Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));

                if(subViewType == WingViewType.Awaken)
                {
                    setNoneObj();
                    Singleton<WingAwakenView>.Instance.OnSelectWingIdChange();
                }
            }
        }

        private void onBtnNextClick(GameObject go)
        {
			if (centerOnChild.centeredObject == null)
				return;
			int index = UIUtils.GetChildIndex(grid.gameObject, centerOnChild.centeredObject) + 3;
        }

        private void onBtnPrevClick(GameObject go)
        {
			if (centerOnChild.centeredObject == null)
				return;
			int index = UIUtils.GetChildIndex(grid.gameObject, centerOnChild.centeredObject) - 3;
        }

        private void moveGridOnCenter(uint goodsId)
        {
            GameObject gridItemGo = grid.FindChild(curSeclectGoodsId + "");
            int index = UIUtils.GetChildIndex(grid.gameObject, gridItemGo);
        }

        private void moveGridOnCenter(int index)
        {
            if (index <= 0)
            {
                index = 1;
            }

            if (index >= grid.transform.childCount - 1)
            {
                index = grid.transform.childCount - 2;
            }

            GameObject centerGo = grid.transform.GetChild(index).gameObject;

            centerOnChild.CenterOn(centerGo.transform);
            btnNext.SetActive(false);
            btnPrev.SetActive(false);
            if (index < grid.transform.childCount - 2 && grid.transform.childCount > 3)
            {
                btnNext.SetActive(true);
            }
            if (index > 1 && grid.transform.childCount > 3)
            {
                btnPrev.SetActive(true);
            }
        }

        #region 装备相关
        /// <summary>
        /// Does nothing if the previewed wing is already worn or is 0. Otherwise, if a closet wing
        /// entry is marked equipped, it sends ClosetControl.request3 for the first such entry.
        /// </summary>
        private void onEquipClick(GameObject go)
        {
            if(RoleModel.GetVo().WingId == MeVo.instance.WingId || RoleModel.GetVo().WingId == 0)
                return;

            List<PCustomDataType.PWardrobe> wardrobeList = Singleton<ClosetMode>.Instance.closetInfo[ClosetDataType.wing];
            if(wardrobeList!=null && wardrobeList.Count>0)
            {
                for(int i=0;i<wardrobeList.Count;i++)
                {
                    if(wardrobeList[i].isEquip)
                    {
                        Singleton<ClosetControl>.Instance.request3(wardrobeList[i].id);
                        break;
                    }
                }
            }
            
            // Reached on every call that passes the first check, whether or not a closet entry was
            // found.
            Singleton<WingControl>.Instance.request5(RoleModel.GetVo().WingId);
        }
        #endregion

        #region 模型
        /// <summary>
        /// destoryModel always leaves RoleModel null, so the null check passes and a new display is
        /// built from MeVo's current job, weapon, fashion and wing. Setup finishes in
        /// LoadRoleCallBack.
        /// </summary>
        private void loadRoleMode()
        {
            destoryModel();          

            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }
        }

        /// <summary>
        /// Returns early if the view's gameObject is gone. Otherwise it hooks the spin control to
        /// the model, places the model, and updates the equip button now that RoleModel has a vo.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
                return;
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;

            SetModel();
            setEquipBtn();
        }

        /// <summary>
        /// Jobs 1, 2 and 3 get their own facing angle, and any other job keeps 180. For example,
        /// job 1 faces 330 degrees around the up axis.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                float angle = 180;
                switch (MeVo.instance.job)
                {
                    case 1:
                        angle = 330;
                        break;
                    case 3:
                        angle = 30;
                        break;
                    case 2:
                        angle = 30;
                        break;
                }

                RoleModel.GoBase.transform.parent = modelContainer.transform;
                // When the model's own scale is not 1, the container is scaled to 169 and the
                // model to 1, so the size comes from the container.
                if (RoleModel.GoBase.transform.localScale != Vector3.one)
                {
                    modelContainer.transform.localScale = new Vector3(169, 169, 169);
                    RoleModel.GoBase.transform.localScale = new Vector3(1, 1, 1);
                }

                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
                // Puts the whole model on the "Mode" layer, plays "show" at once and disables the
                // cloth collider.
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, false);
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("show");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Applies the same container and model scale as SetModel after swapping the wing. With no
        /// model it only reaches setEquipBtn, which then returns at once.
        /// </summary>
        public void ChangeWing(uint wingId, byte star)
        {
            if (RoleModel != null)
            {
                RoleModel.ChangeWing(wingId, star, false);
                modelContainer.transform.localScale = new Vector3(169, 169, 169);
                RoleModel.GoBase.transform.localScale = new Vector3(1, 1, 1);
            }

            setEquipBtn();
        }

        /// <summary>
        /// The button shows only when the previewed wing is not the one worn. On Awaken it also
        /// needs GetWingStar of 12 or more; on other tabs it needs FindOwnWingAll to report the
        /// wing as owned.
        /// </summary>
        private void setEquipBtn()
        {
            if (RoleModel == null || RoleModel.GetVo() == null)
                return;
            uint wingId = RoleModel.GetVo().WingId;
            if (subViewType == WingViewType.Awaken)
            {
                if (Singleton<WingMode>.Instance.GetWingStar(wingId) >= 12 && wingId != MeVo.instance.WingId)
                {
                    btn_equip.SetActive(true);
                }
                else
                {
                    btn_equip.SetActive(false);
                }
            }
            else
            {
                if (Singleton<WingMode>.Instance.FindOwnWingAll(wingId) && wingId != MeVo.instance.WingId)
                {
                    btn_equip.SetActive(true);
                }
                else
                {
                    btn_equip.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Disposes the display and clears the reference, so loadRoleMode always builds a new one.
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose(); 
                RoleModel = null;
            }
        }

        #endregion

        /// <summary>
        /// Closes all three sub-views, whichever tab is current, before the base close.
        /// </summary>
        public override void CloseView()
        {
            Singleton<WingAdvancedView>.Instance.CloseView();
            Singleton<WingAwakenView>.Instance.CloseView(); 
            Singleton<WingChangeView>.Instance.CloseView();
            base.CloseView();
        }

        /// <summary>
        /// Releases the model and clears each sub-view before the base clear.
        /// </summary>
        public override void Clear()
        {
            destoryModel();
            Singleton<WingAdvancedView>.Instance.Clear();
            Singleton<WingAwakenView>.Instance.Clear();
            Singleton<WingChangeView>.Instance.Clear();
            base.Clear();
        }

        #region 刷新红点提示
        /// <summary>
        /// Only the Advanced tab's dot is driven, from checkAdvancedRedTips.
        /// </summary>
        private void setRedTips()
        {
            NGUITools.SetActive(hhhd_advanced, Singleton<WingMode>.Instance.checkAdvancedRedTips());
        }
        #endregion
    }
}
