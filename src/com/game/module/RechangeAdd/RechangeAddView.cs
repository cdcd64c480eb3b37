/*
 * Drives a seven-slot recharge reward screen with a progress bar, a row of gift buttons, a detail
 * panel per slot and a rotatable 3D preview of the selected reward. Slot 0 is the first-pay gift,
 * read from the VIP gift table with id 0. Slots 1 to 6 map to entry i-1 of RechangeAddMode's
 * AllInfo table and InfoList state list. Init finds the widgets and fills the per-slot lists
 * before the three Set* refreshers run, and DataUpdated reruns them when the mode raises its
 * events. Selecting a slot, by arrow, gift click or on open, goes through ShowNowPosInfo, which
 * scrolls the strip, swaps panels and rebuilds the model; the async load callbacks then place it.
 */
namespace Com.Game.Module.RechangeAdd
{
    using com.game;
    using com.game.data;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.module.Mall;
    using com.game.module.SystemData;
    using Assets.Scripts.com.game.module.VIP;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Waiting;
    using com.game.Sound;
    using com.game.manager;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.character;
    using Com.Game.Module.Role;
    using Com.Game.Module.Trump;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;
    using com.game.module.Chat;

    /// <summary>
    /// Every per-slot list is indexed by slot number 0..6, so gift button i, info panel i and item
    /// i all describe the same reward.
    /// </summary>
    public class RechangeAddView : BaseView<RechangeAddView>
    {
        private Button btn_close;
        private Button btn_pay;
        private GameObject ShowInfoPool;
        private GameObject GiftBoxPool;

        private GameObject model;
        private GameObject SliderListObj;
        private UIGrid giftGrid;
        private SpinWithMouse SpinModel;
        private UIScrollView GiftScrollView;
        private UILabel lbl_Time;

        private UILabel AttaPower;
        private UISlider FirstSli;
        /// <summary>
        /// Holds the six bar segments named "1".."6"; the segment named "0" is kept separately in
        /// FirstSli.
        /// </summary>
        private List<UISlider> SliderList = new List<UISlider>();

