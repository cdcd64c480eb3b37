/*
 * Shows a panel where the player picks one of two paid options, gold or diamond, and sends that
 * choice to MapControl.RequestGuWu. When the panel opens, SetViewInfo loads the two SysPriceVo
 * records that match the current map's type and subtype and writes their first prices into the
 * cost labels. SetInfo then preselects an option that still has uses left, and SetCountInfo shows
 * the remaining counts and the current percentage. The two toggles share one selection, kept in
 * AddType and shown by the checkmark sprites. Update events from DailyDungeonMode and
 * FiveRefineMode refresh the labels, reselect an option and close the panel once every use is
 * spent.
 */
namespace Assets.Scripts.com.game.module.DungeonEnter
{
    using Assets.Scripts.com.game.consts;
    using global::com.game;
    using global::com.game.data;
    using global::com.game.manager;
    using global::Com.Game.Module.FiveRefine;
    using global::com.game.module.map;
    using global::com.game.module.test;
    using global::com.game.Public.Confirm;
    using global::com.game.Public.Message;
    using global::com.game.vo;
    using UnityEngine;

    /// <summary>
    /// The update handlers reach this view through Singleton&lt;DailyCopyGuWuView&gt;.Instance when
    /// they close it.
    /// </summary>
    public class DailyCopyGuWuView : BaseView<DailyCopyGuWuView>
    {
        private Button Guwu_Default;
        private Button Guwu_Sure;
        private Button Guwu_Close;
        private Button Guwu_Tog_Gold;
        private Button Guwu_Tog_Diam;
        private UISprite GOLD_YES;
        private UISprite DIAM_YES;
        private UILabel Guwu_gold_cost;
        private UILabel Guwu_diam_cost;
        private UILabel Guwu_gold_count;
        private UILabel Guwu_diam_count;
        private UILabel lbl_NowAtta;
        /// <summary>
        /// Holds the current choice: 0 for none, 1 for the diamond toggle, 2 for the gold toggle.
        /// The value goes unchanged to RequestGuWu, and only the toggle handlers and CloseGuwuView
        /// change it.
        /// </summary>
        private byte AddType;
        /// <summary>
        /// Set by SetViewInfo for the current map. RequstGuwu compares the player's balances
        /// against element 0 of their gold and diam arrays, so SetViewInfo must run before any
        /// request, which HandleAfterOpenView ensures.
        /// </summary>
        private SysPriceVo goldprice;
        private SysPriceVo diamprice;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyCopyGuWuView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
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
        /// Looks up the widgets and wires the buttons; the close and cancel buttons both run
        /// CloseGuwuView, which clears the selection. The cost, count and checkmark widgets are
        /// found under each toggle's own object, so each toggle must keep children with those
        /// names.
        /// </summary>
        protected override void Init()
        {
            this.Guwu_Close = NGUITools.FindInChild<Button>(this.gameObject, "btn_close");
            this.Guwu_Close.onClick = new UIWidgetContainer.VoidDelegate(this.CloseGuwuView);
            this.Guwu_Default = NGUITools.FindInChild<Button>(this.gameObject, "btn_quxiao");
            this.Guwu_Default.onClick = new UIWidgetContainer.VoidDelegate(this.CloseGuwuView);
            this.Guwu_Sure = NGUITools.FindInChild<Button>(this.gameObject, "btn_queding");
            this.Guwu_Sure.onClick = new UIWidgetContainer.VoidDelegate(this.RequstGuwu);
            this.Guwu_Tog_Diam = NGUITools.FindInChild<Button>(this.gameObject, "diamAdd");
            this.Guwu_Tog_Gold = NGUITools.FindInChild<Button>(this.gameObject, "goldAdd");
            this.GOLD_YES = NGUITools.FindInChild<UISprite>(this.Guwu_Tog_Gold.gameObject, "checkmark");
            this.DIAM_YES = NGUITools.FindInChild<UISprite>(this.Guwu_Tog_Diam.gameObject, "checkmark");
            this.lbl_NowAtta = base.FindInChild<UILabel>("desc/Label");
            // Both checkmarks start hidden, so they agree with AddType 0 until a toggle or SetInfo
            // picks an option.
            NGUITools.SetActive(this.GOLD_YES, false);
            NGUITools.SetActive(this.DIAM_YES, false);
            this.Guwu_gold_cost = NGUITools.FindInChild<UILabel>(this.Guwu_Tog_Gold.gameObject, "Cost");
            this.Guwu_diam_cost = NGUITools.FindInChild<UILabel>(this.Guwu_Tog_Diam.gameObject, "Cost");
            this.Guwu_gold_count = NGUITools.FindInChild<UILabel>(this.Guwu_Tog_Gold.gameObject, "Count");
            this.Guwu_diam_count = NGUITools.FindInChild<UILabel>(this.Guwu_Tog_Diam.gameObject, "Count");
            this.Guwu_Tog_Diam.onClick = new UIWidgetContainer.VoidDelegate(this.OnDiamClick);
            this.Guwu_Tog_Gold.onClick = new UIWidgetContainer.VoidDelegate(this.OnGoldClick);
        }

