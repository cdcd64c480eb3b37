using com.game.module.SystemData;
using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// One goods cell of the auction house (the buy pages and my stall): the goods, its price,
    /// how many watch it and the time its sale has left.
    /// </summary>
    public class AuctionItemView : MonoBehaviour
    {
        public UIToggle toggle;
        /// <summary>The sub type the cell stands for when it is a sub type button.</summary>
        public byte SubType;
        /// <summary>The icon follows the sale's state (grey when out of time).</summary>
        public bool NeedAutoGray;

        private PAuctionHouse data;
        private ItemContainer icon;
        private UILabel labMoney;
        private UILabel labAttentionNum;
        private UILabel labTime;
        private GameObject attentionMark;

        public PAuctionHouse Data
        {
            get { return data; }
            set
            {
                data = value;
                icon.setGoods(data.goodsId, 0, true);
                icon.updateGoodsSprite(true);
                icon.setItemCount(data.count, true, false);
                labMoney.text = data.price.ToString();
                AttentionChange();
                UpdateLeftTime();
            }
        }

        public void initItem()
        {
            icon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "item/icon")).initContainer();
            labMoney = NGUITools.FindInChild<UILabel>(gameObject, "item/money");
            labAttentionNum = NGUITools.FindInChild<UILabel>(gameObject, "item/attentionNum");
            labTime = NGUITools.FindInChild<UILabel>(gameObject, "item/time");
            attentionMark = NGUITools.FindChild(gameObject, "item/iconAttention/xin");
        }

        public void AttentionChange()
        {
            if (labAttentionNum != null)
            {
                labAttentionNum.text = data.attentionNum.ToString();
            }
            if (attentionMark != null)
            {
                attentionMark.SetActive(data.isAttention);
            }
        }

        public void UpdateLeftTime()
        {
            if (data == null || labTime == null)
            {
                return;
            }
            int left = (int)data.endTime - ServerTime.Instance.Timestamp;
            labTime.text = TimeUtil.GetTimeHhmmss(left > 0 ? left : 0);
            if (NeedAutoGray)
            {
                setIconGray(left <= 0);
            }
        }

        public void setIconGray(bool gray)
        {
            NGUITools.FindInChild<UISprite>(gameObject, "item/icon/icon").color = gray ? Color.gray : Color.white;
        }
    }
}
