/*
 * Scrolls an NGUI panel of items sideways with left and right arrow buttons, and can also track
 * and highlight a current item. Init records the panel's starting local position, hooks the scroll
 * view's drag events and sets the arrow click handlers; every target position and limit afterwards
 * is measured from that starting position. Arrow clicks, item clicks and snaps move the panel with
 * SpringPanel, whose progress callback runs UpdateArrow on each step. UpdateArrow shows or hides
 * the arrows and, when UpdateCurItem is set, works out CurItem from the panel offset and rescales
 * items by their distance from the DisPos marker. When a drag ends with tracking and auto-hide
 * both on, UpdateArrowFinish snaps the panel onto an item. Init must run before any other member
 * is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public
{
    /// <summary>
    /// Panel x shrinks as the list scrolls toward later items, so item k rests at initialX -
    /// cellWidth * (k - 1); arrow visibility, snapping and current-item bands are all derived from
    /// that rule.
    /// </summary>
    public class UIArrowScrollMove : MonoBehaviour
    {
        public UIArrowScrollMove()
        {
            // With autoHideBtn false, UpdateArrow and UpdateArrowFinish do nothing, which also
            // stops CurItem from following the panel during drags.
            autoHideBtn = true;
        }

        private Button leftBtn;
        private Button rightBtn;

        public UIPanel panel;
        public ItemAsynCreater itemList;
        public bool autoHideBtn;

        /// <summary>
        /// When set, CurItem follows the panel position, items are rescaled around DisPos and a
        /// finished drag snaps onto an item; DisPos must then be assigned.
        /// </summary>
        public bool UpdateCurItem;
        public List<int> PosList;
        /// <summary>
        /// Its world x is set to -0.9 or 0 by the rescale methods, and each item's distance from it
        /// picks that item's scale.
        /// </summary>
        public GameObject DisPos;
        UIScrollView scrollView;
        //设置位置的初始坐标
        private float initialX;
        private float initialY;

        //itemlist显示个数
        private int item_ShowCount;

        /// <summary>
        /// 0 means the list is pulled to the right of item 1, and 1 to 6 match item rest positions;
        /// arrow clicks change it by one with no bound, and UpdateArrow re-derives it while
        /// tracking.
        /// </summary>
        private int CurItem;
        /// <summary>
        /// Every other method reads panel and itemList, so this has to come first. Both arrow
        /// children must exist, because their onClick is set without a check. Drag handlers are
        /// hooked only when a scroll view is found under panelObj, and OnDestroy removes them.
        /// Returns this, so calls can be chained.
        /// </summary>
        public UIArrowScrollMove Init(GameObject panelObj, ItemAsynCreater itemList)
        {
            leftBtn = NGUITools.FindInChild<Button>(this.gameObject, "btn_left");
            rightBtn = NGUITools.FindInChild<Button>(this.gameObject, "btn_right");

            panel = panelObj.GetComponent<UIPanel>();
            this.itemList = itemList;
            initialX = panel.transform.localPosition.x;
            initialY = panel.transform.localPosition.y;

            scrollView = NGUITools.FindInChild<UIScrollView>(panelObj, null);
            if (scrollView)
            {
                scrollView.onDragProcess += OnScrollViewDragProcess;
            }

            if (scrollView)
            {
                scrollView.onDragFinished += OnScrollViewDragProcessFinish;
            }

            leftBtn.onClick = OnLeftBtnClick;
            rightBtn.onClick = OnRightBtnClick;
            UpdateArrow();

            return this;
        }

        /// <summary>
        /// Called on each drag step, so the arrows and CurItem follow the panel while it is
        /// dragged.
        /// </summary>
        private void OnScrollViewDragProcess(Vector3 delta)
        {
            UpdateArrow();
        }

        /// <summary>
        /// Called on release; UpdateArrowFinish may then snap the panel onto an item.
        /// </summary>
        private void OnScrollViewDragProcessFinish()
        {
            UpdateArrowFinish();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void UpdateButton()
        {
            int i;
            Button itembtn;
            // Only items already in the list get a handler, so call this after the items are
            // created.
            if (UpdateCurItem && itemList != null)
                for (i = 0; i < itemList.itemList.Count; i++)
                {
                    // The for variable is shared by all lambdas; this copy lets each click report
                    // its own index rather than the final count.
                    int j = i;
                    itembtn = new Button();
                    itembtn = itemList.itemList[i].GetComponent<Button>();
                    if (itembtn != null)
                        itembtn.onClick = (GameObject o) => { OnButtonOnClik(j); };
                }
        }

        /// <summary>
        /// 点击Item按钮
        /// </summary>
        private void OnButtonOnClik(int index)
        {
            // Clicking item i targets initialX - cellWidth * (i - 1): with initialX 0 and
            // cellWidth 200, item 3 gives -400, while items 0 and 1 both land at 0 because larger
            // targets are clamped to initialX.
            CurItem = index ;
            AutoMoveAppointedPosion(CurItem);
            CurItem = index ;

            // Rescales at once with the new CurItem; the spring callback rescales again as the
            // panel moves.
            UpdateCurItemEvent();
        }
        /// <summary>
        /// 滑动检测更新
        /// </summary>
        public void UpdateArrow()
        {
            if (autoHideBtn)
            {
                if (leftBtn != null)
                {
                    // When tracking, the left arrow is hidden only on item 0. Otherwise it shows
                    // once the panel has scrolled over half a cell: with initialX 0 and cellWidth
                    // 200, x -101 shows it and -99 hides it.
                    if (UpdateCurItem)
                    {
                        leftBtn.SetActive(CurItem != 0);
                    }
                    else
                    {
                        leftBtn.SetActive((panel.transform.localPosition.x + itemList.grid.cellWidth / 2) < initialX);
                    }
                }

                if (rightBtn != null)
                {
                    // The right arrow stays visible while the panel is more than half a cell short
                    // of the far limit: with 6 active items, a 400-wide view, cellWidth 200 and
                    // initialX 0, maxX is 800, so it shows while x > -700.
                    float maxX = getEndX();
                    float posX = panel.transform.localPosition.x - itemList.grid.cellWidth / 2;

                    rightBtn.SetActive(posX > -maxX);
                }

                if (UpdateCurItem)
                {
                    // Applies item-0 scaling before CurItem is recomputed from the position below.
                    if (CurItem == 0)
                    {
                        UpdateCurItemEvent();
                    }
                    // Item 0 means x is at or above initialX + cellWidth/2. Item 1 covers x from
                    // initialX - cellWidth/2 up to 30 short of initialX. Items 2 to 5 each cover
                    // half a cell either side of their rest positions, and item 6 covers only the
                    // half toward item 5. Other positions keep the old CurItem. Example: with
                    // initialX 0 and cellWidth 200, x -250 lies in [-300, -200) and gives item 2.
                    if (panel.transform.localPosition.x >= initialX && panel.transform.localPosition.x >= initialX + itemList.grid.cellWidth / 2)
                    {
                        CurItem = 0;
                    }
                    else if (panel.transform.localPosition.x < initialX - 30
                                  && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth / 2)
                    {
                        CurItem = 1;
                    }
                    else if (panel.transform.localPosition.x < initialX
                                 && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth / 2
                                 && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth)
                    {
                        CurItem = 2;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth
                        && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth - itemList.grid.cellWidth / 2)
                    {
                        CurItem = 2;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth
                                 && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth - itemList.grid.cellWidth / 2
                                 && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 2)
                    {
                        CurItem = 3;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 2
                        && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth * 2 - itemList.grid.cellWidth / 2)
                    {
                        CurItem = 3;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 2
                                 && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 2 - itemList.grid.cellWidth / 2
                                 && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 3)
                    {
                        CurItem = 4;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 3
                        && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth * 3 - itemList.grid.cellWidth / 2)
                    {
                        CurItem = 4;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 3
                                 && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 3 - itemList.grid.cellWidth / 2
                                 && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 4)
                    {
                        CurItem = 5;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 4
                        && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth * 4 - itemList.grid.cellWidth / 2)
                    {
                        CurItem = 5;
                    }
                    else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 4
                                 && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 4 - itemList.grid.cellWidth / 2
                                 && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 5)
                    {
                        CurItem = 6;
                    }
                    // Rescales with the CurItem just derived, on every drag or spring step.
                    UpdateCurItemEventIng();
                }
            }
        }

        public void UpdateArrowFinish()
        {
            // Uses the same bands as UpdateArrow, each snapping with AutoMoveAppointedPosion to
            // that item's rest position; a position outside every band is left where it is.
            if (UpdateCurItem&& autoHideBtn)
            {
                if (panel.transform.localPosition.x >= initialX && panel.transform.localPosition.x >= initialX+itemList.grid.cellWidth / 2)
                {
                    AutoMoveAppointedPosion(1);
                    // AutoMoveAppointedPosion(1) sets CurItem to 1, so it is put back to 0 here,
                    // keeping the pulled-right state for the rescale.
                    CurItem = 0;
                    UpdateCurItemEvent();
                }
                else if (panel.transform.localPosition.x < initialX - 30
                              && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth / 2)
                {
                    AutoMoveAppointedPosion(1);
                }
                else if (panel.transform.localPosition.x < initialX
                             && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth / 2
                             && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth)
                {
                    AutoMoveAppointedPosion(2);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth
                    && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth - itemList.grid.cellWidth / 2)
                {
                    AutoMoveAppointedPosion(2);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth
                             && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth - itemList.grid.cellWidth / 2
                             && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 2)
                {
                    AutoMoveAppointedPosion(3);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 2
                    && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth * 2 - itemList.grid.cellWidth / 2)
                {
                    AutoMoveAppointedPosion(3);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 2
                             && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 2 - itemList.grid.cellWidth / 2
                             && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 3)
                {
                    AutoMoveAppointedPosion(4);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 3
                    && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth * 3 - itemList.grid.cellWidth / 2)
                {
                    AutoMoveAppointedPosion(4);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 3
                             && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 3 - itemList.grid.cellWidth / 2
                             && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 4)
                {
                    AutoMoveAppointedPosion(5);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 4
                    && panel.transform.localPosition.x >= initialX - itemList.grid.cellWidth * 4 - itemList.grid.cellWidth / 2)
                {
                    AutoMoveAppointedPosion(5);
                }
                else if (panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 4
                             && panel.transform.localPosition.x < initialX - itemList.grid.cellWidth * 4 - itemList.grid.cellWidth / 2
                             && panel.transform.localPosition.x > initialX - itemList.grid.cellWidth * 5)
                {
                    AutoMoveAppointedPosion(6);
                }
                // Reapplies the arrow rules from UpdateArrow with the CurItem chosen by the snap.
                if (leftBtn != null)
                {
                    if (UpdateCurItem)
                    {
                        leftBtn.SetActive(CurItem != 0);
                    }
                    else
                    {
                        leftBtn.SetActive((panel.transform.localPosition.x + itemList.grid.cellWidth / 2) < initialX);
                    }
                }

                if (rightBtn != null)
                {
                    float maxX = getEndX();
                    float posX = panel.transform.localPosition.x - itemList.grid.cellWidth / 2;

                    rightBtn.SetActive(posX > -maxX);
                }
                // Final rescale after the snap; the spring callback keeps updating while the panel
                // settles.
                UpdateCurItemEvent();
            }
        }

        /// <summary>
        /// 自动移动到指定位置
        /// </summary>
        public void AutoMoveAppointedPosion(int itemCount)
        {
            // Without tracking, indices below 1 become 1; with tracking, 0 is kept as CurItem, and
            // its target, initialX + cellWidth, is clamped back to initialX.
            if (!UpdateCurItem)
            {
                if (itemCount < 1)
                {
                    itemCount = 1;
                }
            }
            CurItem = itemCount;
            float poxX = initialX - itemList.grid.cellWidth * (itemCount - 1);

            float endX = getEndX();
            // The target is clamped to [-endX, initialX]: with initialX 0, cellWidth 200 and endX
            // 800, item 3 gives -400 and item 8 gives -1400, which becomes -800.
            if (poxX > initialX)
            {
                poxX = initialX;
            }
            else if (poxX < -endX)
            {
                poxX = -endX;
            }

            // Springs toward the target with strength 10; the progress callback reruns UpdateArrow
            // on each step, so the arrows and CurItem follow the animation.
            SpringPanel.Begin(panel.gameObject, new Vector3(poxX, panel.transform.localPosition.y, 0), 10).onScrollProcess = delegate()
            {
                UpdateArrow();
            };
        }

        /// <summary>
        /// Moves the panel to item k on the vertical axis, where item k rests at initialY +
        /// cellHeight * (k - 1), clamped to [initialY, getEndY()]; CurItem is left as it is.
        /// Example: with initialY 0, cellHeight 100, 10 active items and a 300-high view, endY is
        /// 700, and item 9 gives 800, which is clamped to 700.
        /// </summary>
        public void AutoMoveAppointedPosionY(int itemCount)
        {
            if (itemCount < 1)
            {
                itemCount = 1;
            }

            float poxY = initialY + itemList.grid.cellHeight * (itemCount - 1);

            float endY = getEndY();
            if (poxY < initialY)
            {
                poxY = initialY;
            }
            else if (poxY > endY)
            {
                poxY = endY;
            }

            SpringPanel.Begin(panel.gameObject, new Vector3(panel.transform.localPosition.x,poxY, 0), 10).onScrollProcess = delegate()
            {
                UpdateArrow();
            };
        }

        /// <summary>
        /// Moves one cell back toward the start, capped at initialX; CurItem drops by one with no
        /// lower bound, and while tracking the spring callback re-derives it from the position.
        /// </summary>
        private void OnLeftBtnClick(GameObject go)
        {
            CurItem -= 1;
            float posX = panel.transform.localPosition.x + itemList.grid.cellWidth;
            if (posX > initialX)
            {
                posX = initialX;
            }

            SpringPanel.Begin(panel.gameObject, new Vector3(posX, panel.transform.localPosition.y, 0), 10).onScrollProcess = delegate()
            {
                UpdateArrow();
            };
        }

        private void OnRightBtnClick(GameObject go)
        {
            CurItem += 1;
            float posX = panel.transform.localPosition.x;
            // With item tracking, moving to item 0 or 1 leaves the panel where it is and only
            // rescales items; that first step from item 0 to item 1 changes only which point the
            // items shrink toward.
            if (UpdateCurItem && (CurItem == 1 || CurItem == 0))
            {
                posX = panel.transform.localPosition.x;
                UpdateCurItemEvent();
            }
            else
            {
                posX = panel.transform.localPosition.x - itemList.grid.cellWidth;
            }

            // Floors at the far limit: x -700 with endX 800 gives -900, which is floored to -800.
            float endX = getEndX();
            if (posX < -endX)
            {
                posX = -endX;
            }

            SpringPanel.Begin(panel.gameObject, new Vector3(posX, panel.transform.localPosition.y, 0), 10).onScrollProcess = delegate()
            {
                UpdateArrow();
            };
        }

        /// <summary>
        /// Sets DisPos to world x -0.9 on item 0 and to 0 otherwise, then scales each item to 1 -
        /// 0.15 * min(|dx|, 1), where dx is its world-x distance from DisPos. An item 0.4 away gets
        /// 0.94, and one 1 or more away gets 0.85. This runs after clicks and snaps;
        /// UpdateCurItemEventIng does the same during drags.
        /// </summary>
        private void UpdateCurItemEvent()
        {
            if (UpdateCurItem && itemList != null)
            {

                if (CurItem == 0)
                {
                    DisPos.transform.position = new Vector3(-0.9f, DisPos.transform.position.y, DisPos.transform.position.z);
                }
                else
                {
                    DisPos.transform.position = new Vector3(0f, DisPos.transform.position.y, DisPos.transform.position.z);
                }

                for (int i = 0; i < itemList.itemList.Count; i++)
                {
                    float poxOff = Mathf.Abs(DisPos.transform.position.x - itemList.itemList[i].transform.position.x);
                    if (poxOff > 1)
                        poxOff = 1;

                    itemList.itemList[i].transform.localScale
                        = new Vector3(1 - poxOff / 1 * 0.15f, 1 - poxOff / 1 * 0.15f, 1 - poxOff / 1 * 0.15f);
                }
            }
        }

        /// <summary>
        /// Same rescale as UpdateCurItemEvent, called from UpdateArrow on every drag and spring
        /// step.
        /// </summary>
        private void UpdateCurItemEventIng()
        {
            if (UpdateCurItem && itemList != null)
            {
                if (CurItem == 0)
                {
                    DisPos.transform.position = new Vector3(-0.9f, DisPos.transform.position.y, DisPos.transform.position.z);
                }
                else
                {
                    DisPos.transform.position = new Vector3(0f, DisPos.transform.position.y, DisPos.transform.position.z);
                }
                for (int i = 0; i < itemList.itemList.Count; i++)
                {
                    float poxOff = Mathf.Abs(DisPos.transform.position.x - itemList.itemList[i].transform.position.x);
                    if (poxOff > 1)
                        poxOff = 1;

                    itemList.itemList[i].transform.localScale
                        = new Vector3(1 - poxOff / 1 * 0.15f, 1 - poxOff / 1 * 0.15f, 1 - poxOff / 1 * 0.15f);
                }
            }
        }

        /// <summary>
        /// Returns the far limit as a positive distance, so the panel's lowest x is -result:
        /// (active items - whole cells in view) * cellWidth - initialX. Example: with initialX -50,
        /// cellWidth 200, 6 active items and a 400-wide view, the result is 850, so x may reach
        /// -850, four cells past the start.
        /// </summary>
        private float getEndX()
        {
            if (itemList == null)
            {
                // With no item list, -endX equals initialX, which pins the panel to its starting
                // x.
                return -initialX;
            }

            Vector2 maxVeiw = panel.GetViewSize();
            // Math.Round rounds halves to even, so 450 / 200 = 2.25 gives 2, and 500 / 200 = 2.5
            // gives 2 as well.
            int outItemListCount = (int)Math.Round(maxVeiw.x / itemList.grid.cellWidth);
            item_ShowCount = getItemListIsShowCount();

            float maxX = (item_ShowCount - outItemListCount) * itemList.grid.cellWidth - initialX;
            return maxX;
        }

        /// <summary>
        /// Returns the upper y limit directly; with no item list it returns initialY, which pins
        /// the panel vertically.
        /// </summary>
        private float getEndY()
        {
            if (itemList == null)
            {
                return initialY;
            }

            Vector2 maxVeiw = panel.GetViewSize();
            int outItemListCount = (int)Math.Round(maxVeiw.y / itemList.grid.cellHeight);
            item_ShowCount = getItemListIsShowCount();

            float maxX = (item_ShowCount - outItemListCount) * itemList.grid.cellHeight + initialY;
            return maxX;
        }

        /// <summary>
        /// Removes both drag handlers, so the scroll view no longer calls into this component after
        /// it is destroyed.
        /// </summary>
        void OnDestroy()
        {
            if (scrollView)
            {
                scrollView.onDragProcess -= OnScrollViewDragProcess;
            }

            if (scrollView)
            {
                scrollView.onDragFinished -= OnScrollViewDragProcessFinish;
            }
        }

        /// <summary>
        /// 获取ItemList里item可见数
        /// </summary>
        private  int getItemListIsShowCount(bool isShow = true)
        {
            // Counts items whose activeSelf equals isShow (active items by default), stores the
            // count in item_ShowCount and returns it; an empty list gives 0.
            item_ShowCount = 0;
            for (int i = 0; i < itemList.itemList.Count; i++)
            {
                if (itemList.itemList[i].activeSelf == isShow)
                {
                    item_ShowCount += 1;
                }
            }
            return item_ShowCount;
        }
    }
}
