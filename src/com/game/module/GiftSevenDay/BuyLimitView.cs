/*
 * Shows a limited-time purchase panel driven by the MallMode singleton. It has a left column of
 * sub-type toggles, a right grid of goods for the selected sub type, a buy-log list and a liveness
 * bar with reward boxes. Opening the view sends several requests to MallMode and hides the view's
 * object; MallMode then raises dataUpdated codes that DataUpdated routes to the matching refresh.
 * UpdateLeftItem works out from server time which round is running, setting nowtype and the
 * nextTime countdown that Update ticks once per second. Boxes are placed by RetSetLivenessReward
 * and culled by setBoxEffect using thresholds that initBox fills in.
 */
namespace com.game.module.GiftSevenDay
{
    using com.game.consts;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.Mall;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class BuyLimitView : BaseView<BuyLimitView>
    {
        private Button btn_Close;
        private UIScrollView rightScrollview;
        private UIGrid rightGrid;
        private GameObject rightGridGameObject;
        /// <summary>
        /// Wrappers for the right grid's rows; UpdateViewByBuy appends a new one for every filled
        /// row each time it runs.
        /// </summary>
        private List<BuyLimitItem> items;
        private GameObject function;
        private GameObject functionItem;
        /// <summary>
        /// Set in initBox to the number of reward targets minus one.
        /// </summary>
        private int allLivenessNum;
        private UISlider slider;
        private UIScrollView NewScrollview;
        private UIScrollView leftScrollview;
        private UIGrid leftGrid;
        private GameObject leftGridGameObject;
        private List<BuyLabelItem> labelItems;
        /// <summary>
        /// Sub type whose goods fill the right grid; starts at 1 and changes only through
        /// ChangeTyper.
        /// </summary>
        public int curtype;
        /// <summary>
        /// Sub type of the running or most recently finished round, as worked out by
        /// UpdateLeftItem. 0 is used when server time is before the first round; values tied to the
        /// function grid's child count are used past the schedule.
        /// </summary>
        private int nowtype;
        /// <summary>
        /// Sub-type toggles under the function grid, without the ckb0 template; each toggle's name
        /// parses as its sub type id.
        /// </summary>
        private List<UIToggle> leftToggle;
        /// <summary>
        /// Time.time after which Update may tick the countdown again, which keeps ticks to one per
        /// second.
        /// </summary>
        private float nextShowTipsTimeVip;
        /// <summary>
        /// Seconds left in the current round, computed as endTime minus the server timestamp;
        /// Update decrements it and stops ticking once it is no longer positive.
        /// </summary>
        private int nextTime;
        private UILabel nextBuyLabel;
        private UILabel nextBuyLabelTmie;
        private float[] leftValue;
        private float[] rightValue;
        /// <summary>
        /// Base x offset of the liveness scroll view, used when computing the threshold lists.
        /// </summary>
        private float livenessScrollviewPointX;
        /// <summary>
        /// Scroll x thresholds, one per reward target. Each entry the scroll view's local x drops
        /// below hides one more box from the start of boxItem.
        /// </summary>
        private List<float> leftValueList;
        /// <summary>
        /// Mirror of leftValueList: each entry the scroll view's local x rises above hides one more
        /// box from the end of boxItem.
        /// </summary>
        private List<float> rightValueList;
        /// <summary>
        /// Pixels per liveness point for the scroll thresholds: 750 divided by (last target id -
        /// 1).
        /// </summary>
        private float beishu;
        /// <summary>
        /// Box objects in the order RetSetLivenessReward laid them out; setBoxEffect indexes them
        /// from both ends.
        /// </summary>
        private List<GameObject> boxItem;
        /// <summary>
        /// Root of the liveness bar. Most box methods return early while it is inactive, which
        /// initBox arranges when MallMode has no reward targets.
        /// </summary>
        private GameObject liveness;
        public MallPuyView buyView;
        /// <summary>
        /// True until initBox first runs, so DataUpdated builds boxes on a liveness update only if
        /// initBox has not run yet.
        /// </summary>
        private bool isOne;
        private UIToggle curTog;
        /// <summary>
        /// First goods entry seen for each sub type, in the order getPlimitgoods(4) returns them;
        /// UpdateLeftItem treats these entries as the round schedule by start and end time.
        /// </summary>
        private List<PLimitGoods> goodsNew;
        /// <summary>
        /// True while server time lies inside a round's start–end window, as found by
        /// UpdateLeftItem; it decides whether the countdown label is shown.
        /// </summary>
        public bool isCurType;
        /// <summary>
        /// Each static DelegateBridge, when non-null, takes over its matching member: the member
        /// passes its arguments to the bridge and skips its own body, so each C# body below is only
        /// the path taken when no bridge is set.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_IsShowMoney;
        private static DelegateBridge __Hotfix0_get_panelID;
        private static DelegateBridge __Hotfix0_get_Nowtype;
        private static DelegateBridge __Hotfix0_set_Nowtype;
        private static DelegateBridge __Hotfix0_get_NextTime;
        private static DelegateBridge __Hotfix0_set_NextTime;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_initBox;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_UpdateViewByBuy;
        private static DelegateBridge __Hotfix0_UpdateTypeInit;
        private static DelegateBridge __Hotfix0_UpdateLeftItem;
        private static DelegateBridge __Hotfix0_UpdateHHHD;
        private static DelegateBridge __Hotfix0_ChangeTyper;
        private static DelegateBridge __Hotfix0_Update;
        private static DelegateBridge __Hotfix0_UpdateNextTime;
        private static DelegateBridge __Hotfix0_LimitComparison;
        private static DelegateBridge __Hotfix0_RetSetLivenessReward;
        private static DelegateBridge __Hotfix0_setBoxEffect;
        private static DelegateBridge __Hotfix0_setBoxStatus;
        private static DelegateBridge __Hotfix0_SetTweenInfo;
        private static DelegateBridge __Hotfix0_loadBoxEffect;
        private static DelegateBridge __Hotfix0_OnClickReward;
        private static DelegateBridge __Hotfix0_UpdateLeftLabel;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdated;
        private static DelegateBridge __Hotfix0_Destroy;

        /// <summary>
        /// Allocates the lists and starts both sub-type fields at 1. Unlike the other members, the
        /// constructor bridge runs after this setup rather than instead of it.
        /// </summary>
        public BuyLimitView()
        {
            this.items = new List<BuyLimitItem>();
            this.labelItems = new List<BuyLabelItem>();
            this.curtype = 1;
            this.nowtype = 1;
            this.leftToggle = new List<UIToggle>();
            this.leftValue = new float[] { -100f, -254f, -402f, -552f, -675f };
            this.rightValue = new float[] { -95f, 33f, 181f, 332f, 480f };
            this.leftValueList = new List<float>();
            this.rightValueList = new List<float>();
            this.boxItem = new List<GameObject>();
            this.isOne = true;
            this.goodsNew = new List<PLimitGoods>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        public override string url
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp35(this);
                }
                return "UI/BuyLimit/BuyLimitView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp37(this);
                }
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// True unless a bridge returns false; IsShowMoney below follows the same rule.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isDestroy;
                return ((bridge == null) || bridge.__Gen_Delegate_Imp38(this));
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsShowMoney;
                return ((bridge == null) || bridge.__Gen_Delegate_Imp38(this));
            }
        }

        public override int panelID
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_panelID;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp60(this);
                }
                return 0x126;
            }
        }

        public int Nowtype
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_Nowtype;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp60(this);
                }
                return this.nowtype;
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_Nowtype;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp39(this, value);
                }
                else
                {
                    this.nowtype = value;
                }
            }
        }

        public int NextTime
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_NextTime;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp60(this);
                }
                return this.nextTime;
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_NextTime;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp39(this, value);
                }
                else
                {
                    this.nextTime = value;
                }
            }
        }

        /// <summary>
        /// Removes the DataUpdated subscription added by RegisterUpdateHandler. C# delegate removal
        /// matches by target and method, so the freshly built delegate removes the earlier one.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MallMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Switches the right grid to another sub type. Asking for the sub type already shown does
        /// nothing, so repeated toggle events do not rebuild the grid.
        /// </summary>
        public void ChangeTyper(int type)
        {
            DelegateBridge bridge = __Hotfix0_ChangeTyper;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp39(this, type);
            }
            else
            {
                if (this.curtype != type)
                {
                    this.curtype = type;
                    this.UpdateViewByBuy();
                }
            }
        }

        /// <summary>
        /// Clears the base view, empties MallMode's shared list_leftItem_buylimit and destroys the
        /// buy sub-view created in Init, then lets the base class finish destruction.
        /// </summary>
        public override void Destroy()
        {
            DelegateBridge bridge = __Hotfix0_Destroy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.Clear();
                Singleton<MallMode>.Instance.list_leftItem_buylimit.Clear();
                if (this.buyView != null)
                {
                    this.buyView.destroy();
                }
                base.Destroy();
            }
        }

        /// <summary>
        /// Handles MallMode's dataUpdated codes; any code other than the four compared here is
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            DelegateBridge bridge = __Hotfix0_DataUpdated;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp48(this, sender, code);
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_LIVENESS)
            {
                // initBox clears isOne, so this builds the boxes only when no initBox has run on
                // this view yet.
                if (this.isOne)
                {
                    this.initBox();
                }
                if (this.liveness.activeSelf)
                {
                    // Slider fill is current liveness over the last target's id; for example,
                    // liveness 10 with a last id of 20 gives 0.5. With no targets the slider keeps
                    // its old value.
                    if ((Singleton<MallMode>.Instance.BuyTargetBoxList != null) && (Singleton<MallMode>.Instance.BuyTargetBoxList.Count > 0))
                    {
                        List<PBuyTarget> buyTargetBoxList = Singleton<MallMode>.Instance.BuyTargetBoxList;
                        float livenessValue = 0f;
                        livenessValue = Singleton<MallMode>.Instance.CurLivenessValue;
                        this.slider.value = ((float) livenessValue) / (buyTargetBoxList[buyTargetBoxList.Count - 1].id);
                    }
                    // With isFirst false, each box is looked up by its id name instead of starting
                    // from the "0" template.
                    this.RetSetLivenessReward(false);
                }
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_REWARD)
            {
                if (!this.liveness.activeSelf)
                {
                    return;
                }
                // Only the box named after MallMode's GetRewardId is refreshed; if none has an
                // ItemContainer, setBoxStatus receives null and returns early.
                ItemContainer component = this.FindInChild<ItemContainer>("activitys/liveness/SliderScroll View/slider/items/" + Singleton<MallMode>.Instance.GetRewardId);
                this.setBoxStatus((component != null) ? component.gameObject : null, component);
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_BOX)
            {
                this.UpdateViewByBuy();
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_LOG)
            {
                // The arrival of the log list also reveals the view's object, which
                // HandleAfterOpenView hid.
                this.UpdateLeftLabel();
                base.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sets MallMode's flags and sends its requests first, then hides the view and builds
        /// toggles, grid, log list and boxes from what MallMode holds now. Later dataUpdated events
        /// refresh those parts.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MallMode>.Instance.isFirstOpenButLimitView = false;
                Singleton<MallMode>.Instance.ApplyLimitInfo(4, true);
                Singleton<MallMode>.Instance.ApplyBuyLivenessInfo();
                Singleton<MallMode>.Instance.BuyLimitViewIsOpen = true;
                Singleton<MallMode>.Instance.ApplyServLimitBuyLog();
                // Stays hidden until DataUpdated receives UPDATE_LOG and activates it again.
                base.gameObject.SetActive(false);
                // Left toggles are built first so that nowtype and the toggle handlers exist
                // before the grid and boxes are filled.
                this.UpdateTypeInit();
                this.UpdateViewByBuy();
                this.UpdateLeftLabel();
                this.initBox();
            }
        }

        /// <summary>
        /// Adds every left toggle's sub type to MallMode's fitstOpenBuyLimitList, so on the next
        /// open UpdateLeftItem treats them as seen and keeps their "hhhd" sprites hidden.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge bridge = __Hotfix0_HandleBeforeCloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MallMode>.Instance.BuyLimitViewIsOpen = false;
                foreach (UIToggle tog in this.leftToggle)
                {
                    // Toggle names must parse as unsigned integers, since they are sub type ids.
                    if (!Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Contains(uint.Parse(tog.name)))
                    {
                        Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Add(uint.Parse(tog.name));
                    }
                }
            }
        }

        /// <summary>
        /// Caches child widgets by path under the view's object. The other methods use these
        /// references directly, so the prefab must contain each path.
        /// </summary>
        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // The buy sub-view wraps the "buyMall" child; Destroy tears it down.
                this.buyView = new MallPuyView(NGUITools.FindChild(base.gameObject, "buyMall"));
                this.btn_Close = this.FindInChild<Button>("btn_close");
                this.btn_Close.onClick = delegate (GameObject o) {
                    this.CloseView();
                };
                this.rightScrollview = this.FindInChild<UIScrollView>("activitys/rightScrollView");
                this.rightGrid = this.FindInChild<UIGrid>("activitys/rightScrollView/Grid");
                // item0 is both the first reused row and the template cloned for extra rows in
                // UpdateViewByBuy.
                this.rightGridGameObject = this.FindChild("activitys/rightScrollView/Grid/item0");
                this.leftScrollview = this.FindInChild<UIScrollView>("activitys/leftScrollView");
                this.leftGrid = this.FindInChild<UIGrid>("activitys/leftScrollView/Grid");
                // labelItem likewise serves as the first row and as the clone template in
                // UpdateLeftLabel.
                this.leftGridGameObject = this.FindChild("activitys/leftScrollView/Grid/labelItem");
                this.function = this.FindChild("function/Grid");
                // ckb0 is the toggle template handed to MakeLeftItemsbuylimit and is skipped when
                // leftToggle is collected.
                this.functionItem = this.FindChild("function/Grid/ckb0");
                this.liveness = this.FindChild("activitys/liveness");
                this.slider = this.FindInChild<UISlider>("activitys/liveness/SliderScroll View/slider");
                this.nextBuyLabel = this.FindInChild<UILabel>("activitys/nextBuy/nextBuyLabel");
                this.nextBuyLabelTmie = this.FindInChild<UILabel>("activitys/nextBuy/");
            }
        }

        /// <summary>
        /// Sets up the liveness bar from MallMode's BuyTargetBoxList. It shows or hides the bar,
        /// sets the slider fill, computes the scroll thresholds for setBoxEffect, hooks the drag
        /// callbacks and then lays out the boxes.
        /// </summary>
        private void initBox()
        {
            DelegateBridge bridge = __Hotfix0_initBox;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.isOne = false;
                List<PBuyTarget> buyTargetBoxList = Singleton<MallMode>.Instance.BuyTargetBoxList;
                if (buyTargetBoxList.Count > 0)
                {
                    this.liveness.SetActive(true);
                    this.allLivenessNum = buyTargetBoxList.Count - 1;
                    this.slider.value = (Singleton<MallMode>.Instance.CurLivenessValue) / ((float) this.allLivenessNum);
                    List<PBuyTarget> targetList = Singleton<MallMode>.Instance.BuyTargetBoxList;
                    float livenessValue = 0f;
                    livenessValue = Singleton<MallMode>.Instance.CurLivenessValue;
                    // The final fill is current liveness divided by the last target's id.
                    this.slider.value = ((float) livenessValue) / (targetList[targetList.Count - 1].id);
                    this.NewScrollview = this.FindInChild<UIScrollView>("activitys/liveness/SliderScroll View");
                    this.livenessScrollviewPointX = 51f;
                    // Worked example: target ids 6, 16 and 26 give 750 / 25 = 30 per point.
                    this.beishu = 750 / (buyTargetBoxList[buyTargetBoxList.Count - 1].id - 1);
                    // Each entry starts at 51 - firstId * beishu and, from the second entry on,
                    // steps by the id gap times beishu: leftwards for leftValueList, rightwards
                    // for rightValueList. With ids 6, 16, 26 and beishu 30, left is -129, -429,
                    // -729 and right is -129, 171, 471.
                    for (int i = 0; i < buyTargetBoxList.Count; i++)
                    {
                        this.leftValueList.Add((float) (this.livenessScrollviewPointX - (buyTargetBoxList[0].id * this.beishu)));
                        this.rightValueList.Add((float) (this.livenessScrollviewPointX - (buyTargetBoxList[0].id * this.beishu)));
                        if (i != 0)
                        {
                            this.leftValueList[i] = (float) (this.leftValueList[i - 1] - ((buyTargetBoxList[i].id - buyTargetBoxList[i - 1].id) * this.beishu));
                            this.rightValueList[i] = (float) (this.rightValueList[i - 1] + ((buyTargetBoxList[i].id - buyTargetBoxList[i - 1].id) * this.beishu));
                        }
                    }
                    // Re-culls the boxes while the bar is dragged and again once the drag
                    // finishes.
                    this.NewScrollview.onDragProcess = new UIScrollView.OnDragProcess(delegate (Vector3 delta) {
                        this.setBoxEffect();
                    });
                    this.NewScrollview.onDragFinished = new UIScrollView.OnDragFinished(() => this.setBoxEffect());
                }
                else
                {
                    this.liveness.SetActive(false);
                }
                // Runs even when the bar was just hidden; RetSetLivenessReward returns early in
                // that case.
                this.RetSetLivenessReward(true);
            }
        }

        /// <summary>
        /// Loads the glow effect asset asynchronously and attaches one instance under the given
        /// box; setBoxStatus calls it for claimable boxes that have no effect yet.
        /// </summary>
        private void loadBoxEffect(GameObject box)
        {
            DelegateBridge bridge = __Hotfix0_loadBoxEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, box);
            }
            else
            {
                if (!this.liveness.activeSelf)
                {
                    return;
                }
                string url = UrlUtils.GetUIEffectUrl("30018");
                AssetManager.Instance.LoadAsset<GameObject>(url, go => {
                    // The callback can run after the box or view is destroyed. Unity's overloaded
                    // == reports destroyed objects as null, so the callback then does nothing.
                    if ((box == null) || (base.gameObject == null))
                    {
                        return;
                    }
                    GameObject effect = null;
                    // A child already carrying the effect name means an earlier load finished
                    // first; reusing it keeps one effect per box when several loads were
                    // requested.
                    for (int j = 0; j < box.transform.childCount; j++)
                    {
                        GameObject child = box.transform.GetChild(j).gameObject;
                        if (child.name == 30018.ToString())
                        {
                            effect = child;
                            break;
                        }
                    }
                    if (effect == null)
                    {
                        effect = UnityEngine.Object.Instantiate(go);
                        CommonEffectControler.DoGameObject(effect, url);
                        effect.name = 30018.ToString();
                        effect.transform.parent = box.transform;
                        effect.transform.localScale = Vector3.one;
                        effect.transform.localPosition = Vector3.zero;
                        // Halves the start size and start speed of every particle system in the
                        // effect, inactive ones included.
                        ParticleSystem[] componentsInChildren = effect.GetComponentsInChildren<ParticleSystem>(true);
                        for (int i = 0; i < componentsInChildren.Length; i++)
                        {
                            componentsInChildren[i].startSize /= 2f;
                            componentsInChildren[i].startSpeed /= 2f;
                        }
                        // Moves the effect and all its children to the Viewport layer.
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                    }
                }, null, true, true, false, false, true);
            }
        }

        /// <summary>
        /// Orders limited goods by their order field, ascending, in the shape of a
        /// Comparison&lt;PLimitGoods&gt; for List.Sort.
        /// </summary>
        private int LimitComparison(PLimitGoods x, PLimitGoods y)
        {
            DelegateBridge bridge = __Hotfix0_LimitComparison;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp113(this, x, y);
            }
            return x.order.CompareTo(y.order);
        }

        /// <summary>
        /// The box's name is its target id, set in RetSetLivenessReward. It is parsed back and sent
        /// to MallMode as a byte claim request.
        /// </summary>
        private void OnClickReward(GameObject obj)
        {
            DelegateBridge bridge = __Hotfix0_OnClickReward;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, obj);
            }
            else
            {
                int targetId = int.Parse(obj.name);
                Singleton<MallMode>.Instance.ApplyGetBuyReward((byte) targetId);
            }
        }

        /// <summary>
        /// Subscribes DataUpdated to MallMode's dataUpdated event; CancelUpdateHandler removes it.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MallMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Lays out one box per reward target along the slider and renames each to its target id.
        /// It styles each box through ItemContainer, sets its open or closed look and click
        /// handler, then re-culls by scroll position.
        /// </summary>
        private void RetSetLivenessReward(bool isFirst)
        {
            DelegateBridge bridge = __Hotfix0_RetSetLivenessReward;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp46(this, isFirst);
            }
            else
            {
                if (!this.liveness.activeSelf)
                {
                    return;
                }
                GameObject gameObject = null;
                List<PBuyTarget> buyTargetBoxList = Singleton<MallMode>.Instance.BuyTargetBoxList;
                // Boxes are spread across the slider background's width, starting from its left
                // edge at -width / 2.
                float width = this.slider.backgroundWidget.width;
                float startX = -0.5f * width;
                for (int i = 0; i < buyTargetBoxList.Count; i++)
                {
                    PBuyTarget target = buyTargetBoxList[i];
                    // On the first build, the first box is the "0" template and each later target
                    // clones the previous box unless a box named with its id already exists. On
                    // rebuilds every box is found by its id name.
                    if (isFirst && (gameObject == null))
                    {
                        gameObject = this.FindChild("activitys/liveness/SliderScroll View/slider/items/0");
                    }
                    else
                    {
                        GameObject existingBox = this.FindChild("activitys/liveness/SliderScroll View/slider/items/" + target.id);
                        if (existingBox == null)
                        {
                            gameObject = NGUITools.AddChild(gameObject.transform.parent.gameObject, gameObject);
                        }
                        else
                        {
                            gameObject = existingBox;
                        }
                    }
                    this.boxItem.Add(gameObject);
                    // Lookups by id, setBoxStatus and OnClickReward all read the target id back
                    // from this name.
                    gameObject.name = target.id.ToString();
                    ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
                    ic.setTipsActive(false);
                    ic.updateGoodsSprite(true);
                    ic.FindChild("icon").SetActive(false);
                    ic.FindChild("background").SetActive(false);
                    ic.FindChild("hightlight").GetComponent<UISprite>().spriteName = string.Empty;
                    UILabel label = NGUITools.FindInChild<UILabel>(gameObject, "label");
                    label.color = ColorConst.WHITE_COLOR;
                    // The label is wrapped in an NGUI colour tag, with the target id between two
                    // localized words.
                    label.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("BuyLimitView_500") + target.id + LanguageManager.GetWord("BuyLimitView_600"));
                    NGUITools.SetActive(label.gameObject, true);
                    Vector3 localPosition = gameObject.transform.localPosition;
                    // x = left edge + 10 + width * id / lastId. With width 600 and ids 5, 10, 20,
                    // the boxes sit at -140, 10 and 310, putting the last box near the right end.
                    localPosition.x = startX + 10f + ((width * buyTargetBoxList[i].id) / (buyTargetBoxList[buyTargetBoxList.Count - 1].id));
                    gameObject.transform.localPosition = localPosition;
                    UISprite boxClose = NGUITools.FindInChild<UISprite>(ic.gameObject, "bg");
                    UISprite boxOpen = NGUITools.FindInChild<UISprite>(ic.gameObject, "ht");
                    // Every box starts closed; setBoxStatus then switches claimed targets to the
                    // open sprite.
                    boxClose.spriteName = "fb_box4";
                    boxOpen.spriteName = "fb_box4_1";
                    boxClose.MakePixelPerfect();
                    boxOpen.MakePixelPerfect();
                    NGUITools.SetActive(boxClose.gameObject, true);
                    NGUITools.SetActive(boxOpen.gameObject, false);
                    this.setBoxStatus(ic.gameObject, ic);
                    // Runs after setBoxStatus, so for targets above current liveness this handler
                    // replaces the message handler setBoxStatus set, and a click opens the
                    // target's tips instead.
                    if (ushort.Parse(ic.name) > Singleton<MallMode>.Instance.CurLivenessValue)
                    {
                        ic.onClick = delegate (GameObject e) {
                            Singleton<HuoYueTipsView>.Instance.OpenView(target);
                            NGUITools.SetActive(boxClose.gameObject, true);
                            NGUITools.SetActive(boxOpen.gameObject, false);
                        };
                    }
                }
                // Re-applies visibility by scroll position now that every box exists.
                this.setBoxEffect();
            }
        }

        /// <summary>
        /// Hides boxes the liveness scroll view has moved out of range: all boxes are shown first,
        /// then each crossed threshold hides one more box. For example, with left thresholds -129,
        /// -429, -729 and scroll x -500, two thresholds lie above -500, so the first two boxes are
        /// hidden.
        /// </summary>
        private void setBoxEffect()
        {
            DelegateBridge bridge = __Hotfix0_setBoxEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                if (this.liveness.activeSelf)
                {
                    if (this.boxItem != null)
                    {
                        for (int j = 0; j < this.boxItem.Count; j++)
                        {
                            this.boxItem[j].gameObject.SetActive(true);
                        }
                        int leftHidden = 0;
                        int rightHidden = 0;
                        for (int k = 0; k < this.leftValueList.Count; k++)
                        {
                            if (this.NewScrollview.transform.localPosition.x < this.leftValueList[k])
                            {
                                leftHidden++;
                            }
                        }
                        for (int m = 0; m < this.rightValueList.Count; m++)
                        {
                            if (this.NewScrollview.transform.localPosition.x > this.rightValueList[m])
                            {
                                rightHidden++;
                            }
                        }
                        if (leftHidden != 0)
                        {
                            for (int n = 0; n < leftHidden; n++)
                            {
                                this.boxItem[n].gameObject.SetActive(false);
                            }
                        }
                        if (rightHidden != 0)
                        {
                            // Hides the last rightHidden entries, counting down from the end of boxItem.
                            for (int last = this.boxItem.Count; last > (this.boxItem.Count - rightHidden); last--)
                            {
                                this.boxItem[last - 1].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets one box's look and click from its target. State 1 shows the open sprite. A target
        /// whose id is at or below current liveness with state 0 is claimable, getting a scale
        /// pulse, the glow effect and a claim click. Otherwise the click shows a localized message,
        /// the glow is hidden and the pulse paused.
        /// </summary>
        private void setBoxStatus(GameObject box, ItemContainer ic)
        {
            DelegateBridge bridge = __Hotfix0_setBoxStatus;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, box, ic);
            }
            else
            {
                if (!this.liveness.activeSelf)
                {
                    return;
                }
                // ic is null when DataUpdated found no box for the reward id.
                if (ic == null)
                {
                    return;
                }
                // The box name holds the target id; the lookup compares it after a cast to byte.
                ushort le = ushort.Parse(ic.name);
                PBuyTarget target = Singleton<MallMode>.Instance.BuyTargetBoxList.Find(p => p.id == (byte) le);
                bool canClaim = (le <= Singleton<MallMode>.Instance.CurLivenessValue) && (target.state == 0);
                UISprite boxClose = NGUITools.FindInChild<UISprite>(box, "bg");
                UISprite boxOpen = NGUITools.FindInChild<UISprite>(box, "ht");
                if (target.state == 1)
                {
                    NGUITools.SetActive(boxOpen.gameObject, true);
                    NGUITools.SetActive(boxClose.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(boxOpen.gameObject, false);
                    NGUITools.SetActive(boxClose.gameObject, true);
                }
                // Tween components are reused when present and added once otherwise, so repeated
                // status refreshes do not stack tweens.
                TweenScale tsc = boxClose.gameObject.GetComponent<TweenScale>();
                TweenPlay tpl = boxClose.gameObject.GetComponent<TweenPlay>();
                GameObject effect = NGUITools.FindChild(box, 30018.ToString());
                if (canClaim)
                {
                    if ((tsc != null) && (tpl != null))
                    {
                        this.SetTweenInfo(tsc, tpl);
                    }
                    else
                    {
                        tsc = boxClose.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                        tpl = boxClose.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                        this.SetTweenInfo(tsc, tpl);
                    }
                    if (effect != null)
                    {
                        effect.SetActive(true);
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                    }
                    else
                    {
                        this.loadBoxEffect(box);
                    }
                    // A claim click sends the request and shows the box open at once;
                    // DataUpdated's UPDATE_REWARD branch later refreshes it from MallMode's state.
                    ic.onClick = delegate (GameObject o) {
                        this.OnClickReward(box);
                        NGUITools.SetActive(boxClose.gameObject, false);
                        NGUITools.SetActive(boxOpen.gameObject, true);
                    };
                }
                else
                {
                    ic.onClick = delegate (GameObject o) {
                        MessageManager.Show(LanguageManager.GetWord("BuyLimitView_700"), MessageManager.ShowType.NORMAL, 0, null, null);
                    };
                    if (effect != null)
                    {
                        effect.SetActive(false);
                    }
                    if (tpl != null)
                    {
                        tpl.Pause();
                    }
                }
            }
        }

        /// <summary>
        /// Sets a half-second ping-pong scale between 0.9 and 1.1 and starts it playing forward.
        /// </summary>
        private void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
        {
            DelegateBridge bridge = __Hotfix0_SetTweenInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, tsc, tpl);
            }
            else
            {
                tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
                tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
                tsc.duration = 0.5f;
                tsc.style = UITweener.Style.PingPong;
                tpl.style = UITweener.Style.PingPong;
                tpl.PlayForward();
            }
        }

        /// <summary>
        /// Ticks the countdown at most once per second of Time.time, and only while nextTime is
        /// positive.
        /// </summary>
        public override void Update()
        {
            DelegateBridge bridge = __Hotfix0_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else if ((Time.time > this.nextShowTipsTimeVip) && (this.nextTime > 0))
            {
                this.nextShowTipsTimeVip = Time.time + 1f;
                this.UpdateNextTime();
            }
        }

        /// <summary>
        /// Hides the "hhhd" sprite on each toggle whose sub type is already in
        /// fitstOpenBuyLimitList; it never shows one.
        /// </summary>
        private void UpdateHHHD()
        {
            DelegateBridge bridge = __Hotfix0_UpdateHHHD;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                foreach (UIToggle tog in this.leftToggle)
                {
                    if (Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Contains(uint.Parse(tog.name)))
                    {
                        UISprite component = tog.FindInChild<UISprite>("hhhd");
                        NGUITools.SetActive(component.gameObject, false);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the right grid with the category-4 goods whose subType equals curtype. It reuses
        /// existing rows and clones item0 when more are needed; extra rows are hidden, not
        /// destroyed.
        /// </summary>
        public void UpdateViewByBuy()
        {
            DelegateBridge bridge = __Hotfix0_UpdateViewByBuy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                List<PLimitGoods> goods = Singleton<MallMode>.Instance.getPlimitgoods(4).FindAll(delegate (PLimitGoods p) {
                    return p.subType == this.curtype;
                });
                int count = goods.Count;
                // Loops up to the larger of row count and goods count. For example, 3 rows and 5
                // goods reuse 3 rows and clone 2; 5 rows and 2 goods fill 2 and hide 3.
                for (int i = 0; (i < this.rightGrid.transform.childCount) || (i < count); i++)
                {
                    GameObject itemObject;
                    if (i < this.rightGrid.transform.childCount)
                    {
                        itemObject = this.rightGrid.transform.GetChild(i).gameObject;
                        itemObject.SetActive(true);
                    }
                    else
                    {
                        itemObject = UnityEngine.Object.Instantiate<GameObject>(this.rightGridGameObject);
                        itemObject.transform.parent = this.rightGrid.transform;
                        itemObject.transform.localPosition = Vector3.zero;
                        itemObject.transform.localScale = Vector3.one;
                    }
                    if (i < count)
                    {
                        BuyLimitItem item = new BuyLimitItem(itemObject);
                        item.SetData(goods[i]);
                        this.items.Add(item);
                    }
                    else
                    {
                        itemObject.SetActive(false);
                    }
                }
                // Repositions the grid, then resets the scroll view so the refreshed list is shown
                // from its start.
                this.rightGrid.Reposition();
                this.rightScrollview.ResetPosition();
            }
        }

        /// <summary>
        /// Only delegates to UpdateLeftItem.
        /// </summary>
        private void UpdateTypeInit()
        {
            DelegateBridge bridge = __Hotfix0_UpdateTypeInit;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.UpdateLeftItem();
            }
        }

        /// <summary>
        /// Builds the sub-type toggles and derives round state from server time: nowtype, isCurType
        /// and nextTime. It then sets each toggle's sprites and handler and selects the toggle for
        /// nowtype. Nothing happens when MallMode returns no sub-type info for category 4.
        /// </summary>
        public void UpdateLeftItem()
        {
            DelegateBridge bridge = __Hotfix0_UpdateLeftItem;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                List<PSubTypeInfo> listSubTypeInfo = Singleton<MallMode>.Instance.GetListSubTypeInfo(4);
                if (listSubTypeInfo != null)
                {
                    // Sorted with MallMode's comparison before the toggles are built, so toggle
                    // order follows it.
                    listSubTypeInfo.Sort(new Comparison<PSubTypeInfo>(Singleton<MallMode>.Instance.CompareListsubTypeFunc));
                    Singleton<MallMode>.Instance.MakeLeftItemsbuylimit(this.function, 4, listSubTypeInfo.Count, this.functionItem, listSubTypeInfo);
                    List<PLimitGoods> plimitgoods = Singleton<MallMode>.Instance.getPlimitgoods(4);
                    bool isExist = false;
                    // Keeps only the first goods seen for each sub type, giving goodsNew one
                    // schedule entry per sub type.
                    foreach (PLimitGoods item in plimitgoods)
                    {
                        if (!this.goodsNew.Contains(item))
                        {
                            isExist = false;
                            foreach (PLimitGoods existing in this.goodsNew)
                            {
                                if (existing.subType == item.subType)
                                {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (!isExist)
                            {
                                this.goodsNew.Add(item);
                            }
                        }
                    }
                    // Rebuilt from the function grid's children on every call, skipping the ckb0
                    // template.
                    this.leftToggle.Clear();
                    foreach (Transform transform in this.function.transform)
                    {
                        if (transform.name != "ckb0")
                        {
                            this.leftToggle.Add(transform.GetComponent<UIToggle>());
                        }
                    }
                    // Default before the scan: the function grid's child count, which includes
                    // ckb0.
                    this.nowtype = this.function.transform.childCount;
                    // Walks the schedule in order. The first window containing now wins and marks
                    // a running round; reaching the last entry without a match sets the
                    // end-of-schedule value. A gap after an entry's end selects that entry without
                    // a running round: windows [100,200] and [300,400] with now 250 give the first
                    // entry's sub type with isCurType false.
                    for (int i = 0; i < this.goodsNew.Count; i++)
                    {
                        if ((SystemData.ServerTime.Instance.Timestamp >= this.goodsNew[i].startTime) && (SystemData.ServerTime.Instance.Timestamp <= this.goodsNew[i].endTime))
                        {
                            this.isCurType = true;
                            this.nowtype = this.goodsNew[i].subType;
                            break;
                        }
                        if (i == (this.goodsNew.Count - 1))
                        {
                            this.nowtype = this.function.transform.childCount - 1;
                            this.isCurType = false;
                            break;
                        }
                        if (((SystemData.ServerTime.Instance.Timestamp >= this.goodsNew[i].endTime) && (SystemData.ServerTime.Instance.Timestamp < this.goodsNew[i + 1].startTime)) && (i != (this.goodsNew.Count - 1)))
                        {
                            this.isCurType = false;
                            this.nowtype = this.goodsNew[i].subType;
                            break;
                        }
                    }
                    // Server time past entry childCount - 2's end forces the end-of-schedule
                    // value, and time before the first start forces 0. Both hide the countdown
                    // label; otherwise it shows only during a running round.
                    if (SystemData.ServerTime.Instance.Timestamp > this.goodsNew[this.function.transform.childCount - 2].endTime)
                    {
                        this.nowtype = this.function.transform.childCount - 1;
                        NGUITools.SetActive(this.nextBuyLabelTmie, false);
                    }
                    else if (SystemData.ServerTime.Instance.Timestamp < this.goodsNew[0].startTime)
                    {
                        this.nowtype = 0;
                        NGUITools.SetActive(this.nextBuyLabelTmie, false);
                    }
                    else
                    {
                        NGUITools.SetActive(this.nextBuyLabelTmie, this.isCurType);
                    }
                    // For a real sub type, the countdown is that sub type's first goods endTime
                    // minus now; end 1600 and now 1000 give 600 seconds. For a round that has
                    // already ended this is zero or negative, so no ticking starts.
                    if (((this.nowtype != this.function.transform.childCount) && (this.nowtype != 0)) && (this.nowtype != (this.function.transform.childCount + 1)))
                    {
                        List<PLimitGoods> roundGoods = Singleton<MallMode>.Instance.getPlimitgoods(4).FindAll(delegate (PLimitGoods p) {
                            return p.subType == this.nowtype;
                        });
                        this.nextTime = (int) (roundGoods[0].endTime - SystemData.ServerTime.Instance.Timestamp);
                    }
                    else if ((this.nowtype == this.function.transform.childCount) && (this.nextTime <= 0))
                    {
                        this.nextBuyLabel.color = ColorConst.WHITE_COLOR;
                        this.nextBuyLabel.text = "[ee0001]" + LanguageManager.GetWord("BuyLimitView_100") + "[-]";
                    }
                    // "hhhd" is hidden, then shown for unseen sub types at or after nowtype, or
                    // for any unseen one when nowtype is 0. "wan" shows for sub types before
                    // nowtype, for every toggle when nowtype equals the toggle count and nextTime
                    // is not positive, and for nowtype itself when no round is running.
                    foreach (UIToggle tog in this.leftToggle)
                    {
                        // The closure below captures this per-iteration copy of the parsed sub
                        // type.
                        uint index = uint.Parse(tog.name);
                        UISprite component = tog.FindInChild<UISprite>("hhhd");
                        NGUITools.SetActive(component.gameObject, false);
                        // Selecting a toggle switches the grid, records its sub type as seen and
                        // refreshes the "hhhd" sprites; deselection is ignored.
                        tog.onStateChange = delegate (bool s) {
                            if (s)
                            {
                                this.curTog = UIToggle.current;
                                this.ChangeTyper((int) index);
                                if (!Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Contains(index))
                                {
                                    Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Add(index);
                                }
                                this.UpdateHHHD();
                            }
                        };
                        UISprite sprite = tog.FindInChild<UISprite>("wan");
                        NGUITools.SetActive(sprite.gameObject, index < this.nowtype);
                        if ((index >= this.nowtype) && !Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Contains(index))
                        {
                            NGUITools.SetActive(component.gameObject, true);
                        }
                        if ((this.nowtype == this.leftToggle.Count) && (this.nextTime <= 0))
                        {
                            NGUITools.SetActive(sprite.gameObject, true);
                        }
                        if (this.nowtype == 0)
                        {
                            NGUITools.SetActive(sprite.gameObject, false);
                            if (!Singleton<MallMode>.Instance.fitstOpenBuyLimitList.Contains(index))
                            {
                                NGUITools.SetActive(component.gameObject, true);
                            }
                        }
                        if ((this.nowtype == index) && !this.isCurType)
                        {
                            NGUITools.SetActive(sprite.gameObject, true);
                        }
                    }
                    // Sub type n maps to list position n - 1; nowtype 0 or 1 selects the first
                    // toggle.
                    if (this.nowtype > 1)
                    {
                        this.leftToggle[this.nowtype - 1].value = true;
                    }
                    else
                    {
                        this.leftToggle[0].value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the log grid from MallMode's buyLogList the same way UpdateViewByBuy fills goods:
        /// reuse rows, clone labelItem for more, hide the rest, then reposition.
        /// </summary>
        private void UpdateLeftLabel()
        {
            DelegateBridge bridge = __Hotfix0_UpdateLeftLabel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                List<PBuyLog> buyLogList = Singleton<MallMode>.Instance.buyLogList;
                int count = buyLogList.Count;
                int index = 0;
                while ((index < this.leftGrid.transform.childCount) || (index < count))
                {
                    GameObject gameObject;
                    if (index < this.leftGrid.transform.childCount)
                    {
                        gameObject = this.leftGrid.transform.GetChild(index).gameObject;
                        gameObject.SetActive(true);
                    }
                    else
                    {
                        gameObject = UnityEngine.Object.Instantiate<GameObject>(this.leftGridGameObject);
                        gameObject.transform.parent = this.leftGrid.transform;
                        gameObject.transform.localPosition = Vector3.zero;
                        gameObject.transform.localScale = Vector3.one;
                    }
                    if (index < count)
                    {
                        BuyLabelItem item = new BuyLabelItem(gameObject);
                        item.SetData(buyLogList[index]);
                        this.labelItems.Add(item);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    index++;
                }
                this.leftGrid.Reposition();
            }
        }

        /// <summary>
        /// One countdown tick. It decrements nextTime and shows the remaining time in green; at
        /// zero it shows the localized text in red and reruns UpdateLeftItem to pick the next round
        /// and a fresh countdown.
        /// </summary>
        private void UpdateNextTime()
        {
            DelegateBridge bridge = __Hotfix0_UpdateNextTime;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.nextTime--;
                if (this.nextTime <= 0)
                {
                    this.nextBuyLabel.text = "[ee0001]" + LanguageManager.GetWord("BuyLimitView_400") + "[-]";
                    this.UpdateLeftItem();
                }
                else
                {
                    this.nextBuyLabel.color = ColorConst.GREEN_COLOR;
                    this.nextBuyLabel.text = TimeUtil.GetTimeDdHhmmNew1(this.nextTime);
                }
            }
        }
    }
}
