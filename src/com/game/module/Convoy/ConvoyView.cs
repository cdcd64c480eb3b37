/*
 * Drives the convoy panel: four elf items built from the first four ConvoyVo configs, free or paid
 * refreshing, the call action on the fourth item, and starting a convoy. Button handlers only send
 * requests through ConvoyControl or open confirm dialogs. The display changes when ConvoyMode or
 * VIPModel raise dataUpdated, which DataUpdated routes by code to the update methods.
 * RegisterUpdateHandler and CancelUpdateHandler add and remove the same handlers, so they must
 * stay paired. updateRefreshCost fills the refresh cost fields that onBtnRefresh later reads, so
 * the cost is brought up to date before the refresh button is used.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.module.Convoy;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.module.Mall;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.Convoy
{
    class ConvoyView : BaseView<ConvoyView>
    {
        public override string url { get { return "UI/Convoy/ConvoyView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        public override bool IsShowMoney { get { return true; } }
        /// <summary>
        /// Also passed to RulesView, so the rule button shows the rules for this panel id.
        /// </summary>
        public override int panelID { get { return 181; } }

        /// <summary>
        /// Holds one ConvoyItem per child "items/0" to "items/3", in that order, so a child's name
        /// is also its index in this list.
        /// </summary>
        private List<ConvoyItem> list;

        private ConvoyItem curSelectItem;
        private UISprite iconCost;
        private UILabel labelFreeTimes;
        private UILabel labelNumCost;
        private UILabel labelRobLeft;
        private UILabel labelTimesLeft;
        private UILabel labelDouble;
        private UILabel labelElfName;
        private UIToggle togAutoBuy;
        private GameObject goNoFree;
        private GameObject goHasFree;
        private Button btnRefresh;
        private Button btnCall;
        private Button btnConvoy;

        /// <summary>
        /// Goods id and count needed for a paid refresh. updateRefreshCost sets them from
        /// ConvoyMode.GetRefreshCost and onBtnRefresh reads them.
        /// </summary>
        private uint refreshGoodsId;
        private uint refreshGoodsNum;

        private float labelElfNamePosX;

        protected override void Init()
        {
            base.Init();
            list = new List<ConvoyItem>();
            List<ConvoyVo> configs = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();
            // Exactly four items are built and configs[i] is read by index, so the ConvoyVo list
            // must hold at least four entries or the indexer throws.
            for (int i = 0; i < 4; i++)
            {
                ConvoyItem item = new ConvoyItem(FindChild("items/" + i));
                item.SetData(configs[i]);
                list.Add(item);
            }

            labelElfName = FindInChild<UILabel>("items/3/name");
            labelElfNamePosX = labelElfName.transform.localPosition.x;
            iconCost = FindInChild<UISprite>("noFree/iconCost");
            labelNumCost = FindInChild<UILabel>("noFree/numCost");
            togAutoBuy = FindInChild<UIToggle>("noFree/autoBuy");
            btnRefresh = FindInChild<Button>("btnRefresh");
            labelRobLeft = FindInChild<UILabel>("robLeft");
            labelTimesLeft = FindInChild<UILabel>("timesLeft");
            labelDouble = FindInChild<UILabel>("timeDouble");
            labelDouble.text = ConvoyMode.DOUBLE_TIME;
            labelFreeTimes = FindInChild<UILabel>("hasFree/freeTimes");

            goNoFree = FindChild("noFree");
            // Both cost panels start hidden, and updateFreeTimes later shows exactly one of them.
            goNoFree.SetActive(false);
            goHasFree = FindChild("hasFree");
            goHasFree.SetActive(false);

            btnRefresh = FindInChild<Button>("btnRefresh");
            btnRefresh.onClick = onBtnRefresh;

            btnConvoy = FindInChild<Button>("btnConvoy");
            btnConvoy.onClick = onBtnConvoy;

            btnCall = FindInChild<Button>("items/3/btnCall");
            btnCall.SetActive(true);
            btnCall.onClick = onBtnCall;
            // In TW_CHECK mode the call button is hidden, but updateConvoyTimes still sets its
            // isEnabled.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btnCall.SetActive(false);
            }
            FindInChild<Button>("btnClose").onClick = delegate { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate {
                RulesView.instance.ShowWindow(panelID);
            };
        }

        private void onBtnConvoy(GameObject go)
        {
            uint id = Singleton<ConvoyMode>.Instance.GetConvoyMap(MeVo.instance.Level);
            // An id of 0 selects a fixed word instead of a map name, so GetMapVo is only called
            // with a nonzero id.
            string map = id == 0 ? LanguageManager.GetWord("ConvoyView_300") : BaseDataMgr.instance.GetMapVo(id).name;
            // The convoy request and the local SetIsConvoy flag run only after the player confirms
            // the dialog.
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("ConvoyView_400"), map), "CONVOY_CONVOY", delegate {
                Singleton<ConvoyControl>.Instance.Convoy();
                Singleton<ConvoyMode>.Instance.SetIsConvoy(true);
            });
        }

        private void onBtnRefresh(GameObject go)
        {
            if (Singleton<ConvoyMode>.Instance.FreeTimes > 0)//免费刷新次数大于0
            {
                Singleton<ConvoyControl>.Instance.Refresh(false);//不自动购买刷新
            }
            else
            {
                // With no free refresh left there are three cases. If the player is short of goods
                // and auto-buy is off, the guide to get the item opens and nothing is sent. If the
                // player is short and auto-buy is on, the refresh is sent from the mall auto-buy
                // callback. Otherwise the refresh is sent at once. Example: refreshGoodsNum 2, bag
                // count 1, auto-buy off opens the guide view.
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(refreshGoodsId);
                if (count < refreshGoodsNum && !togAutoBuy.value)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(refreshGoodsId);
                    return;
                }
                else if (togAutoBuy.value && count < refreshGoodsNum)//勾选了自动购买按钮
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(refreshGoodsId, "CONVOY_ITEM", true, delegate
                    {
                        // togAutoBuy.value is read when the callback runs, not when the dialog
                        // opens.
                        Singleton<ConvoyControl>.Instance.Refresh(togAutoBuy.value);
                    }, null);
                }
                else
                {
                    Singleton<ConvoyControl>.Instance.Refresh(togAutoBuy.value);
                }
            }
        }

        private void onBtnCall(GameObject go)
        {
            // The player's VIP level must reach the lowest grade returned for this key. Below it,
            // a message naming that grade is shown and no request is sent.
            int grade = BaseDataMgr.instance.GetVIPLowestGrade(32);
            if (MeVo.instance.vip < grade)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyView_500"), grade));
                return;
            }
            SysPriceVo extraCallVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(uint.Parse("4730"));
            List< ConvoyVo> convoyList = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();
            // The dialog shows the first diam entry of that price record and the name of the last
            // ConvoyVo in config order.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ConvoyView_100"), extraCallVo.diam[0], convoyList.Last().name), "OK_CANCEL",
                () => { Singleton<ConvoyControl>.Instance.Call(); }, NGUIText.Alignment.Automatic);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Both models feed the same DataUpdated, which tells them apart by comparing sender.
            Singleton<ConvoyMode>.Instance.dataUpdated += DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ConvoyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // updateAll fills every ConvoyMode-driven part as the view opens, so a correct first
            // display does not depend on receiving code 0.
            updateAll();
            updateBtnCall();
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<ConvoyMode>.Instance)
            {
                switch (code)
                {
                    case 0://Convoy打开Ui
                        updateAll();
                        break;
                    case 2://免费刷新次数事件
                        updateFreeTimes();
                        break;
                    case 3://Convoy选择精灵
                        updateElf();
                        updateRefreshCost();
                        break;
                    case 4://Convoy次数事件
                        updateConvoyTimes();
                        break;
                    case 7://Convoy打开结果界面
                        CloseView();
                        break;
                }
            }
            else if (sender == Singleton<VIPModel>.Instance)
            {
                // Only code 1 from VIPModel reaches updateBtnCall; other VIP codes are ignored.
                if (code == 1)
                    updateBtnCall();
            }
        }

        private void onItemClick(GameObject go)
        {
            if (curSelectItem != null)
            {
                curSelectItem.SetSelect(false);
            }
            // go.name is the item's child name, "0" to "3", parsed as the list index. A name that
            // is not a number makes byte.Parse throw a FormatException.
            curSelectItem = list[byte.Parse(go.name)];
            curSelectItem.SetSelect(true);
        }

        private void updateAll()
        {
            // Refreshes every ConvoyMode-driven section. updateRefreshCost runs before updateElf,
            // and both only read model state, so their order does not change the result.
            updateConvoyTimes();
            updateFreeTimes();
            updateRefreshCost();
            updateRobTimes();
            updateElf();
        }

        private void updateBtnCall()
        {
        }

        private void updateFreeTimes()
        {
            if (Singleton<ConvoyMode>.Instance.FreeTimes > 0)
            {
                goHasFree.SetActive(true);
                goNoFree.SetActive(false);
                labelFreeTimes.text = Singleton<ConvoyMode>.Instance.FreeTimes.ToString();
            }
            else
            {
                goHasFree.SetActive(false);
                goNoFree.SetActive(true);
            }
        }

        private void updateConvoyTimes()
        {
            labelTimesLeft.text = Singleton<ConvoyMode>.Instance.ConvoyTimesLeft.ToString();
            // Zero convoy times left disables call, convoy and refresh together, and any positive
            // count enables all three.
            bool isEnabled = Singleton<ConvoyMode>.Instance.ConvoyTimesLeft > 0;
            btnCall.isEnabled = isEnabled;
            btnConvoy.isEnabled = isEnabled;
            btnRefresh.isEnabled = isEnabled;
        }

        private void updateRobTimes()
        {
            labelRobLeft.text = Singleton<ConvoyMode>.Instance.RobTimesLeft.ToString();
        }

        private void updateElf()
        {
            bool found = false;
            // Selects the item whose config id equals ConvoyMode.Elf. If no item matches, for
            // example when the id is not one of the four configs, the first item is selected
            // instead.
            foreach (ConvoyItem item in list)
            {
                if (item.Data.id == Singleton<ConvoyMode>.Instance.Elf)
                {
                    onItemClick(item.Go);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                onItemClick(list[0].Go);
            }
        }

        private void updateRefreshCost()
        {
            // arr[0] is the goods id and arr[1] the count needed, so the array must hold at least
            // two entries.
            uint[] arr = Singleton<ConvoyMode>.Instance.GetRefreshCost();
            refreshGoodsId = arr[0];
            refreshGoodsNum = arr[1];
            iconCost.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            iconCost.spriteName = refreshGoodsId.ToString();
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(refreshGoodsId);
            string costText = count + "/" + refreshGoodsNum;
            // Shows "have/need", for example 1/2. One color code is used when the bag holds fewer
            // than needed, the other when it holds enough.
            labelNumCost.text = count < refreshGoodsNum ? ColorUtils.GetColorText("[ee0001]", costText) : ColorUtils.GetColorText("[ffffff]", costText);
        }

        public override void Clear()
        {
            base.Clear();
            // After Clear, list is null, and the update methods that index or iterate it depend on
            // Init rebuilding it.
            if (list != null)
            {
                list.Clear();
                list = null;
            }
            curSelectItem = null;
        }
    }
}
