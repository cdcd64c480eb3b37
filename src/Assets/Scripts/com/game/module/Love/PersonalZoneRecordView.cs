/*
 * Two widget binders for a personal zone. MsgItem fills one message row from a zone message: head
 * icon, name, date and text. It sizes a bubble sprite around the text and shows or hides a delete
 * button. PersonalZoneRecordView is a view placed under a caller-supplied panel. It asks
 * LoveControl for the zone log and shows a waiting view until LoveMode raises update code 20. It
 * then fills a grid from LoveMode.listZoneLog twenty rows at a time, adding a page as the list is
 * dragged. The view's indexLog tracks how many rows have been requested.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    class MsgItem
    {
        private GameObject gameObject;
        private UISprite spHead;
        private UISprite spVip;
        private UISprite ContextSprite;
        private UILabel labelName;
        private UILabel labelTime;
        private UILabel labelContent;
        private Button btnDel;

        /// <summary>
        /// Setting this runs initGo, so it must be assigned before SetInfo or SetMode, which use
        /// the widgets found there.
        /// </summary>
        public GameObject GameObject
        {
            get { return gameObject; }
            set
            {
                gameObject = value;
                initGo();
            }
        }

        public UISprite ContextSprite1
        {
            get { return ContextSprite; }
            set { ContextSprite = value; }
        }

        private ulong roleId;

        public uint id { get; private set; }
        public UILabel LabelContent
        {
            get { return labelContent; }
        }

        /// <summary>
        /// The delete handler reads id when clicked, so it deletes whichever message SetInfo last
        /// bound. ContextSprite is found under the content label, not under the row root.
        /// </summary>
        private void initGo()
        {
            spHead = NGUITools.FindInChild<UISprite>(GameObject, "head");
            spVip = NGUITools.FindInChild<UISprite>(GameObject, "vip");
            labelName = NGUITools.FindInChild<UILabel>(GameObject, "name");
            labelTime = NGUITools.FindInChild<UILabel>(GameObject, "time");
            labelContent = NGUITools.FindChild(gameObject, "content").GetComponent<UILabel>();
            ContextSprite = NGUITools.FindChild(labelContent.gameObject, "Sprite").GetComponent<UISprite>();
            btnDel = NGUITools.FindInChild<Button>(GameObject, "btnDel");
            btnDel.onClick = delegate(GameObject o)
            {
                Singleton<LoveControl>.Instance.DelMsg(id);
            };
            NGUITools.FindInChild<UIWidgetContainer>(GameObject, "head").onClick = onHeadClick;
        }

        /// <summary>
        /// Every open view is closed first. A row holding the player's own id opens the player's
        /// own profile; any other id opens that player's info.
        /// </summary>
        private void onHeadClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            if (MeVo.instance.Id == roleId)
            {
                Singleton<RoleView>.Instance.OpenProView();
            }
            else
            {
                Singleton<OtherInfoView>.Instance.OpenView(roleId);
            }
        }

        internal void SetActive(bool value)
        {
            if (GameObject != null)
            {
                GameObject.SetActive(value);
            }
        }

        public bool GetActive()
        {
            // Returns false when no object is bound, and also when an inactive ancestor hides the
            // row.
            return GameObject != null && GameObject.activeInHierarchy;
        }

        internal void SetInfo(PCustomDataType.PZoneMessage msg)
        {
            labelName.text = msg.name;
            labelTime.text = TimeUtil.GetTimeYyyymmdd(msg.time);
            // Line breaks are removed before the label is measured, so the bubble below is sized
            // to the wrapped text alone.
            labelContent.text = msg.message.Replace("\n", string.Empty);
            spHead.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(msg.job);

		    // The vip icon is hidden only in this mode; otherwise its state is left untouched.
		    if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
		    {
				NGUITools.SetActive(spVip, false);
			}
            ContextSprite.gameObject.SetActive(true);
            // The bubble is 32 wider and 20 taller than the text. Its x is 40 + (width - 116) / 2
            // in integer math. For a 200-wide label the bubble is 232 wide and x is 40 + 58 = 98.
            ContextSprite.SetDimensions(labelContent.width + 32, labelContent.height + 20);
            ContextSprite.transform.localPosition = new Vector3(40, 0, 0) + new Vector3(((ContextSprite.width - 116) / 2), 0, 0);
            id = msg.id;
            roleId = msg.roleId;
            SetMode(Mode.Normal);
        }

        public enum Mode
        {
            Normal,
            Del,
        }

        /// <summary>
        /// Both modes put the time label at x 209; only the delete button's visibility differs.
        /// </summary>
        public void SetMode(Mode mode)
        {
            var v = labelTime.transform.localPosition;
            switch (mode)
            {
                case Mode.Normal:
                    v.x = 209;
                    labelTime.transform.localPosition = v;
                    btnDel.SetActive(false);
                    break;
                case Mode.Del:
                    v.x = 209;
                    labelTime.transform.localPosition = v;
                    btnDel.SetActive(true);
                    break;
            }
        }
    }

    class PersonalZoneRecordView : BaseView<PersonalZoneRecordView>
    {
        private UIPanel parent;
        private UIScrollView svItems;
        private UIGrid gridItems;
        private GameObject template;
        private GameObject noLog;

        private float svMsgY;
        private float itemH;
        /// <summary>
        /// Rows added per page, also used to work out how far the scroll must go before the next
        /// page loads.
        /// </summary>
        private const byte LINE_PER_PAGE = 20;
        /// <summary>
        /// Rows requested so far. Each page adds 20, and it is reset to 0 on close so reopening
        /// starts from the first page.
        /// </summary>
        private int indexLog;

        public override string url
        {
            get
            {
                return "UI/Love/PersonalZoneRecordView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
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

        /// <summary>
        /// parent must be set through OpenView(UIPanel) before this runs. Each child panel's depth
        /// is raised by the parent's depth so the view draws over the host panel. The scroll start
        /// y and the cell height are saved for the drag threshold.
        /// </summary>
        protected override void Init()
        {
            ViewManager.UnRegister(this);
            gameObject.transform.parent = parent.transform;
            gameObject.transform.localEulerAngles = Vector3.zero;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            var p = gameObject.GetComponentsInChildren<UIPanel>();
            foreach (var t in p)
            {
                t.depth += parent.depth;
            }

            svItems = this.FindInChild<UIScrollView>("items");
            svItems.onDragProcess = onDragProcess;
            gridItems = this.FindInChild<UIGrid>("items/items");
            template = FindChild("items/items/record");
            svMsgY = svItems.gameObject.transform.localPosition.y;
            itemH = gridItems.cellHeight;
            noLog = FindChild("noLog");
            noLog.SetActive(false);
        }

        /// <summary>
        /// The view stays hidden behind the waiting view until DataUpdated receives code 20.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<WaitingView>.Instance.OpenView();
            gameObject.SetActive(false);
            Singleton<LoveControl>.Instance.GetZoneLog();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            indexLog = 0;
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<LoveMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<LoveMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only code 20 from LoveMode shows the view and loads the first page.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<LoveMode>.Instance && code == 20)
            {
                Singleton<WaitingView>.Instance.CloseView();
                gameObject.SetActive(true);
                updateNextMsg();
            }
        }

        internal void OpenView(UIPanel panel)
        {
            parent = panel;
            OpenView();
        }

        /// <summary>
        /// Any drag loads while indexLog is 0. Otherwise the next page loads once the scroll y
        /// reaches svMsgY + (indexLog - 15) * itemH. With indexLog 20, itemH 100 and svMsgY 0, that
        /// is y 500. Every drag event past the threshold adds another page.
        /// </summary>
        private void onDragProcess(Vector3 delta)
        {
            if (indexLog > 0)
            {
                var v = svMsgY + (indexLog - LINE_PER_PAGE * 0.75f) * itemH;
                if (v > svItems.transform.localPosition.y)
                {
                    return;
                }
            }
            updateNextMsg();
        }

        private void updateNextMsg()
        {
            indexLog += LINE_PER_PAGE;
            // count is capped at the list size, so indexLog can run ahead of the data. The empty
            // marker shows only when the list is empty.
            var count = Mathf.Min(indexLog, Singleton<LoveMode>.Instance.listZoneLog.Count);
            noLog.SetActive(count <= 0);
            var childCount = gridItems.transform.childCount;

            // The template row is a grid child, so it counts as child 0 and is reused as the first
            // row. Rows past count are hidden, rows past the existing children are cloned from the
            // template, and the rest are rebound. With 30 entries, the first call reuses the
            // template and clones rows 1 to 19; the second call clones rows 20 to 29.
            for (int i = 0, len = Mathf.Max(count, childCount); i < len; i++)
            {
                if (i + 1 > count)
                {
                    gridItems.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    var go = NGUITools.AddChild(gridItems.gameObject, template);
                    setInfo(go, i);
                    go.name = i.ToString();
                }
                else
                {
                    setInfo(gridItems.transform.GetChild(i).gameObject, i);
                }
            }
            gridItems.Reposition();
        }

        private void setInfo(GameObject go, int index)
        {
            go.SetActive(true);
            // The row name must equal its list index, because the click handler below reads the
            // index back from the content widget's parent name.
            go.name = index.ToString();
            var pLog = Singleton<LoveMode>.Instance.listZoneLog[index];
            NGUITools.FindInChild<UIWidgetContainer>(go, "content").onClick =
                o => Singleton<OtherInfoView>.Instance.OpenView(Singleton<LoveMode>.Instance.listZoneLog[int.Parse(o.transform.parent.name)].roleId);
            NGUITools.FindInChild<UILabel>(go, "time").text = ColorUtils.GetColorText("[8b7560]", TimeUtil.GetTimeYyyymmdd(pLog.time));
            NGUITools.FindInChild<UILabel>(go, "content").text = ColorUtils.GetColorText("[4958c5]", pLog.name) + ColorUtils.GetColorText("[8b7560]", getDesc(pLog.type));
        }

        /// <summary>
        /// Unknown type values give an empty description.
        /// </summary>
        private string getDesc(byte type)
        {
            LoveMode.ZoneLogType t = (LoveMode.ZoneLogType)type;
            string desc = string.Empty;
            switch (t)
            {
                case LoveMode.ZoneLogType.Visit:
                    desc = LanguageManager.GetWord("PersonalZoneRecordView_100");
                    break;
                case LoveMode.ZoneLogType.Like:
                    desc = LanguageManager.GetWord("PersonalZoneRecordView_200");
                    break;
                case LoveMode.ZoneLogType.SayLove:
                    desc = LanguageManager.GetWord("PersonalZoneRecordView_300");
                    break;
                default:
                    break;
            }
            return desc;
        }
    }
}
