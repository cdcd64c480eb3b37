/*
 * Runs the main auction window, which hosts a buy tab and a sell tab driven by the SubBuyView and
 * SubSellView singletons. On opening it asks AuctionControl for screening data, sell ids,
 * attention info and the buy limit, and shows a waiting view. DataUpdated sets one flag per reply
 * code. Once all four flags are set, it reveals the window, closes the waiting view, stops
 * listening to dataUpdated, opens the sell popup for an item passed in, and runs a guide script on
 * first use. The two OpenView overloads choose the starting tab, and Clear resets the flags so the
 * next open waits again.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.module.Guide;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionView : BaseView<AuctionView>
    {
        UIToggle toggleBuy;
        UIToggle toggleSell;
        Button psw;
        /// <summary>
        /// These four flags gate revealing the window; DataUpdated sets them and Clear resets them.
        /// </summary>
        bool isGetScreening;
        bool isGetSellId;
        bool isGetAttention;
        bool isGetAuctionInfo;
        /// <summary>
        /// Category index handed to SubBuyView; replaced by SubBuyView.curType when that is
        /// nonzero.
        /// </summary>
        byte typeIndex = 1;
        byte m_OpenType = 1;
        /// <summary>
        /// Item passed through the goods overload; both are zeroed once its sell popup opens, so it
        /// opens only once.
        /// </summary>
        uint m_GoodId;
        uint m_ID;
        public AuctionView()
        {

        }
        public override string url
        {
            get { return "UI/Auction/AuctionView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney { get { return true; } }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };

            psw = FindInChild<Button>("psw");
            psw.onClick = setPsw;

            toggleBuy = FindInChild<UIToggle>("toggles/buy");
            toggleBuy.onStateChange = onToggleBuy;

            toggleSell = FindInChild<UIToggle>("toggles/sell");
            toggleSell.onStateChange = onToggleSell;

            // Binding the sub views to these children makes their OpenView and CloseView act on
            // parts of this window.
            Singleton<SubBuyView>.Instance.gameObject = FindChild("buyView");
            Singleton<SubSellView>.Instance.gameObject = FindChild("sellView");
        }

        void setPsw(GameObject go)
        {
            Singleton<AuctionControl>.Instance.requestPswInfo(requestPswInfoCallBack);
        }

        /// <summary>
        /// Opens the change view if a password is already set, otherwise the setting view.
        /// </summary>
        void requestPswInfoCallBack()
        {
            if (Singleton<AuctionMode>.Instance.isSetPsw)
            {
                Singleton<AuctionPswChange>.Instance.OpenView();
            }
            else
            {
                Singleton<AuctionPasswordSetting>.Instance.OpenView();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            // Both sub views are closed before this window closes.
            Singleton<SubBuyView>.Instance.CloseView();
            Singleton<SubSellView>.Instance.CloseView();
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                switch (code)
                {
                    case 6:
                        isGetSellId = true;
                        break;
                    case 5:
                        isGetScreening = true;
                        break;
                    case 3:
                        isGetAttention = true;

                        // With no attention entries, SubBuyView fetches default info for typeIndex
                        // and isGetAuctionInfo waits for a later code 0; otherwise the attention
                        // list counts as the auction info.
                        if (Singleton<AuctionMode>.Instance.listAttention.Count <= 0)
                        {
                            Singleton<SubBuyView>.Instance.GetDefaultInfo(typeIndex);
                        }
                        else
                        {
                            isGetAuctionInfo = true;
                        }
                        break;
                    case 0:
                        isGetAuctionInfo = true;
                        break;
                }
            }


            // For example, codes 5, 6 and 3 with a non-empty attention list are enough; with an
            // empty list, code 0 is also needed.
            if (isGetScreening && isGetSellId && isGetAttention && isGetAuctionInfo)
            {
                // The sell popup opens only when the sell tab is active and both ids are nonzero.
                if (toggleSell.value && m_GoodId != 0 && m_ID != 0)
                {
                    Singleton<AuctionSellView>.Instance.Open(m_GoodId, m_ID, AuctionMode.Opr.On);
                    m_ID = m_GoodId = 0;
                }

                gameObject.SetActive(true);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();


                // Dropping the handler here means later dataUpdated events do not re-run the
                // reveal while the window stays open.
                Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;

                // This local flag makes guide script 182 start only once.
                if (!LocalVarManager.GetBool("GUIDE_AUTION"))
                {
                    LocalVarManager.SetBool("GUIDE_AUTION", true);
                    GuideScriptManager.Instance.BeginScript(182);
                }
            }
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 10 carries a SearchVo, which is passed to SubBuyView and may switch to the buy
            // tab.
            if (sender == Singleton<AuctionMode>.Instance && code == 10)
            {
                var searchVo = param as SearchVo;
                Singleton<SubBuyView>.Instance.updateSearch(searchVo);
                updateTag(searchVo);
            }
        }

        void updateTag(SearchVo searchVo)
        {
            var tag = (AuctionMode.Tag)searchVo.tag;
            if (tag == AuctionMode.Tag.Buy)
            {
                toggleBuy.value = true;
            }

            // The buy view is put in search mode whatever the tag was.
            Singleton<SubBuyView>.Instance.opr = SubBuyView.Opr.Search;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<AuctionControl>.Instance.GetScreening();
            Singleton<AuctionControl>.Instance.GetSellIds();
            Singleton<AuctionControl>.Instance.GetAttentionInfo();
            Singleton<AuctionControl>.Instance.GetBuyLimit();
            // The window stays hidden until the replies arrive, unless sell ids and screening were
            // already flagged.
            if (!isGetSellId && !isGetScreening)
            {
                gameObject.SetActive(false);
            }
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();

            var local = gameObject.transform.localPosition;
            local.y = -20;
            gameObject.transform.localPosition = local;

            // Refreshes password info with no callback, so no password view opens.
            Singleton<AuctionControl>.Instance.requestPswInfo(null);

            // m_OpenType is set to 2 only by the goods overload; plain opens set it back to 1, so
            // they start on the buy tab.
            if (m_OpenType == 2)
            {
                toggleSell.value = true;
            }
            else
            {
                toggleBuy.value = true;
            }
        }

        void onToggleBuy(bool state)
        {
            if (state)
            {
                Singleton<SubBuyView>.Instance.SetTag(AuctionMode.Tag.Buy);
                // A category already chosen in SubBuyView takes priority over the index given at
                // open.
                if (Singleton<SubBuyView>.Instance.curType != 0)
                {
                    typeIndex = Singleton<SubBuyView>.Instance.curType;
                }
                Singleton<SubBuyView>.Instance.OpenView(typeIndex);
            }
            else
            {
                Singleton<SubBuyView>.Instance.CloseView();
            }
        }

        void onToggleSell(bool state)
        {
            if (state)
            {
                Singleton<SubSellView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubSellView>.Instance.CloseView();
            }
        }

        public override void Clear()
        {
            base.Clear();
            Singleton<SubBuyView>.Instance.Clear();
            // Resetting here makes the next open wait for all four replies again.
            isGetSellId = isGetScreening = isGetAttention = isGetAuctionInfo = false;
        }

        public void OpenView(byte typeIndex = 1)
        {
            this.typeIndex = typeIndex;
            // Resetting to 1 keeps an earlier goods open from carrying over its sell tab.
            m_OpenType = 1;
            base.OpenView();
        }

        public void OpenView(uint goodid, uint id)
        {
            m_GoodId = goodid;
            m_ID = id;
            m_OpenType = 2;
            base.OpenView();
        }
    }
}
