/*
 * Shows a shop window that lists limited goods from MallMode for the current open type. Opening
 * sets forceApply, hides the window behind a waiting view and asks MallMode for limit data. When
 * DataUpdated later receives UPDATE_LIMIT_INFO, the window reappears and updateView rebuilds the
 * left sub-type tabs and the goods grid; UPDATE_BUY_INFO rebuilds only the grid. Grid rows are
 * reused or cloned from a hidden template and filled by initGridItem, which also queues per-row
 * countdowns into updateTime that Update runs about once a second. After each non-empty rebuild, a
 * short timer may scroll to a guided row.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game;
using Assets.Scripts.com.game.module.Mall;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.OffHook;
using Com.Game.Module.Waiting;

namespace com.game.module.Mall
{
	/// <summary>
	/// The overrides below are BaseView hooks. Init resolves every child widget, and the other
	/// methods use those references without null checks.
	/// </summary>
	internal class MallView : BaseView<MallView>
	{
		private delegate void UpdateTime();
		/// <summary>
		/// Multicast callback built by initGridItem, one delegate per timed row. It is cleared at
		/// the start of each rebuild so countdowns of replaced rows stop, and Update invokes it.
		/// </summary>
		private MallView.UpdateTime updateTime;
		public UIScrollView scrollView;
		public UIScrollView vip_scrollView;
		public UIScrollView tab_vip_scrollView;
		public UIScrollView tab_scrollView;
		public UIGrid grid;
		public UIGrid vipGrid;
		public GameObject baseGridItem;
		public GameObject NoneObj;
		public GameObject TabObj;
		public GameObject vipGridItem;
		public MallPuyView buyView;
		/// <summary>
		/// Cast to byte, this is the key into MallMode.limit and the category sent with each
		/// request.
		/// </summary>
		private MallShopView.OpenType openType;
		private int vipCount;
		/// <summary>
		/// Four reusable containers for SetVipItem, which indexes this array by item position, so a
		/// goods entry may hold at most four items.
		/// </summary>
		private ItemContainer[] items;
		private GameObject gunzi;
		private UIGrid gunziGrid;
		/// <summary>
		/// Set only in HandleAfterOpenView and cleared right after the next ApplyLimitInfo, so only
		/// the first request after opening is forced.
		/// </summary>
		private bool forceApply;
		private Dictionary<uint, PLimitGoods> goods;
		/// <summary>
		/// Counts grid rebuilds. It is zero only during the first rebuild, so the guide-target and
		/// guide-flag logic skip that rebuild.
		/// </summary>
		private int guideNum;
		/// <summary>
		/// Grid row holding goods id 401 while the off-hook guide is pending; uodateOffHook scrolls
		/// to it.
		/// </summary>
		private GameObject OffObj;
		private GameObject leftParentObj;
		private GameObject leftItem;
		/// <summary>
		/// Time.time value after which Update runs the next updateTime tick.
		/// </summary>
		private float nextTime = 0f;

		public override ViewLayer layerType
		{
			get
			{
                return ViewLayer.NoneLayer;
			}
		}

		public MallView()
		{
			this.openType = MallShopView.OpenType.Item;
			this.items = new ItemContainer[4];
		}

		/// <summary>
		/// Each path must exist in the prefab hierarchy, because later methods dereference these
		/// lookups directly.
		/// </summary>
		protected override void Init()
		{
			this.gunziGrid = NGUITools.FindInChild<UIGrid>(this.gameObject, "scrollView/gunziGrid");
			this.gunzi = NGUITools.FindChild(this.gameObject, "scrollView/gunziGrid/gunzi");
			this.scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "scrollView");
			this.vip_scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "vip_scrollView");
			this.tab_vip_scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "tab/vip_scrollview");
			this.tab_scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "tab/scrollview");
			this.grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "scrollView/grid");
			this.vipGrid = NGUITools.FindInChild<UIGrid>(this.gameObject, "vip_scrollView/grid");
			this.baseGridItem = NGUITools.FindChild(this.gameObject, "scrollView/1");
			this.vipGridItem = NGUITools.FindChild(this.gameObject, "vip_scrollView/grid/0");
            // The template row stays hidden; updateViewBySubType clones it and activates clones
            // only when filling them.
            baseGridItem.SetActive(false);
			// Resets the scroll view each time the grid repositions, so a rebuilt list does not
			// keep the old scroll offset.
			this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
			this.buyView = new MallPuyView(NGUITools.FindChild(this.gameObject, "buyMall"));
			this.leftParentObj = NGUITools.FindChild(this.gameObject, "tab/scrollview/Grid");
            this.leftItem = NGUITools.FindChild(this.gameObject, "tab/scrollview/Grid/ckb0");
            this.NoneObj = NGUITools.FindChild(this.gameObject, "none");
			this.TabObj = NGUITools.FindChild(this.gameObject, "tab");
		}
		/// <summary>
		/// When the view is closed, this only records the type and opens it; the fetch then happens
		/// in HandleAfterOpenView. When the view is already open, it refreshes in place: Vip_new
		/// takes the VIP path, and any other type re-requests data through UpdateData.
		/// </summary>
		public void OpenViewForShop(MallShopView.OpenType openType)
		{
			this.openType = openType;
			if (!this.IsOpened)
			{
				base.OpenView();
				return;
			}
			if (openType == MallShopView.OpenType.Vip_new)
			{
				UpdateVip();
				UpdateVipPosition();
			}
			else
			{
				this.UpdateData();
			}
		}
		private void UpdateVipPosition()
		{
	    }
		private void UpdateVip()
		{
			
		}
		/// <summary>
		/// Fills a VIP package panel from the limit list under key 3, using the entry at vipLevel -
		/// 1, so vipLevel 1 maps to index 0. vipLevel must be at least 1. If the list is shorter
		/// than vipLevel, the panel keeps its old content and only the button and sold-out state
		/// are reset.
		/// </summary>
		private void SetVipItem(GameObject go,int vipLevel)
		{
			for (int i = 0; i < this.items.Length; i++)
			{
				// Rebinds the containers to this panel's item0 to item3 children, replacing
				// references from any previous panel.
				this.items[i] = NGUITools.FindChild(go, "item" + i).AddMissingComponent<ItemContainer>().initContainer();
			}
			Button btnGet = NGUITools.FindInChild<Button>(go, "btn_get");
			UISprite spIconOld = NGUITools.FindInChild<UISprite>(go, "price/old_price/icon");
			UISprite spIconCur = NGUITools.FindInChild<UISprite>(go, "price/cur_price/icon");
			UISprite spLine = NGUITools.FindInChild<UISprite>(go, "price/line");
			UISprite spBigItem = NGUITools.FindInChild<UISprite>(go, "itemBig");
			UILabel lbBigItemName = NGUITools.FindInChild<UILabel>(go, "itemBig/itemBig_Label");
			UILabel lbPriceOld = NGUITools.FindInChild<UILabel>(go, "price/old_price");
			UILabel lbTitleOld = NGUITools.FindInChild<UILabel>(go, "price/old_price/title");
			UILabel lbPriceCur = NGUITools.FindInChild<UILabel>(go, "price/cur_price");
			UISprite spSellOut = NGUITools.FindInChild<UISprite>(go, "buy");
			
			UILabel lbDesc = NGUITools.FindInChild<UILabel>(go, "desc");
			UISprite spNumIcon = NGUITools.FindInChild<UISprite>(go, "itemBig/Sprite");
			spNumIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
			spNumIcon.spriteName = "600009";

			bool soldOut = false;
			bool canBy = false;

			if (MallMode.Instance.limit.ContainsKey(3))//vip
			{
				List<PLimitGoods> goodsList = MallMode.Instance.getPlimitgoods(3);
				if (goodsList.Count >= vipLevel)
				{
					PLimitGoods plGoods = goodsList[vipLevel - 1];
					NGUITools.SetActive(lbDesc, true);
					lbDesc.text = plGoods.describe;
					lbBigItemName.text = plGoods.name;
					// canBy means the player's VIP level meets the entry's limit. soldOut means a
					// finite total with none left: count 0 and sum 5 is sold out, while count 0
					// and sum 0 is not.
					canBy = MeVo.instance.vip >= (int)plGoods.vipLimit;
                    soldOut = plGoods.count == 0 && plGoods.sum != 0;
                    // Below the VIP limit, shows a confirm that opens the pay page of
                    // MallMainView. Otherwise requests one unit of this entry from category 3.
                    btnGet.onClick = delegate(GameObject obj)
					{
						if (MeVo.instance.vip < (int)plGoods.vipLimit)
						{
                            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MallView_1500"), "BUY_VIGOUR", delegate()
							{
								Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
							}, LanguageManager.GetWord("FiveRefineRewardView_200"), null, LanguageManager.GetWord("FiveRefineRewardView_300"));
							return ;
						}
						Singleton<MallMode>.Instance.ApplyBuyGoods(3, plGoods.id, 1u);
					};
					// Only containers up to the entry's item count are filled and shown; the rest
					// keep their previous state.
					for (int i = 0; i < plGoods.items.Count; i++)
					{
						ItemContainer itemContainer = this.items[i];
						PGoodsSimple pGoodsSimple = plGoods.items[i];
						uint oid = pGoodsSimple.id;
						uint count = pGoodsSimple.count;
						itemContainer.setGoods(oid, 0u, true);
						itemContainer.setItemCount(count, true, false);
						itemContainer.updateGoodsSprite(true);
						itemContainer.gameObject.SetActive(true);
                    }
					spIconCur.spriteName = (spIconOld.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType));
					spIconCur.MakePixelPerfect();
					spIconOld.MakePixelPerfect();
					// value is the list price. Zero shows only price under the single-price title
					// and hides the line sprite. Otherwise value shows as the old price and price
					// as the current one.
					if (plGoods.value == 0)
					{
						NGUITools.SetActive(lbPriceCur, false);
						lbTitleOld.text = LanguageManager.GetWord("MallVipView_100");
						lbPriceOld.text = plGoods.price.ToString();
						NGUITools.SetActive(spLine, false);
                    }
					else
					{
						NGUITools.SetActive(lbPriceCur, true);
						lbTitleOld.text = LanguageManager.GetWord("MallVipView_200");
						lbPriceOld.text = plGoods.value.ToString();
						lbPriceCur.text = plGoods.price.ToString();
						NGUITools.SetActive(spLine, true);
					}
                    
				}
			}
            btnGet.SetActive(true);
            // The sold-out badge replaces the button only when the player qualifies. A player
            // below the limit keeps the button, which leads to the pay prompt.
            if (canBy && soldOut)
            {
                NGUITools.SetActive(spSellOut, true);
                btnGet.SetActive(false);
            }
            else
            {
                NGUITools.SetActive(spSellOut, false);
            }

		}
		/// <summary>
		/// Switches to the normal list layout with the VIP scroll views hidden and requests limit
		/// info. It then draws whatever MallMode already holds; the reply arrives later through
		/// DataUpdated.
		/// </summary>
		private void UpdateData()
		{
			this.scrollView.gameObject.SetActive(true);
			this.tab_scrollView.gameObject.SetActive(true);
			this.vip_scrollView.gameObject.SetActive(false);
            this.tab_vip_scrollView.gameObject.SetActive(false);
            NGUITools.FindChild(tab_vip_scrollView.gameObject, "Grid/ckb0/hightlight").SetActive(true);
            NGUITools.FindChild(tab_vip_scrollView.gameObject, "Grid/ckb0/hightlight/label").GetComponent<UILabel>().text = LanguageManager.GetWord("MallView_1700");
			
			MallMode.Instance.ApplyLimitInfo((byte)this.openType, this.forceApply);
			this.forceApply = false;
			// updateView returns early when MallMode has no entry for this type yet, so the first
			// open may draw nothing here.
			updateView();
			
		}
		/// <summary>
		/// Keeps the window hidden behind the waiting view until DataUpdated gets
		/// UPDATE_LIMIT_INFO, which re-activates it and closes the waiting view.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			this.forceApply = true;
			if (this.openType == default(MallShopView.OpenType))
			{
				this.openType = MallShopView.OpenType.Item;
			}
			gameObject.SetActive(false);
			Singleton<WaitingView>.Instance.OpenView();
			UpdateVip();
			UpdateVipPosition();
			this.UpdateData();
		}
		/// <summary>
		/// Keeps goods.Count / 2 + 1 decoration children active: 5 goods or 4 goods give 3, and 0
		/// goods gives 1. Missing children are cloned from the gunzi template, and surplus ones are
		/// deactivated, not destroyed.
		/// </summary>
		private void UpdateGunzi(List<PLimitGoods> goods)
		{
			int i = goods.Count / 2 + 1;
			// Runs to the larger of the existing child count and the needed count, so one pass
			// both creates missing children and hides extras.
			for (int index = 0; index < gunziGrid.transform.childCount || index < i; index++)
			{
				GameObject gameObject = null;
				if (index < gunziGrid.transform.childCount)
				{
					gameObject = gunziGrid.transform.GetChild(index).gameObject;
				}
				else
				{
					gameObject = UnityEngine.Object.Instantiate(this.gunzi);
					gameObject.transform.parent = gunziGrid.transform;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localScale = Vector3.one;
				}
				if (index < i)
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			gunziGrid.Reposition();
		}
		public override void RegisterUpdateHandler()
		{
			// CancelUpdateHandler removes this with a new delegate, which works because C#
			// delegates compare equal by target and method.
			MallMode.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}
		public override void CancelUpdateHandler()
		{
			MallMode.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}
		protected override void HandleBeforeCloseView()
		{
			// Cancels the pending scroll timer queued by updateViewBySubType so it cannot run
			// after close.
			vp_Timer.CancelAll("uodateOffHook");
		}
		public override void DataUpdated(object sender, int code)
		{
			if (code == MallMode.Instance.UPDATE_LIMIT_INFO)
			{
				gameObject.SetActive(true);
				Singleton<WaitingView>.Instance.CloseView();
				if (this.openType == MallShopView.OpenType.Vip_new)
				{
					UpdateVip();
				}
				else
				{
					this.updateView();
				}
			}
			else if (code == MallMode.Instance.UPDATE_BUY_INFO)
			{
				if (this.openType == MallShopView.OpenType.Vip_new)
				{
					UpdateVip();
				}
				else
				{
					this.UpdateViewByBuy();
				}
			}
			else if (code == MallMode.Instance.UPDATE_VIP_SHOP_RED_TIPS)
			{
                UpdateLeftItem();
            }
		}

		/// <summary>
		/// Resets the guide button and countdown callbacks. It stops if MallMode has no data for
		/// this type or the buy-limit view is open. Otherwise it rebuilds the left tabs, shows the
		/// tab bar only when this type has entries, and rebuilds the grid.
		/// </summary>
		public void updateView()
		{
			guideButton = null;
			updateTime = null;
            if (!MallMode.Instance.limit.ContainsKey((byte)openType))
            {
                    return ;
            }
            if (MallMode.Instance.BuyLimitViewIsOpen)
            {
                return ;
            }
            UpdateLeftItem();
            TabObj.SetActive(MallMode.Instance.limit[(byte)openType].Count != 0);
			this.UpdateViewByBuy();
		}
		public void UpdateViewByBuy()
		{
			// Notifies MallShopView before each rebuild, if it registered a callback.
			if (MallShopView.Instance.openShopViewcallback != null)
			{
				MallShopView.Instance.openShopViewcallback();
			}
			// Goods are filtered by the sub-type currently selected in MallMode.
			List<PLimitGoods> goods = MallMode.Instance.getListPlimitgoods((byte)this.openType, MallMode.Instance.subType);
			this.updateViewBySubType(goods);
		}
		/// <summary>
		/// With no goods, this only refreshes the left tabs and returns, leaving the grid rows and
		/// NoneObj untouched.
		/// </summary>
		public void updateViewBySubType(List<PLimitGoods> goods)
		{
			guideButton = null;
			updateTime = null;
			int count = goods.Count;
			if (count > 0)
			{
                NoneObj.SetActive(false);
			}
			else
			{
                UpdateLeftItem();
				return;
			}
            
			// Same reuse pattern as UpdateGunzi: existing children are reused, the template is
			// cloned for extra goods, and leftover rows are hidden.
			for (int index = 0; index < this.grid.transform.childCount || index < count; index++)
			{
				GameObject gameObject = null;
				if (index < this.grid.transform.childCount)
				{
					gameObject = grid.transform.GetChild(index).gameObject;
				}
				else
				{
					gameObject = UnityEngine.Object.Instantiate(this.baseGridItem);
					gameObject.transform.parent = grid.transform;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localScale = Vector3.one;
				}
				if (index < count)
				{
					this.initGridItem(gameObject, goods[index]);
					// The row for id 60 becomes the guide target, but never on the first rebuild,
					// when guideNum is 0.
					if (goods[index].id == 60u && guideNum != 0)
					{
						guideButton = gameObject.GetComponent<Button>();
					}
					if (goods[index].id == 401u && Singleton<OffHookMode>.Instance.isGuideBuy)
					{
						OffObj = gameObject;
					}
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			this.grid.Reposition();
			// Script 41 can start only on the first rebuild after the initial one that finds its
			// flag unset. That same rebuild then sets the flag whether or not the target row was
			// found.
			if (guideButton != null && !GuideScriptManager.Instance.GetGuideFlag(41))
			{
				GuideScriptManager.Instance.BeginScript(41, 0f);
			}
			if (!GuideScriptManager.Instance.GetGuideFlag(41) && guideNum != 0)
			{
				GuideScriptManager.Instance.SetGuideFlag(41, true);
			}
			guideNum++;
			// Delays the scroll by 0.3 seconds; HandleBeforeCloseView cancels it if the view
			// closes first.
			vp_Timer.In(0.3f, uodateOffHook);
			this.UpdateGunzi(goods);
		}
		/// <summary>
		/// Acts only while the off-hook guide is pending and a row was recorded. It selects the
		/// left tab at index 1 and clears the guide flag so this happens once. It then moves the
		/// panel to that row: a row at y -240 gives panel y 237 and clip offset y -240.
		/// </summary>
		void uodateOffHook()
		{
			if (Singleton<OffHookMode>.Instance.isGuideBuy && OffObj != null)
			{

				MallMode.Instance.list_leftItem[1].GetComponent<LeftSubType>().btn_toggle.value = true;
				// Looks the row up again under the grid by its order:id name.
				OffObj = grid.FindChild(OffObj.name);
				Singleton<OffHookMode>.Instance.isGuideBuy = false;
				Transform transform = OffObj.transform;
				scrollView.GetComponent<UIPanel>().transform.localPosition = new Vector3(-157, -transform.localPosition.y - 3, transform.localPosition.z);
				scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, transform.localPosition.y);
			}
		}
		public override void Update()
		{
			// Throttles updateTime to about once per second. At time 10.2 it runs and sets the
			// next tick to 11.2.
			if (Time.time > nextTime)
			{
				if (updateTime != null)
					updateTime();
				nextTime = Time.time + 1;
			}
		}

		/// <summary>
		/// Fills one row from a goods entry: first item, effect, name, tag, prices, a limit
		/// description by saleType, an optional countdown and the click handler. Requires at least
		/// one entry in plGoods.items, since items[0] is read unconditionally.
		/// </summary>
		private void initGridItem(GameObject item, PLimitGoods plGoods)
		{
			item.SetActive(true);
			item.name = plGoods.order + ":" + plGoods.id;
			// Read by the badges, the description branches and the sq flag below.
			bool vipReached = MeVo.instance.vip >= (int)((ulong)plGoods.vipLimit);

			// The sq badge shows for a sale type other than 1 when stock is exhausted with a
			// finite sum and the player meets the VIP limit.
			NGUITools.FindChild(item, "sq").SetActive(plGoods.saleType != 1 && plGoods.count == 0u && vipReached && plGoods.sum != 0u);
			
			// A reused row keeps its existing container; a new row gets one added and initialized.
			ItemContainer ic = NGUITools.FindChild(item, "item").GetComponent<ItemContainer>();
			if (ic == null)
			{
				ic = NGUITools.FindChild(item, "item").AddComponent<ItemContainer>().initContainer();
			}
			ic.setGoods(plGoods.items[0].id, 0u, false);
			ic.setItemCount(plGoods.items[0].count, true, false);
			ic.SetBind(plGoods.items[0].bind);
			ic.updateGoodsSprite(true);
			// Disables the container's collider so the container itself does not take clicks on
			// the row.
			BoxCollider component = ic.GetComponent<BoxCollider>();
			if (component != null)
			{
				component.enabled = false;
			}
            // Removes the effect left from this row's previous use. Renaming first matters because
            // Unity defers Destroy to the end of the frame, so a later lookup by the name effect
            // in the same frame would still find it.
            GameObject effect = NGUITools.FindChild(ic.gameObject, "effect");
            if (effect != null)
            {
                effect.name = "_effect";
                UnityEngine.Object.Destroy(effect);
                effect = null;
            }
			// The guided off-hook row, id 401, gets a fixed effect with its own offset and scale.
			// Other rows use the entry's effect number, or none when it is 0.
			if (Singleton<OffHookMode>.Instance.isGuideBuy && plGoods.id == 401u)
			{
                string url = UrlUtils.GetUIEffectUrl("30083");
				AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
				{
					// The load is asynchronous. The callback returns if the container was
					// destroyed meanwhile, using Unity's null check, and removes any effect
					// attached in the meantime before adding the new one.
					if (ic == null)
						return;
		            GameObject oldEffect = NGUITools.FindChild(ic.gameObject, "effect");
		            if (oldEffect != null)
		            {
			            oldEffect.name = "_effect";
			            UnityEngine.Object.Destroy(oldEffect);
			            oldEffect = null;
		            }
					
					if (prefab != null)
					{
                        GameObject newEffect = MonoBehaviour.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(newEffect, url);
                        newEffect.SetActive(false);
	                    newEffect.name = "effect";
	                    Vector3 scale = newEffect.transform.localScale;
                        newEffect.transform.parent = ic.transform;
                        newEffect.transform.localPosition = new Vector3(100f, -6f, 0);
                        newEffect.transform.localScale = new Vector3(1.1f, 1.2f, 1.2f);
                        newEffect.transform.localEulerAngles = Vector3.zero;
                        newEffect.SetActive(true);
					}
				}, null, true, true, false, false, true);
			}
			else
			{
				if (plGoods.effect > 0)
				{
					
                    string url = UrlUtils.GetUIEffectUrl(plGoods.effect.ToString());
					// Same asynchronous guard and replacement as above, centred and scaled to 0.8.
					AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
					{
						if (ic == null)
							return;
						GameObject oldEffect = NGUITools.FindChild(ic.gameObject, "effect");
						if (oldEffect != null)
						{
							oldEffect.name = "_effect";
							UnityEngine.Object.Destroy(oldEffect);
							oldEffect = null;
						}
						
						if (prefab != null)
						{
                            GameObject newEffect = MonoBehaviour.Instantiate(prefab);
                            CommonEffectControler.DoGameObject(newEffect, url);
							newEffect.SetActive(false);
							newEffect.name = "effect";
							Vector3 scale = newEffect.transform.localScale;
							newEffect.transform.parent = ic.transform;
							newEffect.transform.localPosition = new Vector3(0,0,0);
							newEffect.transform.localScale = new Vector3(0.8f, 0.8f,0.8f);
							newEffect.transform.localEulerAngles = Vector3.zero;
							newEffect.SetActive(true);
						}
					}, null, true, true, false, false, true);
				}
				else
				{
                    // An entry without an effect drops any effect still attached.
                    effect = NGUITools.FindChild(ic.gameObject, "effect");
		            if (effect != null)
		            {
			            UnityEngine.Object.Destroy(effect);
			            effect = null;
		            }
				}
			}
			UILabel uILabel = NGUITools.FindInChild<UILabel>(item, "name");
			UILabel priceOld = NGUITools.FindInChild<UILabel>(item, "price/old_price");
			UILabel priceNew = NGUITools.FindInChild<UILabel>(item, "price/cur_price");
			UISprite spLine = NGUITools.FindInChild<UISprite>(item, "price/line");
			UILabel txtDesc = NGUITools.FindInChild<UILabel>(item, "desc");
			UILabel txtTime = NGUITools.FindInChild<UILabel>(item, "time");
	
			UISprite spIconOld = NGUITools.FindInChild<UISprite>(item, "price/old_price/icon");
			UISprite spIconNew = NGUITools.FindInChild<UISprite>(item, "price/cur_price/icon");
			UISprite spTag = NGUITools.FindInChild<UISprite>(item, "tag");
			UISprite spHHHD = NGUITools.FindInChild<UISprite>(item, "hhhd");
            NGUITools.SetActive(spHHHD, false);
			// A name containing '|' holds one variant per job, chosen by job - 1: job 2 on a
			// three-part name picks the second part. A '|' at index 0 does not split the name.
			if (plGoods.name.IndexOf('|') > 0)
			{
				uILabel.text = plGoods.name.Split('|')[MeVo.instance.job - 1];
			}
			else
			{
				uILabel.text = plGoods.name;
			}
			spTag.spriteName = "mall_" + plGoods.tag;
			if (plGoods.items.Count > 0)
			{
				uILabel.color = GoodsConst.GetColor(plGoods.items[0].id);
			}
			spIconNew.spriteName = (spIconOld.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType));
			if (plGoods.value == 0u)
			{
				NGUITools.SetActive(priceNew, false);
				priceOld.text = plGoods.price.ToString();
				NGUITools.SetActive(spLine, false);
			}
			else
			{
				NGUITools.SetActive(priceNew, true);
				priceOld.text = plGoods.value.ToString();
				priceNew.text = plGoods.price.ToString();
				NGUITools.SetActive(spLine, true);
			}
			txtDesc.text = string.Empty;
            // The hhhd badge shows only when isShowbtn_limitValue is on, the player meets the VIP
            // limit, and the entry is free with stock left.
            if (MallMode.Instance.isShowbtn_limitValue)
            {
                if (vipReached)
                {
                    if (plGoods.price == 0 && plGoods.count != 0)
                    {
                        NGUITools.SetActive(spHHHD, true);
                    }
                    else
                    {
                        NGUITools.SetActive(spHHHD, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(spHHHD, false);
                }
            }
            else
            {
                NGUITools.SetActive(spHHHD, false);
            }
			// Sale types 2, 4 and 5 show the player's VIP level when the limit is met, or the
			// required level with count/sum when it is not. Type 6 shows the total, using a word
			// key when sum is uint.MaxValue. Type 3 below the limit leaves the text empty.
			if (plGoods.saleType == 2)
			{
				if (vipReached)
				{
					txtDesc.text = ColorConst.Color4Text("VIP " + MeVo.instance.vip);
				}
				else
				{
					txtDesc.text = ColorConst.Color4Text("VIP " + plGoods.vipLimit) + ColorConst.Color4Text(LanguageManager.GetWord("MallView_400")) + "[2251ff]" + plGoods.count + "/" + plGoods.sum + "[-]";
				}
			}
			else if (plGoods.saleType == 4 || plGoods.saleType == 5)
			{
				if (vipReached)
				{
					txtDesc.text = ColorConst.Color4Text("VIP " + MeVo.instance.vip);
				}
				else
				{
					txtDesc.text = ColorConst.Color4Text("VIP " + plGoods.vipLimit) + ColorConst.Color4Text(LanguageManager.GetWord("MallView_500")) + "[2251ff]" + plGoods.count + "/" + plGoods.sum + "[-]";
				}
			}
			else if (plGoods.saleType == 6)
			{
				txtDesc.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("MallView_700"), plGoods.sum == uint.MaxValue ? LanguageManager.GetWord("MallView_1300") : plGoods.sum.ToString()));
			}
			// When the limit is met, types 2 and 3, and separately types 4 and 5, append count/sum
			// under different word keys.
			if (vipReached)
			{
				if (plGoods.saleType == 2 || plGoods.saleType == 3)
				{
					txtDesc.text += ColorConst.Color4Text(LanguageManager.GetWord("MallView_600")) + "[2251ff]" + plGoods.count + "/" + plGoods.sum + "[-]";
				}
			}
			if (vipReached)
			{
				if (plGoods.saleType == 4 || plGoods.saleType == 5)
				{
					txtDesc.text += ColorConst.Color4Text(LanguageManager.GetWord("MallView_800")) + "[2251ff]" + plGoods.count + "/" + plGoods.sum + "[-]";
				}
			}
			// Timed entries hide outside startTime to endTime. The queued callback shows the time
			// left each second: endTime 1000 at timestamp 940 formats 60 seconds.
			if (plGoods.startTime > 0)
			{
                NGUITools.SetActive(txtTime, true);
                updateTime += delegate()
                {
                    if (ServerTime.Instance.Timestamp < plGoods.endTime)
                        txtTime.text = TimeUtil.GetTimeHhmmss((int)(plGoods.endTime - ServerTime.Instance.Timestamp));
                    else
                        txtTime.text = string.Empty;
                };
				item.SetActive(plGoods.startTime <= ServerTime.Instance.Timestamp && plGoods.endTime >= ServerTime.Instance.Timestamp);
			}
			else
			{
				txtTime.text = null;
                NGUITools.SetActive(txtTime, false);
				item.SetActive(true);
			}
			// The click checks, in order, the VIP limit, then stock for types 2 and 3 and for
			// types 4, 5 and 6, then the sale window. The stock checks are skipped when gifting is
			// on and giveMax is positive. buyView opens only if every check passes.
			item.GetComponent<Button>().onClick = delegate(GameObject obj)
			{
				if (MeVo.instance.vip < (int)((ulong)plGoods.vipLimit))
				{
					MessageManager.ShowError(string.Format(LanguageManager.GetWord("MallView_900"), plGoods.vipLimit));
				}
				else
				{
					if (!MallMode.Instance.CanGif || plGoods.giveMax <= 0u)
					{
						if (plGoods.saleType == 2 || plGoods.saleType == 3)
						{
							if (plGoods.count <= 0u)
							{
								MessageManager.Show(LanguageManager.GetWord("MallView_1000"), MessageManager.ShowType.NORMAL, 0, null, null);
								return;
							}
						}
					}
					if (!MallMode.Instance.CanGif || plGoods.giveMax <= 0u)
					{
						if (plGoods.saleType == 4 || plGoods.saleType == 5 || plGoods.saleType == 6)
						{
							if (plGoods.count <= 0u)
							{
								MessageManager.Show(LanguageManager.GetWord("MallView_1100"), MessageManager.ShowType.NORMAL, 0, null, null);
								return;
							}
						}
					}
					if (plGoods.startTime > 0u)
					{
						if (plGoods.startTime > (ulong)ServerTime.Instance.Timestamp || plGoods.endTime < (ulong)ServerTime.Instance.Timestamp)
						{
							MessageManager.Show(LanguageManager.GetWord("MallView_1200"), MessageManager.ShowType.NORMAL, 0, null, null);
							return;
						}
					}
					this.buyView.OpenView(plGoods, (byte)this.openType);
				}
			};
		}

		/// <summary>
		/// Releases the buy panel this view created in Init.
		/// </summary>
		public override void Destroy()
		{
			if (this.buyView != null)
			{
				this.buyView.destroy();
			}
		}

        /// <summary>
        /// Sorts the returned list in place with MallMode's comparer and has MallMode build the
        /// left tabs from the leftItem template. Does nothing when no list exists for the type.
        /// </summary>
        public void UpdateLeftItem()
        {
            List<PSubTypeInfo> list = MallMode.Instance.GetListSubTypeInfo((byte)openType);
            if (list==null) { return; }
            list.Sort(MallMode.Instance.CompareListsubTypeFunc);
            MallMode.Instance.MakeLeftItems(leftParentObj,(byte) openType, list.Count, leftItem, list);
        }
	}
}
