/*
 * Runs a spin-the-arrow lucky draw: it shows eight reward rates around a wheel, the draws left, a
 * countdown to the event end, price options in a shared tips panel, and a scrolling log of past
 * draws. All data comes from the FortunecatMode singleton's pLuckyVo, which OpenView asks
 * FortunecatControl to fetch. DataUpdated then reacts to three codes: code 1 refreshes rates,
 * prices and the banner; code 2 spins the arrow to the drawn reward; code 3 refreshes the log. A
 * draw flows from the choice button to the tips panel, the toggles that set type, OnYesClick's
 * request, the spin, and OnRotationEnd's reward popup. isPlaying spans that spin so the log does
 * not show the result early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Fortunecat;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using Com.Game.Module.Manager;
using UnityEngine;

namespace com.game.module.Fortunecat
{
    public class FortunecatDiamView: BaseView<FortunecatDiamView>
    {
		protected UIScrollView scrollview;
		protected UITable table;
		protected Button btnchoice;
		protected Button btntipsclose;
		protected Button btnyes;
	    protected Button btnrule;
	    protected UILabel tabledescitem;
		protected UILabel timetext;
		protected UILabel texturedesc;
		protected UILabel times;
		protected UISprite arrow;
		protected List<UILabel> ratelist;
		protected GameObject ratelistparent;

	    protected GameObject tips;
		protected GameObject conditions1;
		protected GameObject conditions2;
		protected UILabel hint;

		protected UITexture texture1;
		protected UITexture texture2;
	    protected UILabel choicedesc1;
		protected UILabel choicedesc2;

		protected float lastUpdateDownCountTime = -1;
		protected string str1;
		protected string str2;
		protected string str3;

		//2017.11.02添加转盘抽奖，不关闭界面查看记录需求
		protected bool isPlaying;

		/// <summary>
		/// Wheel slot count; each slot spans 360 / 8 = 45 degrees in TurnToIndex.
		/// </summary>
		private const int ITEM_NUM = 8;

		/// <summary>
		/// Nine full turns added before the target angle so every draw visibly spins.
		/// </summary>
		private const int TURN_ROTATION = 360*9;

		/// <summary>
		/// One-based price option chosen by the toggles; OnYesClick reads priceList[type - 1], so
		/// the default 1 picks the first price.
		/// </summary>
		byte type = 1;

		public FortunecatDiamView() : base() { }

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

		public override bool waiting { get { return true; } }

		public override int panelID { get { return 299; } }

		public override bool IsShowMoney { get { return true; } }

		public override bool isDestroy { get { return false; } }

		protected override void Init()
        {
			choicedesc1 = FindInChild<UILabel>("choujiang/btn_choice/desc1");
			choicedesc2 = FindInChild<UILabel>("choujiang/btn_choice/desc2");
			ratelist = new List<UILabel>();
			scrollview = FindInChild<UIScrollView>("record/ScrollView");
			table = FindInChild<UITable>("record/ScrollView/Table");
			// Resets the scroll view after each table layout, so newly added log rows are scrolled
			// into place.
			table.onReposition += scrollview.ResetPosition;
			// Row "0" is both the clone template and the first log row, because UpdateLog finds it
			// by the name "0" and reuses it.
			tabledescitem = FindInChild<UILabel>("record/ScrollView/Table/0");
			tabledescitem.text = string.Empty;

			texture1 = FindInChild<UITexture>("bg/Texture1");
			texture2 = FindInChild<UITexture>("bg/Texture2");

			texturedesc = FindInChild<UILabel>("bg/Label");

			btnchoice = FindInChild<Button>("choujiang/btn_choice");
	        btnchoice.onClick = delegate (GameObject c)
	        {
		        // No tips panel once the server time reaches the end time.
		        if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
		        {
					MessageManager.Show(LanguageManager.GetWord("FortunecatDiamView_100"));
		            return;
		        }

		        // times counts draws used, so equality with sumTimes means none remain.
		        if (Singleton<FortunecatMode>.Instance.pLuckyVo.times == Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes)
		        {
					MessageManager.Show(LanguageManager.GetWord("FortunecatDiamView_200"));
			        NGUITools.SetActive(choicedesc1, true);
			        NGUITools.SetActive(choicedesc2, false);
		            return;
		        }

		        tips.SetActive(true);
	        };
			arrow = FindInChild<UISprite>("choujiang/bg/bgTexture/arrow");
			timetext = FindInChild<UILabel>("choujiang/time");
			times = FindInChild<UILabel>("choujiang/times");
			ratelistparent = FindChild("choujiang/items");

			// The tips panel belongs to the Fortunecatview singleton, which must already be
			// initialised; its buttons and toggles are wired here.
			tips = Singleton<Fortunecatview>.Instance.tips;
			tips.SetActive(false);
			conditions1 = tips.FindChild("conditions1");
			conditions2 = tips.FindChild("conditions2");
			hint = tips.FindInChild<UILabel>("hint");

			btntipsclose = tips.FindInChild<Button>("btn_close");
	        btntipsclose.onClick = delegate (GameObject t)
	        {
		        tips.SetActive(false);
		        NGUITools.SetActive(choicedesc1, true);
		        NGUITools.SetActive(choicedesc2, false);
	        };
			btnyes = tips.FindInChild<Button>("btn_yes");
	        btnyes.onClick = OnYesClick;

			btnrule = FindInChild<Button>("showDescViewBtn");
	        btnrule.onClick = delegate (GameObject r)
	        {
		        RulesView.instance.ShowWindow(299);
	        };

			// Both toggle groups share OnTypeChange, so their child objects must be named with the
			// numbers byte.Parse expects.
			for (var i = 0; i < conditions1.transform.childCount; i++)
            {
				conditions1.transform.GetChild(i).GetComponent<UIToggle>().onStateChange = OnTypeChange;
			}

			for (var i = 0; i < conditions2.transform.childCount; i++)
			{
				conditions2.transform.GetChild(i).GetComponent<UIToggle>().onStateChange = OnTypeChange;
			}

			// Only active children are added to ratelist, so ratelist index k is the k-th active
			// slot, not child k. The background sprite still follows the child index, giving each
			// pair of slots the same sprite.
			for (int i = 0; i < ratelistparent.transform.childCount; i++)
			{
				var desc = ratelistparent.transform.GetChild(i).gameObject.FindInChild<UILabel>("desc");
				if (ratelistparent.transform.GetChild(i).gameObject.activeSelf)
				{
					var background = ratelistparent.transform.GetChild(i).gameObject.FindInChild<UISprite>("background");
					background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
					switch (i)
					{
						case 0:
						case 1:
							background.spriteName = "900101";
							break;
						case 2:
						case 3:
							background.spriteName = "900102";
							break;
						case 4:
						case 5:
							background.spriteName = "900103";
							break;
						case 6:
						case 7:
							background.spriteName = "900104";
							break;
					}
					ratelist.Add(desc);
				}
			}
		}

		public void OpenView()
        {
			// Cleared before opening so a spin interrupted by closing does not keep delaying log
			// updates.
			isPlaying = false;
			base.OpenView();
            // The reply arrives through DataUpdated, which fills the view a second time with fresh
            // data.
            Singleton<FortunecatControl>.Instance.GiftLuckyCatInfoMsg();
        }

        protected override void HandleAfterOpenView()
        {
	        NGUITools.SetActive(choicedesc1, true);
	        NGUITools.SetActive(choicedesc2, false);
			UpdateTimeAndReward();
	        UpdateConditions();
	        UpdateLog();
	        texturedesc.text = string.Format(LanguageManager.GetWord("FortunecatDiamView_300"),(Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes.ToString()).GreenText());
	        // The first reward's key selects which of the two background textures is shown. The
	        // same choice is repeated for code 1 in DataUpdated.
	        if (Singleton<FortunecatMode>.Instance.pLuckyVo != null && Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[0].key == 900001)
	        {
		        NGUITools.SetActive(texture1, false);
		        NGUITools.SetActive(texture2, true);
	        }
	        else
	        {
		        NGUITools.SetActive(texture1, true);
		        NGUITools.SetActive(texture2, false);
	        }
		}

		public override void RegisterUpdateHandler()
		{
			// Paired with CancelUpdateHandler; without the removal, a hidden view would keep
			// reacting to mode updates.
			Singleton<FortunecatMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<FortunecatMode>.Instance.dataUpdated -= DataUpdated;
		}

        public override void DataUpdated(object sender, int code)
        {
	        // Ignores updates raised by any other sender.
	        if (sender == Singleton<FortunecatMode>.Instance)
	        {
		        if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_1)
		        {
			        UpdateTimeAndReward();
			        UpdateConditions();
			        texturedesc.text = string.Format(LanguageManager.GetWord("FortunecatDiamView_400"),(Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes.ToString()).GreenText());
			        if (Singleton<FortunecatMode>.Instance.pLuckyVo != null && Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[0].key == 900001)
			        {
				        NGUITools.SetActive(texture1, false);
				        NGUITools.SetActive(texture2, true);
			        }
			        else
			        {
				        NGUITools.SetActive(texture1, true);
				        NGUITools.SetActive(texture2, false);
			        }
		        }
		        else if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_2)
		        {
			        // The reward whose val equals getrate sets the target slot. If several match,
			        // the last one wins; if none match, the arrow lands on slot 0.
			        var index = 0;
					for (var i = 0; i < Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList.Count; i++)
					{
						if (Singleton<FortunecatMode>.Instance.getrate == Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[i].val)
						{
							index = i;
						}
					}
					TurnToIndex(index);
				}
		        else if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_3)
		        {
			        // The 5-second delay equals the spin time in TurnToIndex, so the new log entry
			        // appears only after the arrow stops.
			        if (isPlaying)
			        {
				        vp_Timer.In(5f, () =>
				        {
					        // The timer may fire after the view's object is gone.
					        if (gameObject != null)
						        UpdateLog();
				        });
			        }
			        else
			        {
				        UpdateLog();
			        }
				}
	        }
        }

        private void UpdateLog()
		{
			// Rows are matched by name to the log index and created only when missing. Rows beyond
			// the current log count are left unchanged.
			for (var i = 0; i < Singleton<FortunecatMode>.Instance.PLuckyCatLoglist.Count; i++)
			{
				PCustomDataType.PLuckyCatLog plog = Singleton<FortunecatMode>.Instance.PLuckyCatLoglist[i];
				GameObject perfab = NGUITools.FindChild(table.gameObject, "" + i);
				if (perfab == null)
				{
					perfab = NGUITools.AddChild(table.gameObject, tabledescitem.gameObject);
					perfab.gameObject.name = "" + i;
				}
				var name = "[4958c5]" + plog.name + "[-]";
				var cost = "[f96900]" + plog.price + LanguageManager.GetWord("FortunecatDiamView_500");
				// rate is stored scaled by 10000, e.g. 15000 shows as 1.5.
				var rate = "[f96900]" + plog.rate / 10000f + "[-]";
				// Assumes every goodsId exists in the item table; rewardItem.name is read without
				// a check.
				SysItemVo rewardItem = BaseDataMgr.instance.GetDataById<SysItemVo>(plog.goodsId);
				var rewards = "[f96900]" + plog.num + rewardItem.name + "[-]";
				perfab.GetComponent<UILabel>().text = string.Format(LanguageManager.GetWord("FortunecatDiamView_600"), name,cost,rate,rewards).Color9Text();
			}
			// Repositioning triggers the ResetPosition hooked in Init.
			table.Reposition();
		}

		private void UpdateTimeAndReward()
		{
			// Indexes ratelist by reward position, so rewardList must not be longer than the
			// number of active item slots.
			for (var i = 0; i < Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList.Count; i++)
			{
				ratelist[i].text = "" + Singleton<FortunecatMode>.Instance.pLuckyVo.rewardList[i].val / 10000f + LanguageManager.GetWord("FortunecatDiamView_700");
			}
		}

		/// <summary>
		/// The remaining-draws label is rewritten every frame, even before the open check. It turns
		/// red once no draws remain.
		/// </summary>
		public override void Update()
		{
			if (Singleton<FortunecatMode>.Instance.pLuckyVo != null)
			{
				if (Singleton<FortunecatMode>.Instance.pLuckyVo.times < Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes)
				{
					times.text = LanguageManager.GetWord("FortunecatDiamView_800").Color1Text() + ((Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes - Singleton<FortunecatMode>.Instance.pLuckyVo.times)+"").GreenText();
				}
				else
				{
					times.text = LanguageManager.GetWord("FortunecatDiamView_900").Color1Text() + ((Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes - Singleton<FortunecatMode>.Instance.pLuckyVo.times) + "").RedText();
				}
			}

			if (!this.IsOpened)
				return;

			// The countdown refreshes at most once per second of real time. Once expired, the
			// timestamp is not advanced, so the expired text is set on every frame.
			if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1.0f && timetext != null)
			{
				if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
				{
					timetext.text = LanguageManager.GetWord("FortunecatDiamView_1000").RedText();
				}
				else
				{
					timetext.text = LanguageManager.GetWord("FortunecatDiamView_1100").Color1Text() + GetDownCountStr().GreenText();
				    lastUpdateDownCountTime = Time.realtimeSinceStartup;
				}
			}
		}

		public string GetDownCountStr()
		{
			if (Singleton<FortunecatMode>.Instance.pLuckyVo == null)
				return string.Empty;
			// Both times are converted from server timestamps with TimeUtil, so the difference is
			// not affected by the local clock.
			DateTime currentTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
			uint endTime = Singleton<FortunecatMode>.Instance.pLuckyVo.endTime;
			DateTime bestTime = TimeUtil.GetTime(endTime);
			TimeSpan surplusTime = bestTime - currentTime;
			if (ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
			{
				return LanguageManager.GetWord("FortunecatDiamView_1200");
			}

			str1 = null;
			str2 = null;
			str3 = null;

			if (surplusTime.Hours <= 9)
				str1 = "0";

			if (surplusTime.Minutes <= 9)
				str2 = "0";

			if (surplusTime.Seconds <= 9)
				str3 = "0";

			// TotalHours is cast to int so days roll into the hour count: for 1 day, 2 h and 5 min
			// left, this gives 26 hours and 5 minutes. Minutes and seconds are the components
			// within the hour.
			return (int)surplusTime.TotalHours + LanguageManager.GetWord("FortunecatDiamView_1300") + surplusTime.Minutes + LanguageManager.GetWord("FortunecatDiamView_1400") + surplusTime.Seconds + LanguageManager.GetWord("FortunecatDiamView_1500");
		}

		protected void TurnToIndex(int index)
        {
	        // Worked example: index 3 gives 45 * 3 = 135, so z = -(3240 + 135) - 2.5 = -3377.5.
	        // The negative value spins the arrow one way, and the 2.5-degree offset stops it
	        // slightly past the slot edge.
	        var itemAngle = 360 / ITEM_NUM;
	        var TargetAngle = itemAngle * index;
	        var z = (TURN_ROTATION + TargetAngle) * -1 - 0.5f*5;
	        Hashtable ha = new Hashtable();
	        // The 5 seconds must stay in step with the log delay in DataUpdated.
	        ha.Add("time", 5f);
	        Vector3 vecterRotation = new Vector3(0, 0, z);
	        ha.Add("rotation", vecterRotation);
	        ha.Add("oncomplete", (Action)OnRotationEnd);
	        // Ease-out cubic makes the arrow start fast and slow down into the result.
	        ha.Add("easeType", iTween.EaseType.easeOutCubic);
	        Hashtable hashtable = ha;
	        iTween.RotateTo(arrow.gameObject, hashtable);
        }

	    /// <summary>
	    /// Runs when iTween finishes the spin: it shows the drawn goods from giftDrawLuckyCat in
	    /// the item popup, ends the playing state and restores the choice button text.
	    /// </summary>
	    void OnRotationEnd()
	    {
			Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<FortunecatMode>.Instance.giftDrawLuckyCat.goodsId, Singleton<FortunecatMode>.Instance.giftDrawLuckyCat.num, 0);
			Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);

			isPlaying = false;
			NGUITools.SetActive(choicedesc1, true);
		    NGUITools.SetActive(choicedesc2, false);

		}

		void OnTypeChange(bool state)
        {
	        // Toggle groups fire for both the toggle being unset and the one being set, so only
	        // the toggle turning on updates type.
	        if (state)
	        {
		        type = byte.Parse(UIToggle.current.gameObject.name);
	        }
        }

        private void UpdateConditions()
        {
	        // Three or fewer prices use the conditions1 layout, and more use conditions2. In each
	        // layout, toggles past the price count are hidden.
	        if (Singleton<FortunecatMode>.Instance.pLuckyVo.priceList.Count <= 3)
	        {
		        for (var i = 0; i < conditions1.transform.childCount; i++)
		        {
			        if (i < Singleton<FortunecatMode>.Instance.pLuckyVo.priceList.Count)
			        {
				        conditions1.transform.GetChild(i).gameObject.SetActive(true);
				        UILabel price = conditions1.transform.GetChild(i).gameObject.FindInChild<UILabel>("price");

				        uint prices = Singleton<FortunecatMode>.Instance.pLuckyVo.priceList[i];
				        price.text = prices.ToString().OrangeText();
			        }
			        else
			        {
				        conditions1.transform.GetChild(i).gameObject.SetActive(false);
			        }
		        }
	        }
	        else
	        {
		        for (var i = 0; i < conditions2.transform.childCount; i++)
		        {
			        if (i < Singleton<FortunecatMode>.Instance.pLuckyVo.priceList.Count)
			        {
				        conditions2.transform.GetChild(i).gameObject.SetActive(true);
				        UILabel price = conditions2.transform.GetChild(i).gameObject.FindInChild<UILabel>("price");

				        uint prices = Singleton<FortunecatMode>.Instance.pLuckyVo.priceList[i];
				        price.text = prices.ToString().OrangeText();
			        }
			        else
			        {
				        conditions2.transform.GetChild(i).gameObject.SetActive(false);
			        }
		        }
	        }

	        hint.text = string.Format(LanguageManager.GetWord("FortunecatDiamView_1600"),Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes.ToString().GreenText()).Color8Text();
        }

        private void OnYesClick(GameObject obj)
        {
	        // Repeats the choice button's check because data may change while the tips panel is
	        // open.
	        if (Singleton<FortunecatMode>.Instance.pLuckyVo.times == Singleton<FortunecatMode>.Instance.pLuckyVo.sumTimes)
	        {
		        MessageManager.Show(LanguageManager.GetWord("FortunecatDiamView_1700"));
		        NGUITools.SetActive(choicedesc1, true);
		        NGUITools.SetActive(choicedesc2, false);
		        return;
	        }

		    isPlaying = true;

			uint tossListType = 0;
	        // Maps the one-based type to the price to pay. It relies on the toggle names staying
	        // within priceList's range.
	        tossListType = Singleton<FortunecatMode>.Instance.pLuckyVo.priceList[type-1];

			NGUITools.SetActive(choicedesc1, false);
			NGUITools.SetActive(choicedesc2, true);
			// While spinning, the choice button shows the chosen price instead of its normal text;
			// OnRotationEnd switches it back.
			choicedesc2.text = tossListType.ToString();

            // The server reply drives the spin through code 2 in DataUpdated.
            Singleton<FortunecatControl>.Instance.GiftDrawLuckyCatMsg(Singleton<FortunecatMode>.Instance.pLuckyVo.id,tossListType);
		    tips.SetActive(false);
	    }
	}
}
