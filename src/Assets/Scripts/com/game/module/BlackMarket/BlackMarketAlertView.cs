/*
 * Shows a purchase confirmation popup for one black market entry. Init binds the prefab's widgets
 * and buttons once; setCurrentGoods then fills the popup for a chosen entry, resets the quantity
 * to 1 and shows it on the TopUI layer. The quantity stepper buttons all go through the BuyNum
 * setter, which clamps the count and refreshes the input and total-cost labels. Confirming hides
 * the popup and passes the entry's position to BlackMarketControl.request3, while closing only
 * hides it.
 */
using com.game.consts;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BlackMarket
{
	public class BlackMarketAlertView : Singleton<BlackMarketAlertView>
	{
		private GameObject gameObject;
		
		private GameObject item;
		
		private Button btn_close;
		private Button btn_comfirm;
		
		private UISprite currencryPriceIcon;
		
		private UILabel nameLabel;

		private UILabel countLabel;
		
		private UILabel descriptionLabel;

		private UILabel priceValueLabel;
		
		private UILabel labInput;

		private UILabel labNeed;
		

		/// <summary>
		/// Equipment table row for the entry's goodsId; null when the id has no equipment row,
		/// which sets isEquip to false.
		/// </summary>
		private SysEquipVo sysEquip;

		private bool isEquip;

		private PCustomDataType.PBlackMarket shopItemVo;

		/// <summary>
		/// Black market coin balance read when the popup opens; nothing here reads it again while
		/// the popup stays open.
		/// </summary>
		private long myMoney;
		
		private bool isOpen = false;

		private byte pos;
		
		private int _buyNum = 0;
		
		/// <summary>
		/// Must run before setCurrentGoods, because it looks up every widget that the later methods
		/// write to; the popup starts hidden.
		/// </summary>
		public void Init(GameObject obj)
		{
			gameObject = obj;
			gameObject.SetActive(false);
			initView();
			initClick();
			initLanguage();
		}

		private void initView()
		{
			btn_close = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
			
			btn_comfirm = NGUITools.FindInChild<Button>(gameObject, "window/btn_buy");
			
			
			item = NGUITools.FindChild(gameObject, "window/item");
			
			item.AddMissingComponent<ItemContainer>().initContainer();
			
			nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
			
			countLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/hav");

			descriptionLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");

			priceValueLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/price/value");

			labInput = NGUITools.FindInChild<UILabel>(gameObject, "window/num/input");

			labNeed = NGUITools.FindInChild<UILabel>(gameObject, "window/need/value");
			
			// btn_a is wired to ReductionNum, which raises the count by one, and btn_d to AddNum,
			// which lowers it by one; btn_m adds ten.
			NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a").onClick = ReductionNum;
			NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d").onClick = AddNum;
			NGUITools.FindInChild<Button>(gameObject, "window/num/btn_m").onClick = RideNum;

			Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/need/icon"));
			Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/price/icon"));
		}

		void initClick()
		{
			btn_close.onClick = closeOnClick;
			btn_comfirm.onClick = comfirmOnClick;
		}

		void initLanguage()
		{
			btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
		}

		void closeOnClick(GameObject go)
		{
			closeView();
		}

		void comfirmOnClick(GameObject go)
		{
			closeView();
			// The popup is hidden first, and only the entry's pos is handed to the control.
			Singleton<BlackMarketControl>.Instance.request3(shopItemVo.pos);
		}

		private void closeView()
		{
			isOpen = false;
			gameObject.SetActive(false);
		}

		private void setCurrentGoodsInfo()
		{
			// For entries without an equipment row, the item icon, name and description keep
			// whatever the previous entry left there.
			if(isEquip)
			{
				Singleton<ItemManager>.Instance.InitItem(item, (uint)sysEquip.id, ItemType.Equip);
				nameLabel.text = sysEquip.name;
				nameLabel.color = GoodsConst.ConvertColor(sysEquip.color);
				descriptionLabel.text = sysEquip.desc;
			}
			
			priceValueLabel.text = string.Empty + shopItemVo.price;
			// Compared against the price of one unit, not against the total for BuyNum.
			priceValueLabel.color = myMoney >= shopItemVo.price ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.shopItemVo.goodsId);

			countLabel.text = LanguageManager.GetWord("StoreShopAlertView.own") + count + LanguageManager.GetWord("StoreShopAlertView.piece");
		}

		public void setCurrentGoods(PCustomDataType.PBlackMarket shopVo)
		{
			shopItemVo = shopVo;
			sysEquip = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysEquipVo>(shopVo.goodsId);
			isEquip = sysEquip != null;
			myMoney = Singleton<BlackMarketMode>.Instance.coin;
			isOpen = true;
			gameObject.SetActive(true);
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
			// shopItemVo must already be assigned at this point, because the setter reads its num
			// and price.
			BuyNum = 1;
			setCurrentGoodsInfo();
        }
		


		/// <summary>
		/// The setter clamps the count to at least 1 and, when the entry's num is nonzero, to at
		/// most num; a num of 0 means no upper cap. Example: with num 5, price 20 and a count of 3,
		/// RideNum adds 10 to get 13, which is capped to 5, so the input reads 5/5 and need reads
		/// 100.
		/// </summary>
		private int BuyNum
		{
			get { return _buyNum; }
			set { 
				_buyNum = value;
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}

				if (shopItemVo.num == 0)
				{
					labInput.text = _buyNum.ToString();
				}
				else
				{
					if (_buyNum > shopItemVo.num)
					{
						_buyNum = (int)shopItemVo.num;
					}
					labInput.text = _buyNum + "/" + shopItemVo.num;
				}

				

				labNeed.text = (_buyNum * shopItemVo.price).ToString();

			}
		}

		void AddNum(GameObject obj)
		{
			this.BuyNum--;
		}

		void ReductionNum(GameObject obj)
		{
			this.BuyNum++;
		}

		void RideNum(GameObject obj)
		{
			this.BuyNum += 10;
		}
		
		/// <summary>
		/// Only hides the popup; isOpen is left as it is.
		/// </summary>
		public void closeAlertAndInputView()
		{
			gameObject.SetActive(false);
		}
    }
}
