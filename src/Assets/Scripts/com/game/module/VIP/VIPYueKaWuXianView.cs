/*
 * Shows a panel of three card entries, each tied to a daily goal (17, 18, 32). Each entry's button
 * and "hasget" sprite follow the goal's state: state 0 leads to buying or to a guide, state 1
 * claims the reward, and any other state shows the sprite. The panel refreshes on open and
 * whenever DailyGoalMode raises dataUpdated with code 1 or 2. Code 2 also pops up the reward of
 * the goal named by defaultPlanId, which each claim handler sets. Buying runs onItemClick →
 * confirmCallBack → GoToPay → GoToPay1, which builds SDKPayData and hands it to a channel-specific
 * MallMode call or to MySDKManager; PayComplete receives the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Waiting;
using static com.game.AppNet;
using com.game.data;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.effect;
using com.game.module.login;
using static com.game.Main;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.sound;
using com.game.start;
using com.game.utils;
using LitJson;
using Proto;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPYueKaWuXianView : BaseView<VIPYueKaWuXianView>
    {
        private ItemContainer rewardContainer;
        /// <summary>
        /// Goal whose reward the code 2 popup announces. Each claim handler overwrites it with its
        /// own goal id when the reward is requested, so the popup matches the card last claimed.
        /// </summary>
        private uint defaultPlanId = 17;

        private Button btn_close;
        private Button btn_yueka;
        private Button btn_wxk;
        private Button btn_cen;
        private UILabel yuekaLabel;
        private UILabel wxkLabel;
        private UILabel cenLabel;

        private UISprite yuekaSprite;
        private UISprite wxkSprite;
        private UISprite cenSprite;

        private UISprite yuekaHHHD;
        private UISprite wxkHHHD;
        private UISprite cenHHHD;

        /// <summary>
        /// SysPay table keyed by id, loaded once in Init.
        /// </summary>
        private Dictionary<uint, object> dic;
        /// <summary>
        /// Pay id handed from onItemClick to confirmCallBack, which reads this field instead of a
        /// parameter, so it must be set before every confirmCallBack call.
        /// </summary>
        private uint idTemp;

        /// <summary>
        /// Copied into SDKPayData.channel for every order; it stays empty unless a caller assigns
        /// it.
        /// </summary>
        public string PayChannel = string.Empty;

        #region Inherit from BaseView
        public override string url
        {
            get { return "UI/VIP/VIPYueKaWuXianView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }


        public override int panelID
        {
            get
            {
                return 308;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override bool IsNeedGC
        {
            get { return true; }
        }

        /// <summary>
        /// After base cleanup, sets the main texture of the yueka sprite's atlas material to null.
        /// This affects every widget drawn from that atlas, not only that sprite.
        /// </summary>
        protected override void GC()
        {
            base.GC();

            UIAtlas atlas = this.FindInChild<UISprite>("bg/left/yueka").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }
        /// <summary>
        /// Only caches widgets and wires the close button. The three card buttons get their onClick
        /// handlers later, on each Update*View pass.
        /// </summary>
        protected override void Init()
        {
            dic = BaseDataMgr.instance.GetDicByType<SysPay>();

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject o)
            {
                CloseView();
            };

            btn_yueka = FindInChild<Button>("btn_yueka");
            btn_wxk = FindInChild<Button>("btn_wxk");
            btn_cen = FindInChild<Button>("btn_cen");

            yuekaLabel = FindInChild<UILabel>("btn_yueka/label1");
            wxkLabel = FindInChild<UILabel>("btn_wxk/label1");
            cenLabel = FindInChild<UILabel>("btn_cen/label1");

            cenSprite = this.FindInChild<UISprite>("hasget_cen");
            yuekaSprite = this.FindInChild<UISprite>("hasget_yueka");
            wxkSprite = this.FindInChild<UISprite>("hasget_wxk");

            yuekaHHHD = this.FindInChild<UISprite>("btn_yueka/hhhd");
            wxkHHHD = this.FindInChild<UISprite>("btn_wxk/hhhd");
            cenHHHD = this.FindInChild<UISprite>("btn_cen/hhhd");
        }

        /// <summary>
        /// Refreshes the three cards and then the red dots, the same order DataUpdated uses.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateYuekaView();
            UpdateWxkView();
            UpdateCenView();

            UpdateHHHD();
        }

        void onBuyClicked(GameObject go)
        {
        }
        /// <summary>
        /// Pairs with CancelUpdateHandler. Subscribing without the matching removal would run
        /// DataUpdated once per extra subscription for every event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {

        }

        void UpdateHHHD()
        {
            // The goal ids are 17 for the monthly card, 18 for the unlimited card and 32 for the
            // third tier. The red dot shows only when a goal is in state 1 (claimable).
            PDailyGoal yuekaGoal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(17);
            PDailyGoal wxkGoal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(18);
            PDailyGoal cenGoal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(32);
            // A missing goal hides its dot, the same as any state other than 1.
            NGUITools.SetActive(yuekaHHHD, (yuekaGoal != null && yuekaGoal.state == 1));
            NGUITools.SetActive(wxkHHHD, (wxkGoal != null && wxkGoal.state == 1));
            NGUITools.SetActive(cenHHHD, (cenGoal != null && cenGoal.state == 1));
        }

        /// <summary>
        /// Codes other than 1 and 2 are ignored. Both codes redraw the panel, and code 2
        /// additionally shows the popup for defaultPlanId.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (1 == code || 2 == code) // 刷新界面
            {
                UpdateYuekaView();
                UpdateWxkView();
                UpdateCenView();
                UpdateHHHD();

                if (2 == code)
                {
                    SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
                    // The popup is skipped when the goal has no config or its item_reward has
                    // Length 2 or less.
                    if (vo != null && vo.item_reward.Length > 2)
                    {
                        uint item_id = 0;
                        uint item_num = 0;
                        // Item id and count come back through the out parameters, both starting at
                        // 0.
                        global::com.game.module.DailyGoal.DailyGoalObj.getReward(defaultPlanId, out item_id, out item_num);
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(item_id, item_num);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Picks an effect from the item's color, taken from ItemVo or from EquipVo when ItemVo is
        /// null: 5, 6 and 7 each map to an effect name. Any other color leaves the name empty, so
        /// the old effect is removed and nothing new is loaded.
        /// </summary>
        private void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                string effectName = string.Empty;

                int color = item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color;
                switch (color)
                {
                    case 5:
                        effectName = "30048";
                        break;

                    case 6:
                        effectName = "30049";
                        break;

                    case 7:
                        effectName = "30050";
                        break;
                }

                // Removes any existing child named "effect" first, so repeated calls do not stack
                // effects.
                GameObject effect = NGUITools.FindChild(item.gameObject, "effect");
                if (effect != null)
                {
                    UnityEngine.Object.Destroy(effect);
                }
                if (!string.IsNullOrEmpty(effectName))
                {
                    string url = UrlUtils.GetUIEffectUrl(effectName);
                    AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject prefab)
                    {
                        if (prefab != null)
                        {
                            // Looks again inside the callback, because another effect may have
                            // been attached between the request and the load finishing.
                            effect = NGUITools.FindChild(item.gameObject, "effect");
                            if (effect != null)
                            {
                                UnityEngine.Object.Destroy(effect);
                                effect = null;
                            }

                            GameObject newEffect = UnityEngine.Object.Instantiate<GameObject>(prefab);
                            CommonEffectControler.DoGameObject(newEffect, url);

                            // Items on the "NGUI" layer get the effect on "Viewport"; every other
                            // layer gets it on "TopUI".
                            switch (LayerMask.LayerToName(item.gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(newEffect, LayerMask.NameToLayer("Viewport"));
                                    break;

                                default:
                                    NGUITools.SetLayer(newEffect, LayerMask.NameToLayer("TopUI"));
                                    break;
                            }
                            // Kept inactive while it is reparented and reset, then shown. The name
                            // "effect" is what the lookups above search for on the next call.
                            newEffect.SetActive(false);
                            newEffect.name = "effect";
                            Vector3 scale = newEffect.transform.localScale;
                            newEffect.transform.parent = item.transform;
                            newEffect.transform.localPosition = Vector3.zero;
                            newEffect.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            newEffect.transform.localEulerAngles = Vector3.zero;
                            newEffect.SetActive(true);
                        }
                    }, null);
                }
            }
        }


        /// <summary>
        /// Every refresh first restores a baseline: default label, button shown and enabled, sprite
        /// hidden. When the goal is null only this baseline applies, and an onClick from an earlier
        /// refresh is left in place.
        /// </summary>
        void UpdateYuekaView()
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(17);
            if (null == vo)
            {
                return;
            }

            uint payId = 25; //充值数据id
            int payMode = Singleton<MallMode>.Instance.GetDefaultPayMode();
            // Keeps only SysPay rows for the default pay mode. The Find calls below require at
            // least one row of type 2 in that subset.
            List<SysPay> payList = BaseDataMgr.instance.GetDataListByType<SysPay>().FindAll(o => o.pay_mode == payMode); //月卡数据

            payId = payList.Find(p => p.type == 2).unikey;
            SysPay pay = payList.Find(p => p.type == 2);
            PDailyGoal goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(17);
            yuekaLabel.text = LanguageManager.GetWord("MouthCardView_100");
            btn_yueka.SetActive(true);
            NGUITools.SetButtonEnabled(btn_yueka, true);
            NGUITools.SetActive(yuekaSprite, false);
            if (null != goal)
            {
                if (goal.state == 0)
                {
                    // The label shows the price from the type 2 row. The click closure captures
                    // the local payId and starts the purchase path through onItemClick.
                    yuekaLabel.text = string.Format(LanguageManager.GetWord("MouthCardView_500"), pay.money);
                    btn_yueka.onClick = null;
                    btn_yueka.onClick = delegate (GameObject go)
                    {
                        onItemClick(payId);
                    };
                }
                else if (goal.state == 1)
                {
                    // The claim opens the waiting view against the button, then requests the
                    // reward with the goal id cast to byte (17 stays 17). It also records 17 so
                    // the code 2 popup shows this card's reward.
                    btn_yueka.onClick = delegate (GameObject obj)
                    {
                        Singleton<WaitingView>.Instance.DelayOpenView(btn_yueka);
                        Singleton<DailyGoalMode>.Instance.GetReward((byte)vo.id);
                        defaultPlanId = 17;
                    };
                }
                else
                {
                    // Any state other than 0 or 1 hides the button, clears its handler and shows
                    // the sprite instead.
                    NGUITools.SetActive(yuekaSprite, true);
                    btn_yueka.SetActive(false);
                    btn_yueka.onClick = null;
                }
            }
        }

        /// <summary>
        /// Same layout as the yueka card for goal 18. In state 0 it opens the guide named by
        /// vo.direction instead of a payment, with a label joined from two words.
        /// </summary>
        void UpdateWxkView()
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(18);
            if (null == vo)
            {
                return;
            }

            PDailyGoal goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(18);
            wxkLabel.text = LanguageManager.GetWord("MouthCardView_100");
            btn_wxk.SetActive(true);
            NGUITools.SetButtonEnabled(btn_wxk, true);
            NGUITools.SetActive(wxkSprite, false);
            if (null != goal)
            {
                // Builds the state 0 label and sends the click to the goal's guide rather than to
                // a purchase.
                if (goal.state == 0)
                {
                    wxkLabel.text = LanguageManager.GetWord("MouthCardView_300") + LanguageManager.GetWord("VIPYueKaWuXianView_100");
                    btn_wxk.onClick = null;
                    btn_wxk.onClick = delegate (GameObject go)
                    {
                        UIGuideConst.openByUIGuideID(vo.direction);
                    };
                }
                else if (goal.state == 1)
                {
                    btn_wxk.onClick = delegate (GameObject obj)
                    {
                        Singleton<WaitingView>.Instance.DelayOpenView(btn_wxk);
                        Singleton<DailyGoalMode>.Instance.GetReward((byte)vo.id);
                        defaultPlanId = 18;
                    };
                }
                else
                {
                    NGUITools.SetActive(wxkSprite, true);
                    btn_wxk.SetActive(false);
                    btn_wxk.onClick = null;
                }
            }
        }

        /// <summary>
        /// Same pattern for goal 32, with its own state 0 label and also leading to the goal's
        /// guide.
        /// </summary>
        void UpdateCenView()
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(32);
            if (null == vo)
            {
                return;
            }

            PDailyGoal goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(32);
            cenLabel.text = LanguageManager.GetWord("MouthCardView_100");
            btn_cen.SetActive(true);
            NGUITools.SetButtonEnabled(btn_cen, true);
            NGUITools.SetActive(cenSprite, false);
            if (null != goal)
            {
                if (goal.state == 0)
                {
                    cenLabel.text = LanguageManager.GetWord("VIPYueKaWuXianView_200");
                    btn_cen.onClick = null;
                    btn_cen.onClick = delegate (GameObject go)
                    {
                        UIGuideConst.openByUIGuideID(vo.direction);
                    };
                }
                else if (goal.state == 1)
                {
                    btn_cen.onClick = delegate (GameObject obj)
                    {
                        Singleton<WaitingView>.Instance.DelayOpenView(btn_cen);
                        Singleton<DailyGoalMode>.Instance.GetReward((byte)vo.id);
                        defaultPlanId = 32;
                    };
                }
                else
                {
                    NGUITools.SetActive(cenSprite, true);
                    btn_cen.SetActive(false);
                    btn_cen.onClick = null;
                }
            }
        }

        /// <summary>
        /// Stops with an error while payment is closed. In TW_CHECK mode the listed ids skip the
        /// SysPay lookup and the remaining-days check and go straight to confirmCallBack.
        /// </summary>
        void onItemClick(uint id)
        {
            if (!Singleton<LoginMode>.Instance.PaymentOpened)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_3000"));
                return;
            }

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (id == 18 || id == 73 || id == 93 || id == 588)
                {
                    idTemp = id;
                    confirmCallBack();
                    return;
                }
            }

            SysPay data = BaseDataMgr.instance.GetDataById<SysPay>(id);

            // A type 2 purchase is refused while more than 3 days remain: 4 days shows a message
            // and returns, while 3 days goes on to payment.
            if (data.type == 2)
            {
                if (Singleton<MallMode>.Instance.mouthCardLeftDay > 3)
                {
                    MessageManager.Show(LanguageManager.GetWord("PayView_1500"));
                    return;
                }
            }

            int money = data.money; // RMB数量
            int diamond = data.diamond; // 钻石数量
            string msg = string.Empty;
            if (data.type == 2)
            {
                msg = string.Format(LanguageManager.GetWord("PayView_1601"), money);
            }
            else
            {
                msg = string.Format(LanguageManager.GetWord("PayView_1600"), money, diamond);
            }

            idTemp = id;
            confirmCallBack();
        }

        /// <summary>
        /// In TW_CHECK mode the listed ids pay with the id as both amount and money, and id × 10 as
        /// product number. For example, 73 gives "730", and its product name is "730" followed by a
        /// localized word.
        /// </summary>
        void confirmCallBack()
        {
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (idTemp == 18 || idTemp == 73 || idTemp == 93 || idTemp == 588)
                {
                    GoToPay((int)idTemp, (int)idTemp, (idTemp * 10).ToString(), (idTemp * 10).ToString() + LanguageManager.GetWord("VIPYueKaWuXianView_300"));
                    return;
                }
            }
            // Otherwise the SysPay row supplies money, the diamond count as the product number,
            // and the name.
            SysPay data = BaseDataMgr.instance.GetDataById<SysPay>(idTemp);
            GoToPay((int)idTemp, data.money, data.diamond.ToString(), data.name);
        }

        /// <summary>
        /// Only SDK types outside the listed English official ones continue to GoToPay1.
        /// </summary>
        public void GoToPay(int amount, int money, string productNum, string productName, bool IsTouzi = false)
        {
            if (SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2 || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3 || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH4 || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH5 || SDKType.GetValue() == GameConst.SDK_TCL_ENG || SDKType.GetValue() == GameConst.SDK_APUS_ENG || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH_AD)
            {
            }
            else
            {
                GoToPay1(amount, money, productNum, productName, IsTouzi);
            }
        }
        /// <summary>
        /// Debug builds stop with an error, and so does every platform except Android and iPhone.
        /// On those two, data.amount is taken from money, not from the amount argument.
        /// </summary>
        public void GoToPay1(int amount, int money, string productNum, string productName, bool IsTouzi)
        {
            if (AppStart.IsDebug())
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_1900"));
                return;
            }
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKPayData data = new SDKPayData();
                data.amount = money;
                // A new GUID in "N" format, 32 hex digits with no hyphens, is made for each call.
                data.orderId = Guid.NewGuid().ToString("N");
                data.serverId = MeVo.instance.serverId.ToString();
                data.serverName = Singleton<LoginMode>.Instance.serverName;
                data.productId = Singleton<MallMode>.Instance.GetGoodsCode(money);
                data.zoneId = MeVo.instance.qqZoneId.ToString();
                data.roleId = MeVo.instance.Id.ToString();
                data.roleLevel = MeVo.instance.Level.ToString();
                data.roleName = MeVo.instance.Name;
                data.productNum = productNum;
                data.productName = productName;
                data.extInfo = Singleton<LoginMode>.Instance.PayExtentInfo;
                data.extInfo2 = MeVo.instance.accountName;
                // For IdPlayTw, extInfo2 becomes IsTouzi as "True" or "False", and extInfo3 is "1"
                // at level 30 or above, otherwise "0" (level 29 gives "0").
                if (GameConst.IsIdPlayTw())
                {
                    data.extInfo3 = MeVo.instance.Level >= 30 ? "1" : "0";
                    data.extInfo2 = IsTouzi.ToString();
                }
                data.payMode = MallMainView.currSelectPayMode;
                data.sandboxMode = GameConfig.SandboxPayMode;
                data.channel = PayChannel;
                // Runs after extInfo is set from PayExtentInfo, so for EngMob "USD" replaces it.
                if (GameConst.IsEngMob())
                {
                    data.extInfo = "USD";
                }
                // Set before dispatching so the SDK result reaches PayComplete. It is a shared
                // static slot, and a later assignment elsewhere would take over.
                MySDKManager.payCallback = PayComplete;
                // The first matching branch wins: type "000000" or Vivo goes to ApplyPayOrderInfo,
                // and any SDK not matched below falls through to SDKPay.
                if (MySDKManager.SDKType == "000000" || GameConst.IsVivoSDK())
                {
                    Singleton<MallMode>.Instance.ApplyPayOrderInfo(data);
                }
                else if (GameConst.IsUCSDK())
                {
                    Singleton<MallMode>.Instance.UcPayInfo(data);
                }
                else if (GameConst.IsMeiZuSDK())
                {
                    Singleton<MallMode>.Instance.MeiZuPayInfo(data);
                }
                else if (GameConst.IsHuaWeiSDK())
                {
                    Singleton<MallMode>.Instance.HuaWeiPayInfo(data);
                }
                else if (GameConst.IsJinLiSDK())
                {
                    Singleton<MallMode>.Instance.JinLiPayInfo(data);
                }
                else if (GameConst.IsYiBu_iOS() || GameConst.IsYiBu())
                {
                    Singleton<MallMode>.Instance.YiBuPayInfo(data);
                }
                else if (GameConst.IsAiXiu())
                {
                    Singleton<MallMode>.Instance.AiXiuPayInfo(data);
                }
                else
                {
                    MySDKManager.SDKPay(data);
                }
            }
            else
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_2200"));
                return;
            }
        }

        #region 完成回调
        /// <summary>
        /// Reads retCode and saveNum before any check, so both keys must be present. Any retCode
        /// other than "0" does nothing further.
        /// </summary>
        public void PayComplete(JsonData data)
        {
            string retCode = data["retCode"].ToString();
            string saveNum = data["saveNum"].ToString();
            if (retCode == "0")
            {
                if (GameConst.IsYingYongBao())
                {
                    // Builds "pay-<role id>-" followed by the 14-digit yyyyMMddHHmmss of the
                    // server time. For role 123 that is "pay-123-" plus those digits.
                    string orderId = string.Format("pay-{0}-{1:yyyyMMddHHmmss}", MeVo.instance.Id, TimeUtil.GetTime(ServerTime.Instance.Timestamp));
                    string orderStr = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
                    // Appends with '#' between entries and none before the first: "" plus "b"
                    // gives "b", "a" plus "b" gives "a#b". The order and money lists grow
                    // together, so their entries line up by index.
                    orderStr = orderStr + (orderStr == string.Empty ? string.Empty : "#") + orderId;
                    LocalVarManager.SetString("Tencent_Pay_Order_List", orderStr);

                    string moneyStr = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);
                    moneyStr = moneyStr + (moneyStr == string.Empty ? string.Empty : "#") + saveNum;
                    LocalVarManager.SetString("Tencent_Pay_Money_List", moneyStr);

                    // Nothing in this class removes stored entries, so each call re-sends every
                    // order saved so far, not only the new one.
                    CheckTencentConfirmOrder();
                } 
                if (MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD)
                {
                    // For the listed English official SDKs, only the "google" channel forwards
                    // extdata, productid and token, in that order.
                    string channelId = data["channel"].ToString();
                    if (channelId == "google")
                    {
                        List<string> list = new List<String>();
                        list.Add(data["extdata"].ToString());
                        list.Add(data["productid"].ToString());
                        list.Add(data["token"].ToString());
                        MemoryStream stream = Module_45.write_45_31(list);
                        gameNet.send(stream);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Separator matching the '#' used when the stored lists are appended.
        /// </summary>
        private char[] spl = new char[] { '#' };
        public void CheckTencentConfirmOrder()
        {
            if (!GameConst.IsYingYongBao())
            {
                return;
            }
            string orderStr = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
            string moneyStr = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);
            // Empty pieces are dropped and both lists are indexed by the same i. The money list
            // must therefore hold at least as many entries as the order list, and each entry must
            // parse as a uint.
            string[] orderArray = orderStr.Split(spl, StringSplitOptions.RemoveEmptyEntries);
            string[] moneyArray = moneyStr.Split(spl, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < orderArray.Length; i++) //逐条确认扣费
            {
                UnityEngine.Debug.LogWarning("CheckTencentConfirmOrder:" + orderArray[i] + "," + moneyArray[i]);
                MemoryStream stream = Module_45.write_45_30(orderArray[i], uint.Parse(moneyArray[i]));
                gameNet.send(stream);
            }
        }
        #endregion
    }
}
