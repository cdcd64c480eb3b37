/*
 * Drives the battle overlay. Opening it hides the top bar and shows the drop counter only if goods
 * were already counted. It also shows the half-auto mark from BattleMode, then hands itself to
 * every BattleViewNode found by reflection. BuffMode events switch the frozen-state count-down on
 * and off and supply its end time, and Update rewrites that count-down every frame while it runs.
 * Other code steers the top bar, the map's time label and the drop counter through the public
 * methods. Show and Hide toggle the object without closing the view.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Buff;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The count-down bar of a battle map: shown or hidden by the map's views.
    /// </summary>
    public class TimeBarView
    {
        /// <summary>
        /// Set by BattleView.Init; it is null until then, which setEnble tolerates.
        /// </summary>
        public GameObject gameObject;

        public void setEnble(bool value)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// The battle screen over a fight map: the top bar with the time left, the count of the goods
    /// picked up, the frozen-state count-down, the tutorial text and the half-auto status. When it
    /// opens it offers itself to every battle panel (BattleViewNode); each panel opens if it
    /// belongs to the map.
    /// </summary>
    public class BattleView : BaseView<BattleView>
    {
        public override string url
        {
            get { return "UI/Battle/BattleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        public int _guideStage;
        public bool Stop;
        public bool isAutoGoTo;
        public bool isInStateFlag;
        public GameObject guideText;
        public UILabel _topTimeLabel2;
        /// <summary>
        /// Created together with the screen, so Init only has to give it its object.
        /// </summary>
        public TimeBarView timeBarView = new TimeBarView();

        private GameObject topView;
        private UILabel topTimeLabel;
        private GameObject dropItem;
        private UISprite dropItemIcon;
        private UILabel dropItemNum;
        private GameObject halfAiStatus;
        private UILabel stateFlagTime;

        /// <summary>
        /// Goods picked up on this map: id to count.
        /// </summary>
        private Dictionary<uint, uint> itemDic = new Dictionary<uint, uint>();

        /// <summary>
        /// The server timestamp at which the frozen state ends, taken from the BUFF_TIME_START
        /// parameter.
        /// </summary>
        private int stateFlagEnd;

        protected override void Init()
        {
            topView = FindChild("top");
            topTimeLabel = FindInChild<UILabel>("top/time");
            _topTimeLabel2 = FindInChild<UILabel>("top/time2");
            timeBarView.gameObject = FindChild("top/timebar");
            dropItem = FindChild("dropitem");
            dropItemIcon = FindInChild<UISprite>("dropitem/icon");
            dropItemNum = FindInChild<UILabel>("dropitem/num");
            guideText = FindChild("guidetext");
            halfAiStatus = FindChild("halfai");
            stateFlagTime = FindInChild<UILabel>("stateflag");
            // The tutorial text, half-auto mark and count-down start hidden; events and method
            // calls turn them on.
            guideText.SetActive(false);
            halfAiStatus.SetActive(false);
            NGUITools.SetActive(stateFlagTime, false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BuffMode>.Instance.dataUpdated += DataUpdated;
            Singleton<BuffMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<BattleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BuffMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<BuffMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<BattleMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            // false hides the bar without touching the map's time label.
            CloseTopView(false);
            // Goods already in itemDic bring the counter back at once.
            dropItem.SetActive(itemDic.Count > 0);
            ShowHalfAiStatus();
            // Each panel decides for itself whether it opens on this map.
            foreach (BattleViewNode node in Nodes())
            {
                node.TryOpen(this);
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            // Every branch compares sender, because BuffMode and BattleMode both feed this
            // handler.
            if (sender == Singleton<BuffMode>.Instance && code == Singleton<BuffMode>.Instance.STATEFLAG_SET)
            {
                isInStateFlag = true;
            }
            else if (sender == Singleton<BuffMode>.Instance && code == Singleton<BuffMode>.Instance.STATEFLAG_REMOVE)
            {
                // Leaving the state also hides the count-down, and Update stops writing it.
                isInStateFlag = false;
                NGUITools.SetActive(stateFlagTime, false);
            }
            else if (sender == Singleton<BattleMode>.Instance && code == BattleMode.UPDATE_AUTO)
            {
                ShowHalfAiStatus();
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only BuffMode raises this event here, so the sender isn't checked. param must be a
            // boxed int, or the cast throws.
            if (code == Singleton<BuffMode>.Instance.BUFF_TIME_START)
            {
                stateFlagEnd = (int)param;
                NGUITools.SetActive(stateFlagTime, true);
            }
        }

        public override void Update()
        {
            if (isInStateFlag && stateFlagTime != null)
            {
                // Time left, held at zero. An end of 1000 at server time 997 shows 3; at 1002 it
                // shows 0.
                stateFlagTime.text = Mathf.Max(0, stateFlagEnd - ServerTime.Instance.Timestamp).ToString();
            }
        }

        /// <summary>
        /// The battle panels: every view that is a BattleViewNode, in the order they are declared.
        /// A panel without an object of its own takes this screen's child named after its class.
        /// </summary>
        private IEnumerable<BattleViewNode> Nodes()
        {
            foreach (Type type in typeof(BattleView).Assembly.GetTypes())
            {
                // Only concrete classes that are BattleViewNodes are taken.
                if (!type.IsClass || type.IsAbstract || !typeof(BattleViewNode).IsAssignableFrom(type))
                {
                    continue;
                }
                // FlattenHierarchy also finds a public static Instance declared on a base class. A
                // class without one is skipped.
                PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                if (instance == null)
                {
                    continue;
                }
                // Instance is static, so the target passed is null.
                BattleViewNode node = (BattleViewNode)instance.GetValue(null);
                PropertyInfo nodeObject = type.GetProperty("gameObject");
                GameObject child = FindChild(type.Name);
                // An object the panel already has is kept. Otherwise the child must carry exactly
                // the class's name.
                if (nodeObject != null && nodeObject.GetValue(node) == null && child != null)
                {
                    nodeObject.SetValue(node, child);
                }
                // Nodes are yielded lazily, so each panel gets its object just before TryOpen is
                // called on it.
                yield return node;
            }
        }

        public void Show()
        {
            // The first call opens the view; later calls only reactivate the object that Hide
            // turned off.
            if (!IsOpened)
            {
                OpenView();
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            // Hide doesn't close the view; it only deactivates its object.
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        public void OpenTopView()
        {
            topView.SetActive(true);
            UpdateLeftTime();
        }

        public void CloseTopView(bool stopTime)
        {
            topView.SetActive(false);
            // stopTime also hides the map's time label; without it the label keeps its state.
            if (stopTime)
            {
                StopLeftTime();
            }
        }

        /// <summary>
        /// The map's own count-down shows again (after a panel stopped it).
        /// </summary>
        public void UpdateLeftTime()
        {
            NGUITools.SetActive(topTimeLabel, true);
        }

        /// <summary>
        /// A panel that shows its own time stops the map's count-down.
        /// </summary>
        public void StopLeftTime()
        {
            NGUITools.SetActive(topTimeLabel, false);
        }

        public void SetDropItemPos(Vector3 pos)
        {
            dropItem.transform.localPosition = pos;
        }

        public void SetDropItemIocn(string spriteName)
        {
            dropItemIcon.spriteName = spriteName;
        }

        /// <summary>
        /// A picked-up good flew in: its count is added and the total shown.
        /// </summary>
        public void AddItemNum(uint goodsId, uint num, bool reset)
        {
            uint count;
            // A good not seen yet reads 0 here.
            itemDic.TryGetValue(goodsId, out count);
            // reset replaces the count instead of adding. With 2 held, adding 3 gives 5, while
            // reset with 3 gives 3.
            itemDic[goodsId] = reset ? num : count + num;
            if (dropItem != null)
            {
                dropItem.SetActive(true);
                // The label shows the total over all goods, not this good's count: 5 of one good
                // and 2 of another show 7.
                uint total = 0;
                foreach (uint value in itemDic.Values)
                {
                    total += value;
                }
                dropItemNum.text = total.ToString();
            }
        }

        public void ClearDic()
        {
            // Emptying the counts also hides the counter until AddItemNum runs again.
            itemDic.Clear();
            if (dropItem != null)
            {
                dropItem.SetActive(false);
            }
        }

        private void ShowHalfAiStatus()
        {
            if (halfAiStatus != null)
            {
                // The mark shows exactly when BattleMode is in its half-auto system; this is rerun
                // on UPDATE_AUTO.
                halfAiStatus.SetActive(Singleton<BattleMode>.Instance.IsHalfAutoSystem);
            }
        }

        public void HideHalfAiStatus()
        {
            if (halfAiStatus != null)
            {
                halfAiStatus.SetActive(false);
            }
        }
    }
}
