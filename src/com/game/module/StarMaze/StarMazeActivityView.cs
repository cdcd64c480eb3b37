/*
 * Star maze activity panel. Init wires the close and rule buttons, fills two counters from
 * StarMazeMode and sets up a pooled item list under panel/grid. It then hides the GameObject and
 * requests the maze info. StarMazeMode's dataUpdatedWithParam event drives the updates: code 1002
 * rebuilds the list and the countdown target, and code 1003 refreshes the two counters. Update
 * redraws the countdown at most once per second.
 */
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.StarMaze
{
    class StarMazeActivityView : BaseView<StarMazeActivityView>
    {
        private UILabel lab_countDown;

        private UILabel lab_time;
        private UILabel lab_time2;
        private ItemAsynCreater itemList;
        /// <summary>
        /// Starting at -1 makes the first Update pass its time check immediately.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Absolute realtimeSinceStartup at which the countdown hits zero. It stays 0 until a 1002
        /// message arrives, so GetDownCountStr returns empty before then.
        /// </summary>
        private float actTimes;

        public override string url
        {
            get
            {
                return "UI/StarMazeActivity/StarMazeActivityView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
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
                return 158;
            }
        }

		protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e)
            {
                // Opens the rules window with this panel's panelID, 158.
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID, null);
            };
            lab_countDown = FindInChild<UILabel>("lab_countDown");
            lab_time = FindInChild<UILabel>("lab_time");
            lab_time2 = FindInChild<UILabel>("lab_time2");

            lab_time.text = Singleton<StarMazeMode>.Instance.m_RewardTime.ToString();
            lab_time2.text = Singleton<StarMazeMode>.Instance.m_joinTimes.ToString();
            itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
            itemList.itemTemplete = FindChild("panel/grid/item");
            // The view is inactive when the info request below is sent.
            gameObject.SetActive(false);

            Singleton<StarMazeControl>.Instance.GetMazeInfo(); //发送数据协议
		}

        public override void RegisterUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;

        }

        public override void CancelUpdateHandler()
        {
            // Must remove the same handler that RegisterUpdateHandler added, or the view keeps
            // receiving events.
            Singleton<StarMazeMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
             // For 1002, param is cast directly to the 74_8 message, so any other type throws
             // InvalidCastException.
             if (code == 1002)
            {
                Proto.StarMazeActivityInfoMsg_74_8 msg = (Proto.StarMazeActivityInfoMsg_74_8)param;
                List<PCustomDataType.PStarMazeInfo> list = msg.list;
                // Sorts msg.list in place by lvl, so pool item i shows the i-th entry in that
                // order.
                list.Sort(delegate(PCustomDataType.PStarMazeInfo o1, PCustomDataType.PStarMazeInfo o2)
                {
                    return (int)(o1.lvl - o2.lvl);
                });
                for (int i = 0; i < list.Count; i++)
                {
                    PCustomDataType.PStarMazeInfo data = list[i];
                    // Pool items are reused by index, and items beyond list.Count from an earlier,
                    // longer list are not touched here.
                    StarMazeItem item = itemList.GetPoolItem<StarMazeItem>(i);
                    item.setInfo(data, i);
                }
                // Example: remainTime 90 received at realtime 100 gives actTimes 190, so the label
                // reaches zero at 190.
                actTimes = Time.realtimeSinceStartup + msg.remainTime;
                lab_countDown.text = GetDownCountStr();
                itemList.Reposition();
            }
            else if (code == 1003)
            {
                lab_time.text = Singleton<StarMazeMode>.Instance.m_RewardTime.ToString();
                lab_time2.text = Singleton<StarMazeMode>.Instance.m_joinTimes.ToString();
            }
        }

        public override void Update()
        {
            if (IsOpened == false) return;
            // Redraws at most once per second, and skips drawing when the label is not found.
            if (Time.realtimeSinceStartup > lastUpdateDownCountTime && lab_countDown != null)
            {
                lab_countDown.text = GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup + 1;
            }
        }

        public string GetDownCountStr()
        {
            // The cast truncates, so 59.7 seconds left shows as 59. At zero or below, the label
            // goes blank instead of showing a time.
            int totalTime = (int)(actTimes - Time.realtimeSinceStartup);
            if (totalTime <= 0)
            {
                return string.Empty;
            }
            return com.game.utils.TimeUtil.GetTimeHhmmss2(totalTime);
        }
    }
}
