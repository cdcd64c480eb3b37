/*
 * Shows the paged flower log in a scrolling grid, along with the player's own flower count and
 * buttons for two rank lists. Turning on one of four tabs resets the scroll, clears the model's
 * stored log and requests page 1 of that log type. A finished drag near the bottom asks for the
 * next page while pages remain. When the model raises dataUpdated, DataUpdated either rebuilds the
 * rows from the model's list and closes the waiting view, or refreshes the count. Rows are pooled
 * FlowerLogItem objects cloned from a template child of the grid, which Init stores before any row
 * is made.
 */
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.TopList;
using Com.Game.Module.Waiting;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    public class FlowerLogView : BaseView<FlowerLogView>
    {
        //列表
        private UIGrid grid;
        //鲜花数量
        private UILabel flowerNum;
        private UIScrollView flowerScrollview;
        private UIPanel scrollPanel;
        private GameObject noneOgj;

        private Button rank_ml;
        private Button rank_week;

        /// <summary>
        /// 物品列表
        /// </summary>
        private List<FlowerLogItem> listFlowerItem = new List<FlowerLogItem>();

        /// <summary>
        /// Scroll state captured in Init, so a tab change can return the list to its start.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;

        /// <summary>
        /// 目标个数
        /// </summary>
        private int targetCount = 0;
        /// <summary>
        /// 滑动位置
        /// </summary>
        private Vector2 pos = Vector2.zero;
        //滚动 ScrollView
        private Vector3 ScrollPos = Vector3.zero;

        public override string url
        {
            get
            {
                return "UI/Flower/FlowerLogView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            rank_ml = FindInChild<Button>("top/rank_ml");
            rank_week = FindInChild<Button>("top/rank_week");
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                base.CloseView();
            };

            FindInChild<Button>("top/rank_ml").onClick = delegate(GameObject go)
            {
                Singleton<TopListView>.Instance.OpenView(5, false);
            };
            FindInChild<Button>("top/rank_week").onClick = delegate(GameObject go)
            {
                Singleton<TopListView>.Instance.OpenWeekRank();
            };
            // In TW_CHECK mode both rank buttons are hidden; HandleAfterOpenView repeats this on
            // each open.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                FindInChild<Button>("top/rank_ml").SetActive(false);
                FindInChild<Button>("top/rank_week").SetActive(false);
            }
            flowerNum = FindInChild<UILabel>("top/my_num");

            // Must be set before UpdateFlowerItem builds rows, since each FlowerLogItem clones
            // this object in its constructor.
            FlowerLogItem.templateGo = FindChild("list/grid/0");
            FlowerLogItem.templateGo.SetActive(false);
            // A window opened again is a new layout: the rows of the one destroyed go.
            listFlowerItem.Clear();
            grid = FindInChild<UIGrid>("list/grid");
            flowerScrollview = FindInChild<UIScrollView>("list");
            scrollPanel = flowerScrollview.GetComponent<UIPanel>();
            // Paging is checked only when a drag ends, not on every scroll movement.
            flowerScrollview.onDragFinished = this.CheckRequest;

            this.Initpos = scrollPanel.clipOffset;
            this.InitScrollPos = flowerScrollview.gameObject.transform.position;

            noneOgj = FindChild("none");


            // Tabs are children named "1" to "4". FlowerTabChange parses these names as the log
            // type, so they must stay numeric or byte.Parse throws.
            for (int i = 1; i < 5; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("tab/" + i);
                toggle.onStateChange += this.FlowerTabChange;
            }

        }

        protected override void HandleAfterOpenView()
        {
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                rank_ml.SetActive(false);
                rank_week.SetActive(false);
            }
            updateFlowerNum();
            // The waiting view stays up until a log page arrives as UPDATE_CODE_11 in DataUpdated.
            Singleton<WaitingView>.Instance.OpenView();

        }

        /// <summary>
        /// 检测添加更多
        /// </summary>
        private void CheckRequest()
        {
            // With no rows there is nothing to scroll past, so no page is requested.
            if (targetCount == 0)
            {
                return;
            }

            Vector2 pos = scrollPanel.clipOffset;
            // The threshold drops as rows grow. With 10 rows it is -50 - 70 * 6 + 30 = -440, so
            // once the clip offset's y reaches -440 or lower, a page is requested if page is still
            // below totalPage.
            if (pos.y <= -50 - 70 * (targetCount - 4) + 30 && Singleton<FlowerMode>.Instance.page < Singleton<FlowerMode>.Instance.totalPage)
            {
                // The model's page is raised before the request and sent as a byte, so the next
                // qualifying drag asks for the page after it.
                Singleton<FlowerControl>.Instance.request11(Singleton<FlowerMode>.Instance.logType, (byte)(++Singleton<FlowerMode>.Instance.page));

            }
        }

        public void UpdateFlowerItem()
        {
            // Rows are pooled: the pool only grows to match the list, and rows past the list are
            // hidden, never destroyed. With 6 pooled rows, a 4-entry list adds none and hides rows
            // 4 and 5, while a 9-entry list adds 3.
            int count = listFlowerItem.Count;
            List<PFlowerLog> list = Singleton<FlowerMode>.Instance.GetFlowerLogList();
            // Stored for CheckRequest's scroll threshold.
            targetCount = list.Count;

            for (int i = 0; i < (targetCount - count); i++)
            {
                FlowerLogItem flowerItem = new FlowerLogItem();
                flowerItem.gameObject.transform.parent = grid.transform;
                flowerItem.gameObject.transform.localScale = Vector3.one;
                flowerItem.gameObject.transform.localPosition = Vector3.zero;
                listFlowerItem.Add(flowerItem);
            }

            for (int i = 0; i < listFlowerItem.Count; i++)
            {
                if (i < targetCount)
                {
                    listFlowerItem[i].gameObject.SetActive(true);
                    listFlowerItem[i].SetItemInfo(list[i]);
                }
                else
                {
                    listFlowerItem[i].gameObject.SetActive(false);
                    listFlowerItem[i].SetItemInfo(null);
                }
            }
            noneOgj.SetActive(targetCount == 0);
            // The template is itself a grid child, so it is kept hidden to never show as a row.
            FlowerLogItem.templateGo.SetActive(false);
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes this same handler.
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_11)
            {
                UpdateFlowerItem();
                Singleton<WaitingView>.Instance.CloseView();
            }
            else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_2)
            {
                updateFlowerNum();
            }
        }

        private void FlowerTabChange(bool state)
        {

            // Toggles also report being turned off. Only the tab turned on acts, so each tab
            // change sends one request.
            if (state)
            {
                scrollPanel.clipOffset = Initpos;
                // Restores x and y but keeps the current z, then ResetPosition settles the scroll
                // view.
                flowerScrollview.transform.position = new Vector3(InitScrollPos.x, InitScrollPos.y, flowerScrollview.transform.position.z);
                flowerScrollview.ResetPosition();

                //删除数据
                Singleton<FlowerMode>.Instance.ClearDictFlowerLog();

                // Paging restarts at 1 for the new tab, and CheckRequest counts up from here.
                Singleton<FlowerMode>.Instance.page = 1;
                string tabName = UIToggle.current.name;
                Singleton<FlowerMode>.Instance.logType = byte.Parse(tabName);
                switch (int.Parse(tabName))
                {
                    case 1:
                        Singleton<FlowerControl>.Instance.request11(1, 1);
                        break;
                    case 2:
                        Singleton<FlowerControl>.Instance.request11(2, 1);
                        break;
                    case 3:
                        Singleton<FlowerControl>.Instance.request11(3, 1);
                        break;
                    default:
                        // Any other tab name requests type 4, while logType keeps the parsed
                        // value.
                        Singleton<FlowerControl>.Instance.request11(4, 1);
                        break;
                }

            }

        }

        private void updateFlowerNum()
        {
            // Concatenating with an empty string turns the count into text.
            flowerNum.text = "" + Singleton<FlowerMode>.Instance.MyFlowerCount;
        }
    }
}