        private List<GameObject> InfoObjList = new List<GameObject>();
        private List<RechangeAddInfoItem> itemList = new List<RechangeAddInfoItem>();
        private List<Button> GiftObjList = new List<Button>();
        /// <summary>
        /// Absolute end timestamp, rebuilt in SetAllItemInfo as CloseTime plus the server time at
        /// that moment; Update subtracts the live server time from it to count down.
        /// </summary>
        private long LastTime = 0L;
        private UILabel PayLabel;
        /// <summary>当前礼包条目</summary>
        private int curType;
        public override string url
        { 
            get{ return "UI/RechangeAddView/RechangeAddView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        private Button btn_right;
        private Button btn_left;
        /// <summary>
        /// Seconds left, recomputed each frame in Update; held only as a scratch value for the
        /// label.
        /// </summary>
        private long NowLastTime;


        public override bool isDestroy
        {
            get 
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 309; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// These display fields are owned by the view: ShowModel creates them and ClearModel
        /// disposes them, so each one must be released there before it is replaced.
        /// </summary>
        public RoleDisplay RoleModel;
        private PetDisplay petModel;
        private RoleDisplay fightModel;
        public GameObject FighrModel;
        private TrumpVo trumpModelVo = new TrumpVo();
        private BaseDisplay monsterModel;
        /// <summary>
        /// Slot last passed to ShowModel; it is only stored.
        /// </summary>
        private int curIndex;

        /// <summary>
        /// Wires the buttons and finds the widgets by fixed child paths, so renaming a child in the
        /// prefab breaks the lookup.
        /// </summary>
        protected override void Init()
        {
            btn_right = FindInChild<Button>("arrow/btn_right");
            btn_left = FindInChild<Button>("arrow/btn_left");
            btn_left.onClick = btn_right.onClick = OnClickEvent;

            PayLabel = FindInChild<UILabel>("PayLabel/valua");

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject e)
            {
                CloseView();
            };

            btn_pay = FindInChild<Button>("btn_pay");
            btn_pay.onClick = OnPayClick;

            AttaPower = FindInChild<UILabel>("AttaPower");
            GiftBoxPool = FindChild("liveness/SliderScrollView/GiftBoxPool");
            ShowInfoPool = FindChild("ShowInfoPool");

            SliderListObj = FindChild("liveness/SliderScrollView/SliderList");
            GiftScrollView = FindInChild<UIScrollView>("liveness/SliderScrollView");
            GiftScrollView.gameObject.AddComponent<SpringPanel>();
            model = FindChild("Model");
            SpinModel = NGUITools.FindInChild<SpinWithMouse>(model, "spin");

            lbl_Time = FindInChild<UILabel>("OverTime");

            // A screen opened again is a new layout: the rows of the one destroyed go.
            SliderList.Clear();
            InfoObjList.Clear();
            itemList.Clear();
            GiftObjList.Clear();
            // Segment "0" only ever shows empty or full (see SetSliderInfo), so it stays out of
            // SliderList, which the loop fills from segments "1".."6" with values reset to zero.
            FirstSli = NGUITools.FindInChild<UISlider>(SliderListObj, "0");
            for (int index = 1; index < 7; index++)
            {
                UISlider item = NGUITools.FindInChild<UISlider>(SliderListObj, index.ToString());
                item.value = 0f;
                SliderList.Add(item);
            }

            // The pool children must be named "0".."6": OnGiftClick turns a button's name back
            // into its slot with int.Parse.
            for (int index = 0; index < 7; index++)
            {
                GameObject gameObj = NGUITools.FindChild(ShowInfoPool, index.ToString());
                InfoObjList.Add(gameObj);
                RechangeAddInfoItem info = gameObj.AddComponent<RechangeAddInfoItem>();
                itemList.Add(info);
            }
            for (int index = 0; index < 7; index++)
            {
                Button item = NGUITools.FindInChild<Button>(GiftBoxPool, index.ToString());
                item.onClick = OnGiftClick;
                GiftObjList.Add(item);
            }

            // The refreshers run only after all three lists are full, because each walks them by
            // index.
            SetAllItemInfo();
            SetAllGiftInfo();
            SetSliderInfo();
            // Closes the loading overlay once the screen has built its content.
            if (Singleton<WaitingView>.Instance.IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// A single timestamp shared by the arrow buttons and the gift buttons, so a click on
        /// either kind blocks both for 1.2 seconds.
        /// </summary>
        private float _btnClickLastTime = 0.0f;

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="go"></param>
        private void OnClickEvent(GameObject go)
        {
            // Throttle: with the last accepted click at 10.0 s, a click at 10.9 s only shows the
            // message and does not reset the timer, so a click at 11.3 s is accepted.
            if (Time.time - _btnClickLastTime < 1.2f)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetView_3601"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            _btnClickLastTime = Time.time;

            if (go == btn_left.gameObject)  // 上一个礼包条目
            {
                // The arrows are hidden at the ends by ShowNowPosInfo, which keeps curType plus or
                // minus one within 0..6.
                int nextType = curType - 1;
                ShowNowPosInfo(nextType);
            }
            else if (btn_right.gameObject)  // 下一个礼包条目
            {
                int nextType = curType + 1;
                ShowNowPosInfo(nextType);
            }
        }

        /// <summary>
        /// Runs after the view is shown: it picks the starting slot and fills the pay label.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            //打开界面的时候隐藏陪伴界面
            if (Singleton<TrumpView>.Instance.IsOpened)
            {
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CLOSE_TRUMP_MODEL);
            }
            // If some slot can be claimed now, the mode's CanReward slot opens first; otherwise
            // the slot from GetCanNotRewardCount opens.
            if (Singleton<RechangeAddMode>.Instance.GetNowCanReward(Singleton<RechangeAddMode>.Instance.InfoList))
            {
                ShowNowPosInfo(Singleton<RechangeAddMode>.Instance.CanReward);
            }
            else
            {
                ShowNowPosInfo(Singleton<RechangeAddMode>.Instance.GetCanNotRewardCount());
            }
            // The VIP exp value is divided by 10 with integer division before display, so 985
            // shows as 98.
            PayLabel.text = "[ee0001]" + Singleton<VIPModel>.Instance.exp / 10 + LanguageManager.GetWord("RechangeAddView_100") + "[-]";
        }

        /// <summary>
        /// Restores the companion model hidden on open, then disposes every preview display this
        /// view created.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            //关闭界面的时候恢复显示陪伴
            if (Singleton<TrumpView>.Instance.IsOpened)
            {
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.SHOP_TRUMP_MODEL);
            }
            ClearModel();
        }

        /// <summary>
        /// Runs every frame; a CloseTime of zero or below shows a fixed text instead of a
        /// countdown.
        /// </summary>
        public override void Update()
        {
            if (Singleton<RechangeAddMode>.Instance.CloseTime <= 0) lbl_Time.text = LanguageManager.GetWord("RechangeAddView_200");
            else
            {
                // LastTime is only refreshed in SetAllItemInfo, so the countdown uses the
                // CloseTime known at the last info update.
                NowLastTime = LastTime - ServerTime.Instance.Timestamp;
                lbl_Time.text = GetTimeMmss((int)(NowLastTime));
            } 
        }

