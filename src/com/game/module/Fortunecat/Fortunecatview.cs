/*
 * Runs the lucky-cat screen, which switches between a diamond sub-view and a gold sub-view with
 * two toggles and shows a popup about adding draw times. Init binds both sub-views to child
 * objects and closes them. It then sets the starting toggle, whose handler opens the chosen
 * sub-view only if its open-level check passes. OpenView stores the requested tab before the base
 * open. Opening and closing send paired CLOSE_MODE and SHOW_MODE updates to GoodsMode, and Destroy
 * tears down both sub-views before the base view.
 */
using UnityEngine;
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using com.game;
using Proto;
using com.game.vo;
using PCustomDataType;
using com.game.module;
using com.game.module.test;
using Com.Game;
using Com.Game.Module.Role;
using XLua;

namespace com.game.module.Fortunecat
{
    [Hotfix]
    public class Fortunecatview : BaseView<Fortunecatview>
    {
        private UIToggle tog_diam;
        private UIToggle tog_gold;

        public GameObject tips;
        public GameObject zhuanshi;

        private UILabel title;

        #region 添加次数

        private GameObject AddTimeTipsGo;
        private GameObject CurGo;
        private UILabel CurGetCount;
        private GameObject CurVipGo;


        private GameObject NextGo;
        private UILabel NextGetCount;
        private GameObject NextVipGo;

        private GameObject jiantou;

        private Button closeTimeTips;
        private Button btn_quxiao;
        private Button btn_queding;

        private Button AddTimeBtn;
        private UILabel TimeValue;

        #endregion

        private UIToggle lasttog;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }


        public override bool waiting
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Fortunecat/Fortunecatview.assetbundle"; }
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
            FindInChild<Button>("btn_close").onClick = delegate
            {
                CloseView();
            };
            title = FindInChild<UILabel>("title/txt");
            tips = FindChild("tips");

            zhuanshi = FindChild("fun/zhuangshi");

            tog_diam = FindInChild<UIToggle>("fun/ckb_diam");
            tog_gold = FindInChild<UIToggle>("fun/ckb_gold");


            bool showDiam = Singleton<FortunecatMode>.Instance.IsOpenDiam;
            // The diamond toggle is hidden when that mode is not open, and the decoration moves to
            // fit.
            tog_diam.SetActive(showDiam);
            UpdatePosition(showDiam);

            // The handlers and sub-view objects are set before any toggle value changes below.
            // Setting a value raises OnTogChange, which opens a sub-view.
            tog_diam.onStateChange = tog_gold.onStateChange = OnTogChange;

            Singleton<FortunecatDiamView>.Instance.gameObject = FindChild("diam");
            Singleton<FortunecatDiamView>.Instance.CloseView();

            Singleton<FortunecatGoldView>.Instance.gameObject = FindChild("gold");
            Singleton<FortunecatGoldView>.Instance.CloseView();

            // Starting tab: gold when gold was requested and is open; otherwise diamond if it is
            // open; otherwise gold.
            if (m_openType == SubType.Gold && Singleton<FortunecatMode>.Instance.IsOpenGold)
            {
                tog_gold.value = true;
            }
            else
            {
                if (Singleton<FortunecatMode>.Instance.IsOpenDiam)
                {
                    tog_diam.value = true;
                }
                else
                {
                    tog_gold.value = true;
                }
            }

            #region 添加次数回调

            AddTimeTipsGo = FindChild("gold/AddTimeTips");
            CurGo = AddTimeTipsGo.FindChild("tanchuang1/Cur");
            CurGetCount = CurGo.FindInChild<UILabel>("getCount");
            CurVipGo = CurGo.FindChild("btn_vip");

            NextGo = AddTimeTipsGo.FindChild("tanchuang1/Next");
            NextGetCount = NextGo.FindInChild<UILabel>("getCount");
            NextVipGo = NextGo.FindChild("btn_vip");

            jiantou = AddTimeTipsGo.FindChild("tanchuang1/jiantou");

            closeTimeTips = AddTimeTipsGo.FindInChild<Button>("tanchuang1/btn_close");
            btn_quxiao = AddTimeTipsGo.FindInChild<Button>("tanchuang1/btn_quxiao");
            btn_queding = AddTimeTipsGo.FindInChild<Button>("tanchuang1/btn_queding");

            closeTimeTips.onClick = delegate(GameObject e) { AddTimeTipsGo.SetActive(false); };
            btn_quxiao.onClick = delegate(GameObject e) { AddTimeTipsGo.SetActive(false); };
            // Confirm opens the mall's pay page and hides the popup; close and cancel only hide
            // it.
            btn_queding.onClick = delegate(GameObject c)
            {
                Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                AddTimeTipsGo.SetActive(false);
            };

            AddTimeBtn = FindInChild<Button>("gold/choujiang/Times/btn_add_times");
            TimeValue = FindInChild<UILabel>("gold/choujiang/Times/Value");

            AddTimeBtn.onClick = delegate(GameObject o)
            {
                OpenAddTimeTips();
            };

            AddTimeTipsGo.SetActive(false);

