/*
 * Runs the purchase confirmation dialog for one store slot. Init must be called once with the
 * dialog's GameObject: it hides the dialog, finds the child widgets by name, wires the two buttons
 * and sets the confirm text. setCurrentGoods opens the dialog: it stores the slot, shop item, item
 * or equip config and the player's money, moves the dialog to the TopUI layer, then fills the
 * labels and the currency icon. Confirm closes the dialog and sends BuyGoods through StoreControl.
 * The result comes back through StoreControl's buy handler.
 */
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;

namespace com.game.module.Store
{
    public class StoreShopAlertView : Singleton<StoreShopAlertView>
    {
        private GameObject alertViewGameObject;

        private GameObject item;

		private Button btn_close; //关闭
		private Button btn_comfirm; //确定购买

		private Transform currencryPriceIcon;//当前价钱类型图片
		private UILabel nameLabel; //名字
		private UILabel countLabel; //数量
		private UILabel descriptionLabel; //物品描述
		private UILabel priceValueLabel; //价格
		private UILabel priceLabel; //购买数量

		//当前选中的物品
		private SysItemVo currentItemVo;
		/// <summary>
		/// Only one of currentItemVo and currentEquipVo is used, chosen by isEquip.
		/// </summary>
		private SysEquipVo currentEquipVo;
        private bool isEquip;

        //商店中物品信息
        private PCustomDataType.PShopItem shopItemVo;

		//我现在拥有的钱
		private long myMoney;
		//对话框是否显示
		private bool isOpen;

        /// <summary>
        /// The 1-based slot sent with the buy request.
        /// </summary>
        private byte pos;

        public void Init(GameObject obj)
        {
            alertViewGameObject = obj;
            alertViewGameObject.SetActive(false);
            initView();
            initClick();
            initLanguage();
        }

        private void initView()
        {
            btn_close = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_close");
            btn_comfirm = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_buy");

            item = NGUITools.FindChild(alertViewGameObject, "topleft");
            // AddMissingComponent adds an ItemContainer only when the node has none, so
            // initContainer runs on the existing or the new component.
            NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();

			currencryPriceIcon = NGUITools.FindInChild<Transform>(alertViewGameObject, "jb");

			nameLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "name");
			countLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "count");
			descriptionLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "des");

			priceLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "priceLabel");
			priceValueLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "price");
        }

        private void initClick()
        {
            btn_close.onClick = closeOnClick;
            btn_comfirm.onClick = comfirmOnClick;
        }

        private void initLanguage()
        {
            btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
        }

		private void closeOnClick(GameObject go)
		{
			closeView();
		}

		private void comfirmOnClick(GameObject go)
		{
            //判断如果钱不够
            if (shopItemVo.priceType == 2)
            {
                if (!GoodsConst.isGoldEnough((int) shopItemVo.price))
                {
                    return;
                }
            }


			closeView();
            // The store type is read from StoreMode when confirm is clicked, not captured when the
            // dialog opened.
            StoreShopConst.StoreType type = Singleton<StoreMode>.Instance.shopType;
            //发送购买物品
            Singleton<StoreControl>.Instance.BuyGoods((byte)type, pos, shopItemVo.goodsId);
            // Set after the request is sent, so StoreShopView knows a purchase is pending.
            Singleton<StoreShopView>.Instance.isClickBuy = true;
		}

		private void closeView()
		{
            isOpen = false;
            alertViewGameObject.SetActive(false);
		}

		//设置面板物品内容
		private void setCurrentGoodsInfo()
		{
            if (isEquip)
            {
                Singleton<ItemManager>.Instance.InitItem(item, (uint)currentEquipVo.id, ItemType.Equip, null, true);
                nameLabel.text = currentEquipVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentEquipVo.color, false);
                descriptionLabel.text = currentEquipVo.desc;
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(item, (uint)currentItemVo.id, ItemType.BaseGoods, null, true);
                nameLabel.text = currentItemVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentItemVo.color, false);
                descriptionLabel.text = currentItemVo.desc;
            }

            priceValueLabel.text = "" + shopItemVo.price;
            // Compares the money snapshot passed to setCurrentGoods, not a live balance, so the
            // color can be stale if money changes while the dialog is open.
            priceValueLabel.color = (myMoney >= shopItemVo.price) ? ColorConst.Color9_color : ColorConst.RED_COLOR;

			priceLabel.text = ColorConst.Color8Text(LanguageManager.GetWord("StoreShopAlertView.buy")) + ColorConst.BlueItemText(shopItemVo.num.ToString()) + ColorConst.Color8Text(LanguageManager.GetWord("StoreShopAlertView.piece")+": ");
			//获取该id的数量
			int count = GoodsMode.Instance.getGoodsCountInBag((uint)(isEquip ? currentEquipVo.id : currentItemVo.id));
			countLabel.text = LanguageManager.GetWord("StoreShopAlertView.own") + count + LanguageManager.GetWord("StoreShopAlertView.piece");
		}

		//设置当前现金类型
		private void setCurretnCostIcon()
		{
			UIAtlas atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

			UISprite icon = currencryPriceIcon.GetComponent<UISprite>();
			icon.atlas = atlas;
			icon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopItemVo.priceType);
            // Resizes the sprite to 40×40 after the sprite change, whatever the source sprite's
            // size.
            icon.SetDimensions(40, 40);
		}

		//设置面板内容
		public void setCurrentGoods(byte pos, PShopItem shopVo, SysItemVo itemVo, SysEquipVo equipVo, long ownMoney)
        {
            // A non-null equipVo makes the item an equip; itemVo is then ignored.
            isEquip = equipVo != null;
            this.pos = pos;
			currentItemVo = itemVo;
			currentEquipVo = equipVo;
            shopItemVo = shopVo;
			myMoney = ownMoney;
			isOpen = true;
			alertViewGameObject.SetActive(true);

            // The layer is set on every open so the dialog draws above other UI.
            NGUITools.SetLayer(alertViewGameObject, LayerMask.NameToLayer("TopUI"));

			// Both fill methods read the fields set above, so they must run after those
			// assignments.
			setCurrentGoodsInfo();
			setCurretnCostIcon();
		}

		//关闭对话框和提示
		public void closeAlertAndInputView()
		{
			// Unlike closeView, this hides the dialog without changing isOpen.
			alertViewGameObject.SetActive(false);
		}
    }
}