        /// <summary>
        /// Subscribes to both models, and CancelUpdateHandler removes the same pair. Removing with
        /// a freshly created delegate works because C# delegates compare equal by target and
        /// method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateGuwuInfo);
            Singleton<FiveRefineMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateEnergyHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateGuwuInfo);
            Singleton<FiveRefineMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateEnergyHandler);
        }

        /// <summary>
        /// Acts only on a map of type 2 with subtype 0x13, and only for FiveRefineMode's
        /// UPDATE_ADDINFO event. It refreshes the labels and, once at least one use has been made,
        /// shows a message with AllAddTimes * 10 and a percent sign (3 uses show 30%), reselects an
        /// option through SetInfo, and closes the panel when AllAddTimes reaches MaxdiamCount +
        /// MaxgoldCount, e.g. 5 + 5 = 10.
        /// </summary>
        private void UpdateEnergyHandler(object sender, int type)
        {
            if (((MapParser.Instance.MapVo.type == 2) && (MapParser.Instance.MapVo.subtype == 0x13)) && (type == Singleton<FiveRefineMode>.Instance.UPDATE_ADDINFO))
            {
                this.SetCountInfo();
                if (Singleton<DailyDungeonMode>.Instance.AllAddTimes > 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("DailyCopyGuWuView_100") + (Singleton<DailyDungeonMode>.Instance.AllAddTimes * 10) + "%", MessageManager.ShowType.NORMAL, 0, null, null);
                    this.SetInfo();
                    if (Singleton<DailyDungeonMode>.Instance.AllAddTimes == (Singleton<DailyDungeonMode>.Instance.MaxdiamCount + Singleton<DailyDungeonMode>.Instance.MaxgoldCount))
                    {
                        if (Singleton<DailyCopyGuWuView>.Instance.IsOpened)
                        {
                            Singleton<DailyCopyGuWuView>.Instance.CloseView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes one of two paths by map. On a map that is neither type 5 nor a team hook copy,
        /// code 7 only closes the panel. On the listed subtypes or a team hook copy, only code 5
        /// sent by the DailyDungeonMode instance counts. It runs the same refresh, message,
        /// reselect and close-when-spent steps as UpdateEnergyHandler, with a different message
        /// key.
        /// </summary>
        private void UpdateGuwuInfo(object sender, int code)
        {
            if ((MapParser.Instance.MapVo.type != 5) && !MapParser.Instance.IsTeamHookCopy)
            {
                if (code == 7)
                {
                    if (this.IsOpened)
                    {
                        base.CloseView();
                    }
                }
            }
            else if ((((MapParser.Instance.MapVo.subtype == 0x15) || (MapParser.Instance.MapVo.subtype == 20)) || ((MapParser.Instance.MapVo.subtype == 0x19) || (MapParser.Instance.MapVo.subtype == 0x1a))) || ((((MapParser.Instance.MapVo.subtype == 0x1b) || (MapParser.Instance.MapVo.subtype == 0x1c)) || (((MapParser.Instance.MapVo.subtype == 0x1d) || (MapParser.Instance.MapVo.subtype == 30)) || ((MapParser.Instance.MapVo.subtype == 0x1f) || (MapParser.Instance.MapVo.subtype == 0x20)))) || MapParser.Instance.IsTeamHookCopy))
            {
                if ((sender == Singleton<DailyDungeonMode>.Instance) && (code == 5))
                {
                    this.SetCountInfo();
                    if (Singleton<DailyDungeonMode>.Instance.AllAddTimes > 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("DailyCopyGuWuView_200") + (Singleton<DailyDungeonMode>.Instance.AllAddTimes * 10) + "%", MessageManager.ShowType.NORMAL, 0, null, null);
                        this.SetInfo();
                        // Every use is spent when the total equals both maxima combined; the panel
                        // is closed only if it is open.
                        if (Singleton<DailyDungeonMode>.Instance.AllAddTimes == (Singleton<DailyDungeonMode>.Instance.MaxdiamCount + Singleton<DailyDungeonMode>.Instance.MaxgoldCount))
                        {
                            if (Singleton<DailyCopyGuWuView>.Instance.IsOpened)
                            {
                                Singleton<DailyCopyGuWuView>.Instance.CloseView();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preselects an option after the data changes. With the diamond toggle off, it picks gold
        /// while goldCount &lt; MaxgoldCount, and otherwise diamond while diamCount &lt;
        /// MaxdiamCount. With diamond on, it switches to gold once diamCount equals MaxdiamCount.
        /// Example: MaxgoldCount 5, goldCount 5 and diamCount 2 of 5 selects diamond. Each call
        /// first checks that the target checkmark is off, because the click handlers flip it and
        /// would otherwise clear the choice.
        /// </summary>
        private void SetInfo()
        {
            if (!this.DIAM_YES.gameObject.activeSelf)
            {
                if (Singleton<DailyDungeonMode>.Instance.goldCount < Singleton<DailyDungeonMode>.Instance.MaxgoldCount)
                {
                    if (!this.GOLD_YES.gameObject.activeSelf)
                    {
                        this.OnGoldClick(null);
                    }
                }
                else if ((Singleton<DailyDungeonMode>.Instance.diamCount < Singleton<DailyDungeonMode>.Instance.MaxdiamCount) && !this.DIAM_YES.gameObject.activeSelf)
                {
                    this.OnDiamClick(null);
                }
            }
            else if ((Singleton<DailyDungeonMode>.Instance.diamCount == Singleton<DailyDungeonMode>.Instance.MaxdiamCount) && !this.GOLD_YES.gameObject.activeSelf)
            {
                this.OnGoldClick(null);
            }
        }

        /// <summary>
        /// The order matters: SetViewInfo loads the prices RequstGuwu needs, then SetInfo picks a
        /// default, then SetCountInfo fills the labels.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.SetViewInfo();
            this.SetInfo();
            this.SetCountInfo();
        }

        /// <summary>
        /// Remaining uses are the maximum minus the uses made, so MaxgoldCount 5 with goldCount 2
        /// shows 3/5. The header shows AllAddTimes * 10 followed by a percent sign, e.g. 4 uses
        /// show 40%.
        /// </summary>
        private void SetCountInfo()
        {
            this.lbl_NowAtta.text = LanguageManager.GetWord("DailyCopyGuWuView_300") + (Singleton<DailyDungeonMode>.Instance.AllAddTimes * 10) + "%";
            this.Guwu_gold_count.text = (Singleton<DailyDungeonMode>.Instance.MaxgoldCount - Singleton<DailyDungeonMode>.Instance.goldCount) + "/" + Singleton<DailyDungeonMode>.Instance.MaxgoldCount;
            this.Guwu_diam_count.text = (Singleton<DailyDungeonMode>.Instance.MaxdiamCount - Singleton<DailyDungeonMode>.Instance.diamCount) + "/" + Singleton<DailyDungeonMode>.Instance.MaxdiamCount;
        }

        /// <summary>
        /// Picks the price record pair by map type and subtype: one pair for type 2 subtype 0x13,
        /// and one for each listed subtype of type 5. The labels show element 0 of the diam and
        /// gold arrays followed by a localized word. Any other map leaves both price fields and
        /// both cost labels as they were.
        /// </summary>
        private void SetViewInfo()
        {
            if (MapParser.Instance.MapVo.type == 2)
            {
                if (MapParser.Instance.MapVo.subtype == 0x13)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x132a);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x132b);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_400");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_500");
                }
            }
            else if (MapParser.Instance.MapVo.type == 5)
            {
                if (MapParser.Instance.MapVo.subtype == 0x15)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1328);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1329);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_600");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_700");
                }
                else if (MapParser.Instance.MapVo.subtype == 20)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1326);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1327);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_800");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_900");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x19)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x132e);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x132f);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_1000");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_1100");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x1a)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1330);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1331);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_1200");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_1300");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x1b)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1332);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1333);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_1400");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_1500");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x1c)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1334);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1335);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_1600");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_1700");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x1d)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1336);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1337);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_1800");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_1900");
                }
                else if (MapParser.Instance.MapVo.subtype == 30)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1338);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1339);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_2000");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_2100");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x1f)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x133a);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x133b);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_2200");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_2300");
                }
                else if (MapParser.Instance.MapVo.subtype == 0x20)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1343);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1344);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_2400");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_2500");
                }
                else if (MapParser.Instance.IsTeamHookCopy)
                {
                    this.goldprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x134c);
                    this.diamprice = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x134d);
                    this.Guwu_diam_cost.text = this.diamprice.diam[0] + LanguageManager.GetWord("DailyCopyGuWuView_2600");
                    this.Guwu_gold_cost.text = this.goldprice.gold[0] + LanguageManager.GetWord("DailyCopyGuWuView_2700");
                }
            }
        }

        /// <summary>
        /// Clears both checkmarks and AddType before closing, so no selection is left behind.
        /// </summary>
        private void CloseGuwuView(GameObject go)
        {
            NGUITools.SetActive(this.DIAM_YES, false);
            NGUITools.SetActive(this.GOLD_YES, false);
            this.AddType = 0;
            base.CloseView();
        }

        /// <summary>
        /// Works with OnDiamClick as a radio pair. The diamond checkmark is always cleared and the
        /// gold one flips, which sets AddType to 2 when turned on or 0 when turned off. SetInfo
        /// passes null, since the argument is not used.
        /// </summary>
        private void OnGoldClick(GameObject go)
        {
            NGUITools.SetActive(this.DIAM_YES, false);
            if (this.GOLD_YES.gameObject.activeSelf)
            {
                NGUITools.SetActive(this.GOLD_YES, false);
                this.AddType = 0;
            }
            else
            {
                this.AddType = 2;
                NGUITools.SetActive(this.GOLD_YES, true);
            }
        }

        /// <summary>
        /// Mirrors OnGoldClick: clears gold, flips diamond, and sets AddType to 1 or 0.
        /// </summary>
        private void OnDiamClick(GameObject go)
        {
            NGUITools.SetActive(this.GOLD_YES, false);
            if (this.DIAM_YES.gameObject.activeSelf)
            {
                NGUITools.SetActive(this.DIAM_YES, false);
                this.AddType = 0;
            }
            else
            {
                this.AddType = 1;
                NGUITools.SetActive(this.DIAM_YES, true);
            }
        }

        /// <summary>
        /// Checks the chosen option against the player's balance before AddType is sent to
        /// RequestGuWu.
        /// </summary>
        private void RequstGuwu(GameObject go)
        {
            if (this.AddType == 1)
            {
                // The diamond option is refused only when both diamond and bindingDiamond are
                // below the price, so either balance that covers it on its own lets the request
                // through. Example: with price 20, diamond 5 and bindingDiamond 30, the request
                // passes.
                if ((MeVo.instance.diamond < this.diamprice.diam[0]) && (MeVo.instance.bindingDiamond < this.diamprice.diam[0]))
                {
                    MessageManager.Show(LanguageManager.GetWord("DailyCopyGuWuView_2800"), MessageManager.ShowType.NORMAL, 0, null, null);
                    // After the notice, a confirm alert appears whose accept action closes all
                    // views and opens guide ID 0x29. The method returns without sending any
                    // request.
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ErrorCodeManager_100"), "BUY_VIGOUR", () => {
                        ViewManager.CloseAllView(false, null);
                        UIGuideConst.openByUIGuideID(0x29, null);
                    }, LanguageManager.GetWord("ErrorCodeManager_200"), null, LanguageManager.GetWord("ErrorCodeManager_300"));
                    return;
                }
            }
            else if ((this.AddType == 2) && (MeVo.instance.gold < this.goldprice.gold[0]))
            {
                // Gold has one balance to check; a shortage shows a notice and stops.
                MessageManager.Show(LanguageManager.GetWord("DailyCopyGuWuView_2900"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            // Control reaches this check only when no shortage notice was shown, so a nonzero
            // AddType is sent with RequestGuWu.
            if (this.AddType == 0)
            {
                // With nothing selected, only a notice is shown.
                MessageManager.Show(LanguageManager.GetWord("DailyCopyGuWuView_3000"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                Singleton<MapControl>.Instance.RequestGuWu(this.AddType);
            }
        }
    }
}