            #endregion
        }

        /// <summary>
        /// Called both when a toggle turns on and when it turns off; only the toggle turning on
        /// acts, and UIToggle.current tells which one it is. If the diamond panel fails its open
        /// check, selecting gold raises this handler again for gold. When the gold check fails, no
        /// sub-view is opened or closed here.
        /// </summary>
        public void OnTogChange(bool s)
        {
            if (s == false)
            {
                return;
            }
            if (UIToggle.current == tog_diam)
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<FortunecatDiamView>.Instance.panelID, false))
                {
                    title.text = LanguageManager.GetWord("Fortunecatview_100");
                    Singleton<FortunecatDiamView>.Instance.OpenView();
                    Singleton<FortunecatGoldView>.Instance.CloseView();
                }
                else
                {
                    tog_gold.value = true;
                }
            }
            else if (UIToggle.current == tog_gold)
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<FortunecatGoldView>.Instance.panelID, false))
                {
                    title.text = LanguageManager.GetWord("Fortunecatview_200");
                    Singleton<FortunecatGoldView>.Instance.OpenView();
                    Singleton<FortunecatDiamView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// The y offset is -154 with the diamond toggle shown, and -154 + 78 = -76 without it.
        /// </summary>
        private void UpdatePosition(bool showDiam)
        {
            int positon = -154;

            if (!showDiam)
            {
                positon += 78;
            }

            zhuanshi.transform.localPosition = new Vector3(1, positon);
        }

        protected override void HandleAfterOpenView()
        {
            // CLOSE_MODE is sent on open and SHOW_MODE before close, so the two always come as a
            // pair. isFirstOpen is cleared after the view opens.
            Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.CLOSE_MODE);

            Singleton<FortunecatMode>.Instance.isFirstOpen = false;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.SHOW_MODE);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FortunecatMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
        }

        /// <summary>
        /// Both sub-views are closed, cleared and destroyed before base.Destroy.
        /// </summary>
        public override void Destroy()
        {
            Singleton<FortunecatGoldView>.Instance.CloseView();
            Singleton<FortunecatGoldView>.Instance.Clear();
            Singleton<FortunecatGoldView>.Instance.Destroy();
            Singleton<FortunecatDiamView>.Instance.CloseView();
            Singleton<FortunecatDiamView>.Instance.Clear();
            Singleton<FortunecatDiamView>.Instance.Destroy();
            base.Destroy();
        }

        /// <summary>
        /// Hides the base SubType. Gold is 0, so it is both the enum default and OpenView's default
        /// argument.
        /// </summary>
        public new enum SubType
        {
            Diam = 1,
            Gold = 0,
        }

        private SubType m_openType;

        /// <summary>
        /// The type is stored before base.OpenView because Init reads m_openType to choose the
        /// starting tab.
        /// </summary>
        public void OpenView(SubType type = SubType.Gold)
        {
            this.m_openType = type;
            base.OpenView();
        }

        private void OpenAddTimeTips()
        {
            AddTimeTipsGo.SetActive(true);
            UpdateAddTimeTips();
        }

        private void UpdateAddTimeTips()
        {
            // Uses the first entry of m_LuckyGoldLoglist; a null entry hides the popup again.
            PGoldRoulette info = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];

            if (info == null)
            {
                AddTimeTipsGo.SetActive(false);
                return;
            }


            if (info != null)
            {
                UpdateVipSpriteByVIPLevel(CurVipGo);
                // When nextMaxTimes is zero, confirm is disabled and the current panel moves to
                // (94, -23, 0). The next panel and the arrow are hidden, and the current panel
                // shows a fixed text. Otherwise both panels show their max times, and the next
                // panel uses VIP level plus one.
                if (info.nextMaxTimes == 0)
                {
                    btn_queding.isEnabled = false;
                    CurGo.transform.localPosition = new Vector3(94, -23, 0);

                    CurGetCount.text = LanguageManager.GetWord("Fortunecatview_300");
                    NextGo.SetActive(false);
                    jiantou.SetActive(false);
                }
                else
                {
                    UpdateVipSpriteByVIPLevel(NextVipGo, true);
                    CurGetCount.text = String.Format(LanguageManager.GetWord("Fortunecatview_400"), info.curMaxTimes);
                    NextGetCount.text = String.Format(LanguageManager.GetWord("Fortunecatview_500"), info.nextMaxTimes);
                }
            }
        }

        /// <summary>
        /// The sprite suffix is level / 5 + 1 in integer division. VIP 7 gives 7 / 5 + 1 = 2; with
        /// isNext, VIP 9 becomes 10 and gives 3. The label shows the level itself.
        /// </summary>
        private void UpdateVipSpriteByVIPLevel(GameObject go, bool isNext = false)
        {
            go.FindChild("background").GetComponent<UISprite>().spriteName = "VIP_background" +
                                                                             ((isNext ? MeVo.instance.vip + 1 : MeVo.instance.vip) / 5 + 1);
            go.FindChild("hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" +
                                                                             ((isNext ? MeVo.instance.vip + 1 : MeVo.instance.vip) / 5 + 1);
            int t = (int)(isNext ? MeVo.instance.vip + 1 : MeVo.instance.vip);
            go.FindChild("Label").GetComponent<UILabel>().text = t.ToString();
        }
    }
}
