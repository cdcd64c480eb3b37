/*
 * Shows a filtered pick-list of goods in a three-column NGUI grid, with tabs for worn equipment,
 * bag goods and constellation equipment. OpenView stores the parent panel, state, position and the
 * filter, arrow and sort callbacks. Init, which reads those values, wires the three tab toggles,
 * shows the tabs that the SimpleBagState needs, and calls ReLoad(true) to fill five cached lists
 * through showRule. Turning a tab on sets curType and calls UpdateEquipList, which grows the grid
 * as needed, binds each cell to a PGoods and installs a click handler that either opens equipment
 * tips with a function button or calls selectItemCallback. RemoveItem, UpdateCurItem and ReLoad
 * change the cached lists and redraw whichever tab is on, and defaultSelectGoodsId can auto-click
 * cells during a redraw.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using UnityEngine;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.consts;
using Com.Game.Module.Tips;
using com.game.module.test;
using game.module.Alchemy.Reborn;



namespace com.game.module.Alchemy.SimpleBag
{
    public class SimpleBagView : BaseView<SimpleBagView>
    {
        /// <summary>
        /// Panel the view is attached under. Init copies its layer and places the grid's own panel
        /// one depth above it, so the cells draw over the parent.
        /// </summary>
        private UIPanel parent;
        public UIGrid grid;
        public UIGrid tab;

        private UIScrollView scrollView;

        /// <summary>
        /// Bag goods that pass showRule and whose SysEquipVo job differs from the player's job. The
        /// bag tab shows this list only in BAG_OTHER_JOB state.
        /// </summary>
        private List<PGoods> bagEquipListOtherJob;
        public List<PGoods> BagEquipListOtherJob { get { return bagEquipListOtherJob; } set { bagEquipListOtherJob = value; } }
        /// <summary>
        /// Goods from RoleMode's equip list that pass showRule. The body tab shows this list in
        /// every state except BAG_BODY_GEM.
        /// </summary>
        private List<PGoods> equipList;
        public List<PGoods> EquipList { get { return equipList; } set { equipList = value; } }
        /// <summary>
        /// Every goods in GoodsMode.AllDic that passes showRule. The bag tab shows this list in
        /// every state except BAG_OTHER_JOB.
        /// </summary>
        private List<PGoods> bagEquipList;
        public List<PGoods> BagEquipList { get { return bagEquipList; } set { bagEquipList = value; } }
        
        /// <summary>
        /// Goods from ConstellationMode's equip list that pass showRule. Only the constellation tab
        /// shows this list, and that tab is visible only in BAG_STAR_BODY state.
        /// </summary>
        private List<PGoods> constellationEquipList;
        public List<PGoods> ConstellationEquipList { get { return constellationEquipList; } set { constellationEquipList = value; } }

        /// <summary>
        /// PGoods built from the gem ids of every equip position. The body tab shows this list in
        /// BAG_BODY_GEM state. No property exposes it.
        /// </summary>
        private List<PGoods> equipGemList;

        public UIToggle onbody;
        public UIToggle onbag;
        public UIToggle ConstellationBtn;

        /// <summary>
        /// Tab toggles in the order body, bag, constellation. HideTab uses this list to hide every
        /// tab before Init re-enables the ones the state needs.
        /// </summary>
        List<UIToggle> toggleArr = new List<UIToggle>();


        /// <summary>
        /// Receives the chosen PGoods. It is called directly on click when clickShowTips is false,
        /// or from the tips function button when clickShowTips is true.
        /// </summary>
        private SelectItemDelegate selectItemCallback;
        /// <summary>
        /// Filter used by every list builder. It is invoked without a null check, so it must be set
        /// before ReLoad runs.
        /// </summary>
        private ShowRule showRule;
        /// <summary>
        /// Optional. When it returns true for a goods, that cell's "arrow" tween object is shown.
        /// </summary>
        private ShowRule showArrowRule;
        private ShowRule showMaskRule;
        private HandleAfterOpen handleAfterOpen;
        /// <summary>
        /// Optional order applied after the reborn sort in UpdateEquipList, so when both are
        /// present this comparison decides the final order.
        /// </summary>
        private Comparison<PGoods> sort;

        /// <summary>
        /// True makes a click open the equipment tips with a function button. False makes a click
        /// close the tips and select the goods at once.
        /// </summary>
        private bool clickShowTips;

        public delegate void SelectItemDelegate(PGoods pGoods);
        public delegate bool ShowRule(PGoods goods);
        public delegate void HandleAfterOpen();

        /// <summary>
        /// Caption of the tips function button, loaded from LanguageManager in Init. When it is
        /// null or empty, no function button is added.
        /// </summary>
        public string BtnName;

        /// <summary>
        /// Cell last highlighted in BAG_BODY_GEM state. It is kept so that the next click or redraw
        /// can clear its highlight.
        /// </summary>
        ItemContainer oldItem;

        /// <summary>
        /// Which tab is showing. It is stored in curType when a toggle turns on.
        /// </summary>
        public enum ShowType : byte
        {
            Body,
            Bag,
            Constellation
        }
        /// <summary>
        /// Set only by the three toggle handlers. UpdateCurItem, SwitchToggle(uint) and
        /// AutoSelectSameEquipInReborn read it to pick the list to work on.
        /// </summary>
        private ShowType curType;

        /// <summary>
        /// Local position under the parent panel, applied in Init.
        /// </summary>
        Vector3 pos = Vector3.zero;


        /// <summary>
        /// Holds the same list instance last passed to UpdateEquipList, not a copy, so later
        /// removals from that cached list show through here. Clear resets it to null.
        /// </summary>
        public List<PGoods> CurList { get; private set; }
        /// <summary>
        /// Decides which tabs Init shows, and which cached list backs the bag tab and the body tab.
        /// </summary>
        private SimpleBagState curState;

        public override string url
        {
            get
            {
                return "UI/Alchemy/SimpleBag.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// True only when the body toggle was the last tab turned on.
        /// </summary>
        public bool IsShowBody()
        {
            return curType == ShowType.Body;
        }


        /// <summary>
        /// Stores every setting before calling the parameterless OpenView, because Init reads
        /// parent, pos and curState and only this overload sets them. All optional callbacks
        /// default to null, and clickShowTips defaults to true.
        /// </summary>
        public void OpenView(UIPanel parent, SimpleBagState curState, Vector3 pos, SelectItemDelegate selectItemCallback, ShowRule showRule, bool clickShowTips = true, HandleAfterOpen handleAfterOpen = null, ShowRule showArrowRule = null, ShowRule showMaskRule = null, Comparison<PGoods> sort = null)
        {
            this.pos = pos;
            this.parent = parent;
            this.curState = curState;
            this.selectItemCallback = selectItemCallback;
            this.showRule = showRule;
            this.clickShowTips = clickShowTips;
            this.handleAfterOpen = handleAfterOpen;
            this.showArrowRule = showArrowRule;
            this.showMaskRule = showMaskRule;
            this.sort = sort;

            OpenView();
        }

        /// <summary>
        /// -1 selects nothing. 0 auto-clicks the first bound cell once and then resets to -1. Any
        /// other value auto-clicks every cell whose goodsId matches, on every redraw, because it is
        /// not reset.
        /// </summary>
        private int defaultSelectGoodsId = -1;

        public void SetDefaultSelect(int goodsId = -1)
        {
            defaultSelectGoodsId = goodsId;
        }

        /// <summary>
        /// Runs the optional callback given to OpenView, if one was passed.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (handleAfterOpen != null)
            {
                handleAfterOpen();
            }
        }


        /// <summary>
        /// Attaches the view under the parent panel, sets up the grid and the tabs, and loads the
        /// data. Tabs not needed by curState stay hidden.
        /// </summary>
        protected override void Init()
        {
            BtnName = LanguageManager.GetWord("SimpleBagView_100");

            // Reparents the view under the parent panel, then resets its local position to pos and
            // its scale to one, so it keeps the parent's coordinate space.
            transform.parent = parent.transform;
            transform.localPosition = pos;
            transform.localScale = Vector3.one;
            ViewManager.UnRegister(this);

            // The "equipList" child holds the cells, its own UIPanel and the UIScrollView that the
            // toggle handlers reset.
            grid = FindInChild<UIGrid>("equipList");
            // Copies the parent's layer to the whole view, so the same camera renders both.
            NGUITools.SetLayer(gameObject, parent.gameObject.layer);
            grid.gameObject.GetComponent<UIPanel>().depth = parent.depth + 1;
            scrollView = grid.gameObject.GetComponent<UIScrollView>();
            tab = FindInChild<UIGrid>("tab");

            onbody = FindInChild<UIToggle>("tab/onbody");
            onbag = FindInChild<UIToggle>("tab/onbag");
            ConstellationBtn = FindInChild<UIToggle>("tab/onConstellation");


            // Later writes to a toggle's value go through these handlers, and the handlers are
            // what redraw a tab.
            onbody.onStateChange = OnBody;
            onbag.onStateChange = OnBag;
            ConstellationBtn.onStateChange = onConstellationChange;


            // Hides the "hhhd" marker on all three tabs at start. SetHHHD turns a marker on again
            // for one tab.
            onbody.FindChild("hhhd").SetActive(false);
            onbag.FindChild("hhhd").SetActive(false);
            ConstellationBtn.FindChild("hhhd").SetActive(false);

            toggleArr.Clear();
            toggleArr.Add(onbody);
            toggleArr.Add(onbag);
            toggleArr.Add(ConstellationBtn);

            // Hides every tab first, so that only the tabs chosen by the switch below are visible.
            HideTab();

            // BAG and BAG_OTHER_JOB show only the bag tab. BAG_BODY and BAG_BODY_GEM show body and
            // bag and start on body. BAG_STAR_BODY also shows the constellation tab. Any other
            // state leaves every tab hidden and none selected.
            switch (curState)
            {
                case SimpleBagState.BAG:
                    onbag.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_OTHER_JOB:
                    onbag.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_BODY:
                case SimpleBagState.BAG_BODY_GEM:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    onbody.value = true;
                    break;
                case SimpleBagState.BAG_STAR_BODY:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    ConstellationBtn.SetActive(true);
                    onbody.value = true;
                    break;
            }

            // Sets the tab grid's cell width to 75 in every state.
            ResetToggleWidht();

            // Fills the five cached lists without drawing them.
            ReLoad(true);


        }

        /// <summary>
        /// Skips null entries, so it is safe to call even when a toggle lookup failed.
        /// </summary>
        private void HideTab()
        {
            foreach (var toggle in toggleArr)
            {
                if (toggle != null)
                {
                    toggle.SetActive(false);
                }
            }
        }

        private void ResetToggleWidht()
        {
            if (curState == SimpleBagState.BAG_STAR_BODY)
            {
                tab.cellWidth = 75;
            }
            else
            {
                tab.cellWidth = 75;
            }
        }

        /// <summary>
        /// Gives the "bg" and "select" sprites of an active toggle the given width. It does nothing
        /// for a toggle that is inactive in the hierarchy.
        /// </summary>
        private void SetToggleWidht(UIToggle btn, int width)
        {
            if (!btn.gameObject.activeInHierarchy)
            {
                return;
            }
            var sprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "bg");
            if (sprite != null)
            {
                sprite.width = width;
            }
            sprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "select");
            if (sprite != null)
            {
                sprite.width = width;
            }
        }

        /// <summary>
        /// When turned on, redraws the body tab from the gem list in BAG_BODY_GEM state, or from
        /// the worn equipment list otherwise, and scrolls back to the start. The posName1 child
        /// shows while the tab is selected and the posName2 child shows otherwise.
        /// </summary>
        public void OnBody(bool state)
        {
            if (state)
            {
                curType = ShowType.Body;
                if (curState == SimpleBagState.BAG_BODY_GEM)
                {
                    UpdateEquipList(equipGemList);
                }
                else
                {
                    UpdateEquipList(equipList);
                }
                scrollView.ResetPosition();

                onbody.FindChild("posName1").SetActive(true);
                onbody.FindChild("posName2").SetActive(false);
            }
            else
            {
                onbody.FindChild("posName1").SetActive(false);
                onbody.FindChild("posName2").SetActive(true);
            }
        }

        /// <summary>
        /// When turned on, redraws the bag tab from the other-job list in BAG_OTHER_JOB state, or
        /// from the full bag list otherwise, and scrolls back to the start. Swaps posName1 and
        /// posName2 the same way as OnBody.
        /// </summary>
        public void OnBag(bool state)
        {
            if (state)
            {
                curType = ShowType.Bag;
                if (curState == SimpleBagState.BAG_OTHER_JOB)
                {
                    UpdateEquipList(bagEquipListOtherJob);
                }
                else
                {
                    UpdateEquipList(bagEquipList);
                }
                scrollView.ResetPosition();

                onbag.FindChild("posName1").SetActive(true);
                onbag.FindChild("posName2").SetActive(false);
            }
            else
            {
                onbag.FindChild("posName1").SetActive(false);
                onbag.FindChild("posName2").SetActive(true);
            }
        }

        /// <summary>
        /// When turned on, redraws the constellation tab from constellationEquipList and scrolls
        /// back to the start. Swaps posName1 and posName2 the same way as the other tabs.
        /// </summary>
        public void onConstellationChange(bool state)
        {
            if (state)
            {
                curType = ShowType.Constellation;
                UpdateEquipList(constellationEquipList);
                scrollView.ResetPosition();

                ConstellationBtn.FindChild("posName1").SetActive(true);
                ConstellationBtn.FindChild("posName2").SetActive(false);
            }
            else
            {
                ConstellationBtn.FindChild("posName1").SetActive(false);
                ConstellationBtn.FindChild("posName2").SetActive(true);
            }
        }

        /// <summary>
        /// Cell range from oldtotal up to newtotal (newtotal excluded) that updatenewList binds
        /// during the batched fill in AddTatal.
        /// </summary>
        private int oldtotal = 0;
        private int newtotal = 0;

        /// <summary>
        /// List that updatenewList reads. UpdateEquipList points it at the list it draws.
        /// </summary>
        private List<PGoods> eListNew = new List<PGoods>();

        /// <summary>
        /// Binds grid cells in steps, one step per frame, rescheduling itself with vp_Timer until
        /// every child has been bound. With 40 cells, newtotal goes 15, then 16, 17 and so on up to
        /// 25, and then 40: the first step fills a page of 15, later steps add 1 while more than a
        /// page remains, and the last step takes the rest. With 10 cells, one call binds all of
        /// them. Both counters return to 0 at the end.
        /// </summary>
        private void AddTatal()
        {
            oldtotal = newtotal;
            if (grid.transform.childCount - newtotal > OnePageCount)
            {
                if (newtotal >= OnePageCount)
                {
                    newtotal += 1;
                }
                else
                {
                    newtotal += OnePageCount;
                }
            }
            else
            {
                newtotal += grid.transform.childCount - newtotal;
            }

            // The next step is scheduled before this step's cells are bound.
            if(newtotal != grid.transform.childCount)
               vp_Timer.In(Time.deltaTime, AddTatal);

            updatenewList();
            if (newtotal == grid.transform.childCount)
            {
                newtotal = 0;
                oldtotal = 0;
            }
        }

        /// <summary>
        /// Moves to the bag tab, then, while RebornView is open, finds the first cell in name order
        /// that holds goods whose instance id differs from id. That goods is passed to
        /// selectItemCallback, and the loop stops after one selection.
        /// </summary>
        public void AutoSelectSameEquipInReborn(uint goodsid, uint id)
        {
            if (curType != ShowType.Bag)
            {
                SwitchToggle(ShowType.Bag);
            }
            if (Singleton<RebornView>.Instance.IsOpened)
            {
                if (curType == ShowType.Bag || curType == ShowType.Constellation)
                {
                    for (int i = 0; i < grid.transform.childCount; i++)
                    {
                        var cell = NGUITools.FindChild(grid.gameObject, i.ToString());
                        if (cell != null)
                        {
                            var item = cell.GetComponent<ItemContainer>();
                            if (item.GoodsInfo != null)
                            {
                                if (item.GoodsInfo.id == id) continue;
                                selectItemCallback(item.GoodsInfo);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats UpdateEquipList's per-cell binding, but only for cells from oldtotal up to
        /// newtotal and reading eListNew, so that AddTatal can spread the work across frames.
        /// </summary>
        private void updatenewList()
        {
            for (var i = oldtotal; i < newtotal; i++)
            {
                var cell = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                if (cell == null) continue;
                cell.transform.localScale = new Vector3(1f, 1f, 1f);
                var item = NGUITools.AddMissingComponent<ItemContainer>(cell).initContainer();
                item.spriteBackground.GetComponent<UISprite>().spriteName =
                "frame_item2";
                item.Clear();
                var tweenPosition = NGUITools.FindInChild<TweenPosition>(cell, "arrow");
                // Cells beyond the end of the list are cleared, lose their click handler and hide
                // their arrow.
                if (i < eListNew.Count)
                {
                    PGoods pGoods = eListNew[i];
                    uint goodsId = pGoods.goodsId;
                    uint id = pGoods.id;
                    item.setTipsActive(false);
                    item.setGoods(goodsId, id);
                    item.SetBind(pGoods.bind);
                     
                    item.updateGoodsSprite();
                    item.setGemEffect(goodsId);
                    if (showArrowRule != null && showArrowRule(pGoods))
                    {
                        tweenPosition.gameObject.SetActive(true);
                    }
                    else
                    {
                        tweenPosition.gameObject.SetActive(false);
                    }

                    // pGoods is declared inside the loop body, so each handler captures its own
                    // cell's goods.
                    if (clickShowTips)
                    {
                        item.onClick = delegate (GameObject o)
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer itemView = o.GetComponent<ItemContainer>();
                                itemView.SetHighLightState(true);
                                oldItem = itemView;
                            }

                            EquiptTipsState equiptTipsState = EquiptTipsState.NoBtns;

                            if (string.IsNullOrEmpty(BtnName) == false)
                            {
                                equiptTipsState = EquiptTipsState.FuncBtns;
                                Singleton<EquiptTipsView>.Instance.AddFuncBtns(BtnName, delegate (GameObject ojj)
                                {
                                    Singleton<EquiptTipsView>.Instance.CloseView();
                                    if (selectItemCallback != null)
                                    {
                                        selectItemCallback(pGoods);
                                    }
                                    return;
                                });
                            }


                            // Looks up the worn equipment in the same slot as the clicked goods.
                            // The tips then show a copy of that worn item after
                            // GoodsConst.CopyEquipAttr is applied with the clicked goods.
                            PGoods pGoodsbyPos = Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(item.GoodsInfo).pos, MeVo.instance.EquipSet);

                            PGoods equipPGoods = pGoodsbyPos.DeepCopy();
                            GoodsConst.CopyEquipAttr(equipPGoods, item.GoodsInfo);
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(equipPGoods, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, item.gameObject);
                        };
                    }
                    else
                    {
                        item.onClick = delegate (GameObject o)
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer itemView = o.GetComponent<ItemContainer>();
                                itemView.SetHighLightState(true);
                                oldItem = itemView;
                            }
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            if (selectItemCallback != null)
                            {
                                selectItemCallback(pGoods);
                            }
                        };
                    }


                    // Runs the click handler as if the user had tapped the cell, which opens the
                    // tips when clickShowTips is true.
                    if (defaultSelectGoodsId == pGoods.goodsId)
                    {
                        item.onClick(item.gameObject);
                    }
                    else if (defaultSelectGoodsId == 0)
                    {//0表示默认选中第一个
                        item.onClick(item.gameObject);
                        defaultSelectGoodsId = -1;
                    }
                }
                else
                {
                    item.Clear();
                    item.onClick = null;
                    tweenPosition.gameObject.SetActive(false);
                }
            }
        }


        /// <summary>
        /// Draws eList into the grid, adding cells as needed. Sorting happens in place, so the
        /// cached list passed in keeps the new order. The reborn sort runs before the sort
        /// callback, so when both are present the callback decides the final order.
        /// </summary>
        private void UpdateEquipList(List<PGoods> eList)
        {
            if (Singleton<RebornView>.Instance.IsOpened)
            {
                eList.Sort(Singleton<RebornMode>.Instance.SortEquipList);
            }

            // Unity's bool conversion treats a destroyed object as false, so drawing stops once
            // the view is gone. The reborn sort above has already run by then.
            if (!gameObject)
            {
                return;
            }

            if (oldItem != null)
            {
                oldItem.SetHighLightState(false);
            }

            if (sort != null)
            {
                eList.Sort(sort);
            }

            CurList = eList;
            eListNew = eList;

            // Cells are only ever added, never removed, so the grid keeps its largest size and
            // spare cells are cleared. For 7 goods and 3 cells, add is 4, which rounds up to 6,
            // giving 9 cells named "3" to "8".
            var add = eList.Count - grid.transform.childCount;
            if (add > 0)
            {
                //动态生成Item分3个一排
                add = (add + OneRowCount - 1) / OneRowCount * OneRowCount;
                var len = grid.transform.childCount;
                // Copies child 0, so the grid must already hold at least one template cell.
                var template = grid.transform.GetChild(0).gameObject;
                for (var i = 0; i < add; i++)
                {
                    var go = NGUITools.AddChild(grid.gameObject, template);
                    go.transform.localScale = template.transform.localScale;
                    // Cells are named by index because every loop finds them with FindChild(i),
                    // not by child order.
                    go.name = (i + len).ToString();
                }
                grid.Reposition();
            }
            int total = grid.transform.childCount;
            //计算总行数
            int countLine = (total + OneRowCount - 1) / OneRowCount;

            //遍历行，得到Item执行更新方法
            for (var i = 0; i < grid.transform.childCount; i++)
            {
                var cell = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                if (cell == null)
                    continue;
                cell.transform.localScale = new Vector3(1f, 1f, 1f);
                var item = NGUITools.AddMissingComponent<ItemContainer>(cell).initContainer();
                item.spriteBackground.GetComponent<UISprite>().spriteName =
                "frame_item2";
                item.Clear();
                var tweenPosition = NGUITools.FindInChild<TweenPosition>(cell, "arrow");
                // Cells with an index inside the list are bound to that goods. The rest are
                // cleared below.
                if (i < eList.Count)
                {
                    PGoods pGoods = eList[i];
                    uint goodsId = pGoods.goodsId;
                    uint id = pGoods.id;
                    item.setTipsActive(false);
                    item.setGoods(goodsId, id);
                    item.SetBind(pGoods.bind);

                    item.updateGoodsSprite();
                    item.setGemEffect(goodsId);
                    if (showArrowRule != null && showArrowRule(pGoods))
                    {
                        tweenPosition.gameObject.SetActive(true);
                    }
                    else
                    {
                        tweenPosition.gameObject.SetActive(false);
                    }

                    // As in updatenewList, each handler captures the pGoods of its own iteration.
                    // With BtnName set, the tips get a button that closes them and passes the
                    // goods on.
                    if (clickShowTips)
                    {
                        item.onClick = delegate (GameObject o)
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer itemView = o.GetComponent<ItemContainer>();
                                itemView.SetHighLightState(true);
                                oldItem = itemView;
                            }

                            EquiptTipsState equiptTipsState = EquiptTipsState.NoBtns;

                            if (string.IsNullOrEmpty(BtnName) == false)
                            {
                                equiptTipsState = EquiptTipsState.FuncBtns;
                                Singleton<EquiptTipsView>.Instance.AddFuncBtns(BtnName, delegate (GameObject ojj)
                                {
                                    Singleton<EquiptTipsView>.Instance.CloseView();
                                    if (selectItemCallback != null)
                                    {
                                        selectItemCallback(pGoods);
                                    }
                                    return;
                                });
                            }


                            // The tips show a copy of the equipment worn in this goods' slot,
                            // after CopyEquipAttr is applied with the clicked goods.
                            PGoods pGoodsbyPos = Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(item.GoodsInfo).pos, MeVo.instance.EquipSet);

                            PGoods equipPGoods = pGoodsbyPos.DeepCopy();
                            GoodsConst.CopyEquipAttr(equipPGoods, item.GoodsInfo);
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(equipPGoods, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, item.gameObject);
                        };
                    }
                    else
                    {
                        item.onClick = delegate (GameObject o)
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer itemView = o.GetComponent<ItemContainer>();
                                itemView.SetHighLightState(true);
                                oldItem = itemView;
                            }
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            if (selectItemCallback != null)
                            {
                                selectItemCallback(pGoods);
                            }
                        };
                    }


                    // Auto-clicks a matching cell. With 0, only the first bound cell is clicked,
                    // because the reset to -1 stops later matches.
                    if (defaultSelectGoodsId == pGoods.goodsId)
                    {
                        item.onClick(item.gameObject);
                    }
                    else if (defaultSelectGoodsId == 0)
                    {//0表示默认选中第一个
                        item.onClick(item.gameObject);
                        defaultSelectGoodsId = -1;
                    }
                }
                else
                {
                    item.Clear();
                    item.onClick = null;
                    tweenPosition.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 一排显示个数
        /// </summary>
        const int OneRowCount = 3;
        /// <summary>
        /// 一页显示多少行
        /// </summary>
        const int OnePageRow = 5;
        /// <summary>
        /// 一页显示个数
        /// </summary>
        const int OnePageCount = OneRowCount * OnePageRow;

        /// <summary>
        /// Checks the lists in a fixed order (body, bag, constellation, gem, other-job) and removes
        /// the goods from the first list that contains it. With isReborn set, removing from the
        /// body list or the constellation list also empties the other one. A redraw happens only
        /// when the affected list is the one the visible tab shows, which is why the two bag
        /// branches also check curState.
        /// </summary>
        public void RemoveItem(PGoods goods, bool isReborn = false)
        {
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
                if (isReborn)
                {
                    constellationEquipList.Clear();
                }

                if (onbody.value)
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
                if (onbag.value && curState != SimpleBagState.BAG_OTHER_JOB)
                {
                    UpdateEquipList(bagEquipList);
                }
            }
            else if (constellationEquipList.Contains(goods))
            {
                constellationEquipList.Remove(goods);
                if (isReborn)
                {
                    equipList.Clear();
                }

                if (ConstellationBtn.value)
                {
                    UpdateEquipList(constellationEquipList);
                }
            }
            else if (equipGemList.Contains(goods))
            {
                equipGemList.Remove(goods);
                if (onbody.value)
                {
                    UpdateEquipList(equipGemList);
                }
            }
            else if (bagEquipListOtherJob.Contains(goods))
            {
                bagEquipListOtherJob.Remove(goods);
                if (onbag.value && curState == SimpleBagState.BAG_OTHER_JOB)
                {
                    UpdateEquipList(bagEquipListOtherJob);
                }
            }
        }

        /// <summary>
        /// Like RemoveItem, but it always empties the other list when body or constellation
        /// equipment is removed, it ignores the gem list, and it always redraws the list that
        /// curType selects.
        /// </summary>
        public void UpdateCurItem(PGoods goods)
        {
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
                // 置空星魂装备
                constellationEquipList.Clear();
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
            }
            else if (constellationEquipList.Contains(goods))
            {
                constellationEquipList.Remove(goods);
                // 置空身体装备       
                equipList.Clear();
            }
            else if (bagEquipListOtherJob.Contains(goods))
            {
                bagEquipListOtherJob.Remove(goods);
            }

            if (curType == ShowType.Body)
            {
                UpdateEquipList(curState == SimpleBagState.BAG_BODY_GEM ? equipGemList : equipList);
            }
            else if (curType == ShowType.Bag)
            {
                if (curState == SimpleBagState.BAG_OTHER_JOB)
                {
                    UpdateEquipList(bagEquipListOtherJob);
                }
                else
                {
                    UpdateEquipList(bagEquipList);
                }
            }
            else if (curType == ShowType.Constellation)
            {
                UpdateEquipList(constellationEquipList);
            }
        }

        /// <summary>
        /// Shows or hides the "hhhd" marker on one tab. The null checks allow a call before Init
        /// has found the toggles.
        /// </summary>
        public void SetHHHD(ShowType t, bool v)
        {
            if (t == ShowType.Bag && onbag != null)
            {
                onbag.FindChild("hhhd").SetActive(v);
            }
            else if (t == ShowType.Body && onbody != null)
            {
                onbody.FindChild("hhhd").SetActive(v);
            }
            else if (t == ShowType.Constellation && ConstellationBtn != null)
            {
                ConstellationBtn.FindChild("hhhd").SetActive(v);
            }
        }

        /// <summary>
        /// Rebuilds all five lists from the models through showRule, replacing the list objects, so
        /// CurList keeps the old instance until the next redraw. With isLoadData set, it stops
        /// after loading. Otherwise it redraws the first tab found on, checking bag, then body,
        /// then constellation.
        /// </summary>
        public void ReLoad(bool isLoadData = false)
        {
            if (!gameObject)
            {
                return;
            }

            equipList = GetItemListFromBody();
            bagEquipList = GetItemListFromBag();
            bagEquipListOtherJob = GetItemListFromBagOther();
            constellationEquipList = GetItemListFromConstellation();
            equipGemList = GetGemListFromBody();

            if (isLoadData)
            {
                return;
            }

            if (onbag.value)
            {
                if (curState == SimpleBagState.BAG_OTHER_JOB)
                {
                    UpdateEquipList(bagEquipListOtherJob);
                }
                else
                {
                    UpdateEquipList(bagEquipList);
                }

            }
            else if (onbody.value)
            {
                if (curState == SimpleBagState.BAG_BODY_GEM)
                {
                    UpdateEquipList(equipGemList);
                }
                else
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (ConstellationBtn.value)
            {
                UpdateEquipList(constellationEquipList);
            }
        }


        /// <summary>
        /// Re-sorts bagEquipList the same way UpdateEquipList would, then refreshes only the arrow
        /// markers of cells that have a matching entry. It assumes the grid is showing bagEquipList
        /// in that order. Cells beyond the end of the list are left untouched.
        /// </summary>
        public void UpdateShowArrowRule()
        {
            List<PGoods> eList = bagEquipList;
            if (Singleton<RebornView>.Instance.IsOpened)
            {
                eList.Sort(Singleton<RebornMode>.Instance.SortEquipList);
            }

            if (!gameObject)
            {
                return;
            }

            if (oldItem != null)
            {
                oldItem.SetHighLightState(false);
            }

            if (sort != null)
            {
                eList.Sort(sort);
            }
            if (showArrowRule != null)
            {
                for (var i = 0; i < grid.transform.childCount; i++)
                {
                    var cell = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                    if (cell == null)
                        continue;
                    var tweenPosition = NGUITools.FindInChild<TweenPosition>(cell, "arrow");
                    if (i < eList.Count)
                    {
                        PGoods pGoods = eList[i];
                        if (showArrowRule != null && showArrowRule(pGoods))
                        {
                            tweenPosition.gameObject.SetActive(true);
                        }
                        else
                        {
                            tweenPosition.gameObject.SetActive(false);
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Worn equipment from RoleMode that passes showRule.
        /// </summary>
        private List<PGoods> GetItemListFromBody()
        {
            List<PGoods> list = new List<PGoods>();

            foreach (var pGoods in Singleton<RoleMode>.Instance.equipList)
            {
                if (showRule(pGoods))
                {
                    list.Add(pGoods);
                }
            }
            return list;
        }

        /// <summary>
        /// Builds a new PGoods with count 1 for each gem id in each equip position, and keeps the
        /// ones that pass showRule. The entries are new objects on every call.
        /// </summary>
        private List<PGoods> GetGemListFromBody()
        {
            List<PGoods> list = new List<PGoods>();

            foreach (var posInfo in Singleton<RoleMode>.Instance.equipPos)
            {
                foreach (var gemId in posInfo.gemList)
                {
                    
                    PGoods pGoods = new PGoods()
                    {
                        goodsId = gemId,
                        count = 1,
                    };
                    if (showRule(pGoods))
                    {
                        list.Add(pGoods);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Constellation equipment that passes showRule.
        /// </summary>
        private List<PGoods> GetItemListFromConstellation()
        {
            List<PGoods> list = new List<PGoods>();

            foreach (var pGoods in Singleton<com.game.module.Constellation.ConstellationMode>.Instance.equipList)
            {
                if (showRule(pGoods))
                {
                    list.Add(pGoods);
                }
            }
            return list;
        }

        /// <summary>
        /// Drops the reference to the shown list before the base cleanup.
        /// </summary>
        public override void Clear()
        {
            CurList = null;
            base.Clear();
        }

        /// <summary>
        /// Only sets the toggle's value. The toggle's handler does the redraw and sets curType.
        /// </summary>
        public void SwitchToggle(SimpleBagView.ShowType st)
        {
            switch (st)
            {
                case SimpleBagView.ShowType.Body:
                    onbody.value = true;
                    break;
                case SimpleBagView.ShowType.Bag:
                    onbag.value = true;
                    break;
                case SimpleBagView.ShowType.Constellation:
                    ConstellationBtn.value = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stays on the current tab if its list already holds goods for the same SysEquipVo slot as
        /// goodsId. Otherwise it switches to the bag tab when bagEquipList has that slot, then to
        /// the body tab on an exact goodsId match in equipList, then to the constellation tab on an
        /// exact match there. If nothing matches, no tab changes.
        /// </summary>
        public void SwitchToggle(uint goodsId)
        {
            List<PGoods> listTarget = GetListByType(curType);
            var res1 = listTarget.Find(i => BaseDataMgr.instance.GetDataById<SysEquipVo>(i.goodsId).pos == BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId).pos);
            if (res1 != null)
            {
                return;
            }
           
            var res2 = bagEquipList.Find(i => BaseDataMgr.instance.GetDataById<SysEquipVo>(i.goodsId).pos == BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId).pos);
            
            if (res2 != null)
            {
                // 在背包，跳转到背包
                onbag.value = true;
            }
            else
            {
                var res4 = equipList.Find(i => i.goodsId == goodsId);
                if (res4 != null)
                {
                    onbody.value = true;
                }
                else
                {
                    // 跳转到星宿
                    var res3 = constellationEquipList.Find(i => i.goodsId == goodsId);
                    if (res3 != null)
                    {
                        ConstellationBtn.value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Bag goods that pass showRule and belong to a job other than the player's job.
        /// </summary>
        private List<PGoods> GetItemListFromBagOther()
        {
            List<PGoods> list = new List<PGoods>();
            var dicAll = Singleton<GoodsMode>.Instance.AllDic;
            SysEquipVo eVo;
            foreach (var item in dicAll.Values)
            {
                eVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                if (showRule(item) && eVo.job != MeVo.instance.job)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Every bag goods from GoodsMode.AllDic that passes showRule.
        /// </summary>
        private List<PGoods> GetItemListFromBag()
        {
            List<PGoods> list = new List<PGoods>();
            var dicAll = Singleton<GoodsMode>.Instance.AllDic;
            foreach (var item in dicAll.Values)
            {
                if (showRule(item))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Narrows the bag, body and constellation lists in place to entries that match job, slot
        /// and color. The loop runs backwards so that Remove does not shift entries that have not
        /// been checked yet. It does not redraw, it only resets the scroll position, and the gem
        /// and other-job lists are not touched.
        /// </summary>
        public void ChangeFromPosColorJob(int pos, int color, int job)
        {
            List<PGoods>[] lists = GetAllList();
            foreach (var list in lists)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    PGoods item = list[i];
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                    if (vo.job != job)
                    {
                        list.Remove(item);
                    }
                    else if (vo.pos != pos)
                    {
                        list.Remove(item);
                    }
                    else if (vo.color != color)
                    {
                        list.Remove(item);
                    }
                }
            }
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Resets the scroll position. While RebornView is open and the first cell holds goods, it
        /// auto-selects another goods through AutoSelectSameEquipInReborn.
        /// </summary>
        public void ChangeFromGoodsId(uint goodsId, uint id)
        {
            scrollView.ResetPosition();

            if (Singleton<RebornView>.Instance.IsOpened && grid.transform.GetChild(0).GetComponent<ItemContainer>().GoodsId > 0)
            {
                AutoSelectSameEquipInReborn(goodsId, id);
            }
        }

        /// <summary>
        /// The three lists that ChangeFromPosColorJob filters.
        /// </summary>
        private List<PGoods>[] GetAllList()
        {
            return new List<PGoods>[] { bagEquipList, equipList, constellationEquipList };
        }

        /// <summary>
        /// Maps a tab to the list that tab currently shows under curState. Returns null for any
        /// other value.
        /// </summary>
        private List<PGoods> GetListByType(ShowType type)
        {
            switch (type)
            {
                case ShowType.Bag:
                    if (curState == SimpleBagState.BAG_OTHER_JOB)
                    {
                        return bagEquipListOtherJob;
                    }
                    else
                    {
                        return bagEquipList;
                    }
                case ShowType.Body:
                    if (curState == SimpleBagState.BAG_BODY_GEM)
                    {
                        return equipGemList;
                    }
                    else
                    {
                        return equipList;
                    }
                case ShowType.Constellation:
                    return constellationEquipList;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the first cell's container when the grid has more than one child and that cell
        /// holds goods. Returns null otherwise.
        /// </summary>
        public ItemContainer GetFirstOneItem()
        {
            if (grid.transform.childCount > 1)
            {
                var cell = grid.transform.GetChild(0).gameObject;
                var item = cell.GetComponent<ItemContainer>();
                if (item.GoodsId != 0)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
