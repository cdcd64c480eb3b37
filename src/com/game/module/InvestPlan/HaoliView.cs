/*
 * Shows the gift packages of one activity and lets the player buy or claim each of them. HaoliView
 * is opened with an activity id, finds that activity in InvestPlanMode's HaoliInfo and splits its
 * subdesc into slot names. It then builds one HaoliItem per gift entry by cloning a template row
 * in a grid. Each HaoliItem reads the view singleton's activityInfo and activityNames, so the view
 * must find its activity before any row's SetData runs. When InvestPlanMode reports a reward for
 * this activity, the view refreshes the matching row.
 */
namespace com.game.module.InvestPlan
{
	using PCustomDataType;
	using com.game.module.test;
	using Com.Game.Module.Waiting;
	using Com.Game.Module.CommonNewItemsAlert;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using com.game.manager;
	using com.game.Public.Message;
	using com.game.utils;
	using com.game.module.effect;
	using com.game.module.Mall;
	using com.game.module.SystemData;
	using System.Runtime.CompilerServices;
	
	/// <summary>
	/// One gift row wrapping a GameObject; it keeps the last PSuperGiftData it was given so clicks
	/// and refreshes act on that entry.
	/// </summary>
	public class HaoliItem
	{
		public GameObject item;
		public PSuperGiftData giftData;
		private UILabel sellout;
		private Button btnGet;
		private UILabel labPrice;
		private UILabel labNumTip;
		private UILabel labName;
		/// <summary>
		/// Holds exactly four slots, item0 to item3 under the row; rewards past the fourth are
		/// never displayed.
		/// </summary>
		private List<ItemContainer> rewardItems;
		private string productName;

		public HaoliItem(GameObject obj)
		{
			this.item = obj;
			this.sellout = this.item.FindInChild<UILabel>("sellout");
			this.labPrice = this.item.FindInChild<UILabel>("value");
			this.labNumTip = this.item.FindInChild<UILabel>("numtip");
			this.labName = this.item.FindInChild<UILabel>("name");
			this.btnGet = this.item.FindInChild<Button>("btn_get");
			this.rewardItems = new List<ItemContainer>();
			for (int i = 0; 4 > i; i++)
			{
				// AddMissingComponent reuses an ItemContainer already on a cloned row instead of
				// adding a second one.
				ItemContainer component = NGUITools.AddMissingComponent<ItemContainer>(this.item.FindChild("item" + i)).initContainer();
				this.rewardItems.Add(component);
			}
			this.btnGet.onClick = new UIWidgetContainer.VoidDelegate(this.GetOnClick);
		}

