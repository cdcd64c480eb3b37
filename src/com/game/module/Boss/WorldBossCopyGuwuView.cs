/*
 * A dialog where the player buys world boss boosts with gold or diamonds. Two toggle buttons are
 * mutually exclusive; the choice is held both in AddType and in which checkmark is active. Confirm
 * passes AddType to BossMode.GuWu. While the handler is registered, each boost update from
 * BossMode refreshes the remaining-use labels and the total bonus. It also preselects an option
 * that still has uses, and closes the view once every gold and diamond use is spent.
 */
using System.Reflection;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Copy;
using com.game.module.fight.arpg;
using com.game.module.fight;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.consts;
using com.game;
using com.net.interfaces;
using Proto;
using com.game.data;
using com.game.Public.Message;
using Com.Game.Module.Boss;

namespace Com.Game.Module.Boss
{
    public class WorldBossCopyGuwuView : BaseView<WorldBossCopyGuwuView>
    {
        public override string url
        {
            get
            {
                return "UI/Boss/WorldBossCopyGuwuView.assetbundle";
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
        /// 关闭按钮
        /// </summary>
        private Button Guwu_Default;

        /// <summary>
        /// 确定按钮
        /// </summary>
        private Button Guwu_Sure;

        /// <summary>
        /// X按钮
        /// </summary>
        private Button Guwu_Close;

        /// <summary>
        /// 金币按钮
        /// </summary>
        private Button Guwu_Tog_Gold;

        /// <summary>
        /// 钻石按钮
        /// </summary>
        private Button Guwu_Tog_Diam;

        /// <summary>
        /// The active state of these checkmarks is the selection that SetInfo and the click
        /// handlers read.
        /// </summary>
        private UISprite GOLD_YES;

        private UISprite DIAM_YES;
        private UILabel Guwu_gold_cost;
        private UILabel Guwu_diam_cost;
        private UILabel Guwu_gold_count;
        private UILabel Guwu_diam_count;
        private UILabel lbl_NowAtta;

        /// <summary>
        /// 0:none,1:diam,2:gold
        /// </summary>
        private byte AddType;


        public WorldBossCopyGuwuView()
        {
        }

        protected override void Init()
        {
            Guwu_Close = NGUITools.FindInChild<Button>(this.gameObject, "btn_close");
            Guwu_Close.onClick = CloseGuwuView;
            Guwu_Default = NGUITools.FindInChild<Button>(this.gameObject, "btn_quxiao");
            Guwu_Default.onClick = CloseGuwuView;
            Guwu_Sure = NGUITools.FindInChild<Button>(this.gameObject, "btn_queding");
            Guwu_Sure.onClick = RequstGuwu;
            Guwu_Tog_Diam = NGUITools.FindInChild<Button>(this.gameObject, "diamAdd");
            Guwu_Tog_Gold = NGUITools.FindInChild<Button>(this.gameObject, "goldAdd");
            GOLD_YES = NGUITools.FindInChild<UISprite>(Guwu_Tog_Gold.gameObject, "checkmark");
            DIAM_YES = NGUITools.FindInChild<UISprite>(Guwu_Tog_Diam.gameObject, "checkmark");
            lbl_NowAtta = FindInChild<UILabel>("desc/Label");
            // Both checkmarks start hidden, which matches AddType 0.
            NGUITools.SetActive(GOLD_YES, false);
            NGUITools.SetActive(DIAM_YES, false);
            Guwu_gold_cost = NGUITools.FindInChild<UILabel>(Guwu_Tog_Gold.gameObject, "Cost");
            Guwu_diam_cost = NGUITools.FindInChild<UILabel>(Guwu_Tog_Diam.gameObject, "Cost");
            Guwu_gold_count = NGUITools.FindInChild<UILabel>(Guwu_Tog_Gold.gameObject, "Count");
            Guwu_diam_count = NGUITools.FindInChild<UILabel>(Guwu_Tog_Diam.gameObject, "Count");
            Guwu_Tog_Diam.onClick = OnDiamClick;
            Guwu_Tog_Gold.onClick = OnGoldClick;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += this.UpdateGuwuInfo;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= this.UpdateGuwuInfo;
        }

        private void UpdateGuwuInfo(object sender, int code)
        {
            // Only BossMode's own boost update code is handled; other updates from the same event
            // are ignored.
            if (sender == Singleton<BossMode>.Instance && code == Singleton<BossMode>.Instance.UPDATE_BOSS_GUWU)
            {
                SetCountInfo();
                if (Singleton<BossMode>.Instance.AllAddTimes > 0)
                {
                    // Each boost is shown as 10%; e.g. AllAddTimes 3 shows 30%.
                    MessageManager.Show(LanguageManager.GetWord("WorldBossCopyGuwuView_100") + Singleton<BossMode>.Instance.AllAddTimes * 10 + "%");
                    SetInfo();
                    // Reaching the combined gold and diamond maximum means no uses remain, so the
                    // dialog closes.
                    if (Singleton<BossMode>.Instance.AllAddTimes == BossMode.MaxdiamCount + BossMode.MaxgoldCount)
                    {
                        if (Singleton<WorldBossCopyGuwuView>.Instance.IsOpened)
                            Singleton<WorldBossCopyGuwuView>.Instance.CloseView();
                    }
                }
            }
        }

        private void SetInfo()
        {
            // With diamond unselected, gold is preferred while gold uses remain, otherwise
            // diamond. With diamond selected and its uses used up, selection moves to gold. The
            // activeSelf checks matter because calling a click handler on an already active option
            // would clear it.
            if (!DIAM_YES.gameObject.activeSelf)
            {
                if (Singleton<BossMode>.Instance.goldCount < BossMode.MaxgoldCount)
                {
                    if (!GOLD_YES.gameObject.activeSelf)
                        OnGoldClick(null);
                }
                else if (Singleton<BossMode>.Instance.diamCount < BossMode.MaxdiamCount)
                {
                    if (!DIAM_YES.gameObject.activeSelf)
                        OnDiamClick(null);
                }
            }
            else
            {
                if (Singleton<BossMode>.Instance.diamCount == BossMode.MaxdiamCount)
                {
                    if (!GOLD_YES.gameObject.activeSelf)
                        OnGoldClick(null);
                }
            }

        }

        protected override void HandleAfterOpenView()
        {
            // Prices are filled first, then the default selection, then the counts.
            SetViewInfo();
            SetInfo();
            SetCountInfo();
        }

        private void SetCountInfo()
        {
            lbl_NowAtta.text = LanguageManager.GetWord("WorldBossCopyGuwuView_200") + Singleton<BossMode>.Instance.AllAddTimes * 10 + "%";
            // goldCount and diamCount are used uses, so the label shows the remainder; e.g. max 5
            // with 2 used shows "3/5".
            Guwu_gold_count.text = (BossMode.MaxgoldCount - Singleton<BossMode>.Instance.goldCount) + "/" + BossMode.MaxgoldCount;
            Guwu_diam_count.text = (BossMode.MaxdiamCount - Singleton<BossMode>.Instance.diamCount) + "/" + BossMode.MaxdiamCount;
        }

        private void SetViewInfo()
        {
            // Both labels use the first element of the diam array of their price entry: 4908 for
            // the gold label and 4909 for the diamond label.
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4908u);
            SysPriceVo Diampriceco = BaseDataMgr.instance.GetDataById<SysPriceVo>(4909u);
            Guwu_diam_cost.text = Diampriceco.diam[0] + LanguageManager.GetWord("WorldBossCopyGuwuView_300");
            Guwu_gold_cost.text = priceVo.diam[0] + LanguageManager.GetWord("WorldBossCopyGuwuView_400");
        }

        private void CloseGuwuView(GameObject go)
        {
            // Closing clears the selection, so the next open starts with none and SetInfo picks
            // again.
            NGUITools.SetActive(DIAM_YES, false);
            NGUITools.SetActive(GOLD_YES, false);
            AddType = 0;
            base.CloseView();
        }

        private void OnGoldClick(GameObject go)
        {
            // Clearing the other checkmark first keeps at most one option selected. Clicking an
            // already selected option turns it off and resets AddType to 0.
            NGUITools.SetActive(DIAM_YES, false);
            if (GOLD_YES.gameObject.activeSelf)
            {
                NGUITools.SetActive(GOLD_YES, false);
                AddType = 0;
                return;
            }
            AddType = 2;
            NGUITools.SetActive(GOLD_YES, true);
        }

        private void OnDiamClick(GameObject go)
        {
            NGUITools.SetActive(GOLD_YES, false);
            if (DIAM_YES.gameObject.activeSelf)
            {
                NGUITools.SetActive(DIAM_YES, false);
                AddType = 0;
                return;
            }
            AddType = 1;
            NGUITools.SetActive(DIAM_YES, true);
        }

        private void RequstGuwu(GameObject go)
        {
            // With nothing selected, a prompt is shown and no request is sent.
            if (AddType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("WorldBossCopyGuwuView_500"));
                return;
            }
            Singleton<BossMode>.Instance.GuWu(AddType);
        }
    }

}
