/*
 * Shows a screen for breaking down equipment. It loads the bag equipment whose config has a
 * non-empty destroy list, sorts it, and lays it out in ItemContainer cells cloned from a hidden
 * template; the grid grows by five rows when a drag ends near the bottom. The current selection
 * lives in costGoodsDic, keyed by cell index with a remaining count. Item clicks, the color
 * toggles and each cell's "yes" button all go through SetICSelect. The destroy button sends
 * id/count pairs to Equip1Control, and the Equip1Mode destroy update clears the selection and
 * rebuilds the grid.
 */
using Com.Game.Module.Equip;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Equip
{
    public class EquipDestroyView : BaseView<EquipDestroyView>
    {
        /// <summary>
        /// Cap on the number of selected cells (dictionary entries, not item quantities), checked
        /// only in onItemClick.
        /// </summary>
        private const int SelectMax = 35;
        /// <summary>
        /// Rows loaded per step: showCount starts at, and grows by, grid.maxPerLine * ColLoad.
        /// </summary>
        private const int ColLoad = 5;
        /// <summary>
        /// Divisor used only in the drag-end paging threshold in Init.
        /// </summary>
        private const int RowCount = 7;

        // BEGIN 按颜色分解专用
        private UILabel txtCount;
        public Button btnAutoChoice;
        public Button btnDestory;
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;

        private UISprite Tag_Green;
        private UISprite Tag_Blue;
        private UISprite Tag_Purple;
        private UISprite Tag_Orange;
        private Button btn_Green;
        private Button btn_Blue;
        private Button btn_Purple;
        private Button btn_Orange;
        private GameObject gridGOTemplete;
        private List<ItemContainer> icList;
        private int EquipChoose;



        /// <summary>
        /// Sorted, decomposable bag equipment; equipList[i] is shown in icList[i].
        /// </summary>
        List<PCustomDataType.PGoods> equipList = new List<PCustomDataType.PGoods>();
        /// <summary>
        /// Selected cells: the key is the cell index parsed from the cell name, and the value is
        /// how many of that stack are still chosen.
        /// </summary>
        Dictionary<int, uint> costGoodsDic = new Dictionary<int, uint>();



        //显示格子数
        private int showCount;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Equip/EquipDestoryView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Wires the close button, scroll paging, the four color toggles, the cell template and the
        /// bottom buttons.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = (go) =>
            {
                CloseView();
            };
            scrollView = FindInChild<UIScrollView>("window/part1/ScrollView");
            scrollView.onDragFinished = () =>
            {
                if (showCount < equipList.Count)
                {
                    // Integer division sets the threshold. With showCount 25 it is 25/7-3 = 0, so
                    // any offset at or below 0 loads more; with showCount 50 it is -(7-3) = -4
                    // cell heights.
                    if (scrollView.panel.clipOffset.y <= -(showCount / RowCount - 3) * grid.cellHeight)
                    {
                        showCount += grid.maxPerLine * ColLoad;
                        // Keeps the scroll position and skips prepareData, so the current
                        // selection survives paging.
                        UpdateBag(false, false);
                    }
                }
            };

            btn_Green = FindInChild<Button>("window/Green");
            btn_Blue = FindInChild<Button>("window/Blue");
            btn_Purple = FindInChild<Button>("window/Purple");
            btn_Orange = FindInChild<Button>("window/Orange");
            Tag_Green = NGUITools.FindInChild<UISprite>(btn_Green.gameObject, "checkmark");
            Tag_Blue = NGUITools.FindInChild<UISprite>(btn_Blue.gameObject, "checkmark");
            Tag_Purple = NGUITools.FindInChild<UISprite>(btn_Purple.gameObject, "checkmark");
            Tag_Orange = NGUITools.FindInChild<UISprite>(btn_Orange.gameObject, "checkmark");

            btn_Green.onClick = OnStateChangeGreen;
            btn_Blue.onClick = OnStateChangeBlue;
            btn_Purple.onClick = OnStateChangePurple;
            btn_Orange.onClick = OnStateChangeOrange;


            grid = FindInChild<UIGrid>("window/part1/ScrollView/grid");
            gridItemTemplate = FindChild("window/part1/ScrollView/grid/1");
            // The component is initialized on the template before any cloning, so every cell
            // created in UpdateBag has it; the template itself is hidden and never shown as a
            // cell.
            gridItemTemplate.AddMissingComponent<ItemContainer>().initContainer();
            gridItemTemplate.SetActive(false);


            txtCount = FindInChild<UILabel>("window/bottom/count/txt");
            btnDestory = FindInChild<Button>("window/bottom/btn_destory");
            btnAutoChoice = FindInChild<Button>("window/bottom/btn_aotuChoice");
            btnDestory.onClick = OnDestoryClick;
            //隐藏一键添加button
            btnAutoChoice.SetActive(false);
            icList = new List<ItemContainer>();
        }

        protected override void HandleAfterOpenView()
        {
            // Each opening starts from five rows again and an empty selection.
            showCount = grid.maxPerLine * ColLoad;
            costGoodsDic.Clear();
            UpdateBag();
            updateSelectTxt();
            EquipChoose = 0;
            // The goods view is hidden while this screen is open and reopened in
            // HandleBeforeCloseView.
            Singleton<GoodsView>.Instance.CloseView();
            // Runs after UpdateBag so cells exist. With both checkmarks off, this preselects every
            // loaded green (2) and blue (3) item.
            OnStateChangeGreen(null);
            OnStateChangeBlue(null);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GoodsView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        { 
            Singleton<Equip1Mode>.Instance.dataUpdated += GoodsUpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Equip1Mode>.Instance.dataUpdated -= GoodsUpdateHandle;
        }

        private void GoodsUpdateHandle(object sender, int code)
        {
            // Only the destroy result matters: the bag has changed, so data is refetched and the
            // selection dropped.
            if (code == Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_DESTORY)
            {
                costGoodsDic.Clear();
                UpdateBag();
                updateSelectTxt();
            }

        }
        #region 颜色一键选择

        private void OnStateChange(bool state) {
            Debug.Log(state);
        }

        //绿色选择按钮
        private void OnStateChangeGreen(GameObject go) {
            // The checkmark's visibility is the toggle state. Turning it off deselects loaded
            // color-2 cells; turning it on selects them, subject to the cap.
            if (Tag_Green.gameObject.activeSelf)
            {
                NGUITools.SetActive(Tag_Green,false);
                onBtnDefaultChoice(2);
            }
            else
            {
                NGUITools.SetActive(Tag_Green, true);
                onBtnAutoChoice(2);
            }
            
        }
        //蓝色选择按钮
        private void OnStateChangeBlue(GameObject go)
        {
            if (Tag_Blue.gameObject.activeSelf)
            {
                NGUITools.SetActive(Tag_Blue,false);
                onBtnDefaultChoice(3);
            }
            else
            {
                
                NGUITools.SetActive(Tag_Blue, true);
                onBtnAutoChoice(3);
            }
        }
        //紫色选择按钮
        private void OnStateChangePurple(GameObject go)
        {
            if (Tag_Purple.gameObject.activeSelf)
            {
                NGUITools.SetActive(Tag_Purple, false);
                onBtnDefaultChoice(4);
            }
            else
            {
                

                NGUITools.SetActive(Tag_Purple, true);
                onBtnAutoChoice(4);

             
            }
        }
        //橙色选择按钮
        private void OnStateChangeOrange(GameObject go)
        {
            if (Tag_Orange.gameObject.activeSelf)
            {
                NGUITools.SetActive(Tag_Orange,false);
                onBtnDefaultChoice(5);
            }
            else
            {
                NGUITools.SetActive(Tag_Orange, true);
                onBtnAutoChoice(5);
     
            }
        }
        #endregion
        /// <summary>
        /// 准备服务器数据
        /// </summary>
        private void prepareData()
        {
            // The cleared list is then replaced by the one GoodsMode returns.
            equipList.Clear();
            
            //获得身上所有装备数据
            equipList = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            //筛选除去不可分解装备
            for (int i = equipList.Count - 1; i >= 0; i--)
            {
                // Walks backward so RemoveAt does not shift entries not yet visited; an item whose
                // config has an empty destroy array is dropped.
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equipList[i].goodsId).destroy.Length <= 0)
                {
                    equipList.RemoveAt(i);
                    continue;
                }
            }

            //排序，优先可鉴定装备，品质低装备
            equipList.Sort(new Comparison<PCustomDataType.PGoods>(sort));
        }

        /// <summary>
        /// 装备排序比较方法
        /// </summary>
        private int sort(PCustomDataType.PGoods a, PCustomDataType.PGoods b)
        {
            // Sorts ascending by score = 10 * goods_price, plus 1 when CanAndNotIdentify is true.
            // For example, goods_price 3 identifiable gives 31 and goods_price 4 gives 40, so the
            // first comes earlier; within equal goods_price, identifiable items sort after the
            // rest.
            int score_a = 10 * BaseDataMgr.instance.GetDataById<SysEquipVo>(a.goodsId).goods_price + (IdentifyPGoods.CanAndNotIdentify(a) ? 1 : 0);
            int score_b = 10 * BaseDataMgr.instance.GetDataById<SysEquipVo>(b.goodsId).goods_price + (IdentifyPGoods.CanAndNotIdentify(b) ? 1 : 0);
            int com = score_a - score_b;
            return com;

        }

        /// <summary>
        /// 刷新背包
        /// </summary>
        /// <param name="needReposition">是否需要返回初始值</param>
        private void UpdateBag(bool needReposition = true, bool reGetData = true)
        {
            if (reGetData)
            {
                prepareData();
            }

            // Refetching the data reassigns indexes, so any earlier selection would point at the
            // wrong cells and is dropped.
            if (reGetData)
            {
                costGoodsDic.Clear();
            }

            // Once all items fit, the count is padded to whole rows plus extra empty ones. With
            // maxPerLine 5, showCount 25 and 12 items: 25 + (10 - 0) = 35 cells. With showCount
            // 27: 27 + (10 - 2) = 35. Otherwise exactly showCount cells are used.
            int showCount_ = showCount >= equipList.Count ? showCount + (grid.maxPerLine * 2 - showCount % grid.maxPerLine) : showCount;
            // Cells are only ever added, never destroyed, so icList can hold more cells than are
            // shown.
            while (icList.Count < showCount_)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                // The four-digit index name ("0007") is what SetICSelect parses back into the
                // dictionary key.
                go.name = icList.Count.ToString("D4");
                go.transform.localScale = gridItemTemplate.transform.localScale;
                ItemContainer ic = go.GetComponent<ItemContainer>();
                icList.Add(ic);
            }

            for (int i = 0, l = icList.Count; i < l; i++)
            {
                ItemContainer ic = icList[i];
                ic.setTipsActive(false);

                Button yes = NGUITools.FindInChild<Button>(ic.gameObject,"yes");
                // Reassigned on every rebuild; each lambda captures that iteration's own ic, so
                // the yes mark deselects its own cell.
                yes.onClick = (e) => {
                    SetICSelect(ic, false);
                };
                yes.SetActive(false);
                NGUITools.FindChild(ic.gameObject,"btn_d").SetActive(false);
                // Cells beyond the needed count stay hidden.
                if (i >= showCount_)
                {
                    //开始应将ic设置为不可见，避免多次排列的布局刷新问题
                    ic.SetActive(false);
                }
                else if (i >= equipList.Count)
                {
                    ic.SetActive(true);
                    // An empty placeholder gets GoodsId 0, which the color loops skip, and no
                    // click handler.
                    Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    ic.buttonType = Button.ButtonType.None;
                    ic.setItemCount(0);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                    ic.spriteIcon.color = Color.white;
                }
                else
                {
                    PCustomDataType.PGoods pg = equipList[i];
                    if (pg.bind == 1)
                    {
                        // Bind value 1 hides the "suo" child.
                        ic.FindChild("suo").SetActive(false);
                    }
                    ic.SetActive(true);
                    // The quantity label is shown only for stacks larger than one.
                    if (pg.count > 1)
                        ic.FindInChild<UILabel>("num").text = pg.count + "";
                    else
                        ic.FindInChild<UILabel>("num").text = "";
                    ic.setGoods(pg.goodsId, pg.id);
                    ic.setItemCount(pg.count);
                    ic.updateGoodsSprite();
                    ic.buttonType = Button.ButtonType.Normal;
                    ic.onClick = onItemClick;
                    // A long press opens the equipment tips for this item and release closes them.
                    SimpleRepeatButton srb = ic.gameObject.AddMissingComponent<SimpleRepeatButton>();
                    srb.SetData(pg);
                    srb.onRepeatPress = onItemRepeatePress;
                    srb.onRelease = onItemRelease;
                    NGUITools.FindChild(ic.gameObject,"btn_d").SetActive(false);
                    // Restores a selection kept across paging. SetICSelect leaves the stored count
                    // untouched because the key already exists, and the label is then set to
                    // chosen/total.
                    if (costGoodsDic.ContainsKey(i))
                    {
                        uint chosen = costGoodsDic[i];
                        SetICSelect(ic, true);
                        ic.labelNumber.text = string.Format("{0}/{1}", chosen, pg.count);
                    }
                }
            }

            if (needReposition)
            {
                scrollView.ResetPosition();
            }

            grid.Reposition();
        }

        /// <summary>
        /// Only unselected cells reach here through a click, because SetICSelect replaces onClick
        /// once a cell is selected. The color toggle calls it directly and can pass selected cells,
        /// which skip the cap check.
        /// </summary>
        private void onItemClick(GameObject go)
        {
            GameObject select = NGUITools.FindChild(go, "yes");
            bool selected = select.activeSelf;
            // Cap on distinct cells: with 35 cells already chosen, a new one is ignored.
            if (!selected && GetCostCount() >= SelectMax)
            {
                return;
            }
            ItemContainer ic = go.GetComponent<ItemContainer>();
            SetICSelect(ic, true);
        }

        /// <summary>
        /// Counts entries, not quantities: two stacks of 3 each give 2.
        /// </summary>
        private uint GetCostCount()
        {
            //所有选中的物品数量相加
            return (uint)costGoodsDic.Keys.Count;
        }

        private void onItemRelease(GameObject go, object data)
        {
            Singleton<EquiptTipsView>.Instance.CloseView();
        }

        private void onItemRepeatePress(GameObject go, object data)
        {
            if (data != null)
            {
                PCustomDataType.PGoods pg = (PCustomDataType.PGoods)data;
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(pg, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, go);
            }
        }

        //颜色一键选择
        private void onBtnDefaultChoice(int ChooseNum)
        {
            if (ChooseNum == 0)
            {
                return;
            }
            for (int i = 0; i < icList.Count; i++)
            {
                if (icList[i].GoodsId > 0 && icList[i].EquipVo.color == ChooseNum)
                {
                    SetICSelect(icList[i], false);
                }
            }
        }

        /// <summary>
        /// Goes through onItemClick so the 35-cell cap applies. Cells are visited in sorted order,
        /// so after the cap is reached later matches are skipped.
        /// </summary>
        private void onBtnAutoChoice(int ChooseNum)
        {
            if (ChooseNum == 0)
            {
                return;
            }
            for (int i = 0; i < icList.Count; i++)
            {
                if (icList[i].GoodsId > 0 && icList[i].EquipVo.color == ChooseNum)
                {
                    onItemClick(icList[i].gameObject);
                }
            }
        }


        /// <summary>
        /// index comes from the cell name and ownCount from the bag entry found by ic.Id.
        /// </summary>
        private void SetICSelect(ItemContainer ic, bool select)
        {
            int index = int.Parse(ic.gameObject.name);
            uint ownCount = Singleton<GoodsMode>.Instance.GetPGoodsById(ic.Id).count;

            ic.FindChild("yes").SetActive(select);
            ic.FindChild("btn_d").SetActive(select);

            if (!select)
            {
                // Deselecting restores the plain quantity label and the select-on-click handler.
                ic.labelNumber.text = ownCount > 1 ? ownCount.ToString() : string.Empty;
                ic.onClick = onItemClick;
                costGoodsDic.Remove(index);
            }
            else
            {
                // Re-selecting an existing key keeps its stored count, even though the label below
                // shows full/full.
                if (!costGoodsDic.ContainsKey(index))
                {
                    costGoodsDic.Add(index, ownCount);
                }
                ic.labelNumber.text = string.Format("{0}/{1}", ownCount, ownCount);
                // While selected, each click lowers the chosen count by one. Owning 3 gives 2/3,
                // then 1/3, then the third click reaches 0 and deselects.
                ic.onClick = (g) =>
                {
                    // The value is at least 1 here, because reaching 0 removes the key, so the
                    // uint does not wrap.
                    costGoodsDic[index]--;
                    if (costGoodsDic[index] > 0)
                    {
                        ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[index], ownCount);
                        updateSelectTxt();
                    }
                    else
                    {
                        SetICSelect(ic, false);
                    }
                };
            }
            updateSelectTxt();
        }

        private void updateSelectTxt()
        {
            // The localized text receives the number of selected cells.
            txtCount.text = string.Format(LanguageManager.GetWord("EquipDestroyView_200"),  GetCostCount());
        }

        private void OnDestoryClick(GameObject go)
        {
            
            // Reset here and set true in sendRequest, so it stays false on early return or when
            // the confirmation is cancelled.
            IsGuideClose = false;

            if (GetCostCount() <= 0)
            {
                //请先选择装备后再进行分解。
                MessageManager.Show(LanguageManager.GetWord("EquipDestroyView_300"));
                return;
            }

            bool showResolveWindow = false;
            uint blackCoinAdd = 0;
            // Each selected index looks up its item through icList, relying on the index-to-cell
            // mapping kept since the last refetch.
            foreach (int index in costGoodsDic.Keys)
            {
                var sve = BaseDataMgr.instance.GetDataById<SysEquipVo>(icList[index].GoodsId);
                // Color 5 and above (orange, per the toggle comments) requires confirmation. It
                // also adds up the second value of every destroy entry whose first value is
                // 900022.
                if (sve.color >= 5)
                {
                    showResolveWindow = true;
                    //一件装备超过一个分解物
                    foreach (uint[] art in sve.destroy)
                    {
                        if (art[0] == 900022)
                        {
                            blackCoinAdd += art[1];
                        }
                    }
                }
            }
            if (showResolveWindow)
            {
                // The callback reads costGoodsDic when it fires, so changes made while the alert
                // is open are what gets sent.
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("EquipDestroyView_500"), "Equip_Destory", () => {
                    sendRequest(blackCoinAdd);
                });
            }
            else
            {
                sendRequest(blackCoinAdd);
            }
        }

        /// <summary>
        /// Sends one pair per selected cell: key is the bag entry id, val is the chosen count.
        /// </summary>
        private void sendRequest(uint blackCoinAdd)
        {
            List<PCustomDataType.PKeyValue> keyValue = new List<PCustomDataType.PKeyValue>();
            foreach (KeyValuePair<int, uint> pair in costGoodsDic)
            {
                keyValue.Add(new PCustomDataType.PKeyValue() { key = icList[pair.Key].Id, val = pair.Value });
            }
            //整页跳转引导配置
            IsGuideClose = true;
            Singleton<Equip1Control>.Instance.EquipDestroy(keyValue);
        }

        #region 引导使用
        /// <summary>
        /// Gives the guide the first cell, or null when no decomposable equipment was loaded.
        /// </summary>
        public ItemContainer GetGuideItem()
        {
            if (equipList.Count == 0)
                return null;

            return icList[0];
        }
        #endregion
    }
}