        /// <summary>
        /// Splits a count of seconds by 86400, then 3600, then 60, with the last value taken modulo
        /// 60. Worked example: 90061 gives 1, (90061-86400)/3600 = 1, (3661-3600)/60 = 1 and 90061
        /// % 60 = 1, so the first branch prints the first two values. For 125 the first two values
        /// are 0, the third is 2 and the last is 5, so the third branch prints 2 and 5.
        /// </summary>
        public static string GetTimeMmss(int leftTime)
        {
            int hour = leftTime / 86400;
            int min = (leftTime - (hour * 86400)) / 3600;
            int second = (leftTime - (hour * 86400) - (min * 3600)) / 60;
            int ms = leftTime % 60;

            string time = string.Empty;
            // Each later branch needs the higher units to be zero and its own unit at least 1 (the
            // seconds branch needs above 1). When no branch matches, for example at zero or
            // negative input, the result is an empty string.
            if (hour >= 1)
            {
                time = hour + LanguageManager.GetWord("RechangeAddView_300") + min + LanguageManager.GetWord("RechangeAddView_400");
            }
            else if (hour == 0 && min >= 1)
            {
                time = min + LanguageManager.GetWord("RechangeAddView_500") + second + LanguageManager.GetWord("RechangeAddView_600");
            }
            else if (min == 0 && second >= 1)
            {
                time = second + LanguageManager.GetWord("RechangeAddView_700") + ms + LanguageManager.GetWord("RechangeAddView_800");
            }
            else if (second == 0 && ms > 1)
            {
                time = LanguageManager.GetWord("RechangeAddView_900") + ms + LanguageManager.GetWord("RechangeAddView_1000");
            }
            return time;
        }

        /// <summary>
        /// Subscribes to the mode's data events while the view is registered; CancelUpdateHandler
        /// must remove the same handler so a destroyed view gets no more events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RechangeAddMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RechangeAddMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// A full recharge-info update refreshes panels, gifts and bar; a smaller new-info update
        /// only redraws the gift states; the model code only reshows the preview root hidden by
        /// OnPayClick.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (code == RechangeAddMode.UPDATERECHANGE_INFO)
            {
                SetAllItemInfo();
                SetAllGiftInfo();
                SetSliderInfo();
            }
            else if (code == RechangeAddMode.UPDATENEW_INFO)
            {
                SetAllGiftInfo();
            }
            else if (code == RechangeAddMode.UPDATEMODEL)
            {
                OpenModel();
            }
        }

        /// <summary>
        /// Springs the gift strip so slot pos comes into view, with x from GetVector3Pos, y fixed
        /// at 15 and a spring strength of 8; it does nothing if the scroll view or its panel is
        /// missing.
        /// </summary>
        private void MoveTo(int pos)
        {
            if (GiftScrollView != null)
            {
                if (GiftScrollView.panel != null)
                {
                    Vector3 v = new Vector3(GetVector3Pos(pos), 15, 0);
                    SpringPanel.Begin(GiftScrollView.panel.cachedGameObject, v, 8f);
                }
            }
        }

        /// <summary>
        /// Looks up the strip's x target for a slot: 0, 1 and 2 give -112, -212 and -312, slots 3
        /// to 8 all give -307, and any other value falls through to 0.
        /// </summary>
        private float GetVector3Pos(int pos)
        {
            float value = 0;
            switch (pos)
            {
                case 0:  //新手
                    value = -112;
                    break;
                case 1:
                    value = -212;
                    break;
                case 2:
                    value = -312;
                    break;
                case 3:
                    value = -307;
                    break;
                case 4:
                    value = -307;
                    break;
                case 5:
                    value = -307;
                    break;
                case 6:
                    value = -307;
                    break;
                case 7:
                    value = -307;
                    break;
                case 8:
                    value = -307;
                    break;

            }

            return value;

        }

