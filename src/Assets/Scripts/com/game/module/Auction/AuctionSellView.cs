/*
 * Runs the popup that lists a bag item for auction, takes a listing off the stall, or relists it
 * at a new price, depending on the operation passed to Open. Open records the goods id, entry id,
 * operation and stored price, works out which bag category holds the item, then shows the view.
 * The view then requests sale info for the goods id and labels both buttons for the operation. A
 * code 2 event from AuctionMode with a SellVo fills the market labels, seeds the price input and
 * computes the stall fee. OK checks the price against that SellVo's limits, sends the matching
 * request to AuctionControl and closes; Cancel on a relist also takes the entry off the stall.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSellView : BaseView<AuctionSellView>
    {
        UILabel labelCount;                    //数量
        UILabel labelPMin;                     //市面最低价
        UILabel labelPMax;                     //市面最高价
        UILabel labelPAverage;                 //建议价
        UILabel labelPStall;                   //摊位费

        UILabel labelPSell;                     //出售价

        UIInput inputPSell;

        /// <summary>
        /// Set by Open to 4 when the item is found in the Debris category and 1 when found in the
        /// Item category; Open never resets it, so an unmatched item keeps the previous value. Only
        /// the On branch of OK sends it.
        /// </summary>
        byte repos;
        uint goodsId;
        uint id;
        /// <summary>
        /// Stored listing price, used to seed the input for the Off and OnAgain operations;
        /// defaults to 0 when Open is called without one.
        /// </summary>
        uint price;
        AuctionMode.Opr opr;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Stays null until the first code 2 update arrives; CheckPrice reads its limits, so OK
        /// depends on that update.
        /// </summary>
        SellVo m_CurSellVo;
        public AuctionSellView()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override string url
        {
            get { return "UI/Auction/AuctionSellView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // The close button closes without sending anything, even for a relist.
            this.FindInChild<Button>("btnClose").onClick = (go) => { CloseView(); };
            labelCount = FindInChild<UILabel>("count");
            labelPMin = FindInChild<UILabel>("priceMin");
            labelPMax = FindInChild<UILabel>("priceMax");
            labelPAverage = FindInChild<UILabel>("priceAverage");
            labelPStall = FindInChild<UILabel>("priceStall");
            inputPSell = FindInChild<UIInput>("priceSell");
            // Recomputes the stall fee on every edit of the price field.
            EventDelegate.Add(inputPSell.onChange, onInput);

            btnCancel = FindInChild<Button>("btnCancel");
            btnCancel.onClick = onBtnCancel;

            btnOK = FindInChild<Button>("btnOK");
            btnOK.onClick = onBtnOK;

            this.FindInChild<UIWidgetContainer>("rule").onClick = (go) => { ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("AuctionSellView_100"), "OK", null); };
        }

        void onBtnCancel(GameObject go)
        {
            // Cancelling a relist sends OffStall for the entry before closing; for On and Off,
            // cancel only closes.
            if (opr == AuctionMode.Opr.OnAgain)
            {
                Singleton<AuctionControl>.Instance.OffStall(id);
            }
            CloseView();
        }

        void updatePriceStall()
        {
            var price = System.Convert.ToUInt32(inputPSell.value);
            // The fee is 990 plus ten per unit of price, capped at 100000: a price of 500 gives
            // 5990, and any price of 9901 or more gives 100000.
            labelPStall.text = System.Math.Min(990 + price * 10, 100000).ToString();
        }

        void onInput()
        {
            if (string.IsNullOrEmpty(inputPSell.value))
            {
                // An empty field shows a fee of 0 instead of being parsed.
                labelPStall.text = "0";
            }
            else
            {
                int price = System.Convert.ToInt32(inputPSell.value);

                updatePriceStall();
            }
        }
        /// <summary>
        /// An out-of-range price shows a message naming the limit, writes that limit into the input
        /// so the user sees the allowed value, and returns false so the caller sends nothing and
        /// the view stays open.
        /// </summary>
        public bool CheckPrice(int price)
        {
            if (price > m_CurSellVo.maxLimit)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_1000"), m_CurSellVo.maxLimit));
                inputPSell.value = m_CurSellVo.maxLimit.ToString();
                return false;
            }
            else if (price < m_CurSellVo.minLimit)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_1100"), m_CurSellVo.minLimit));
                inputPSell.value = m_CurSellVo.minLimit.ToString();
                return false;
            }

            return true;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Reacts only to code 2 from the AuctionMode singleton; the `as` cast yields null for
            // any other payload type.
            if (sender == Singleton<AuctionMode>.Instance && code == 2)
            {
                this.update(param as SellVo);
            }
        }

        void update(SellVo vo)
        {
            this.m_CurSellVo = vo;
            labelCount.text = vo.num.ToString();
            labelPMin.text = vo.minLimit.ToString();
            labelPMax.text = vo.maxLimit.ToString();
            labelPAverage.text = vo.avePrice.ToString();

            // On seeds the input with the suggested average and leaves it editable, Off shows the
            // stored price locked, and OnAgain shows the stored price editable.
            if (opr == AuctionMode.Opr.On)
            {
                inputPSell.value = labelPAverage.text;
                inputPSell.enabled = true;
            }
            else if (opr == AuctionMode.Opr.Off)
            {
                inputPSell.value = price.ToString();
                inputPSell.enabled = false;
            }
            else if (opr == AuctionMode.Opr.OnAgain)
            {
                inputPSell.value = price.ToString();
                inputPSell.enabled = true;
            }


            // Refreshes the fee from the seeded value, because setting the input here is not
            // treated as a user edit.
            updatePriceStall();
        }

        protected override void HandleAfterOpenView()
        {
            // The reply to this request comes back through DataUpdatedWithParam as code 2.
            Singleton<AuctionControl>.Instance.GetSellItemInfo(goodsId);
            setBtnLabel(opr);
        }

        void setBtnLabel(AuctionMode.Opr opr)
        {
            if (opr == AuctionMode.Opr.On)
            {
                btnOK.label.text = LanguageManager.GetWord("AuctionSellView_200");
                btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_300");
            }
            else if (opr == AuctionMode.Opr.Off)
            {
                btnOK.label.text = LanguageManager.GetWord("AuctionSellView_400");
                btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_500");
            }
            else if (opr == AuctionMode.Opr.OnAgain)
            {
                btnOK.label.text = LanguageManager.GetWord("AuctionSellView_600");
                btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_700");
            }
        }

        void onBtnOK(GameObject go)
        {
            if (opr == AuctionMode.Opr.On)
            {
                // The text is parsed as unsigned, then cast to int for the limit check; an empty
                // or rejected price returns early, so the view does not close.
                if (!string.IsNullOrEmpty(inputPSell.value) && CheckPrice((int)System.Convert.ToUInt32(inputPSell.value)))
                {
                    Singleton<AuctionControl>.Instance.Sell(repos, id, System.Convert.ToUInt32(inputPSell.value));
                }
                else
                {
                    return;
                }
            }
            else if (opr == AuctionMode.Opr.Off)
            {
                // Taking a listing off the stall sends no price and needs no validation.
                Singleton<AuctionControl>.Instance.OffStall(id);
            }
            else if (opr == AuctionMode.Opr.OnAgain)
            {
                if (!string.IsNullOrEmpty(inputPSell.value) && CheckPrice((int)System.Convert.ToUInt32(inputPSell.value)))
                {
                    Singleton<AuctionControl>.Instance.OnAgain(id, System.Convert.ToUInt32(inputPSell.value));
                }
                else
                {
                    return;
                }
            }
            CloseView();
        }

        /// <summary>
        /// Use this instead of OpenView, whose override here does nothing; this is what fills in
        /// the fields and reaches base.OpenView.
        /// </summary>
        public void Open(uint goodsId, uint id, AuctionMode.Opr opr, uint price = 0)
        {
            this.goodsId = goodsId;
            this.id = id;
            this.opr = opr;
            this.price = price;
            var BagItemList = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.Item);
            var BagStuffList = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.Debris);
            foreach (var iter in BagStuffList.Values)
            {
                if (iter.id == id && iter.goodsId == goodsId)
                {
                    repos = 4;
                }
            }
            // The Item category is scanned after Debris, so an entry matching in both ends with
            // repos 1.
            foreach (var iter in BagItemList.Values)
            {
                if (iter.id == id && iter.goodsId == goodsId)
                {
                    repos = 1;
                }
            }
            base.OpenView();
        }

        /// <summary>
        /// Left empty, so a plain OpenView call shows nothing; Open calls base.OpenView directly.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
