/*
 * Drives a dialog for selling part or all of one stack of goods, always the stack held in
 * GoodsView's currentGoods. When it opens, it fills in the item's name, colour, stack count, unit
 * price and icon, and resets the amount to sell to 1. The add, subtract and all buttons change
 * currentSellCount within 1 and the stack size, and each change redraws the count and total price.
 * Sell sends the stack id and amount over the game network, shows a delayed waiting view and
 * closes the dialog.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Role.Goods
{
	public class GoodsSellView : BaseView<GoodsSellView>
	{
		private Button closeButton;

		private UILabel lblGoodsName;

		private UILabel lblGoodsCount;

		private UILabel lblSellCount;

		private UILabel lblPrice;

		private Button btnSubtract;

		private Button btnAdd;

		private Button btnAll;

		private UILabel lblSellTotal;

		private Button btnSell;

		private ItemContainer iconContainer;

		/// <summary>
		/// The amount the player has chosen to sell, shown as "amount/stack" with the total price
		/// next to it.
		/// </summary>
		private ushort currentSellCount = 1;

		public override string url => "UI/Bag/GoodsSellView.assetbundle";

		public override ViewLayer layerType => ViewLayer.TopUILabyer;

		public override bool isDestroy => true;

		protected override void Init()
		{
			closeButton = FindInChild<Button>("btn_close");
			if (null != closeButton)
			{
				closeButton.onClick += CloseView;
			}
			FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;
			lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
			lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
			lblSellCount = FindInChild<UILabel>("sell_count/Label");
			lblPrice = FindInChild<UILabel>("background/price/lblPrice");
			btnSubtract = FindInChild<Button>("btn_subtract");
			btnAdd = FindInChild<Button>("btn_add");
			btnAll = FindInChild<Button>("btn_all");
			lblSellTotal = FindInChild<UILabel>("background/lblSellTotal");
			btnSell = FindInChild<Button>("btn_sell");
			GameObject gameObject = FindInChild<Transform>("background/sprite_icon").gameObject;
			iconContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObject);
			iconContainer.initContainer();
			btnAll.onClick += onAllClicked;
			btnAdd.onClick += onAddSellValueClicked;
			btnSubtract.onClick += onSubtractSellValueClicked;
			btnSell.onClick += onSellClicked;
		}

		private void onAllClicked(GameObject go)
		{
			// Jumps straight to the whole stack. Unlike add and subtract, no clamp follows here.
			currentSellCount = Singleton<GoodsView>.Instance.currentGoods.count;
			updateSellCount();
		}

		private void CloseView(GameObject go)
		{
			CloseView();
		}

		private void onAddSellValueClicked(GameObject go)
		{
			ushort count = Singleton<GoodsView>.Instance.currentGoods.count;
			currentSellCount++;
			// The value goes up first and is then capped at the stack size. With a stack of 5 and
			// 5 already chosen, it becomes 6 and is then pulled back to 5.
			currentSellCount = ((currentSellCount <= count) ? currentSellCount : count);
			updateSellCount();
		}

		private void onSubtractSellValueClicked(GameObject go)
		{
			ushort count = Singleton<GoodsView>.Instance.currentGoods.count;
			currentSellCount--;
			// Keeps at least one item chosen. From 1, the step down gives 0, which is then raised
			// back to 1.
			currentSellCount = ((currentSellCount > 0) ? currentSellCount : (ushort)1);
			updateSellCount();
		}

		private void onSellClicked(GameObject go)
		{
			// A request is sent only for an amount from 1 up to the current stack size. Any other
			// amount leaves the dialog open and sends nothing.
			if (currentSellCount != 0 && currentSellCount <= Singleton<GoodsView>.Instance.currentGoods.count)
			{
				MemoryStream ms = Module_5.write_5_5(Singleton<GoodsView>.Instance.currentGoods.id, currentSellCount);
				AppNet.gameNet.send(ms);
				Singleton<WaitingView>.Instance.DelayOpenView(btnSell);
				CloseView();
			}
		}

		public void updateSellCount()
		{
			// Until Init has found the labels, this is skipped.
			if (!(null == lblSellCount))
			{
				lblSellCount.text = string.Format("{0}/{1}", currentSellCount, Singleton<GoodsView>.Instance.currentGoods.count.ToString());
				SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);
				UILabel uILabel = lblSellTotal;
				// The total is the amount times the configured unit price. For example, 3 items at
				// 20 each show 60.
				int totalPrice = currentSellCount * dataById.price;
				uILabel.text = totalPrice.ToString();
			}
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			PCustomDataType.PGoods currentGoods = Singleton<GoodsView>.Instance.currentGoods;
			SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoods.goodsId);
			// Type 2 items with subtype 1, 4 or 5 each set their own flag on GoodsMode. Any other
			// item sets no flag.
			if (dataById.type == 2 && dataById.subtype == 1)
			{
				Singleton<GoodsMode>.Instance.isSellRedMedcine = true;
			}
			else if (dataById.type == 2 && dataById.subtype == 4)
			{
				Singleton<GoodsMode>.Instance.isSellTrumpMedcine = true;
			}
			else if (dataById.type == 2 && dataById.subtype == 5)
			{
				Singleton<GoodsMode>.Instance.isSellBlueMedcine = true;
			}
			if (null != currentGoods)
			{
				showGoodsDetail(currentGoods);
			}
			updateSellCount();
		}

		private void showGoodsDetail(PCustomDataType.PGoods goods)
		{
			SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
			lblGoodsName.color = GoodsConst.GetColor(goods.goodsId);
			lblGoodsName.text = dataById.name;
			lblGoodsCount.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("GoodsSellView_100") + ColorConst.GreenHighText(goods.count.ToString()) + LanguageManager.GetWord("GoodsSellView_200"));
			lblPrice.text = dataById.price.ToString();
			iconContainer.setGoods((uint)dataById.id, Singleton<GoodsView>.Instance.currentGoods.id, true);
			iconContainer.updateGoodsSprite(true);
			// Every time the dialog opens, the amount starts again from 1, whatever was chosen the
			// last time.
			currentSellCount = 1;
			updateSellCount();
		}
	}
}
