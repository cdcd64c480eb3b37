/*
 * Shows the result of a fortune-cat draw: up to ten reward icons slide in turn from their "icon/N"
 * slots to positions read from the Grid10 children, with effects played as each one lands.
 * OpenView(list) stores the rewards and either opens the view, whose Init wires buttons and tweens
 * and then calls InitItem, or calls InitItem directly if the view is already open. InitItem shows
 * cost labels and slot effects and defers DelayInitItem, which fills the icons and starts the
 * first tween; playing() chains each finished tween to reveal the next icon. The flag canClose
 * gates both buttons, and isAgain blocks a second draw request until OpenView is called again.
 */
using System.Collections;
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using System;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.Mall;
using com.game.consts;
using com.game.utils;
using com.game.Public.Confirm;

namespace com.game.module.Fortunecat
{
	public class FortunecatRewardView : BaseView<FortunecatRewardView>
	{
		#region 界面控件

		private GameObject items;
		private TweenRotation pic2tr;
		/// <summary>
		/// Set false while icons are animating and true once the reveal chain ends; both the again
		/// and ok buttons do nothing while it is false.
		/// </summary>
		private bool canClose;
		/// <summary>
		/// Cleared by OnDivine so a draw request is sent once per shown result; only OpenView sets
		/// it back to true.
		/// </summary>
		private bool isAgain;
		private List<PGoodsSimple> reward;
		/// <summary>
		/// Number of icon slots; Init, InitItem and playing all assume children "icon/0" to
		/// "icon/9" exist.
		/// </summary>
		private int rewardNum = 10;
		/// <summary>
		/// Target local positions of the ten Grid10 children, indexed like the icon slots.
		/// </summary>
		private List<Vector3> list10;
		private GameObject grid10;
		public GameObject _effectBackgroundGo;
        private UILabel autoLabel;
        /// <summary>
        /// Background effects attached to the slots in InitItem, destroyed together once the last
        /// icon is revealed.
        /// </summary>
        private List<GameObject> effectobjects;
        /// <summary>
        /// Seconds left in the auto-close countdown; reset to 15 by OpenView.
        /// </summary>
        private int iteratorNew = 15;
		private List<PGift> specialreward;
		private bool isRewardHaveTrump;	//!< 奖励是否有王牌
        private CoroutineTask task1;
		private float nextShowTipsTimeVip;
		#endregion

		#region 基类实现

		public override string url
		{
			get
			{
				return "UI/Fortunecat/FortunecatRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopLayer;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return true;
			}
		}
		#endregion

