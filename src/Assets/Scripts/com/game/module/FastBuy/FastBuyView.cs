/*
 * Shows a purchase dialog for one goods id where the player picks a quantity and the total cost
 * updates as they do. Open stores the id, the maximum count, the unit price, the currency type and
 * a callback, then opens the view. HandleAfterOpenView fills the labels through setInfo and picks
 * the starting quantity, which may come from the data table. The quantity lives in _buyNum, and
 * each button or slider change rewrites the "n/count" and total-cost labels. With auto-buy on,
 * Update counts down and then calls onBuy, which closes the view and passes the quantity to the
 * callback.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using System;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.FastBuy
{
	internal class FastBuyView : BaseView<FastBuyView>
	{
		public delegate void BuyCallBack(ushort num);

		public ItemContainer item;

		private UILabel labelName;

		private UILabel labelHave;

		private UILabel labelDesc;

		private UILabel labelNeed;

		private UILabel labelPrice;

		private UILabel labelInput;

		private UILabel labelAutoBuy;

		private uint goodsId;

		private uint price;

		private ushort _buyNum;

		private ushort count;

		private bool _isAutoBuy;

		private BuyCallBack buyCallBack;

		private StoreShopConst.MoneyType priceType;

		private UISprite iconPrice;

		private UISprite iconNeed;

		private float autoBuyTime;

		private UISlider bar;

		private UILabel lab_exp;

		public override string url
		{
			get
			{
				return "UI/FastBuy/FastBuyView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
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

		public override int panelID
		{
			get
			{
				return 140;
			}
		}

		private bool IsAutoBuy
		{
			get
			{
				return _isAutoBuy;
			}
			set
			{
				_isAutoBuy = value;
				// Any assignment, even false, restarts the 15-second deadline from the current
				// time. The label may not exist yet when Open runs, so setInfo assigns the
				// property again to show it.
				autoBuyTime = Time.time + 15f;
				if (labelAutoBuy != null)
				{
					NGUITools.SetActive(labelAutoBuy, _isAutoBuy);
				}
			}
		}

		private ushort buyNum
		{
			get
			{
				return _buyNum;
			}
			// Clamps to 1..count, so with count 5 a value of 8 becomes 5 and 0 becomes 1. When
			// count is 0 the result is 0.
			set
			{
				_buyNum = value;
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}
				if (_buyNum > count)
				{
					_buyNum = count;
				}
				if (labelInput != null)
				{
					labelInput.text = _buyNum + "/" + count;
					// The total is quantity times unit price, so 3 at price 20 shows "60".
					labelNeed.text = (_buyNum * price).ToString();
				}
			}
		}

		public FastBuyView()
		{
		}

		/// <summary>
		/// Maps the slider to a quantity, rounding halves up, then snaps the bar onto that step.
		/// With count 10, a value of 0.45 gives 4.5, which becomes 5, and the bar moves to 0.5. The
		/// quantity never goes below 1.
		/// </summary>
		private void onChangeSlid()
		{
			bar.value = Mathf.Clamp(bar.value, 0f, 1f);
			_buyNum = (ushort)Math.Round((double)(bar.value * count), MidpointRounding.AwayFromZero);
			if (_buyNum >= count)
			{
				bar.value = 1f;
			}
			else
			{
				bar.value = _buyNum / (float)count;
			}
			if (_buyNum > count)
			{
				_buyNum = count;
			}
			if (_buyNum <= 0)
			{
				_buyNum = 1;
			}
			else
			{
				bar.value = _buyNum / (float)count;
			}
			labelInput.text = _buyNum + "/" + count;
			labelNeed.text = (_buyNum * price).ToString();
		}

		protected override void Init()
		{
			item = NGUITools.FindChild(gameObject, "window/item").AddComponent<ItemContainer>().initContainer();
			labelName = this.FindInChild<UILabel>("window/name");
			labelHave = this.FindInChild<UILabel>("window/hav");
			labelDesc = this.FindInChild<UILabel>("window/desc");
			labelNeed = this.FindInChild<UILabel>("window/need/value");
			labelPrice = this.FindInChild<UILabel>("window/price/value");
			labelInput = this.FindInChild<UILabel>("window/num/input");
			labelAutoBuy = this.FindInChild<UILabel>("window/autoBuy");
			iconPrice = this.FindInChild<UISprite>("window/price/icon");
			iconNeed = this.FindInChild<UISprite>("window/need/icon");
			// Closing through this button skips the callback.
			this.FindInChild<Button>("window/btn_close").onClick = delegate(GameObject o)
			{
				CloseView();
			};
			this.FindInChild<Button>("window/btn_buy").onClick = onBuy;
			this.FindInChild<Button>("window/num/btn_d").onClick = onReduce;
			this.FindInChild<Button>("window/num/btn_a").onClick = onAdd;
			this.FindInChild<Button>("window/num/btn_m").onClick = onAddTen;
			bar = this.FindInChild<UISlider>("window/num/bar_exp");
		}

		/// <summary>
		/// count is cut to ushort. A nonzero autoBuyCount becomes the starting quantity and also
		/// turns auto-buy on.
		/// </summary>
		public void Open(uint goodsId, uint count, uint price, StoreShopConst.MoneyType type, BuyCallBack buyCallBack, byte autoBuyCount = 0)
		{
			this.goodsId = goodsId;
			this.count = (ushort)count;
			this.price = price;
			priceType = type;
			this.buyCallBack = buyCallBack;
			buyNum = autoBuyCount;
			IsAutoBuy = autoBuyCount > 0;
			// The view is opened through the base class because this class's own OpenView override
			// does nothing, so only Open shows the dialog.
			base.OpenView();
		}

		public override void OpenView()
		{
		}

		private void setInfo()
		{
			string name;
			string desc;
			// Both assignments run the setters again so that values stored before Init reach the
			// labels.
			buyNum = _buyNum;
			IsAutoBuy = _isAutoBuy;
			item.setGoods(goodsId, 0u, false);
			item.setItemCount(1u, true, false, null);
			item.updateGoodsSprite(true);
			if (GoodsConst.IsEquip(goodsId))
			{
				SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
				name = equipVo.name;
				desc = equipVo.desc;
			}
			else
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
				name = itemVo.name;
				desc = itemVo.desc;
			}
			labelName.text = string.Format("[f96900]{0}[-]", name);
			labelPrice.text = price.ToString();
			string icon = StoreShopConst.getMoneyIconByMoneyType(priceType);
			iconPrice.spriteName = icon;
			iconNeed.spriteName = icon;
			// The bag count fills the middle of a three-part "have" line between two localized
			// words.
			int have = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
			labelHave.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("MallPuyView_100"))
				+ string.Format("[5e4641]{0}[-]", have.ToString())
				+ string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
			labelDesc.text = string.Format("[8b7560]{0}[-]", desc);
		}

		protected override void HandleAfterOpenView()
		{
			setInfo();
			// The data-table quantity only applies when auto-buy is off. It falls back to count
			// when the row is missing.
			if (!_isAutoBuy && GoodsConst.IsEquip(goodsId))
			{
				SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
				if (equipVo != null)
				{
					// The num value from the data table replaces the quantity set by Open when
					// auto-buy is off; it is capped to count below.
					_buyNum = (ushort)equipVo.num;
				}
				else
				{
					_buyNum = count;
				}
			}
			if (!_isAutoBuy && GoodsConst.IsBaseGoods(goodsId))
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
				if (itemVo != null)
				{
					_buyNum = (ushort)itemVo.num;
				}
				else
				{
					_buyNum = count;
				}
			}
			if (_buyNum > count)
			{
				_buyNum = count;
			}
			// A nonzero quantity hooks the slider to onChangeSlid and places it proportionally, so
			// with count 8 and quantity 2 the bar sits at 0.25. Zero happens only when count is 0,
			// and then the bar is left full.
			if (_buyNum != 0)
			{
				bar.GetComponent<UIEventListener>().enabled = false;
				bar.onChange.Add(new EventDelegate(onChangeSlid));
				bar.value = Mathf.Clamp(bar.value, 0f, 1f);
				bar.value = _buyNum / (float)count;
			}
			else
			{
				bar.GetComponent<UIEventListener>().enabled = true;
				bar.value = 1f;
			}
			labelInput.text = _buyNum + "/" + count;
			labelNeed.text = (_buyNum * price).ToString();
		}

		private void onBuy(GameObject go)
		{
			IsAutoBuy = false;
			CloseView();
			// The callback runs after the view closes and is skipped for a zero quantity.
			if (buyCallBack != null && _buyNum != 0)
			{
				buyCallBack(_buyNum);
			}
		}

		private void onAdd(GameObject go)
		{
			// With nothing available, the quantity and slider stay as they are.
			if (count == 0)
			{
				return;
			}
			buyNum++;
			if (buyNum > count)
			{
				buyNum = count;
				bar.value = 1f;
			}
			else
			{
				bar.value = buyNum / (float)count;
			}
			IsAutoBuy = false;
			labelInput.text = _buyNum + "/" + count;
			labelNeed.text = (_buyNum * price).ToString();
		}

		private void onReduce(GameObject go)
		{
			if (count == 0)
			{
				return;
			}
			buyNum--;
			if (buyNum <= 0)
			{
				buyNum = 1;
			}
			else
			{
				bar.value = buyNum / (float)count;
			}
			IsAutoBuy = false;
			labelInput.text = _buyNum + "/" + count;
			labelNeed.text = (_buyNum * price).ToString();
		}

		private void onAddTen(GameObject go)
		{
			// Clamping and the label refresh are left to the buyNum setter.
			buyNum += 10;
			IsAutoBuy = false;
		}

		public override void Update()
		{
			if (IsAutoBuy)
			{
				// The label rounds the remaining time up, so 14.3 s shows 15 and 0.2 s shows 1. On
				// expiry, onBuy clears auto-buy, so the purchase fires once.
				float left = autoBuyTime - Time.time;
				if (left > 0f)
				{
					labelAutoBuy.text = ((int)(left + 1f)).ToString();
				}
				else
				{
					onBuy(null);
				}
			}
		}
	}
}
