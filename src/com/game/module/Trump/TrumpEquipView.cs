/*
 * Shows one pet's four equipment slots on the left and a two-page bag of pet equipment on the
 * right, 25 cells per page, plus a text summary of worn attributes and level-target bonuses.
 * OpenView stores the pet in currentTrump and in TrumpEquipMode.currPtrump before the base open.
 * HandleAfterOpenView then fills the header, the slots, the capacity label and the bag cells, and
 * closing clears currPtrump again. Bag cells map to PetEquipList by global position page*25+index,
 * and UpdateGoodsInfo sorts that shared list in place before rereading it. Update events from
 * TrumpMode and TrumpEquipMode rebuild the same parts, and for another player's pet the bag side
 * is hidden and slots can only be viewed.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.Contract;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.module.effect;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.Public.core;
using com.game.Public.UICommon;
using PCustomDataType;

namespace Com.Game.Module.Trump
{

    class TrumpEquipView : BaseView<TrumpEquipView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        //界面注册id，（用户自定义类型变量）
        public override int panelID
        {
            get
            {
                // Registration id, also passed to RulesView so the rules button opens this panel's
                // rules.
                return 217;
            }
        }

        bool IsOtherPet
        {
            get
            {
                // Read from TrumpOperationView on every access, so each check reflects that view's
                // current state rather than a value cached here.
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        /// <summary>
        /// Pet being shown. It is set by OpenView and replaced on TrumpMode code 3 updates, and it
        /// must be set before the view opens because most methods use it directly.
        /// </summary>
        public TrumpVo currentTrump;

        UIScrollView scrollView;

        UICenterOnChild centerOnChild;

        UILabel lab_capacity;

        UILabel lab_attDesc1;

        UILabel lab_attDesc2;

        Button btn_Composite;

        Button btn_WearAll;

        GameObject notSelfObj;

        //页码Grid
        UIGrid pageViewGrid;

        //格子模版
        GameObject gridGOTemplete;

        /// <summary>
        /// Page index (0 or 1) to the creator that builds that page's cells.
        /// </summary>
        Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();

        /// <summary>
        /// Global bag position (page*25+index) to its cell. Entries are filled as cells are
        /// created, and UpdateGoodsInfo walks them to refresh contents.
        /// </summary>
        Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();

        /// <summary>
        /// Goods of the last non-empty bag cell clicked in ShowRightTips.
        /// </summary>
        public PGoods currentGoods;				//当前选中的items

        const int PageItemNum = 25;				//每页格子数

        /// <summary>
        /// The four slot containers. Index i holds the slot for item subtype i+1.
        /// </summary>
        List<ItemContainer> equipList = new List<ItemContainer>();

        /// <summary>
        /// Pages already filled. Guards InitPageGrid so cells are never created twice and
        /// posDic.Add never meets a duplicate key.
        /// </summary>
        Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("left/rule").onClick = (GameObject o) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            
            scrollView = FindInChild<UIScrollView>("right/content");
            pageViewGrid = FindInChild<UIGrid>("right/content/PageView");
            // Disabled so the grid does not lay out its children itself; InitPage and
            // OnAddComplete set every position by hand.
            pageViewGrid.enabled = false;
            gridGOTemplete = FindChild("right/content/PageView/grid");
            // The template stays as an inactive child of the page grid. OnCenterFinish skips
            // inactive centered objects, so centering on it is ignored.
            gridGOTemplete.SetActive(false);
            lab_capacity = FindInChild<UILabel>("right/lab_capacity");
            lab_attDesc1 = FindInChild<UILabel>("left/att/attDesc1");
            lab_attDesc2 = FindInChild<UILabel>("left/att/attScrollview/attDesc2");
            notSelfObj = FindChild("right/notSelf");
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            // When a drag settles on a page, OnCenterFinish turns that page into the selected
            // page.
            centerOnChild.onCenterFinish = OnCenterFinish;

            btn_WearAll = FindInChild<Button>("right/btn_WearAll");
            btn_WearAll.onClick = OnWaarAll;

            btn_Composite = FindInChild<Button>("right/btn_Composite");
            btn_Composite.onClick = OnComposite;

            // If the pet belongs to another player at this point, InitPage creates the page
            // objects but no bag cells.
            InitPage();

            
            // Page buttons are named "1" and "2"; OnPageBtnClick turns the name into page index 0
            // or 1.
            for (int i = 0; i < 2; i++)
            {
                //页签按钮点击
                Button pageBtn = FindInChild<Button>("right/pageBar/" + (i + 1));
                pageBtn.onClick = OnPageBtnClick;
            }

            GetLeftItemList();
        }

        private void OnComposite(GameObject go)
        {
            int gold = 0;
            // Builds the one-key upgrade list over the whole pet equipment bag and writes the
            // total gold cost into gold through the ref argument.
            List<POneKeyGemUpgrade> list = ContractMode.GetGemUpgradeList(Singleton<TrumpEquipMode>.Instance.PetEquipList, 20, ref gold,false);
            if (list.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_2500"));
                return;
            }
            // The cost is shown green when the player's gold covers it and red otherwise. The
            // request is only sent when OK is chosen.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GemView_600") + ColorUtils.GetColorText(MeVo.instance.gold >= gold ? "[1aba00]" : "[ee0001]", gold.ToString()) + LanguageManager.GetWord("GemView_700"), "OK_CANCEL", delegate
            {
                Singleton<ContractControl>.Instance.ReqComposite(list);
            }, NGUIText.Alignment.Automatic);
        }

        private void OnWaarAll(GameObject go)
        {
            // Asks the server to equip everything possible on the current pet. The view refreshes
            // later through DataUpdated.
            Singleton<TrumpControl>.Instance.SendWaarAll((uint)currentTrump.Id);
        }

        void GetLeftItemList()
        {            
            equipList.Clear();
            for (int i = 1; i <= 4; i++)
            {
                // Slot objects are named left/1 to left/4, so equipList index i is the slot for
                // subtype i+1. UpdateEquipInfo and OnEquipClick rely on this mapping.
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/" + i)).initContainer();
                item.highLight = FindInChild<UISprite>("left/" + i + "/hightlight");
                equipList.Add(item);
            }
            InitDefalutEquipItem();
        }

        void InitDefalutEquipItem()
        {
            // Resets every slot to empty with its arrow and add marker hidden. UpdateEquipInfo
            // calls this first and then fills slots from the pet's worn list.
            for (int i = 0; i < equipList.Count; i++)
            {
                ItemContainer item = equipList[i];
                item.Clear();
                item.setTipsActive(false);
                item.onClick = OnEquipClick;
                NGUITools.FindChild(item.gameObject, "jiantou").SetActive(false);
                NGUITools.FindChild(item.gameObject, "add").SetActive(false);
                
            }
        }

        //更新左侧显示信息
        void UpdateEquipInfo()
        {
            if (currentTrump == null)
                return;
            InitDefalutEquipItem();
            // Levels are stored in the order of the worn list, not by slot. Entries for items that
            // are skipped or not worn stay 0.
            int[] levArr = new int[4] ;
            // Ends as the lowest worn item level. It is forced to 0 below when fewer than four
            // items are worn, so no target counts as fully reached. For example, worn levels
            // 3,5,2,4 give 2.
            int lowLev = int.MaxValue;
            List<uint> equiptIdList = currentTrump.pTrump.equips;
            string contentText = null;
            for (int i = 0; i < equiptIdList.Count; i++)
            {
                uint goodsId = equiptIdList[i];
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                if (itemVo == null)
                    continue;
                levArr[i] = itemVo.lvl;
                if (lowLev > itemVo.lvl)
                {
                    lowLev = itemVo.lvl;
                }

                // Subtype picks the slot, so subtype 1 fills equipList[0].
                ItemContainer container = equipList[itemVo.subtype - 1];
                container.setGoods(goodsId);
                container.updateGoodsSprite();
                // The upgrade arrow shows only for the player's own pet, and only when
                // GetPetEquipComposite returns a result for this item.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(container.gameObject, "jiantou"), !IsOtherPet && Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite(goodsId, false, currentTrump) != null);
                NGUITools.FindChild(container.gameObject, "pos").SetActive(false);
                NGUITools.FindChild(container.gameObject, "add").SetActive(false);

                // Only the first attribute pair of the item's attr table is shown: [0][0] is the
                // property and [0][1] its value. Each line is appended with a newline.
                int[][] attArr = StringUtils.GetArrayStringToInt2(itemVo.attr);
                contentText += VoUtils.RoleAttrFormat((PropertyConst)attArr[0][0], (uint)attArr[0][1], true, true, true, "：",string.Empty,string.Empty)+"\n";
            }
            if (equiptIdList.Count < 4)
                lowLev = 0;
            for (int i = 0; i < equipList.Count; i++)
            {
                ItemContainer container = equipList[i];
                // A GoodsId of 0 marks a slot that the loop above left empty. It shows its
                // position marker, and the bag is searched for an item of the matching subtype.
                if (container.GoodsId == 0)
                {
                    NGUITools.FindChild(container.gameObject, "jiantou").SetActive(false);
                    NGUITools.FindChild(container.gameObject, "pos").SetActive(true);
                    foreach (PGoods goods in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                        if (itemVo != null && (itemVo.subtype - 1) == i)
                        {
                            // An item fits only when the pet's level is at least ten times the
                            // item level; a level-3 item needs pet level 30. The first fitting
                            // item ends the search for this slot.
                            if (currentTrump.Level >= (itemVo.lvl * 10))
                            {
                                NGUITools.FindChild(container.gameObject, "add").SetActive(!IsOtherPet);
                                // The glow effect is looked up by the name loadEffect gives it. It
                                // is hidden first and shown again only for the player's own pet.
                                var effect = NGUITools.FindChild(NGUITools.FindChild(container.gameObject, "add"), "60031");
                                if (effect != null)
                                {
                                    effect.SetActive(false);
                                }
                                if (!IsOtherPet)
                                {
                                    if (effect == null)
                                    {
                                        // The first time, the effect is loaded asynchronously.
                                        // Later refreshes find it by name and only reactivate it.
                                        loadEffect(NGUITools.FindChild(container.gameObject, "add"));
                                    }
                                    else
                                    {
                                        effect.SetActive(true);
                                    }                                   
                                }

                                break;
                            }
                        }
                    }
                }
            }
            // A null contentText means no worn item resolved to item data, so a fallback text is
            // shown.
            lab_attDesc1.text = contentText == null ? LanguageManager.GetWord("TrumpEquipView_2600") : contentText;

            string att2 = string.Empty;
            List<SysPetEquipTargetVo> targetEquipList = BaseDataMgr.instance.GetDataListByType<SysPetEquipTargetVo>();
            foreach (SysPetEquipTargetVo vo in targetEquipList)
            {
                // A target counts as reached when its id is at or below lowLev. With worn levels
                // 3,5,2,4 (lowLev 2), target 2 uses the reached text, and target 3 uses the
                // progress text with a count of 3 (items at 3, 5 and 4).
                if (vo.id <= lowLev)
                {
                    att2 += string.Format(LanguageManager.GetWord("TrumpEquipView_2700"), vo.id, VoUtils.GetRoleAttr((int)vo.att[0]), vo.att[1]);
                }
                else
                {
                    int lvlCount = 0;
                    for (int i = 0; i < levArr.Length; i++)
                    {
                        if (levArr[i] >= vo.id)
                            lvlCount += 1;
                    }

                    att2 += string.Format(LanguageManager.GetWord("TrumpEquipView_2800"), vo.id, VoUtils.GetRoleAttr((int)vo.att[0]), vo.att[1], lvlCount);
                }
            }

            lab_attDesc2.text = att2;
        }

        void loadEffect(GameObject parent)
        {
            string girdResPath = UrlUtils.GetUIEffectUrl("60031");
            // The prefab arrives in a callback, possibly after the slot or the view is gone.
            AssetManager.Instance.LoadAsset<GameObject>(girdResPath, delegate(GameObject prefab)
            {
                // Stops if the parent object was destroyed or the view closed while loading.
                if (!parent || !IsOpened)
                {
                    return;
                }
                if (prefab != null)
                {
                    // Removes any child named 30053 from the marker before attaching the new
                    // effect.
                    GameObject removeObj = NGUITools.FindChild(parent, "30053");
                    if (removeObj != null)
                    {
                        GameObject.Destroy(removeObj);
                        removeObj = null;
                    }

                    var colorEffObj = GameObject.Instantiate(prefab);
                    CommonEffectControler.DoGameObject(colorEffObj, girdResPath);
                    // The effect layer depends on the parent: NGUI parents get Viewport, anything
                    // else gets TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(colorEffObj, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(colorEffObj, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // Kept inactive while it is renamed, parented, placed and scaled, then
                    // activated at the end.
                    colorEffObj.SetActive(false);
                    // This name is what UpdateEquipInfo searches for, so later refreshes toggle
                    // this object instead of loading again.
                    colorEffObj.name = "60031";
                    colorEffObj.transform.parent = parent.transform;
                    colorEffObj.transform.localPosition = Vector3.zero;
                    colorEffObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    colorEffObj.transform.localEulerAngles = Vector3.zero;
                    colorEffObj.SetActive(true);
                }

            }, null, true, true, true, false, true);

        }



        //左侧道具点击回调
        void OnEquipClick(GameObject obj)
        {
            
            ItemContainer container = obj.GetComponent<ItemContainer>();
            SysItemVo vo = container.ItemVo;
            // A slot with no item data is empty, and clicking it tries to equip the best item. For
            // another player's pet nothing happens.
            if (vo == null)
            {
                if (IsOtherPet)
                    return;
                int postion = 0;
                for(int i=0; i< equipList.Count; i++)
                {
                    if(equipList[i] == container)
                    {
                        // The position is 1-based, so it equals the item subtype that belongs in
                        // this slot.
                        postion = i + 1;
                        break;
                    }
                }

                //查找当前装备栏的装备
                SysItemVo currentEquip = null;
                uint currentId = 0;
                foreach (PGoods goods in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                    if (itemVo != null && postion == itemVo.subtype)
                    {
                        // Keeps the highest-level bag item of this subtype that the pet's level
                        // allows (level*10 rule). On equal levels the earlier item in the list
                        // stays.
                        if (currentEquip == null || currentEquip.lvl < itemVo.lvl)
                        {
                            if (currentTrump.Level >= (itemVo.lvl * 10))
                            {
                                currentEquip = itemVo;
                                // Sends the goods instance id (goods.id), not the item template
                                // id.
                                currentId = goods.id;
                            }
                        }
                    }
                }
                // No request is sent when no bag item fits.
                if (currentId != 0)
                {
                    Singleton<TrumpControl>.Instance.SendWearPetEquip((uint)currentTrump.Id, currentId);
                }
            }
            else
            {
    
                // A filled slot opens item tips: Wear state for the player's own pet, OtherShow
                // for another player's.
                Singleton<PetEquipTipsView>.Instance.OpenViewById((uint)currentTrump.Id, (uint)vo.id, 0, IsOtherPet ? EquiptTipsState.OtherShow : EquiptTipsState.Wear, currentTrump);
            }
        }

        #region  页签处理



        //初始化页数据
        void InitPage()
        {
            // All maps are cleared because the page objects are recreated below.
            posDic.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();

            for (int i = 0; i < 2; i++)
            {
                GameObject gridGO = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                gridGO.SetActive(true);
                // Names "0" and "1" are parsed back into page indexes by OnCenterFinish.
                gridGO.name = i.ToString();
                // Pages sit side by side, one cellWidth apart.
                gridGO.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);

                ItemAsynCreater itemCreater = gridGO.AddComponent<ItemAsynCreater>();
                itemCreater.itemTemplete = NGUITools.FindChild(gridGO, "item");

                pageViewDic.Add(i, itemCreater);
                // Disabled so it does not move the cells OnAddComplete places.
                itemCreater.grid.enabled = false;
            }

            if (IsOtherPet)
                return;

            // Page 0 is filled synchronously so it is visible at once; page 1 is filled
            // asynchronously.
            InitPageGrid(0, false);
            InitPageGrid(1);
        }

        void InitPageGrid(int page, bool isAsyn = true)
        {

            // Only pages 0 and 1 exist. ChangePage(1) also asks for page 2, which returns here.
            if (page < 0 || page >= 2)
                return;

            if (gridInitedDic.ContainsKey(page))
                return;

            // Marked before creation starts, so repeated calls while asynchronous creation runs
            // also return.
            gridInitedDic.Add(page, true);

            ItemAsynCreater pageView = pageViewDic[page];

            for (int i = 0; i < PageItemNum; i++)
            {
                // The tuple carries the page grid, the cell index within the page, and the page
                // index to OnAddComplete.
                Tuple<UIGrid, int, int> tuple = new Tuple<UIGrid, int, int>(pageView.grid, i, page);
                if (isAsyn)
                    pageView.AddAsyn<BagItemView>(OnAddComplete, tuple);
                else
                    pageView.Add<BagItemView>(OnAddComplete, tuple);
            }
        }

        void OnAddComplete(BagItemView itemView, object parm)
        {
            Tuple<UIGrid, int, int> tuple = (Tuple<UIGrid, int, int>)parm;
            // Column is index % maxPerLine and row is the integer index / maxPerLine; x is then
            // shifted left by cellWidth*maxPerLine/2.5. With maxPerLine 5 and cellWidth 100, index
            // 7 is column 2, so x = 200 - 200 = 0, and row 1 gives y = -cellHeight.
            float x = (tuple.item2 % tuple.item1.maxPerLine) * tuple.item1.cellWidth - tuple.item1.cellWidth * tuple.item1.maxPerLine / 2.5f;
            itemView.transform.localPosition = new Vector3(x, (tuple.item2 / tuple.item1.maxPerLine) * -tuple.item1.cellHeight, 0);
            itemView.transform.localScale = Vector3.one;
            itemView.name = tuple.item2.ToString();

            itemView.OnClickHandler = ShowRightTips;

            // Global position into PetEquipList: page 1, index 3 gives 28. Positions past the end
            // of the list get null and show an empty cell.
            int pos = tuple.item3 * PageItemNum + tuple.item2;
            itemView.pos = pos;
            itemView.isLock = false;

            PGoods goods = null;
            if (Singleton<TrumpEquipMode>.Instance.PetEquipList.Count > pos)
            {
                goods = Singleton<TrumpEquipMode>.Instance.PetEquipList[pos];                
            }
            itemView.SetInfo(goods);
            posDic.Add(itemView.pos, itemView);
        }

        void ShowRightTips(BagItemView cell)
        {
            ItemContainer item = cell.item;
            // Clicking an empty cell does nothing.
            if (item.GoodsId != 0)
            {
                currentGoods = cell.pGoods;
                // If the pet already wears an item of the same subtype, the compare view opens.
                // Otherwise plain tips open in BagShow state with both the template id and the
                // instance id.
                if (Singleton<TrumpEquipMode>.Instance.GetPetEquip(currentTrump.pTrump, cell.item.ItemVo.subtype) != null)
                {
                    Singleton<PetEquipTipsCompareView>.Instance.OpenView(cell.item.ItemVo,cell.item.Id,currentTrump.pTrump);
                }
                else
                {                    
                    Singleton<PetEquipTipsView>.Instance.OpenViewById((uint)currentTrump.Id, cell.pGoods.goodsId, cell.pGoods.id, EquiptTipsState.BagShow, currentTrump);
                }
            }
        }

        void UpdateCapacity()
        {
            // Item count shown against a fixed capacity of 50.
            lab_capacity.text = Singleton<TrumpEquipMode>.Instance.PetEquipList.Count + "/50";
        }


        void HideOtherPet()
        {
            // For another player's pet, only the notice object is shown; the capacity label,
            // buttons, bag pages and page bar are hidden.
            notSelfObj.SetActive(IsOtherPet);
            NGUITools.SetActive(lab_capacity, !IsOtherPet);
            FindInChild<Button>("right/btn_Composite").SetActive(!IsOtherPet);
            FindInChild<Button>("right/btn_WearAll").SetActive(!IsOtherPet);                        
            scrollView.gameObject.SetActive(!IsOtherPet);
            FindChild("right/pageBar").SetActive(!IsOtherPet);
        }

        void OnCenterFinish()
        {
            // Inactive centered objects, such as the hidden template, are ignored.
            if (!centerOnChild.centeredObject.activeSelf)
                return;
            try
            {
                // Page objects are named with numbers. A name that fails to parse is logged and
                // the page is left unchanged.
                int page = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(page);
            }
            catch (System.Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        int _pageIndex;

        public void ChangePage(int page
            )
        {
            _pageIndex = page;
            // Restores the previous page button to its normal look before highlighting the new
            // one.
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, true);
                NGUITools.SetActive(currPageBtn.highLight, false);
            }

            currPageBtn = FindInChild<Button>("right/pageBar/" + (page + 1));
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, false);
                NGUITools.SetActive(currPageBtn.highLight, true);
            }

            // Builds the shown page and the next one, so the next page is ready before it is
            // dragged into view.
            InitPageGrid(page);
            InitPageGrid(page + 1);

            // Recenters only when needed. A call coming from OnCenterFinish already has this page
            // centered, so it starts no further centering.
            if (centerOnChild.centeredObject != pageViewDic[page].gameObject)
            {
                centerOnChild.CenterOn(pageViewDic[page].transform);
            }
        }


        public void UpdateGoodsInfo()
        {
            // Cleared and then set to the first cell with goods in posDic's enumeration order.
            guideButton = null;
            List<PGoods> list = Singleton<TrumpEquipMode>.Instance.PetEquipList;
            // Sorts the shared list in place. Every cell position refers to this order, and cells
            // created later on the asynchronous page read the same order.
            list.Sort((x,y)=>{
                return comparison(x,y);
            });
            foreach (BagItemView view in posDic.Values)
            {
                PGoods goods = null;
                if (Singleton<TrumpEquipMode>.Instance.PetEquipList.Count > view.pos)
                {
                    goods = Singleton<TrumpEquipMode>.Instance.PetEquipList[view.pos];
                }

                // Unlocks each cell before its contents are set.
                view.isLock = false;

                if (goods != null && guideButton == null)
                {
                    guideButton = view.item ;
                }

                view.SetInfo(goods);                
            }
        }

        private int comparison(PGoods x, PGoods y)
        {
            // Higher item level comes first, then larger stack count. Level 5 sorts before level
            // 3, and two level-4 stacks of 2 and 7 sort with 7 first.
            int id = BaseDataMgr.instance.GetDataById<SysItemVo>(y.goodsId).lvl.CompareTo(BaseDataMgr.instance.GetDataById<SysItemVo>(x.goodsId).lvl);
            if (id == 0)
            {
                id = y.count.CompareTo(x.count);
            }
            return id;
        }

        Button currPageBtn;

        void OnPageBtnClick(GameObject go)
        {
            // Button "1" maps to page 0 and "2" to page 1.
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }
        #endregion

        protected override void HandleAfterOpenView()
        {
            // Header, slots, capacity, hide rules and bag are refreshed in that order. The bag
            // comes after the slots, so it is sorted after slot markers are set.
            updateAll();

            UpdateEquipInfo();
            UpdateCapacity();
            HideOtherPet();

            UpdateGoodsInfo();

            // Highlights the button for the last selected page, because _pageIndex keeps its value
            // between openings of the view.
            currPageBtn = FindInChild<Button>("right/pageBar/" + (_pageIndex + 1));
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, false);
                NGUITools.SetActive(currPageBtn.highLight, true);
            }
        }

        //关闭界面逻辑处理函数，虚方法，可继承重写
        protected override void HandleBeforeCloseView()
        {
            // Clears the shared pet reference that OpenView set.
            Singleton<TrumpEquipMode>.Instance.currPtrump = null;
        }

        public void OpenView(TrumpVo vo)
        {
            // Both this view and TrumpEquipMode are pointed at the pet before base.OpenView, so
            // opening works on this pet.
            this.currentTrump = vo;
            Singleton<TrumpEquipMode>.Instance.currPtrump = vo.pTrump;
            base.OpenView();
        }

        void updateAll()
        {
            setTrumpHeadInfo(FindChild("left/topleft"), currentTrump);
        }
        public void setTrumpHeadInfo(GameObject parent, TrumpVo trumpVo)
        {
            PTrump pTrump = trumpVo.pTrump;
            SysTrumpVo TrumpVo = trumpVo.SysTrump;
            GameObject headBox = NGUITools.FindChild(parent, "head");
            UILabel nameLabel, lvLabel, jinhua, fightValue;
            // The icon comes from the pet's type and the frame from its title color with suffix
            // "1".
            NGUITools.FindInChild<UISprite>(parent, "icon").spriteName = UIUtils.GetAttTypeImageName(TrumpVo.type);
            nameLabel = NGUITools.FindInChild<UILabel>(parent, "name");
            lvLabel = NGUITools.FindInChild<UILabel>(parent, "dengji");
            jinhua = NGUITools.FindInChild<UILabel>(parent, "jinhua");
            fightValue = NGUITools.FindInChild<UILabel>(parent, "fightvalue");

            //heanBg
            UISprite colorEffect = NGUITools.FindInChild<UISprite>(headBox, "effect_background");
            colorEffect.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            colorEffect.spriteName = UIUtils.getItemFrameNameByColor(TrumpVo.title) + "1";

            //head
            Singleton<ItemManager>.Instance.InitItem(headBox, trumpVo.trumpId, ItemType.Trump, null, true);
            NGUITools.FindInChild<UISprite>(headBox, ItemContainer.IC_COLOR_BORDER).spriteName = TrumpLogic.GetTrumpColorBorder(trumpVo.SysTrump.title);

            nameLabel.text = TrumpLogic.GetPetName(pTrump.evolution, trumpVo.Name, trumpVo.SysTrump.title);

            // Color tags wrap the label word and the fight value separately.
            fightValue.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_2500") + "[-]" + "[5e4641]" + pTrump.fightPoint + "[-]";

            if (lvLabel != null)
                lvLabel.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_100") + "[-]" + "[5e4641]" + pTrump.level + "[-]";
            if (jinhua != null)
                jinhua.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_100") + "[-]" + "[5e4641]" + pTrump.level + "[-]";
        }

        public override void RegisterUpdateHandler()
        {
            // Both modes report through DataUpdated. CancelUpdateHandler must remove the same two
            // handlers.
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // TrumpMode code 3 re-fetches the pet's data by trumpId and by Id, so the view and
                // the equip mode use fresh objects. Then the header and slots are redrawn.
                if (code == 3)
                {
                    Singleton<TrumpEquipMode>.Instance.currPtrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrump.trumpId).pTrump;
                    currentTrump = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrump.Id);
                    updateAll();
                    UpdateEquipInfo();
                    // The bag cells are refreshed 0.2 seconds later through vp_Timer, not
                    // immediately.
                    vp_Timer.In(0.2f, delegate
                    {
                        UpdateGoodsInfo();
                    });
                }
            }
            else if (sender == Singleton<TrumpEquipMode>.Instance)
            {
                // TrumpEquipMode code 11 also updates the capacity label. Unlike code 3, it keeps
                // the current currentTrump object and only refreshes the mode's pet data.
                if (code == 11 && gameObject != null)
                {
                    Singleton<TrumpEquipMode>.Instance.currPtrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrump.trumpId).pTrump;
                    updateAll();
                    UpdateCapacity();
                    UpdateEquipInfo();
                    vp_Timer.In(0.2f, delegate
                    {
                        UpdateGoodsInfo();
                    });
                }
            }
        }


    }
}