		public void SetData(PSuperGiftData data)
		{
			this.item.SetActive(true);
			this.giftData = data;
			// The price suffix word depends on whether the activity is of diamond type or not.
			if (Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_DIAMAND)
			{
				this.labPrice.text = data.value + LanguageManager.GetWord("HaoliItem_100");
			}
			else
			{
				this.labPrice.text = data.value + LanguageManager.GetWord("HaoliItem_200");
			}
			// data.index is treated as 1-based into the names split from subdesc: with three
			// names, index 3 reads activityNames[2] and index 4 falls back to the default word.
			if (Singleton<HaoliView>.Instance.activityNames.Length >= (long)data.index)
			{
				this.productName = Singleton<HaoliView>.Instance.activityNames[data.index - 1];
			}
			else
			{
				this.productName = LanguageManager.GetWord("HaoliItem_300");
			}
			this.labName.text = this.productName;
			// Clamped at zero, so limit 5 and count 7 shows 0 left rather than -2.
			int remaining = Math.Max(0, data.limit - data.count);
			this.labNumTip.text = string.Format(LanguageManager.GetWord("HaoliItem_400"), data.vip, remaining, data.limit);
			// Sold-out rows disable the button; the other branch re-enables it and resets its
			// tint, because a reused row may still hold disabled state from earlier data.
			if (data.count >= data.limit)
			{
				NGUITools.SetActive(this.sellout, false);
				this.btnGet.isEnabled = false;
				if (data.state == InvestPlanMode.STATE_CAN_BUY)
				{
					this.btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");
				}
				else
				{
					this.btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");
				}
			}
			else
			{
				this.btnGet.isEnabled = true;
				NGUITools.SetActive(this.sellout, false);
				this.btnGet.SetActive(true);
				this.btnGet.background.color = new Color(1f, 0.996078432f, 0.4901961f);
				if (data.state == InvestPlanMode.STATE_CAN_BUY)
				{
					this.btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");
				}
				else
				{
					this.btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");
				}
			}
			// Slots beyond the reward count are hidden: two rewards show item0 and item1 and hide
			// item2 and item3.
			for (int i = 0; i < this.rewardItems.Count; i++)
			{
				if (data.reward.Count > i)
				{
					this.rewardItems[i].SetActive(true);
					this.rewardItems[i].setGoods(data.reward[i].id, 0u, true);
					this.rewardItems[i].setItemCount(data.reward[i].count, true, false, null);
					this.rewardItems[i].SetBind(data.reward[i].bind);
					this.rewardItems[i].updateGoodsSprite(true);
					this.createItemEffect(this.rewardItems[i]);
				}
				else
				{
					this.rewardItems[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Chooses a UI effect by item color, 5, 6 or 7 each mapping to its own effect id, with no
		/// effect for other colors. The color comes from ItemVo, or from EquipVo when ItemVo is
		/// null. Any existing child named "effect" is destroyed first.
		/// </summary>
		private void createItemEffect(ItemContainer item)
		{
			if (item != null)
			{
				string url = string.Empty;
				switch ((item.ItemVo == null) ? item.EquipVo.color : item.ItemVo.color)
				{
				case 5:
					url = "30048";
					break;
				case 6:
					url = "30049";
					break;
				case 7:
					url = "30050";
					break;
				}
				GameObject effect = null;
				if (item != null)
				{
					effect = item.gameObject.FindChild("effect");
				}
				else
				{
					return;
				}
				if (effect != null)
				{
					UnityEngine.Object.Destroy(effect);
				}
				if (!string.IsNullOrEmpty(url))
				{
					string assetUrl = UrlUtils.GetUIEffectUrl(url);
					// Loading is asynchronous, so the callback looks for an "effect" child again
					// and removes it, in case another load for the same slot finished in between.
					AssetManager.Instance.LoadAsset<GameObject>(assetUrl, delegate(GameObject prefab)
					{
						if (prefab != null)
						{
							if (item != null)
							{
								effect = item.gameObject.FindChild("effect");
							}
							else
							{
								return;
							}
							if (effect != null)
							{
								UnityEngine.Object.Destroy(effect);
								effect = null;
							}
							GameObject gameObject = UnityEngine.Object.Instantiate(prefab);
							CommonEffectControler.DoGameObject(gameObject, assetUrl);
							// A slot on the NGUI layer gets its effect on Viewport; a slot on any
							// other layer gets TopUI.
							string layerName = LayerMask.LayerToName(item.gameObject.layer);
							if (layerName == "NGUI")
							{
								NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
							}
							else
							{
								NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
							}
							// Kept inactive while it is renamed, reparented and scaled, then
							// activated in its final placement.
							gameObject.SetActive(false);
							gameObject.name = "effect";
							gameObject.transform.parent = item.transform;
							gameObject.transform.localPosition = UnityEngine.Vector3.zero;
							gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
							gameObject.transform.localEulerAngles = UnityEngine.Vector3.zero;
							gameObject.SetActive(true);
						}
					}, null, true, true, false, false, true);
				}
			}
		}

		/// <summary>
		/// Only a buyable entry of a pay-type activity goes to payment, and only while count is
		/// below limit. A non-pay-type buyable entry, or any entry not in the buyable state,
		/// instead sends a reward request with this activity id and gift index and shows the
		/// waiting view tied to this button.
		/// </summary>
		private void GetOnClick(GameObject go)
		{
			if (this.giftData.state == InvestPlanMode.STATE_CAN_BUY)
			{
				if (Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_PAY)
				{
					if (this.giftData.count >= this.giftData.limit)
					{
						MessageManager.ShowError(LanguageManager.GetWord("HaoliItem_700"));
					}
					else
					{
						this.GoToPay();
					}
				}
				else
				{
					Singleton<InvestPlanControl>.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id, this.giftData.index);
					Singleton<WaitingView>.Instance.DelayOpenView(new Button[]
					{
						this.btnGet
					});
				}
			}
			else
			{
				Singleton<InvestPlanControl>.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id, this.giftData.index);
				Singleton<WaitingView>.Instance.DelayOpenView(new Button[]
				{
					this.btnGet
				});
			}
		}

		private void GoToPay()
		{
			// The gift value, truncated to int, is passed as both amount arguments, with the row's
			// display name as the product name.
			Singleton<PayView>.Instance.GoToPay((int)this.giftData.value, (int)this.giftData.value, "1", this.productName, false);
		}

		/// <summary>
		/// Queues each reward in the new-items alert; addComplete is called once per reward inside
		/// the loop.
		/// </summary>
		public void RewardOk()
		{
			for (int i = 0; i < this.giftData.reward.Count; i++)
			{
				Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(this.giftData.reward[i].id, this.giftData.reward[i].count, this.giftData.reward[i].bind);
				Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
			}
		}

		public void BuyOk()
		{
		}
	}

	/// <summary>
	/// The view is not destroyed on close (isDestroy is false), so its rows are kept and reused.
	/// activitiesId must be set through OpenView(ushort).
	/// </summary>
	public class HaoliView : BaseView<HaoliView>
	{
		private ushort activitiesId;
		public PSuperGift activityInfo;
		public string[] activityNames;
		private UILabel labDesc;
		private UILabel labTime;
		private UIGrid grid;
		private GameObject itemMode;
		private List<HaoliItem> haoliItems;
		/// <summary>
		/// Separator for the subdesc name list.
		/// </summary>
		private char[] spl = new char[]
		{
			'|'
		};
		private string str0;
		private string str1;
		private string str2;
		private string str3;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
		
		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			this.labDesc = this.FindInChild<UILabel>("info");
			this.labTime = this.FindInChild<UILabel>("time");
			this.grid = this.FindInChild<UIGrid>("items/grid");
			this.itemMode = this.FindChild("items/grid/0");
			this.grid.onReposition = new UIGrid.OnReposition(this.FindInChild<UIScrollView>("items").ResetPosition);
		}

		/// <summary>
		/// Picks the activity whose id matches activitiesId and returns without building rows when
		/// activityInfo is null.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			foreach (PSuperGift pSuperGift in Singleton<InvestPlanMode>.Instance.HaoliInfo)
			{
				if (pSuperGift.id == this.activitiesId)
				{
					this.activityInfo = pSuperGift;
					this.activityNames = this.activityInfo.subdesc.Split(this.spl, StringSplitOptions.RemoveEmptyEntries);
					break;
				}
			}
			if (this.activityInfo == null)
			{
				return;
			}
			// In TW_CHECK mode a description containing "VIP" is hidden; in other modes the
			// description is always shown.
			if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				this.labDesc.text = this.activityInfo.desc;
				if (this.activityInfo.desc.IndexOf("VIP") != -1)
				{
					NGUITools.SetActive(this.labDesc, false);
				}
				else
				{
					NGUITools.SetActive(this.labDesc, true);
				}
			}
			else
			{
				NGUITools.SetActive(this.labDesc, true);
				this.labDesc.text = this.activityInfo.desc;
			}
			this.UpdateHaoliItems();
		}

