/*
 * Shows a one-item reward popup over the other UI, with the item's name coloured by its quality
 * and, for a battle result, the damage and grade. Callers set the data through one of the two
 * OpenView overloads, and HandleAfterOpenView fills the widgets from those fields each time the
 * view opens. An optional callback runs just before the view closes.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Manager;
using Proto;

namespace com.game.module.GuildSlay
{
	using System;
	using UnityEngine;

	public class GuildSlayGetRewardView : BaseView<GuildSlayGetRewardView>
	{
		public override string url
		{
			get
			{
				return "UI/GuildSlay/GuildSlayGetRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override ShowTweenType isShowTween
		{
			get
			{
				return ShowTweenType.SCALE;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		private UILabel labName;

		private UILabel lblBottom;

		private UISprite spTitle;

		private UILabel labDamage;

		private UISprite spStar;

		private uint goodsId;

		private uint num;

		/// <summary>
		/// Only the battle-result overload sets damage and star; the other overload leaves their
		/// previous values in place.
		/// </summary>
		public uint damage;

		public uint star;

		private ItemContainer item;

		private string[] lvst = new string[]
		{
			"S",
			"A",
			"B",
			"C",
			"D"
		};

		private System.Action closeCallBack;

		protected override void Init()
		{
			this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o)
			{
				base.CloseView();
			};
			this.spTitle = this.FindInChild<UISprite>("win/win_diban");
			this.lblBottom = this.FindInChild<UILabel>("down/hh");
			this.labDamage = this.FindInChild<UILabel>("damage");
			this.spStar = this.FindInChild<UISprite>("lv");
			this.labName = this.FindInChild<UILabel>("name");
			this.item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
		}

		private void BgEffectCreatedCallback(GameObject obj)
		{
			// The effect loads asynchronously, so it is dropped if the view was destroyed or
			// closed in the meantime.
			if (!this.gameObject || !base.IsOpened)
			{
				return;
			}
			GameObject gameObject = NGUITools.AddChild(this.gameObject, obj);
			CommonEffectControler.DoGameObject(gameObject, UrlUtils.GetUIEffectUrl("30017"));
			gameObject.transform.localPosition = new Vector3(-12.5f, 115.7f, 0f);
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
		}

		protected override void HandleAfterOpenView()
		{
			NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));
			AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), new LoadAssetFinish<GameObject>(this.BgEffectCreatedCallback), null, true, true, false, false, true);
			this.item.setGoods(this.goodsId, 0u, true);
			this.item.updateGoodsSprite(true);
			this.item.setItemCount(this.num, true, false, null);
			this.labDamage.text = this.damage.ToString();
			// Star must be 1 to 5, mapping 1 to "S" and 5 to "D".
			this.spStar.spriteName = this.lvst[(int)this.star - 1];
			// Equipment and ordinary items keep their names in different data objects, and an
			// unknown goods id leaves the name label unchanged.
			if (this.item.IsEquip)
			{
				this.labName.text = this.item.EquipVo.name;
				this.labName.color = GoodsConst.ConvertColor(this.item.EquipVo.color, false);
			}
			else if (this.item.ItemVo != null)
			{
				this.labName.text = this.item.ItemVo.name;
				this.labName.color = GoodsConst.ConvertColor(this.item.ItemVo.color, false);
			}
			SoundMgr.Instance.PlayUIAudio("3006", 0f, false);
			// Toggling the root off and on makes its components receive OnDisable and OnEnable
			// again.
			this.gameObject.SetActive(false);
			this.gameObject.SetActive(true);
		}

		protected override void HandleBeforeCloseView()
		{
			if (this.closeCallBack != null)
			{
				this.closeCallBack();
			}
		}

		public void OpenView(uint goodsId, uint num, System.Action closeCallBack)
		{
			this.goodsId = goodsId;
			this.num = num;
			this.closeCallBack = closeCallBack;
			base.OpenView();
		}

		public void OpenView(Proto.GuildSlayBattleResultMsg_98_8 msg)
		{
			// With an empty reward list nothing opens. Only the first reward is shown, and the
			// previously stored close callback is left as it was.
			if (msg.reward.Count > 0)
			{
				this.goodsId = msg.reward[0].key;
				this.num = msg.reward[0].val;
				this.damage = msg.damage;
				this.star = msg.star;
				base.OpenView();
			}
		}
	}
}
