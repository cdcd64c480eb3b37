/*
 * Drives the on-screen controls of the marriage scene: a countdown to the map's end, a pulsing
 * wedding button, paid fireworks and candy-sprinkling buttons, a bag shortcut and a leave button.
 * Init looks up widgets and price tables once, and HandleAfterOpenView then sets which buttons
 * show. After that, MarryMode's dataUpdated event refreshes single buttons by code while Update
 * ticks the labels. Counts and prices come from MarryMode's latest messages. Clicks either show a
 * message or confirm, or hand off to MarryControl (UseFireworks, SprinkleCandy) or CopyMode
 * (ApplyQuitCopy).
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.game.module.map;
using com.game.module.loading;
using Com.Game.Module.Guild;
using PCustomDataType;
using Com.Game.Utils;
using Proto;

namespace com.game.module.marry
{
    public class MarryMainUI : BaseView<MarryMainUI>
    {
        public MarryMainUI()
        {
            
        }

        private Button btn_wedding;
        private Button btn_fireworks;
        private Button btn_sprinkle;
        private UISprite spr_diamsp;

        /// <summary>
        /// Fireworks uses left, copied from MarryFireworksInfoMsg; it keeps its old value while
        /// that message is null and is set to 0 on close.
        /// </summary>
        private int fireTimes = 0;
        /// <summary>
        /// Flat pairs from price entry 4510: index 2k is the price of the (k+1)th use and 2k+1 its
        /// money type; read by GetFireDiam and GetFireType.
        /// </summary>
        private uint[] fireDiam;
        private uint sprinkleDiam;

        /// <summary>
        /// Seconds counted down on labQuitTime before the automatic leave request; set back to 3 by
        /// UpdateButton.
        /// </summary>
        private int quitTime = 3;

        private UILabel labTime, labTxt, labQuitTime;
        private UISprite sprinkleCd;

        /// <summary>
        /// Measured on Time.realtimeSinceStartup, so the cooldown keeps running whatever
        /// Time.timeScale is.
        /// </summary>
        private float nextSprinkleTime = 0f;

        /// <summary>
        /// Sprinkle cooldown in seconds. It also scales the cd overlay, where remaining seconds
        /// divided by this gives the fill.
        /// </summary>
        private const byte ST_CD = 1;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btnBeibao = FindInChild<Button>("topright/btn_beibao");
            btnBeibao.onClick = BagOnClick;
            
            var priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4510u);
            var _temp = priceData.diam;
            fireDiam = _temp;
            priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4509u);
            _temp = priceData.diam;
            // Only the last entry of price 4509 is kept as the sprinkle price shown in the confirm
            // text.
            sprinkleDiam = _temp[_temp.Length - 1];
            // The leave button only asks for confirmation; the quit request is sent from the OK
            // callback.
            FindInChild<Button>("topright/btn_zanting").onClick = (obj) =>
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_100"), "OK_CANCEL", () =>
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                });
            };

            btn_wedding = FindInChild<Button>("topright/btn_wedding");
            // Adds a TweenScale on the wedding button's background if none exists, pulsing to
            // twice size until OnWedding removes it.
            var tween = NGUITools.AddMissingComponent<TweenScale>(btn_wedding.FindChild("background"));
            tween.to = new Vector3(2, 2, 2);
            tween.style = UITweener.Style.PingPong;
            btn_wedding.onClick = OnWedding;

            btn_fireworks = FindInChild<Button>("topright/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            spr_diamsp = btn_fireworks.FindInChild<UISprite>("sp");
            spr_diamsp.spriteName = "icon_ls_1";

            var iconsp = FindInChild<UISprite>("topright/btn_fireworks/icon");
            iconsp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            iconsp.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100287u).icon.ToString();

            btn_sprinkle = FindInChild<Button>("topright/btn_sprinkle");
            btn_sprinkle.onClick = OnSprinkle;
            btn_sprinkle.FindInChild<UISprite>("sp").spriteName = "icon_ls_1";

            iconsp = FindInChild<UISprite>("topright/btn_sprinkle/icon");
            iconsp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            iconsp.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100286u).icon.ToString();

            labTime = FindInChild<UILabel>("topright/time");
            labTxt = FindInChild<UILabel>("topright/txt");
            labQuitTime = FindInChild<UILabel>("quitTime");

            sprinkleCd = FindInChild<UISprite>("topright/btn_sprinkle/cd"); // 撒糖

            // Loads the love data for the current order; OnSprinkle reloads it before each use, so
            // the sweet value shown is current.
            info = Singleton<MarryMode>.Instance.GetMarryLoveData(Singleton<MarryMode>.Instance.CurrentOrderID, Singleton<MarryMode>.Instance.CurrentOrderType);
        }

        public Button btnBeibao;
        private void BagOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<GoodsView>.Instance.OpenView();
        }

        public SysLove info = new SysLove();
        private float nextUpTime = 0;

        private bool quit = false;
        /// <summary>
        /// Throttled to once per second by nextUpTime (Time.time), except the cooldown fill and the
        /// gold text, which run every frame.
        /// </summary>
        public override void Update()
        {
            if (gameObject.activeInHierarchy && Time.time > nextUpTime)
            {
                nextUpTime = Time.time + 1f;

                // Seconds left until the map ends, clamped at 0 so the label never shows a
                // negative time.
                var time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                if (time < 0) time = 0;

                labTime.text = LanguageManager.GetWord("MarryMainUI_1100") + string.Format("[ee0001]{0}[-]", TimeUtil.GetTimeMmss(time));

                // In state 4 the label counts down once per tick. From 3 it shows 3, 2, 1, then 0,
                // and on that fourth tick it sends one quit request. The quit flag stops a second
                // request on later ticks while quitTime stays 0.
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg != null && Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 4)
                {
                    NGUITools.SetActive(labQuitTime, true);
                    labQuitTime.text = quitTime + LanguageManager.GetWord("MarryMainUI_200");
                    if (quitTime > 0)
                    {
                        quit = false;
                        --quitTime;
                    }
                    else
                    {
                        if (!quit)
                        {
                            quit = true;
                            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                        }
                    }
                }
            }

            if (nextSprinkleTime > Time.realtimeSinceStartup)
            {
                // Example: 0.4 s left of the 1 s cooldown gives a fill of 0.4; once the time has
                // passed the overlay is cleared.
                sprinkleCd.fillAmount = (nextSprinkleTime - Time.realtimeSinceStartup) / ST_CD;
            }
            else sprinkleCd.fillAmount = 0;

            // Shows interval, base gold and rate divided by 100 in a localized template; it is
            // cleared when MarryMode has no gold info.
            if (Singleton<MarryMode>.Instance.m_MarryGoldInfo != null)
                labTxt.text = string.Format(LanguageManager.GetWord("MarryMainUI_1200"),
                                                      Singleton<MarryMode>.Instance.m_MarryGoldInfo.interval,
                                                      Singleton<MarryMode>.Instance.m_MarryGoldInfo.baseGold,
                                                      Singleton<MarryMode>.Instance.m_MarryGoldInfo.rate/100);
            else labTxt.text = string.Empty;
        }

        protected override void HandleAfterOpenView()
        {
            UpdateButton();
        }

        /// <summary>
        /// Resets the quit countdown and cooldown overlay, then hides the whole view unless the
        /// current map is a marriage map. Wedding and sprinkle buttons appear only for the player
        /// whose Id is MarryIdA or MarryIdB; wedding also needs a state message with state below 3.
        /// Called on open and on data code 2.
        /// </summary>
        void UpdateButton()
        {
            quitTime = 3;
            sprinkleCd.fillAmount = 0f;
            NGUITools.SetActive(labQuitTime, false);
            gameObject.SetActive(MapParser.Instance.IsMarryMap);
            if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg == null)
            {
                btn_wedding.SetActive(false);
            }
            else
            {
                btn_wedding.SetActive(
                    (MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB)
                    &&
                    Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state < 3
                    );

            }                                       
            btn_sprinkle.SetActive(MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB);
            // These setters do nothing while their button is inactive in the hierarchy, so they
            // must run after the SetActive calls above.
            SetFireworksTimesSt();
            SetSprinkleTimeSt();
            if ((MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB))
            {
                MeVo.instance.UpdateTitleInfo(false);
            }
        }

        void SetFireworksTimesSt()
        {
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                MarryFireworksInfoMsg_61_37 msg = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg;
                if (msg != null)
                {
                    fireTimes = (msg.totalTimes - msg.useTimes);
                }
                // The times label shows fireTimes even when no message came, which after a close
                // shows 0.
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "times").text = fireTimes.ToString();
                var fireDiamTemp = GetFireDiam();
                // A price of 0 hides the currency icon and shows a localized word instead of a
                // number.
                if (fireDiamTemp == 0)
                {
                    spr_diamsp.gameObject.SetActive(false);
                    NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "price").text = LanguageManager.GetWord("MarryMainUI_1300");
                }
                else
                {
                    spr_diamsp.gameObject.SetActive(true);
                    // The money type from GetFireType is cast to StoreShopConst.MoneyType to pick
                    // the currency icon.
                    spr_diamsp.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)GetFireType());
                    NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "price").text = fireDiamTemp.ToString();
                }
            }
        }
        void SetSprinkleTimeSt()
        {
            if (btn_sprinkle != null && btn_sprinkle.gameObject.activeInHierarchy)
            {
                if (Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg != null)
                {
                    // Remaining uses are totalTimes minus useTimes; with no price message the
                    // button's labels are left as they were.
                    var times = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.totalTimes - Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes;
                    NGUITools.FindInChild<UILabel>(btn_sprinkle.gameObject, "times").text = times.ToString();

                    var labDiam = NGUITools.FindInChild<UILabel>(btn_sprinkle.gameObject, "price");
                    var diamSp = NGUITools.FindChild(btn_sprinkle.gameObject, "sp");
                    diamSp.GetComponent<UISprite>().spriteName = "icon_ls_1";
                    var diam = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.price;
                    // Zero or a negative price hides the currency sprite and shows a localized
                    // word in place of the amount.
                    if (diam <= 0)
                    {
                        labDiam.text = LanguageManager.GetWord("MarryMainUI_300");
                        diamSp.SetActive(false);
                    }
                    else
                    {
                        labDiam.text = diam.ToString();
                        diamSp.SetActive(true);
                    }
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            fireTimes = 0;
        }

        /// <summary>
        /// Must stay paired with RegisterUpdateHandler so the handler is removed from the MarryMode
        /// singleton and not called twice after a reopen.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= UpdatedData;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += UpdatedData;
        }
        /// <summary>
        /// Code 7 refreshes fireworks, 8 refreshes sprinkle, 2 reruns the full UpdateButton and 25
        /// hides the wedding button; any other code is ignored.
        /// </summary>
        private void UpdatedData(object sender, int code)
        {
            if (code == 7)
            {
                SetFireworksTimesSt();
            }
            else if (code == 8)
            {
                SetSprinkleTimeSt();
            }
            else if (code == 2)
            {
                UpdateButton();
            }
            else if (code == 25)
            {
                btn_wedding.SetActive(false);
            }
        }

        public void OnWedding(GameObject obj)
        {
            
            // Removing the tween after restoring its start scale stops the pulse for the rest of
            // this view's life; a second click finds no tween and only opens the invite view.
            var tween = btn_wedding.FindInChild<TweenScale>("background");
            if (tween != null)
            {
                tween.transform.localScale = tween.from;
                Object.Destroy(tween);
            }
            Singleton<MarryInviteView>.Instance.OpenView();
        }

        public void OnFireworks(GameObject obj)
        {
            // The local fireTimes is checked first, so no request is sent when no uses are left.
            if (fireTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"));
                return;
            }
            // A paid use shows a confirm with price and currency name, and the fireworks request
            // is sent only on OK; a free use is sent at once.
            if (GetFireDiam() > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(
                    string.Format(LanguageManager.GetWord("MarryMainUI_500"), string.Format("[4958c5]{0}[-]", GetFireDiam() + StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)GetFireType()))),
                    "Fireworks" + GetFireType(),
                    () => { Singleton<MarryControl>.Instance.UseFireworks(); }
                    );
            }
            else
            {
                Singleton<MarryControl>.Instance.UseFireworks();
            }
        }
        /// <summary>
        /// Reads the price for the next use from fireDiam at index useTimes*2. Past the end it
        /// falls back to the last pair. Example: with six entries, useTimes 1 reads index 2, and
        /// useTimes 3 gives 6, which is not less than 6, so index 4 is read. With no fireworks
        /// message it returns 0, which the UI shows as free.
        /// </summary>
        public uint GetFireDiam()
        {
            return Singleton<MarryMode>.Instance.MarryFireworksInfoMsg == null ? 0 :
                Singleton<MarryMode>.Instance.MarryFireworksInfoMsg.useTimes * 2 >= fireDiam.Length ? fireDiam[fireDiam.Length - 2] :
                fireDiam[(Singleton<MarryMode>.Instance.MarryFireworksInfoMsg.useTimes * 2)];
        }
        /// <summary>
        /// Reads the same pair as GetFireDiam but its second slot. With six entries, useTimes 1
        /// reads index 3 and useTimes 3 or more read index 5; 0 with no message.
        /// </summary>
        public uint GetFireType()
        {
            return Singleton<MarryMode>.Instance.MarryFireworksInfoMsg == null ? 0 :
                Singleton<MarryMode>.Instance.MarryFireworksInfoMsg.useTimes * 2 >= fireDiam.Length ? fireDiam[fireDiam.Length - 1] :
                fireDiam[(Singleton<MarryMode>.Instance.MarryFireworksInfoMsg.useTimes * 2) + 1];
        }

        public void OnSprinkle(GameObject obj)
        {
            // Checks run in this order: no price message, no uses left, then the silent cooldown
            // check, and only after that is the confirm shown.
            if (Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg == null)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_700"));
                return;
            }
            var times = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.totalTimes - Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes;
            if (times <= 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_800"));
                return;
            }
            if (nextSprinkleTime > Time.realtimeSinceStartup)
            {
                return;
            }
          
            info = Singleton<MarryMode>.Instance.GetMarryLoveData(Singleton<MarryMode>.Instance.CurrentOrderID, Singleton<MarryMode>.Instance.CurrentOrderType);
            var priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4509u);
            int toCount = 0;
            // Counts the entries of price 4509 equal to 0 and adds that count to info.sweet for
            // the confirm text.
            foreach (var n in priceData.diam)
            {
                int _next = (int)n;
                if (_next == 0)
                {
                    toCount++;
                }
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("MarryMainUI_900"), string.Format("[4958c5]{0}[-]",sprinkleDiam+LanguageManager.GetWord("MarryMainUI_1400")),info.sweet+ toCount), "Sprinkle", () =>
            {
                // The cooldown starts only when the player confirms, just before the candy request
                // is sent.
                nextSprinkleTime = Time.realtimeSinceStartup + ST_CD;
                Singleton<MarryControl>.Instance.SprinkleCandy();
            });
        }
    }
}
