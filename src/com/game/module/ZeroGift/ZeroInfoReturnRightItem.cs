/*
 * Fills one row of the zero-gift return reward list. The constructor caches the row's child
 * widgets and makes sure the icon node has an initialised ItemContainer. SetData writes the
 * reward's quantity, icon and day into the row, then sets the claim button according to the reward
 * state. A click sends a claim request with the gift view's current type and the row's day.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;


namespace Com.Game.Module.ZeroGift
{
    class ZeroInfoReturnRightItem
    {
        UILabel nameLabel;
        UILabel timeLabel;
        Button btn_get;
        GameObject gameObj;

        private GameObject hhhd;

        private GameObject hasGet;
        private UISprite icon;
        private GameObject item;
        public ZeroInfoReturnRightItem(GameObject obj)
        {

            gameObj = obj;

            nameLabel = obj.FindInChild<UILabel>("nameLabel");
            timeLabel = obj.FindInChild<UILabel>("timeLabel");
            btn_get = obj.FindInChild<Button>("btn_get");
            hhhd = NGUITools.FindChild(obj, "hhhd");
            hasGet = NGUITools.FindChild(obj, "hasGet");
            item = NGUITools.FindChild(obj, "icon");
            // The component is added only when it is missing, so calling initContainer and
            // setGoods later always finds one.
            if(item.GetComponent<ItemContainer>() == null)
            {
                item.AddComponent<ItemContainer>();
            }
            item.GetComponent<ItemContainer>().initContainer();
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }


        public void SetData(PCustomDataType.PZeroReturn goods)
        {
            var cfg = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);

            // The name label shows the reward quantity, not an item name.
            nameLabel.text = goods.num.ToString();
            item.GetComponent<ItemContainer>().setGoods(goods.goodsId, 0, true);
            item.GetComponent<ItemContainer>().updateGoodsSprite(true);
            timeLabel.text = string.Format(
               LanguageManager.GetWord("ZeroGiftView_1500"), goods.day);

            btn_get.isEnabled = goods.state == 1 ? true : false;

            // Reset first so a reused row does not keep a previous state's visibility.
            hasGet.SetActive(false);
            btn_get.SetActive(true);

            // State 1 is claimable: the button is enabled, drawn in white and the highlight shows.
            // State 2 is claimed: the button is hidden and "hasGet" is shown. Any other state
            // leaves the button disabled.
            if (goods.state == 1)
            {
                btn_get.label.color = new Color(1, 1, 1, 1);
                btn_get.background.color = new Color(1, 1, 1, 1);
                btn_get.label.effectStyle = UILabel.Effect.None;
            }
            else if (goods.state == 2)
            {
                hasGet.SetActive(true);
                btn_get.SetActive(false);
            }
            else
            {
                btn_get.isEnabled = false;
            }

            btn_get.FindInChild<UILabel>("label").text = goods.state == 2 ?
                LanguageManager.GetWord("ZeroGiftView_1600") : LanguageManager.GetWord("ZeroGiftView_1700");

            // Assigning the handler replaces the old one, and the handler captures this reward's
            // day.
            btn_get.onClick = (GameObject o) =>
            {
                Singleton<ZeroGiftController>.Instance.GetGiftZeroGetReturnRewardMsg(
                    (ushort)Singleton<ZeroGiftView>.Instance.currentType, goods.day);
            };

            hhhd.SetActive(goods.state == 1);
        }
    }
}