        /// <summary>
        /// Reactivates the preview root only when it is hidden, so repeated model updates cost
        /// nothing.
        /// </summary>
        private void OpenModel()
        {
            if (model.gameObject.activeSelf == false)
            {
                model.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the 3D preview before the pay screen opens over this view; the UPDATEMODEL event
        /// later shows it again through OpenModel.
        /// </summary>
        private void OnPayClick(GameObject go)
        {
			model.SetActive(false);
			Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
        }

        /// <summary>
        /// The bar is split into chained segments driven by the total charge value. Segment "0" is
        /// full once anything has been charged. The first list segment fills linearly up to 180.
        /// List segment i spans from AllInfo[i-1].condition to AllInfo[i].condition, so AllInfo
        /// needs at least six entries.
        /// </summary>
        private void SetSliderInfo()
        {
            List<PGiftRecharge> InfoList = Singleton<RechangeAddMode>.Instance.InfoList;
            uint ips_num = Singleton<RechangeAddMode>.Instance.ChargeValue;
            if (ips_num > 0)
            {
                FirstSli.value = 1;
            }
            else
            {
                FirstSli.value = 0;
            }
            for (int i = 0; i < SliderList.Count; i++)
            {
                if (i == 0)
                {
                    if (ips_num > 180)
                    {
                        SliderList[i].value = 1;
                    }
                    else
                    {
                        SliderList[i].value = ips_num / 180f;
                    }
                }
                else
                {
                    // The interpolation branch is only reached when the charge is at least the
                    // lower condition, so the unsigned subtraction there cannot wrap. Example:
                    // bounds 300 and 600 with a charge of 450 give (450-300)/(600-300) = 0.5.
                    if (ips_num < Singleton<RechangeAddMode>.Instance.AllInfo[i - 1].condition) SliderList[i].value = 0;
                    else if (ips_num >= Singleton<RechangeAddMode>.Instance.AllInfo[i].condition) SliderList[i].value = 1;
                    else
                    {
                        SliderList[i].value = (float)(ips_num - Singleton<RechangeAddMode>.Instance.AllInfo[i - 1].condition) / (Singleton<RechangeAddMode>.Instance.AllInfo[i].condition - Singleton<RechangeAddMode>.Instance.AllInfo[i - 1].condition);
                    }
                }
            }
        }

        /// <summary>
        /// Each info panel is re-initialised before its data is set: panel 0 from the VIP gift
        /// record with id 0, and panel i from AllInfo[i-1].
        /// </summary>
        private void SetAllItemInfo()
        {
            // Converts the relative CloseTime into an absolute end time so that Update can count
            // down without new data.
            LastTime = Singleton<RechangeAddMode>.Instance.CloseTime + ServerTime.Instance.Timestamp;
            for (int i = 0; i < itemList.Count; i++)
            {
                RechangeAddInfoItem info = itemList[i];
                if (i == 0)
                {
                    SysVipGiftVo vip = BaseDataMgr.instance.GetDataById<SysVipGiftVo>(0);
                    info.Init();
                    info.SetItemInfo(vip);
                }
                else
                {
                    SysRechargeVo data = Singleton<RechangeAddMode>.Instance.AllInfo[i - 1];
                    info.Init();
                    info.SetItemInfo(data);
                }
            }
        }

        /// <summary>
        /// Redraws every gift button's label, icon, claimed mark ("Get") and claimable effect. When
        /// InfoList is null, all buttons keep their previous look.
        /// </summary>
        private void SetAllGiftInfo()
        {
            List<PGiftRecharge> InfoList = Singleton<RechangeAddMode>.Instance.InfoList;
            if (InfoList == null) return;
            for (int i = 0; i < GiftObjList.Count; i++)
            {
                UILabel lbl = NGUITools.FindInChild<UILabel>(GiftObjList[i].gameObject, "0/Label");
                UISprite icon = NGUITools.FindInChild<UISprite>(GiftObjList[i].gameObject, "0/bg");
                GameObject EffectObj = NGUITools.FindChild(GiftObjList[i].gameObject, "EffectObj");
                UISprite GetSp = NGUITools.FindInChild<UISprite>(GiftObjList[i].gameObject, "0/Get");
                // The effect is reloaded on every refresh, and EffectObj's active flag below
                // decides whether it is visible.
                createItemEffect(EffectObj);
                if (i == 0)
                {
                    // The first-pay marks change only after some charge exists: state 3 shows the
                    // claimed mark and state 2 shows the claimable effect. With no charge, both
                    // keep their previous state.
                    if (Singleton<RechangeAddMode>.Instance.ChargeValue > 0)
                    {
                        if (Singleton<RechangeAddMode>.Instance.isGetFirstPay == 3) NGUITools.SetActive(GetSp, true);
                        else NGUITools.SetActive(GetSp, false);
                        if (Singleton<RechangeAddMode>.Instance.isGetFirstPay == 2) EffectObj.SetActive(true);
                        else EffectObj.SetActive(false);

                    }
                    lbl.text = LanguageManager.GetWord("RechangeAddView_1100") + "\n" + LanguageManager.GetWord("RechangeAddView_1200");
                    icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(5008);
                    icon.spriteName = "5008";
                    icon.SetDimensions(48, 48);

                }
                else
                {
                    // For the other slots, InfoList[i-1].state 2 means claimed and state 1 means
                    // claimable; these are the same values OnGiftClick checks before claiming.
                    SysRechargeVo info = Singleton<RechangeAddMode>.Instance.AllInfo[i - 1];
                    if (InfoList[i - 1].state == 2)
                    {
                        NGUITools.SetActive(GetSp, true);
                    }
                    else
                    {
                        NGUITools.SetActive(GetSp, false);
                    }

                    if (InfoList[i - 1].state == 1)
                    {
                        EffectObj.SetActive(true);
                    }
                    else 
                    {
                      EffectObj.SetActive(false);
                    }
                    // Icons and models are picked per class with MeVo.instance.job - 1, so job is
                    // treated as 1-based; a job of 0 would index -1 and throw.
                    icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(info.icon[MeVo.instance.job - 1]);
                    icon.spriteName = info.icon[MeVo.instance.job - 1].ToString();
                    icon.SetDimensions(48, 48);
                    // The condition is divided by 10 with integer division for display, the same
                    // scaling the pay label uses.
                    lbl.text = "[5e4641]" + info.name + "[-]\n" + LanguageManager.GetWord("RechangeAddView_1300")+"[2251ff]" + info.condition / 10 + "[-]"+LanguageManager.GetWord("RechangeAddView_1400");
                }     
            }
        }

        /// <summary>
        /// Replaces the child named "Effect" under item with a freshly loaded UI effect. The old
        /// one is destroyed at once so it stops showing while the load is pending.
        /// </summary>
        private void createItemEffect(GameObject item)
        {
            {
	            string effectId = "30050";
	            GameObject effect = NGUITools.FindChild(item.gameObject, "Effect");
	            if (effect != null)
	            {
		            UnityEngine.Object.Destroy(effect);
	            }
	            if (!String.IsNullOrEmpty(effectId))
	            {
		            string effectUrl = UrlUtils.GetUIEffectUrl(effectId);
		            AssetManager.Instance.LoadAsset<GameObject>(effectUrl, (prefab) => {
			            // The load is asynchronous: the result is dropped if the view has closed,
			            // and any "Effect" child is looked up again because an earlier load for
			            // the same item may have finished in the meantime.
			            if (IsOpened && prefab != null)
			            {
				            effect = NGUITools.FindChild(item.gameObject, "Effect");
				            if (effect != null)
				            {
					            UnityEngine.Object.Destroy(effect);
					            effect = null;
				            }
				            GameObject go = UnityEngine.Object.Instantiate(prefab);
				            CommonEffectControler.DoGameObject(go, effectUrl);
				            NGUITools.SetLayer(go, LayerMask.NameToLayer("UIEffect"));
				            // The instance stays inactive while it is reparented and transformed,
				            // then is turned on. Its name "Effect" is what the next call searches
				            // for.
				            go.SetActive(false);
				            go.name = "Effect";
				            Vector3 scale = go.transform.localScale;
				            go.transform.parent = item.transform;
				            go.transform.localPosition = Vector3.zero;
                            go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				            go.transform.localEulerAngles = Vector3.zero;
				            go.SetActive(true);
			            }
		            });
	            }
            }
        }

        /// <summary>
        /// Central selection step: it records curType, hides the arrow that would leave 0..6, moves
        /// the "Now" marker and the strip to the slot, shows only that slot's panel and rebuilds
        /// the model. For an index outside 0..6 nothing is marked and no model is built.
        /// </summary>
        private void ShowNowPosInfo(int index)
        {
            btn_right.SetActive(index < 6);
            btn_left.SetActive(index > 0);
            curType = index;
            for (int i = 0; i < GiftObjList.Count; i++)
            {
                UISprite nowSp=GiftObjList[i].FindInChild<UISprite>("Now");
                if (i == index)
                {
                    MoveTo(i);
                    NGUITools.SetActive(nowSp, true);
                }
                else
                {
                    NGUITools.SetActive(nowSp, false);
                }
            }
            for (int i = 0; i < InfoObjList.Count; i++)
            {
                if (i == index)
                {
                    InfoObjList[i].SetActive(true);
                    ShowModel(index);
                }
                else
                {
                    InfoObjList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Releases every preview display; it is called before each rebuild and on close, so only
        /// one preview exists at a time.
        /// </summary>
        private void ClearModel()
        {
            if (null != RoleModel)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }

            if (null != petModel)
            {
                petModel.Dispose();
                petModel = null;
            }
            if (null != fightModel)
            {
                fightModel.Dispose();
                fightModel = null;
            }
            if (null != FighrModel)
            {
                UnityEngine.Object.Destroy(FighrModel);
                FighrModel = null;
            }
            if (null != monsterModel)
            {
                monsterModel.Dispose();
                monsterModel = null;
            } 
        }

        /// <summary>
        /// Slot 0 has no recharge record, so a fixed "+1000" text is shown for it; other slots show
        /// their record's zhanli value.
        /// </summary>
        private void SetAttaPower(SysRechargeVo info = null)
        {
            if (info != null)
            {
                AttaPower.text = info.zhanli.ToString();
            }
            else
            {
                AttaPower.text = "+1000"; 
            }
        }
        /// <summary>
        /// Rebuilds the preview for a slot. Placeholder displays are created first, and the real
        /// objects are positioned later in type-specific load callbacks. Slot 0 builds the player's
        /// role with the VIP gift's per-class model passed into CreateRole. Other slots switch on
        /// model_type 1 to 7 and read the model id from info.model[job - 1]. Any other type leaves
        /// only the empty placeholders.
        /// </summary>
        private void ShowModel(int index)
        {
            curIndex = index;
            ClearModel();
            RoleModel = new RoleDisplay();
            petModel = new PetDisplay();
            fightModel = new RoleDisplay();
            monsterModel = new BaseDisplay();
            if (index == 0)
            {
                SetAttaPower(null);
                SysVipGiftVo vipInfo = BaseDataMgr.instance.GetDataById<SysVipGiftVo>(0);
                uint Pet_Id = vipInfo.model[MeVo.instance.job - 1];

                // A non-zero RelicModelId takes the weapon id's place in CreateRole, and the last
                // flag is then passed as true; the same split appears in cases 5 and 7.
                if (MeVo.instance.RelicModelId == 0)
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, 0, 0, Pet_Id, 0, (UnityEngine.GameObject go) =>
                    {
                        LoadFabaoRoleCallBack(go, this.model);
                    }, 1, false, false);
                }
                else
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, 0, 0, Pet_Id, 0, (UnityEngine.GameObject go) =>
                    {
                        LoadFabaoRoleCallBack(go, this.model);
                    }, 1, false, true);
                }
            }
            else
            {
                SysRechargeVo info = Singleton<RechangeAddMode>.Instance.AllInfo[index - 1];
                SetAttaPower(info);

                switch (info.model_type)
                {
                    case 1:
                        RoleModel.CreateRole(MeVo.instance.job, info.model[MeVo.instance.job - 1], 0, 0, 0, 0, 0, (UnityEngine.GameObject go) =>
                        {
                            LoadRoleWeaponCallBack(go, this.model);
                        }, 1, false, false);
                        break;
                    case 2:
                        // The load callback is attached to the trump data; onTrumpModelLoadBack
                        // removes it again once it runs.
                        trumpModelVo = TrumpLogic.CreateTrumpVo(info.model[MeVo.instance.job - 1], 1, 0, 0);
                        trumpModelVo.ModelLoadCallBack += new Action<BaseDisplay >(this.onTrumpModelLoadBack);
                        PetDisplay.CreatePet(trumpModelVo);
                        break;
                    case 3:
                        MonsterVo monsterVo = new MonsterVo();
                        monsterVo.Type = eUnitType.Monster;
                        monsterVo.monsterId = info.model[MeVo.instance.job - 1];
                        monsterVo.ModelLoadCallBack = delegate(BaseDisplay dp) { LoadMonsterCallback(dp); };
                        monsterModel = MonsterDisplay.CreateMonster(monsterVo);
                        break;
                    case 4:
                        uint Mount_Id = info.model[MeVo.instance.job - 1];
                        // The role is created with no equipment, and the mount is applied
                        // afterwards through ChangeMount; LoadMountCallBack then hides the role's
                        // own child objects.
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, this.LoadMountCallBack, 2, false, false);
                        RoleModel.ChangeMount(Mount_Id, 2, 0, 0, true, false);
                        break;
                    case 5:
                        if (MeVo.instance.RelicModelId == 0)
                        {
                            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, info.model[MeVo.instance.job - 1], 0, 0, 0, (UnityEngine.GameObject go) =>
                        {
                            LoadFashionCallBack(go);
                        }, 1, false, false);
                        }
                        else
                        {
                            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, info.model[MeVo.instance.job - 1], 0, 0, 0, (UnityEngine.GameObject go) =>
                        {
                            LoadFashionCallBack(go);
                        }, 1, false, true);
                        }
                        break;
                    case 6:
                        SysFightAwakeVo sysFab = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(info.model[MeVo.instance.job - 1]);
                        // The callback hands back both the object and its display, which are
                        // stored in FighrModel and fightModel so ClearModel can release them.
                        DisplayCreater.CreateFightSpiritObj(sysFab, new DisplayCreater.FightAssetFinish(this.LoadFightSpiritCallBack));