		public override void Update()
		{
			// Rebuilt every frame, with NGUI color tags around the label and the countdown.
			this.labTime.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("HaoliView_100")) + string.Format("[ee0001]{0}[-]", this.LastTime());
		}

		/// <summary>
		/// Subtracts the server timestamp from endTime. It returns empty when days, hours, minutes
		/// and seconds are all zero. Otherwise it joins each part with its localized unit word, so
		/// 90061 seconds left gives 1, day word, 1, hour word, 1, minute word, 1, second word.
		/// </summary>
		public string LastTime()
		{
			DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
			uint endTime = this.activityInfo.endTime;
			DateTime endDate = TimeUtil.GetTime(endTime);
			TimeSpan timeSpan = endDate - now;
			if (timeSpan.Days == 0 && timeSpan.Hours == 0 && timeSpan.Minutes == 0 && timeSpan.Seconds == 0)
			{
				return string.Empty;
			}
			this.str0 = null;
			this.str1 = null;
			this.str2 = null;
			this.str3 = null;
			if (9 >= timeSpan.Days)
			{
				this.str0 = "0";
			}
			if (9 >= timeSpan.Hours)
			{
				this.str1 = "0";
			}
			if (9 >= timeSpan.Minutes)
			{
				this.str2 = "0";
			}
			if (9 >= timeSpan.Seconds)
			{
				this.str3 = "0";
			}
			return string.Concat(new object[]
			{
				timeSpan.Days,
				LanguageManager.GetWord("HaoliView_200"),
				timeSpan.Hours,
				LanguageManager.GetWord("HaoliView_300"),
				timeSpan.Minutes,
				LanguageManager.GetWord("HaoliView_400"),
				timeSpan.Seconds,
				LanguageManager.GetWord("HaoliView_500")
			});
		}

		/// <summary>
		/// The template row is the first item. Clones are added only for any shortfall and rows are
		/// never removed, so 3 rows and 5 entries add 2 clones, and a later 2 entries hide rows 3
		/// to 5.
		/// </summary>
		private void UpdateHaoliItems()
		{
			if (this.haoliItems == null)
			{
				this.haoliItems = new List<HaoliItem>();
				HaoliItem item = new HaoliItem(this.itemMode);
				this.haoliItems.Add(item);
			}
			int itemCount = this.haoliItems.Count;
			int dataCount = this.activityInfo.data.Count;
			for (int i = 0; i < dataCount - itemCount; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.itemMode);
				HaoliItem haoliItem = new HaoliItem(gameObject);
				gameObject.transform.name = this.itemMode.transform.name;
				gameObject.transform.parent = this.itemMode.transform.parent;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NGUI"));
				this.haoliItems.Add(haoliItem);
			}
			// Sorts activityInfo.data in place before assignment, so row i shows sorted entry i.
			this.activityInfo.data.Sort(new Comparison<PSuperGiftData>(this.SortToggleList2));
			for (int i = 0; i < this.haoliItems.Count; i++)
			{
				if (i < dataCount)
				{
					this.haoliItems[i].SetData(this.activityInfo.data[i]);
				}
				else
				{
					this.haoliItems[i].item.SetActive(false);
				}
			}
			this.grid.Reposition();
		}

		/// <summary>
		/// Entries in state 1 come first, then by ascending value: (1,60), (0,30), (1,30) become
		/// (1,30), (1,60), (0,30).
		/// </summary>
		private int SortToggleList2(PSuperGiftData a, PSuperGiftData b)
		{
			int result = (b.state == 1).CompareTo(a.state == 1);
			if (result == 0)
			{
				result = a.value.CompareTo(b.value);
			}
			return result;
		}

		public override void RegisterUpdateHandler()
		{
			// Paired with CancelUpdateHandler so the view receives model updates only while
			// registered.
			Singleton<InvestPlanMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<InvestPlanMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		/// <summary>
		/// Acts only when the update code, activity type and activity id all match the reward just
		/// processed. It re-runs SetData with the first active row whose index matches, using that
		/// row's stored giftData, and lists rewards only in reward mode.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD && this.activityInfo.type == Singleton<InvestPlanMode>.Instance.RewardHaoliType && this.activitiesId == Singleton<InvestPlanMode>.Instance.RewardHaoliId)
			{
				for (int i = 0; i < this.haoliItems.Count; i++)
				{
					if (this.haoliItems[i].item.activeSelf && this.haoliItems[i].giftData.index == Singleton<InvestPlanMode>.Instance.RewardHaoliIndex)
					{
						this.haoliItems[i].SetData(this.haoliItems[i].giftData);
						if (Singleton<InvestPlanMode>.Instance.IsRewardMode)
						{
							this.haoliItems[i].RewardOk();
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// The id is stored before the base OpenView so HandleAfterOpenView can find the activity.
		/// </summary>
		public void OpenView(ushort id)
		{
			this.activitiesId = id;
			this.OpenView();
		}
	}
}
