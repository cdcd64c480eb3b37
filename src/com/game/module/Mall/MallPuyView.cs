/*
 * Drives a mall purchase dialog for one limited-goods entry. OpenView fills the labels, item icon
 * and price from the goods record and from item or equip config. It then picks a quantity range
 * and wires the slider. After that, the step buttons, the slider and the buy button all work on
 * one quantity kept in _buyNum. The range is the goods' count, or 99 when count is 0 (tracked
 * through newCount), and each control rewrites the quantity label and the total cost. A position
 * tween on the window gates the name-color preview label and closing; buying or closing hides the
 * dialog and shuts the model preview and the gift view.
 */
namespace com.game.module.Mall
{
	using UnityEngine;
	/// <summary>
	/// 购买商品视图
	/// </summary>
	using com.game.module.test;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.Public.Message;
	using com.game.utils;
	using com.game.vo;
	using System;
	using Com.Game.Module.Role;
	using Assets.Scripts.com.game.module.Role.Goods;
	using Assets.Scripts.com.game.utils;
	using Assets.Scripts.com.game.module.Preview;
	
	public class MallPuyView
    {
        private GameObject gameObject;
        private GameObject rolePreViewGo;
        private GameObject labelPreViewGo;
        private ItemContainer item;
        private UILabel labName;
        private UILabel labHav;
        private UILabel labDesc;
        private UILabel labPrice;
        private UILabel labNeed;
        private UILabel labInput;
        private UILabel labNamePreview;
        private UISprite spPrice;
        private UISprite spNeed;
        public Button btnBuy;
        public Button btnGift;
        public Button btnClose;
        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;
        private int _buyNum = 1;
        /// <summary>
        /// Passed unchanged to the buy request and to the gift view; set again by each OpenView
        /// call.
        /// </summary>
        private byte openType = 1;
        private bool isFashion;
        private bool isShowPreview;
        private bool isDisPlay;
        private bool isColorChange;
        /// <summary>
        /// Second number parsed from the item's display config; a model preview opens only when it
        /// is above 0.
        /// </summary>
        private uint disPlayId;
        /// <summary>
        /// Taken from the first number of the item's display config.
        /// </summary>
        public GoodsDisplayType displayType;
        private TweenPosition tweenPosition;
        /// <summary>
        /// Run once at the end of the next OpenView, then cleared.
        /// </summary>
        public EventDelegate.Callback guideCallback;
        private UISlider bar;
        private PCustomDataType.PLimitGoods plGoods;
        private MallGiftView giftView;
        /// <summary>
        /// When nonzero this is the quantity maximum used instead of plGoods.count; it becomes 99
        /// whenever count is 0.
        /// </summary>
        private int newCount = 0;
        /// <summary>
        /// Hides the dialog and caches its child widgets by path; btn_a is wired to ReductionNum,
        /// which raises the quantity, and btn_d to AddNum, which lowers it.
        /// </summary>
        public MallPuyView(GameObject obj)
		{
			gameObject = obj;
			obj.SetActive(false);
			//创建礼物购买视图
			giftView = new MallGiftView(gameObject.FindChild("window/gift"));

			tweenPosition = gameObject.FindInChild<TweenPosition>("window");
			// The tween's end decides whether the name-color preview label is shown, see
			// onTweenFinised.
			EventDelegate.Add(tweenPosition.OnEnd, onTweenFinised);
			rolePreViewGo = gameObject.FindChild("window/modelpreview");
			rolePreViewGo.SetActive(false);
			labelPreViewGo = gameObject.FindChild("window/labelpreview");
			labelPreViewGo.SetActive(false);
			labNamePreview = labelPreViewGo.FindInChild<UILabel>("name");

			item = gameObject.FindChild("window/item").AddComponent<ItemContainer>().initContainer();

			labName = gameObject.FindInChild<UILabel>("window/name");
			labHav = gameObject.FindInChild<UILabel>("window/hav");
			labDesc = gameObject.FindInChild<UILabel>("window/desc");
			labPrice = gameObject.FindInChild<UILabel>("window/price/value");
			labNeed = gameObject.FindInChild<UILabel>("window/need/value");
			spPrice = gameObject.FindInChild<UISprite>("window/price/icon");
			spNeed = gameObject.FindInChild<UISprite>("window/need/icon");
			labInput = gameObject.FindInChild<UILabel>("window/num/input");

			btnBuy = gameObject.FindInChild<Button>("window/btn_buy");
			btnGift = gameObject.FindInChild<Button>("window/btnGift");
			btnClose = gameObject.FindInChild<Button>("window/btn_close");
			btnGift.SetActive(false);
			gameObject.FindInChild<Button>("window/num/btn_a").onClick = ReductionNum;
			gameObject.FindInChild<Button>("window/num/btn_d").onClick = AddNum;
			gameObject.FindInChild<Button>("window/num/btn_m").onClick = RideNum;
			btnBuy.onClick = onBuyClick;
			btnGift.onClick = onGiftClick;
			btnClose.onClick = onCloseClick;
			NGUITools.SetLayer(labelPreViewGo, LayerMask.NameToLayer("TopUI"));

			bar = gameObject.FindInChild<UISlider>("window/num/bar");
		}
		/// <summary>
		/// 购买数量
		/// </summary>
		/// <value>The buy number.</value>
		private int BuyNum
		{
			get { return _buyNum; }
			// Floors the value at 1, caps it to plGoods.count unless the goods are unlimited (sum
			// 0 or count uint.MaxValue), shows it as "n" or "n/count" and writes the total cost;
			// plGoods must be set first because every step reads it.
			set
			{
				_buyNum = value;
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}
				if (plGoods.sum == 0 || plGoods.count == uint.MaxValue)
				{
					labInput.text = _buyNum.ToString();
				}
				else
				{
					if (_buyNum > plGoods.count)
					{
						_buyNum = (int)plGoods.count;
					}
					labInput.text = _buyNum + "/" + plGoods.count;
				}
				// Total cost is quantity times unit price, e.g. 3 at price 50 shows 150.
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}

		}
		/// <summary>
		/// 进度条
		/// </summary>
		private void onChangeSlid()
		{
			// Slider callback: maps the bar to a quantity by rounding value times the maximum half
			// away from zero, then snaps the bar to quantity/maximum; e.g. count 20 and bar 0.53
			// give 10.6, rounded to 11, and the bar moves to 0.55.
			if (plGoods.count == 0)
			{
				newCount = 99;
			}
			if (newCount == 0)
			{
				bar.value = Mathf.Clamp(bar.value, 0, 1);
				_buyNum = (int)Math.Round(bar.value * plGoods.count, MidpointRounding.AwayFromZero);
				if (_buyNum >= plGoods.count)
				{
					bar.value = 1;
				}
				else
				{
					bar.value = (float)BuyNum / plGoods.count;
				}
				if (_buyNum > plGoods.count)
				{
					_buyNum = (int)plGoods.count;
				}
				// A bar near the left can round to 0; the quantity is raised to 1 while the bar
				// stays at the 0 set above.
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}
				else
				{
					bar.value = (float)BuyNum / plGoods.count;
				}
				labInput.text = _buyNum + "/" + plGoods.count;
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
			else
			{
				// Same mapping, against 99 when the goods have no count.
				bar.value = Mathf.Clamp(bar.value, 0, 1);
				_buyNum = (int)Math.Round(bar.value * newCount, MidpointRounding.AwayFromZero);
				if (_buyNum >= newCount)
				{
					bar.value = 1;
				}
				else
				{
					bar.value = (float)BuyNum / newCount;
				}
				if (_buyNum > newCount)
				{
					_buyNum = newCount;
				}
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}
				else
				{
					bar.value = (float)BuyNum / newCount;
				}
				labInput.text = _buyNum + "/" + newCount;
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
		}
		/// <summary>
		/// 打开界面
		/// </summary>
		/// <param name="plGoods"></param>
		public void OpenView(PCustomDataType.PLimitGoods plGoods, byte openType)
		{
			// Every opening starts from the tween's start position so onPreViewClick and
			// onCloseClick find it at rest.
			tweenPosition.ResetToBeginning();
			tweenPosition.transform.localPosition = tweenPosition.from;
			this.openType = openType;
			// Must precede BuyNum = 1, whose setter reads plGoods.
			this.plGoods = plGoods;

			BuyNum = 1;
			
			if (plGoods.count == 0)
			{
				newCount = 99;
			}
			else
			{
				newCount = 0;
			}
			// Both config tables are looked up with the first item's id; only the first item
			// drives the icon, name color, preview and default quantity.
			SysItemVo _itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
			SysEquipVo _equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(plGoods.items[0].id);
			item.setGoods(plGoods.items[0].id);
			item.setItemCount(plGoods.items[0].count);
			item.SetBind(plGoods.items[0].bind);
			item.updateGoodsSprite(true);


			string iconName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
			spNeed.spriteName = spPrice.spriteName = iconName;

			// A name with '|' after its first character holds one entry per job, picked by job -
			// 1; e.g. job 2 takes the second entry.
			if (plGoods.name.IndexOf('|') > 0)
			{
				string[] names = plGoods.name.Split('|');
				labName.text = names[MeVo.instance.job - 1];
			}
			else
			{
				labName.color = GoodsConst.GetColor(plGoods.items[0].id);
				labName.text = plGoods.name;
			}
			labPrice.text = plGoods.price.ToString();
			labHav.text = LanguageManager.GetWord("MallPuyView_100") + string.Format("[4958c5]{0}[-]", Singleton<GoodsMode>.Instance.getGoodsCountInBag(plGoods.items[0].id, -1).ToString()) + LanguageManager.GetWord("MallPuyView_200");
			if (plGoods.describe.IndexOf('|') > 0)
			{
				string[] descs = plGoods.describe.Split('|');
				labDesc.text = descs[MeVo.instance.job - 1];
			}
			else
			{
				labDesc.text = plGoods.describe;
			}
			if (_itemVo != null)
			{
				// Display config longer than one character is parsed to integers: the first is the
				// display type, the second the model id.
				isDisPlay = _itemVo.display.Length > 1;
				if (isDisPlay)
				{
					int[] display = StringUtils.GetStringToInt(_itemVo.display);
					displayType = (GoodsDisplayType)display[0];
					disPlayId = (uint)display[1];
				}
			}
			else
			{
				isDisPlay = false;
			}
			isShowPreview = GoodsConst.isShowPreview(plGoods.items[0].id);
			isColorChange = GoodsConst.IsNameColorChangeCard(plGoods.items[0].id);
			// The gift button shows only when giveMax is nonzero.
			btnGift.SetActive(plGoods.giveMax != 0);
			// The buy button sits at x 82 beside a visible gift button, or at 0 otherwise.
			Vector3 buyPos = btnBuy.transform.localPosition;
			btnBuy.transform.localPosition = new Vector3(btnGift.gameObject.activeSelf ? 82 : 0, buyPos.y);
			labelPreViewGo.SetActive(false);
			Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
			gameObject.SetActive(true);

			// Items with a model display or a name-color effect open their preview straight away.
			if (isColorChange || isDisPlay)
			{
				onPreViewClick();
			}

			if (guideCallback != null)
			{
				guideCallback();
				guideCallback = null;
			}
			// Buying needs remaining count or unlimited goods (sum 0); when it is disabled the
			// gift view opens at once.
			btnBuy.isEnabled = plGoods.count > 0 || plGoods.sum == 0;
			if (!btnBuy.isEnabled)
			{
				giftView.OpenView(plGoods, openType);
			}
			// The default quantity comes from the equip or item config num, else from newCount (0
			// in this branch).
			if (newCount == 0)
			{
				if (GoodsConst.IsEquip(plGoods.items[0].id))
				{
					if (_equipVo != null)
					{
						// These write the field directly, so the setter's floor is not applied here;
						// the value is capped below to the maximum that the label shows.
						_buyNum = _equipVo.num;
					}
					else
					{
						_buyNum = newCount;
					}
				}
				else
				{
					if (_itemVo != null)
					{
						_buyNum = _itemVo.num;
					}
					else
					{
						_buyNum = newCount;
					}
				}

				if (_buyNum > plGoods.count)
				{
					_buyNum = (int)plGoods.count;
				}

				NGUITools.SetLayer(labelPreViewGo, LayerMask.NameToLayer("TopUI"));
				// onChangeSlid is added to the slider on each opening.
				bar.onChange.Add(new EventDelegate(onChangeSlid));
				bar.value = Mathf.Clamp(bar.value, 0, 1);
				// count is nonzero in this branch, so the division is defined; e.g. count 50 and
				// config num 10 give bar 0.2 and "10/50".
				bar.value = (float)BuyNum / plGoods.count;
				labInput.text = _buyNum + "/" + plGoods.count;
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
			else
			{
				// With no count the range is 99: a config num of 120 is capped to 99 and the bar
				// sits at 1.
				if (GoodsConst.IsEquip(plGoods.items[0].id))
				{
					if (_equipVo != null)
					{
						_buyNum = _equipVo.num;
					}
					else
					{
						_buyNum = newCount;
					}
				}
				else
				{
					if (_itemVo != null)
					{
						_buyNum = _itemVo.num;
					}
					else
					{
						_buyNum = newCount;
					}
				}

				if (_buyNum > newCount)
				{
					_buyNum = newCount;
				}

				NGUITools.SetLayer(labelPreViewGo, LayerMask.NameToLayer("TopUI"));
				bar.onChange.Add(new EventDelegate(onChangeSlid));
				bar.value = Mathf.Clamp(bar.value, 0, 1);
				bar.value = (float)BuyNum / newCount;
				labInput.text = _buyNum + "/" + newCount;
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
		}

		private void AddNum(GameObject obj)
		{
			// Lowers the quantity by one; the setter applies the floor and count cap, then the bar
			// and label are rewritten against the active maximum (count, or 99 when count is 0).
			if (plGoods.count == 0)
			{
				newCount = 99;
			}
			BuyNum--;
			if (BuyNum <= 0)
			{
				BuyNum = 1;
			}
			else
			{
				if (newCount == 0)
				{
					bar.value = (float)BuyNum / plGoods.count;
				}
				else
				{
					bar.value = (float)BuyNum / newCount;
				}
			}

			if (newCount == 0)
			{
				labInput.text = _buyNum + "/" + plGoods.count;
			}
			else
			{
				labInput.text = _buyNum + "/" + newCount;
			}
			
			labNeed.text = (_buyNum * plGoods.price).ToString();
		}

		private void ReductionNum(GameObject obj)
		{
			if (plGoods.count == 0)
			{
				newCount = 99;
			}
			// Raises the quantity by one and pins it, with the bar at 1, once it reaches the
			// maximum; e.g. with count 5 a quantity of 5 stays at 5.
			BuyNum++;
			if (newCount == 0)
			{
				if (BuyNum >= plGoods.count)
				{
					BuyNum = (int)plGoods.count;
					bar.value = 1;
				}
				else
				{
					bar.value = (float)BuyNum / plGoods.count;
				}
				labInput.text = _buyNum + "/" + plGoods.count;
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
			else
			{
				if (BuyNum >= newCount)
				{
					BuyNum = newCount;
					bar.value = 1;
				}
				else
				{
					bar.value = (float)BuyNum / newCount;
				}
				labInput.text = _buyNum + "/" + newCount;
				labNeed.text = (_buyNum * plGoods.price).ToString();
			}
		}

		private void RideNum(GameObject obj)
		{
			// Steps toward tens: a last digit of 1 to 3 rounds up to the next multiple of ten,
			// anything else adds ten; e.g. 12 gives 20, 15 gives 25, 20 gives 30. Only the
			// setter's floor, cap and labels apply.
			int temp = BuyNum % 10;
			if (temp > 0 && temp < 4)
			{
				BuyNum += 10 - temp;
			}
			else
			{
				BuyNum += 10;
			}
		}

		/// <summary>
		/// Buys the click.
		/// </summary>
		/// <param name="obj">Object.</param>
		private void onBuyClick(GameObject obj)
		{
			// CloseView leaves the quantity alone, so the request still carries the chosen amount
			// with the openType given at opening.
			CloseView();
			Singleton<MallMode>.Instance.ApplyBuyGoods(openType, plGoods.id, (uint)BuyNum);
		}

		private void onGiftClick(GameObject go = null)
		{
			// When the mall mode disallows gifting, a message is shown and the gift view stays
			// closed.
			if (!Singleton<MallMode>.Instance.CanGif)
			{
				MessageManager.Show(LanguageManager.GetWord("MallPuyView_300"));
				return;
			}

			giftView.OpenView(plGoods, openType);
		}

		private void onPreViewClick()
		{
			// Checks run in order: gift-bag preview, then model preview (only for a positive
			// display id), then the name-color label toggle.
			if (isShowPreview)
			{
				Singleton<GiftBagPreviewView>.Instance.OpenView(plGoods.items[0].id);
				return;
			}
			if (isDisPlay)
			{
				if (disPlayId > 0)
				{
					tweenPosition.PlayForward();
					Singleton<ModelPreview>.Instance.OpenView(displayType, disPlayId);
				}
				return;
			}

			if (!isColorChange)
				return;
			EventDelegate.Add(tweenPosition.OnEnd, onTweenFinised);
			// The label toggles only while the tween rests at an end; clicks during the move do
			// nothing.
			if (tweenPosition.transform.localPosition == tweenPosition.from)
			{
				labelPreViewGo.SetActive(isColorChange);
				tweenPosition.PlayForward();
			}
			else if (tweenPosition.transform.localPosition == tweenPosition.to)
			{
				labelPreViewGo.SetActive(false);
				tweenPosition.PlayReverse();
			}
		}

		private void onCloseClick(GameObject go)
		{
			// Closing is ignored while the window tween is between its ends.
			if (tweenPosition.transform.localPosition != tweenPosition.from && tweenPosition.transform.localPosition != tweenPosition.to)
				return;
			CloseView();
		}

		private void CloseView()
		{
			// Tears down what OpenView or a preview may have started: model preview, role model,
			// color cycling on the preview label, the shop view's callback and the gift view.
			if(Singleton<ModelPreview>.Instance.IsOpened)
			{
				Singleton<ModelPreview>.Instance.CloseView();
			}
			DestroyRole();

			Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
			gameObject.SetActive(false);
			Singleton<MallShopView>.Instance.openShopViewcallback = null;
			//关闭礼物购买视图
			giftView.CloseView();
		}

		private void onTweenFinised()
		{
			// At the end position a color-change item shows the player's name on the preview label
			// with its color cycling; back at the start the label is hidden and cycling stops.
			if (tweenPosition.transform.localPosition == tweenPosition.to)
			{
				if (isColorChange)
				{
					labelPreViewGo.SetActive(true);
					Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview);
					labNamePreview.text = MeVo.instance.Name;
				}
			}
			else
			{
				labelPreViewGo.SetActive(false);
				Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
			}
		}

		public void destroy()
		{
			// Releases the role model only; the dialog objects stay.
			DestroyRole();
		}

		private void DestroyRole()
		{
			// Nulling after Dispose makes a later call do nothing.
			if (RoleModel != null)
			{
				RoleModel.Dispose();
				RoleModel = null;
			}
		}
	}
}
