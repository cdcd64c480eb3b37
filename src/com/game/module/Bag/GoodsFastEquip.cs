/*
 * Offers newly obtained equipment one piece at a time in a popup with a button to put it on.
 * AddItems, or AddItemsDelay after a timer and only if RoleMode reports the goods as not equipped,
 * queues the piece and opens the view. Opening the view and each button press take the next piece
 * into curGoods. An empty queue closes the view, and closing clears the queue.
 */
namespace com.game.module.Bag
{
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.module.test;
	using com.game.Public.Message;
	using com.game.utils;
	using com.game.vo;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using UnityEngine;
	using PCustomDataType;
	using Com.Game.Module.Role;
	using Com.Game.Module.Equip;
	using Com.Game.Module.OffHook;

	public class GoodsFastEquip : BaseView<GoodsFastEquip>
	{
		private ItemContainer ic;
		private Button btnUse;
		private PGoods curGoods;
		private UILabel label;
		/// <summary>
		/// Pieces waiting to be shown, in arrival order. AddItems keeps at most one entry per
		/// goodsId.
		/// </summary>
		private List<PGoods> goodsList;

		public GoodsFastEquip()
		{
			this.goodsList = new List<PGoods>();
		}

		//
		// Properties
		//
		public override string url
		{
			get
			{
				return "UI/Bag/GoodsFastEquip.assetbundle";
			}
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
				return ViewLayer.TopUILabyer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}

		public override bool IsCloseCantrol
		{
			get
			{
				return false;
			}
		}

		//
		// Methods
		//
		protected override void Init()
		{
			base.FindInChild<Button>("anchor/btn_close").onClick = delegate (GameObject o)
			{
				this.CloseView();
			};
			this.ic = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("anchor/item")).initContainer();
			this.btnUse = base.FindInChild<Button>("anchor/btn_equip");
			this.btnUse.onClick = new UIWidgetContainer.VoidDelegate(this.OnClick);
			this.label = base.FindInChild<UILabel>("anchor/name");
		}

		/// <summary>
		/// The equipped check runs when the timer fires, after delay seconds (1 by default), not at
		/// call time. A piece equipped during the wait is never queued.
		/// </summary>
		public void AddItemsDelay(PGoods item, float delay = 1f)
		{
			vp_Timer.In(delay, delegate
			{
				if (Singleton<RoleMode>.Instance.IsNotOnEuiped(item.goodsId))
				{
					this.AddItems(item);
				}
			}, null);
		}

		/// <summary>
		/// An entry with the same goodsId is dropped before the new one is appended, so a re-added
		/// piece moves to the back. Example: queue [A, B] plus a new B gives [A, B']; adding A'
		/// then gives [B', A'].
		/// </summary>
		public void AddItems(PGoods item)
		{
			int index = this.goodsList.FindIndex((PGoods p) => item.goodsId == p.goodsId);
			if (index != -1)
			{
				this.goodsList.RemoveAt(index);
			}
			this.goodsList.Add(item);
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			this.UpdateGoods();
		}

		protected override void HandleBeforeCloseView()
		{
			this.goodsList.Clear();
		}

		/// <summary>
		/// curGoods is reset first, so an empty queue leaves it null and closes the view. Otherwise
		/// the head is taken off the queue, and its name is colored from its SysEquipVo row.
		/// </summary>
		private void UpdateGoods()
		{
			this.curGoods = null;
			if (this.goodsList.Count > 0)
			{
				this.curGoods = this.goodsList[0];
				this.goodsList.RemoveAt(0);
			}
			if (this.curGoods == null)
			{
				this.CloseView();
			}
			else
			{
				this.ic.GoodsInfo = this.curGoods;
				this.ic.updateGoodsSprite(true);
				SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(this.curGoods.goodsId);
				this.label.text = ColorUtils.GetEquipColor(equipVo.color, equipVo.name);
			}
		}

		private void OnClick(GameObject go)
		{
			// The instance id is read before UpdateGoods replaces curGoods with the next piece.
			// The target equip set is EquipSetView's current set while that view is open,
			// otherwise MeVo's.
			uint id = this.curGoods.id;
			this.UpdateGoods();
			Singleton<Equip1Control>.Instance.requestTakeOnEquip(id, Singleton<GoodsMode>.Instance.GOODS_REPOS, Singleton<EquipSetView>.Instance.IsOpened ? Singleton<EquipSetView>.Instance.curEquipSet : MeVo.instance.EquipSet);
		}
	}



}