		protected override void Init()
		{
			#region 界面控件初始化

			isAgain = true;

			FindInChild<Button>("btn_again").onClick = delegate(GameObject go)
			{
				if (!isAgain || !canClose)
				{
					return;
				}
				// Draws are limited to the sum of free, first-price and regular counts, capped at
				// ten; maxNum keeps that capped total for the request while the local freeTimes is
				// reused below as the count still to pay for.
				int freeTimes = FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes + FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes + FortunecatMode.Instance.m_LuckyGoldLoglist[0].times;
				freeTimes  = freeTimes >= 10 ? 10 : freeTimes;
                int maxNum = freeTimes;
				if(freeTimes <= 0)
				{
					ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FortunecatRewardView_100"), "OK_CANCEL", delegate
					{
						ViewManager.CloseAllView(false, null);
						Singleton<MallMainView>.Instance.OpenView();
					}, LanguageManager.GetWord("FortunecatRewardView_200"), null, string.Empty);
					return;
				}

				int buyFirstTimes = 0;
				int buyTimes = 0;
				// Removes draws covered by free ones; if free draws cover everything, nothing
				// needs to be bought.
				if (freeTimes > FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes)
				{
					freeTimes = freeTimes - FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes;
				}
				else
				{
					freeTimes = 0;
				}
				// Paid draws use first-price slots before regular ones. Example: free 2, first 3,
				// regular 20 gives a total of 10, 8 after free draws, so buyFirstTimes 3 and
				// buyTimes 5.
				if (freeTimes < FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes)
				{
					buyFirstTimes = freeTimes;
				}
				else
				{
					freeTimes = freeTimes - FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes;
					buyFirstTimes = FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes;
					buyTimes = freeTimes;
				}

				string desc = LanguageManager.GetWord("FortunecatRewardView_300");
				// hasChange records whether any count segment has been written, so the separator
				// and the closing text are added only after one.
				bool hasChange = false;
				if(FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes > 0)
				{
					hasChange = true;
					desc += string.Format(LanguageManager.GetWord("FortunecatRewardView_400"), FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes);
				}
				
				if(hasChange)
				{
					desc += "，";
				}
				
				if(buyFirstTimes > 0)
				{
					hasChange = true;
					desc += string.Format(LanguageManager.GetWord("FortunecatRewardView_500"), buyFirstTimes);
				}
				
				if(hasChange)
				{
					desc += "，";
				}

				if(buyTimes > 0)
				{
					hasChange = true;
					desc += string.Format(LanguageManager.GetWord("FortunecatRewardView_600"), buyTimes);
				}
				
				if(hasChange)
				{
					desc += LanguageManager.GetWord("FortunecatRewardView_700");
				}
				
				// Reset so the price part gets its own separator tracking; each price is count
				// times unit price followed by that currency's name.
				hasChange = false;
				if(buyFirstTimes > 0)
				{
					hasChange = true;
					desc += string.Format("{0}{1}", buyFirstTimes * FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstPrice, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstMoneyType));
				}
				
				if(hasChange)
				{
					desc += "，";
				}
				