                        break;
                    case 7:
                        if (MeVo.instance.RelicModelId == 0)
                        {
                            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, 0, 0, info.model[MeVo.instance.job - 1], 0, (UnityEngine.GameObject go) =>
                        {
                            LoadWingShowCallBack(go);
                        }, 1, false, false);
                        }
                        else
                        {
                            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.RelicModelId, MeVo.instance.WeaponStar, 0, 0, info.model[MeVo.instance.job - 1], 0, (UnityEngine.GameObject go) =>
                        {
                            LoadWingShowCallBack(go);
                        }, 1, false, true);
                        }
                        // The wing id is passed both to CreateRole and to ChangeWing.
                        RoleModel.ChangeWing(info.model[MeVo.instance.job - 1], 0, false);
                        break;
                }
            }
        }

        /// <summary>
        /// If the view closed while the monster loaded, the display is disposed instead of shown. A
        /// null display still activates the preview root but places nothing.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display)
        {
            if (!IsOpened && display != null)
            {
                display.Dispose();
                return;
            }

            model.SetActive(true);
            if (display != null)
            {
                // The spinner turns the first child of GoBase, so dragging rotates the model while
                // its root position stays fixed.
                SpinModel.target = display.GoBase.transform.GetChild(0);
                SpinModel.speed = 3f;
                display.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(display.GoBase, true);
                NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
                display.GoBase.transform.localPosition = new Vector3(-5.5f, -47, 135);
                display.GoBase.transform.localEulerAngles = new Vector3(0, 0, 0);
                display.GoBase.transform.localScale = new Vector3(150, 150, 150);
            }
        }

        /// <summary>
        /// Places the role for a wing reward under the preview root, tilted and turned to face the
        /// camera, then plays the "show" action if the cloth has an ActionMgr.
        /// </summary>
        private void LoadWingShowCallBack(GameObject go)
        {
            if (!IsOpened && go != null)//如果界面已经关闭.则go干掉
            {
                GameObject.Destroy(go);
                return;
            }
            model.SetActive(true);
            if (null != RoleModel)
            {
                if (RoleModel.GoBase != null)
                {
                    SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                    SpinModel.speed = 3f;
                    RoleModel.GoBase.transform.parent = model.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = new Vector3(0, -85f, 0);
                    RoleModel.GoBase.transform.localEulerAngles = new Vector3(10, 180, 0);
                    RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                    ActionMgr action = RoleModel.GoCloth.GetComponent<ActionMgr>();
                    if (action != null)
                    {
                        action.CheckIsShowCityState(100, 1, false, 0);
                        action.SetImmediately("show");
                    }
                }
            }
        }
        /// <summary>
        /// Stores the fight-spirit object and its display for later disposal, then parents it under
        /// the preview root turned 180 degrees and sets it to the "Mode" layer.
        /// </summary>
        private void LoadFightSpiritCallBack(GameObject go, RoleDisplay rm)
        {
            if (!IsOpened && go != null && !model)//如果界面已经关闭.则go干掉
            {
                GameObject.Destroy(go);
                return;
            }
            FighrModel = go;
            fightModel = rm;
            go.transform.parent = model.transform;
            go.transform.localPosition = new Vector3(0, -85f, 0);
            go.transform.localScale = new Vector3(160, 160, 160);
            go.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
            SpinModel.target = go.transform;
            SpinModel.speed = 3f;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
        }
        /// <summary>
        /// Places the role for a fashion reward with the same transform and "show" action as the
        /// wing preview.
        /// </summary>
        private void LoadFashionCallBack(GameObject go)
        {
            if (!IsOpened && go != null && !model)//如果界面已经关闭.则go干掉
            {
                GameObject.Destroy(go);
                return;
            }
            model.SetActive(true);
            if (null != RoleModel)
            {
                if (RoleModel.GoBase != null)
                {
                    SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                    SpinModel.speed = 3f;
                    RoleModel.GoBase.transform.parent = model.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = new Vector3(0, -85f, 0);
                    RoleModel.GoBase.transform.localEulerAngles = new Vector3(10, 180, 0);
                    RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                    ActionMgr action = RoleModel.GoCloth.GetComponent<ActionMgr>();
                    if (action != null)
                    {
                        action.CheckIsShowCityState(100, 1, false, 0);
                        action.SetImmediately("show");
                    }
                }
            }
        }

        /// <summary>
        /// The mount preview uses a smaller scale and a side angle and disables the cloth collider.
        /// Every child of GoCloth is hidden so only the mount stays visible, and the spinner turns
        /// GoBase itself rather than its first child.
        /// </summary>
        private void LoadMountCallBack(GameObject go)
        {
            if (!IsOpened && go != null && !model)//如果界面已经关闭.则go干掉
            {
                GameObject.Destroy(go);
                return;
            }
            model.SetActive(true);
             if (null != RoleModel)
                {
                    if (RoleModel.GoBase != null)
                    {
                        RoleModel.GoBase.transform.parent = model.transform;
                        NGUITools.SetActive(RoleModel.GoBase, true);
                        RoleModel.GoBase.transform.localPosition = new Vector3(0, -85f, 0);
                        RoleModel.GoBase.transform.localEulerAngles = new Vector3(6.5f, 146, 0);
                        RoleModel.GoBase.transform.localScale = new Vector3(110, 110, 110);
                        RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                        SpinModel.target = RoleModel.GoBase.transform;
                        SpinModel.speed = 3f;
                        for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                        {
                            RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                }
        }

        /// <summary>
        /// Trump model callback: it unsubscribes itself from trumpModelVo and then replaces the
        /// placeholder petModel with the loaded display. The rotation keeps the current x and z
        /// values and takes its y angle from the trump's show_angle, and the display goes on the
        /// "NGUI" layer with its collider disabled.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            if (!IsOpened && go != null && !model)//如果界面已经关闭.则go干掉
            {
                go.Dispose();
                return;
            }
            trumpModelVo.ModelLoadCallBack -= new Action<BaseDisplay>(this.onTrumpModelLoadBack);
            if (null != petModel)
            {
                petModel = (PetDisplay)go;
                petModel.GoBase.transform.parent = model.transform;
                petModel.GoBase.transform.localPosition = new Vector3(0, -85f, 0);
                petModel.GoBase.transform.localRotation = Quaternion.Euler(petModel.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petModel.GoBase.transform.localRotation.z);
                petModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                NGUITools.SetLayer(petModel.GoBase, LayerMask.NameToLayer("NGUI"));
                SpinModel.target = petModel.GoBase.transform.GetChild(0);
                SpinModel.speed = 3f;
                petModel.BoxCollider.enabled = false;
                ActionMgr action = petModel.GoCloth.GetComponent<ActionMgr>();
                if (action != null)
                {
                    action.SetImmediately("arder1");
                }
            }
        }

        /// <summary>
        /// Places the player's role for the first-pay slot under the given parent, further back on
        /// z than the other role previews, and plays its "show" action.
        /// </summary>
        public void LoadFabaoRoleCallBack(GameObject go, GameObject parent)
        {
            if (!IsOpened && go != null && !model)//如果界面已经关闭.则go干掉
            {
                GameObject.Destroy(go);
                return;
            }
            parent.SetActive(true);
            if (null != RoleModel)
            {
                if (RoleModel.GoBase != null)
                {
                    SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                    SpinModel.speed = 3f;
                    RoleModel.GoBase.transform.parent = parent.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = new Vector3(0, -85f, -150);
                    RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 175, 0);
                    RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                    ActionMgr action = RoleModel.GoCloth.GetComponent<ActionMgr>();
                    if (action != null)
                    {
                        action.CheckIsShowCityState(100, 1, false, 0);
                        action.SetImmediately("show");
                    }
                }
            }
        }

        /// <summary>
        /// Weapon preview: the role is drawn larger and offset to the left, and only the GoCloth
        /// child named "Bip001" stays active while all other children are hidden.
        /// </summary>
        public void LoadRoleWeaponCallBack(GameObject go, GameObject parent)
        {
            if (!IsOpened && go != null && !model)//如果界面已经关闭.则go干掉
            {
                GameObject.Destroy(go);
                return;
            }
            parent.SetActive(true);
            if (null != RoleModel)
            {
                if (RoleModel.GoBase != null)
                {
                    SpinModel.target = RoleModel.GoBase.transform.GetChild(0);
                    SpinModel.speed = 3f;
                    RoleModel.GoBase.transform.parent = model.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = new Vector3(-105, -105, -150);
                    RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 340, 0);
                    RoleModel.GoBase.transform.localScale = new Vector3(200, 200, 200);
                    for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                    {
                        Transform item = RoleModel.GoCloth.transform.GetChild(i);
                        if (item.gameObject.name == "Bip001")
                            item.gameObject.SetActive(true);
                        else
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gift click. It shares the 1.2 second throttle with the arrows and moves the "Now" marker
        /// at once. Slot 0 claims the first-pay reward only when something is charged and
        /// isGetFirstPay is 2. Other slots claim when their state is 1, and every path except a
        /// missing InfoList then selects the slot.
        /// </summary>
        public void OnGiftClick(GameObject go)
        {
            if (Time.time - _btnClickLastTime < 1.2f)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetView_3601"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            _btnClickLastTime = Time.time;

            // The button's object name is its slot number, set by the pool naming that Init relies
            // on.
            int index = int.Parse(go.name);
            foreach (Button item in GiftObjList)  //清空所有礼包的选中状态
            {
                UISprite nowSp = item.FindInChild<UISprite>("Now");
                NGUITools.SetActive(nowSp, false);
            }

            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "Now"), true); //将当前触发的礼包选中状态打勾
            if (index == 0)
            {
                if (Singleton<RechangeAddMode>.Instance.ChargeValue > 0 && Singleton<RechangeAddMode>.Instance.isGetFirstPay == 2)
                {
                    Singleton<MallControl>.Instance.GetFirstPayReward(0);
                }
                ShowNowPosInfo(0);
            }
            else
            {
                // Without state data, it only requests the info and returns, so the marker has
                // moved while the panel and model stay on the old slot until the info update
                // arrives.
                if (Singleton<RechangeAddMode>.Instance.InfoList == null)
                {
                    Singleton<RechangeAddControl>.Instance.GetInfo();
                    return;
                }
                if (Singleton<RechangeAddMode>.Instance.InfoList[index - 1].state == 1)
                {
                    ShowNowPosInfo(index);
                    // The slot is shown before the claim request goes out; the record id is
                    // narrowed to ushort for the request.
                    Singleton<RechangeAddControl>.Instance.GetReward((ushort)Singleton<RechangeAddMode>.Instance.AllInfo[index - 1].id);
                    MessageManager.Show(LanguageManager.GetWord("RechangeAddView_1500"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else
                {
                    ShowNowPosInfo(index);
                }
            }
        }
    }
}