				if(buyTimes > 0)
				{
					desc += string.Format("{0}{1}", buyTimes * FortunecatMode.Instance.m_LuckyGoldLoglist[0].price, StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)FortunecatMode.Instance.m_LuckyGoldLoglist[0].moneyType));
				}

				desc += LanguageManager.GetWord("FortunecatRewardView_800");

				// A confirm dialog appears only when some draw must be paid for; purely free draws
				// are sent at once.
				if(buyFirstTimes > 0 || buyTimes > 0)
				{
					//弹出费用窗口
					ConfirmMgr.Instance.ShowCommonAlert2(desc, "GoldView100" + FortunecatMode.Instance.m_LuckyGoldLoglist[0].id, delegate
				    {
					    // maxNum is at most 10, so the byte cast keeps its value.
					    OnDivine((byte)maxNum);
				    }, string.Empty, null);
				}else{
					OnDivine((byte)maxNum);
				}
				return;

			};
            autoLabel = FindInChild<UILabel>("btn_ok/autolabel");
            autoLabel.text = string.Empty;
            effectobjects = new List<GameObject>();
			specialreward = new List<PGift>();
			list10 = new List<Vector3>();
			grid10 = FindChild("Grid10");
			for(int i = 0; i < 10; ++i)
			{
				list10.Add(grid10.gameObject.FindChild(i.ToString()).transform.localPosition);
			}
			items = FindChild("icon");

			pic2tr = FindInChild<TweenRotation>("pic2");

			// Each slot gets a linear 0.2 s tween to its Grid10 position; from values are left as
			// they are on the tween.
			for(int index = 0; index < rewardNum; ++index)
			{
				GameObject tmpitem = FindChild("icon/" + index);

				TweenPosition tp = tmpitem.AddMissingComponent<TweenPosition>();
				tp.to.x = list10[index].x;
				tp.to.y = list10[index].y;
				tp.method = UITweener.Method.Linear;
				tp.duration = .2f;
				// Only the slot at the last reward index gets this extra finish handler, which
				// plays effect 30011 at its position.
				if(index == reward.Count-1)
				{
					tp.AddOnFinished(new EventDelegate(delegate
					{
						EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate(GameObject obj)
						{
							// The effect loads asynchronously; if the tween was destroyed
							// meanwhile, the spawned effect is cleared instead of placed.
							if(tp == null)
							{
								EffectControler ec = obj.GetComponent<EffectControler>();
								if(ec != null)
								{
									ec.Clear(true);
								}
								return;
							}
							obj.transform.position = tp.transform.position;
							NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
						},false,false,false,false,true);

						CheckItem(0, delegate
						{
							if(!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
							{
								Singleton<MoneyView>.Instance.OpenView();
							}
							canClose = true;
							pic2tr.duration = 1;
						});
					}));
				}
			}
			FindInChild<Button>("btn_ok").onClick = delegate(GameObject obj)
			{
				if(canClose)
				{
					CloseView();
				}
			};
			// Adds the chained reveal handlers to the same tweens, so each tween ends up with both
			// handlers where both apply.
			playing();
			if(reward != null)
			{
				InitItem(reward);
			}
			#endregion
		}

		#region 自定义事件
		/// <summary>
		/// Marks the result as used and sends the draw request with the list entry's id and the
		/// draw count.
		/// </summary>
		private void OnDivine(byte n = 1)
		{
			isAgain = false;
			Singleton<FortunecatControl>.Instance.Send_79_6(FortunecatMode.Instance.m_LuckyGoldLoglist[0].id, n);
		}

        /// <summary>
        /// Each run waits one second, decrements the counter and updates the label, then replaces
        /// itself with a new coroutine until the counter reaches zero; at zero it closes only if
        /// canClose is set, sharing first when the reward had a trump.
        /// </summary>
        private IEnumerator autoClose()
        {
            autoLabel.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f) ;

            iteratorNew--;

            autoLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_810"),iteratorNew);

            if (iteratorNew > 0)
            {
                CoroutineManager.StopCoroutine(task1);
                task1 = CoroutineManager.StartCoroutine(autoClose());
            }
            else
            {
                if (canClose)
                {
					if(isRewardHaveTrump)
					{
						DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
					}
					isRewardHaveTrump = false;
                    CloseView();
                }
            }
        }

		private void CheckItem(int index, System.Action callback)
		{
		}

		/// <summary>
		/// Returns the first nonzero count in the order free, first-price, regular, or 0 when all
		/// are zero.
		/// </summary>
		private uint GetTime()
		{
			if(FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes > 0)
			{
				return FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes;
			}else if(FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes > 0)
			{
				return FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes;
			}else if(FortunecatMode.Instance.m_LuckyGoldLoglist[0].times > 0)
			{
				return FortunecatMode.Instance.m_LuckyGoldLoglist[0].times;
			}

			return 0;
		}

		/// <summary>
		/// Total remaining draws of all three kinds, shown in lab_desc.
		/// </summary>
		private uint GetCountTime()
		{
			return FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes + (uint)FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes + FortunecatMode.Instance.m_LuckyGoldLoglist[0].times;
		}

		/// <summary>
		/// True only when an equipment entry exists for the id and its goods_price is at least 22.
		/// </summary>
		private bool isShowSpecial(uint id)
		{
			bool isok = false;
			SysEquipVo equipvo = BaseDataMgr.instance.getEquipVo(id);
			if(equipvo != null)
			{
				if(equipvo.goods_price >= 22)
				{
					isok = true;
				}
			}
			return isok;
		}
		#endregion

		#region 自定义方法
		private void InitItem(List<PGoodsSimple> reward)
		{
			FindInChild<UISprite>("desc2/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstMoneyType);
			FindInChild<UISprite>("desc1/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)FortunecatMode.Instance.m_LuckyGoldLoglist[0].moneyType);
			// surNums is the part of a ten-draw batch not covered by free draws. Example: free 2,
			// first 3 at 50, regular 20 at 100 gives surNums 8, desc2 showing 150, then surNums 5
			// and desc1 showing 500.
			int surNums = rewardNum - FortunecatMode.Instance.m_LuckyGoldLoglist[0].freeTimes;
			if(surNums > 0 && FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes > 0)
			{
				FindChild("desc2").SetActive(true);
				// When first-price slots cover the rest, surNums drops to zero or below and desc1
				// is hidden.
				if(surNums <= FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes)
				{
					FindInChild<UILabel>("desc2").text = "" + surNums*FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstPrice;
				}else{
					FindInChild<UILabel>("desc2").text = "" + FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes*FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstPrice;
				}
				FindInChild<UISprite>("desc2/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstMoneyType);
				surNums = surNums - FortunecatMode.Instance.m_LuckyGoldLoglist[0].firstTimes;
			}else{
				FindChild("desc2").SetActive(false);
			}
			if(surNums > 0 && FortunecatMode.Instance.m_LuckyGoldLoglist[0].times > 0)
			{
				FindChild("desc1").SetActive(true);
				if(surNums <= FortunecatMode.Instance.m_LuckyGoldLoglist[0].times)
				{
					FindInChild<UILabel>("desc1").text = "" + surNums*FortunecatMode.Instance.m_LuckyGoldLoglist[0].price;
				}else{
					FindInChild<UILabel>("desc1").text = "" + FortunecatMode.Instance.m_LuckyGoldLoglist[0].times*FortunecatMode.Instance.m_LuckyGoldLoglist[0].price;
				}
				FindInChild<UISprite>("desc1/Sprite").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)FortunecatMode.Instance.m_LuckyGoldLoglist[0].moneyType);
			}else{
				FindChild("desc1").SetActive(false);
			}

			for(int index = 0; index < rewardNum; ++index)
			{
				// Slots are visited in reverse, 9 down to 0; indexNew is a per-iteration copy so
				// each async callback attaches its effect to its own slot.
				int indexNew = rewardNum - index - 1;
				AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("50007"), delegate(GameObject obj)
				{
					_effectBackgroundGo = GameObject.Instantiate(obj);	
					// The slot can be gone by the time the asset loads, for example after the view
					// closed; the effect is then not attached or tracked.
					if(_effectBackgroundGo == null || FindChild("icon/" + indexNew) == null)	
						return ;
                    effectobjects.Add(_effectBackgroundGo);
					_effectBackgroundGo.transform.parent = FindChild("icon/" + indexNew).transform;
					_effectBackgroundGo.transform.localPosition = new Vector3(0, 0, 0);
					_effectBackgroundGo.transform.localScale = new Vector3(250, 250, 250);
					_effectBackgroundGo.transform.localRotation = Quaternion.identity;
					NGUITools.SetLayer(_effectBackgroundGo, LayerMask.NameToLayer("TopUI"));
				},null,true,true,false,false,true);
			}
			EffectMgr.Instance.CreateUIEffect("30056", Vector3.zero, null, true, delegate(GameObject obj)
			{
				obj.transform.position = new Vector3(0, -.08f, 0);
				NGUITools.SetLayer(obj, LayerMask.NameToLayer("Viewport"));
			},false,false,false,false,true);
			
			// The icon container stays hidden and closing stays blocked until DelayInitItem and
			// the reveal chain run.
			canClose = false;
			items.SetActive(false);
			
			pic2tr.duration = 0.5f;
			// A zero delay runs DelayInitItem through the timer rather than inline, and it checks
			// IsOpened because the view may close before then.
			vp_Timer.In(0f, DelayInitItem);
		}

		private void DelayInitItem()
		{
			if(IsOpened)
			{
                uint addGold = 0;
                uint blessGold = 0;
				items.SetActive(true);
				for(int i = 0; i < reward.Count; ++i)
				{
					addGold = addGold + reward[i].count;
					GameObject icon = FindChild("icon/" + i);
					// Only the first icon starts visible; the rest are switched on one by one by
					// the handlers added in playing().
					icon.SetActive(i == 0);
					ItemContainer itc = icon.AddMissingComponent<ItemContainer>().initContainer();
					uint id = reward[i].id;
					uint count = reward[i].count;
					// Trump items show no count and no tips.
					bool isTrump = GoodsConst.IsTrump(id);
					itc.setTipsActive(!isTrump);
					itc.setGoods(id, 0, true);
					itc.SetBind(reward[i].bind);
					itc.setItemCount(isTrump ? 0 : count, false, false, null);
					itc.updateGoodsSprite(true);
					TweenPosition tp = icon.GetComponent<TweenPosition>();
					tp.ResetToBeginning();
					tp.PlayForward();
				}
				// Slots past the reward count stay hidden.
				for(int i = reward.Count; i < 10; ++i)
				{
					GameObject icon = FindChild("icon/" + i);
					icon.SetActive(false);
				}
				foreach(PGoodsSimple pg in Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.blessReward)
				{
                    blessGold = blessGold + pg.count;
				}
				// Both totals use integer division by 10000, so 125000 is shown as 12.
				FindInChild<UILabel>("lab_txt").text = string.Format(LanguageManager.GetWord("FortunecatRewardView_1000"), addGold / 10000, blessGold / 10000);

				FindInChild<UILabel>("lab_desc").text = string.Format(LanguageManager.GetWord("FortunecatRewardView_1100"), GetCountTime());
			}
		}
		#endregion

		/// <summary>
		/// Flags are reset before Init or InitItem runs, so a reused view starts locked until its
		/// reveal finishes.
		/// </summary>
		public void OpenView(List<PGoodsSimple> reward)
		{
			canClose = false;
			isAgain = true;
			this.reward = reward;
			if(IsOpened)
			{
				InitItem(reward);
			}else{
				OpenView();
			}
		    iteratorNew = 15;
		}

        private void TimeEventHunxiaRewardView()
        {
            task1 = CoroutineManager.StartCoroutine(autoClose(), true);
		}
		
		public override void Update()
		{
			base.Update();
		}

		protected override void HandleBeforeCloseView()
		{
			vp_Timer.CancelAll("DelayInitItem");
		}

		/// <summary>
		/// Any reconnect closes the view.
		/// </summary>
		public override void OnReConnect()
		{
			CloseView();
		}

		private void playing()
		{
			for(int index = 0; index < rewardNum; ++index)
			{
				TweenPosition tp = FindInChild<TweenPosition>("icon/" + index);
				// nextIndex is the slot after the one whose tween just finished. It is captured per
				// iteration for the closure.
				int nextIndex = index + 1;
				tp.AddOnFinished(new EventDelegate(new EventDelegate.Callback(delegate
				{
					// Guards against the view being destroyed before a tween finishes.
					if(this.gameObject != null)
					{
						EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate(GameObject obj)
						{
							obj.transform.position = tp.transform.position;
							NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
						},false,false,false,false,true);
						// Shows the next icon only if a reward exists for it.
						if(nextIndex < reward.Count)
						{
							FindChild("icon/" + nextIndex).SetActive(true);
						}
						CheckItem(nextIndex + 1, delegate
						{
							FindChild("icon/" + nextIndex).SetActive(true);
							if(!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
							{
								Singleton<MoneyView>.Instance.OpenView();
							}
						});
						// Runs when the second-to-last icon lands (with 10 rewards, when icon 8
						// finishes); 2.3 s later the slot effects are destroyed and closing is
						// allowed.
						if(nextIndex == reward.Count-1)
						{
							vp_Timer.In(2.3f, delegate{
                                for (int i = 0; i < effectobjects.Count; i++)
                                {
                                    UnityEngine.Object.Destroy(effectobjects[i]);
                                }
                                effectobjects.Clear();
								canClose = true;
							    if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
							    {
							        Singleton<MoneyView>.Instance.OpenView();
							    }
								
							});
						}
					}
				})));
			}
		}

		private delegate void CallBack();
	}
}
