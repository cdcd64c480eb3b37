/*
 * Shows the duel ranking split across five section tabs, plus the player's own section and rank at
 * the bottom. OpenView asks the control for the rank list before opening. The mode's UPDATE_RANK
 * code then rebuilds the rows, and UPDATE_INFO refreshes the bottom labels. Rows are pooled: the
 * template is row 0, extra rows are cloned from it, and surplus rows are hidden. Init reads
 * braveDuelInfo.section, so the mode must already hold info when the view initializes.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.fight.arpg;
using System;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.BraveDuel{
	class BraveDuelRankView : BaseView<BraveDuelRankView> {
		public override string url {
			get {
				return "UI/BraveDuel/BraveDuelRankView.assetbundle";
			}
		}
		
		public override  ViewLayer layerType{
			get {
				return ViewLayer.MiddleLayer;
			}
		}
		
		public override  bool isDestroy {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// Paired with CancelUpdateHandler, so the mode's event stops calling this view after it
		/// closes.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler ();
			Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}
		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler ();
			Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}
		
		public void DataUpdatedWithParam(object sender,int code,object param){
			if (code == BraveDuelMode.UPDATE_RANK) {
				UpdateItems ();
			}else if(code == BraveDuelMode.UPDATE_INFO) {
				updateMyAreaInfo();
			}
		}

		private void updateMyAreaInfo()
		{
			Proto.BraveDuelInfoMsg_111_2 braveDuelInfo = Singleton<BraveDuelMode>.Instance.braveDuelInfo;
			if (braveDuelInfo != null)
			{
				// Section 0 and winPos 0 show fixed words instead of a number.
				section.text = ((braveDuelInfo.section == 0) ? LanguageManager.GetWord("TrumpFightReward_100") : string.Format(LanguageManager.GetWord("TrumpFightReward_200"), (int)braveDuelInfo.section));
				rank.text = ((braveDuelInfo.winPos == 0) ? LanguageManager.GetWord("TrumpFightReward_300") : braveDuelInfo.winPos.ToString());
			}
			else
			{
				// Both labels are cleared when no info has arrived.
				rank.text = (section.text = string.Empty);
			}
		}


		private List<UIToggle> toggles;
		private List<GameObject> items;
		private GameObject template;
		private UIGrid grid;
		private UIScrollView scrollView;
		private UILabel section;
		private UILabel rank;

		protected override void Init () {
			FindInChild<Button>("btn_close").onClick = OnCloseClick;
			template = FindChild ("reward/panel/grid/0");
			grid = FindInChild<UIGrid> ("reward/panel/grid");
			scrollView = FindInChild<UIScrollView> ("reward/panel");
			section = FindInChild<UILabel> ("bottom/area");
			rank = FindInChild<UILabel> ("bottom/rank");
			// Each grid reposition also resets the scroll position, so a rebuilt list starts from
			// the top.
			grid.onReposition = scrollView.ResetPosition;
			items = new List<GameObject> ();
			// The template itself is reused as the first row in the pool.
			items.Add (template);

			toggles = new List<UIToggle> ();
			// Tab i (child "function/i") shows section i+1. The tab matching the player's section
			// starts active; for section 0 or above 5 none does, and curIndex stays 0, which means
			// section 1.
			for (int i = 0; i < 5; i++) {
				UIToggle toggle = FindInChild <UIToggle> ("function/" + i);
				toggles.Add (toggle);
				toggle.onStateChange = OnStateChange;
				if (i + 1 == Singleton<BraveDuelMode>.Instance.braveDuelInfo.section){
					toggle.startsActive = true;
				}
			}
		}

		private int curIndex = 0;
		private void OnStateChange(bool state){
			if (state) {
				// UIToggle.current is the toggle whose state change is being reported.
				curIndex = toggles.IndexOf (UIToggle.current);
				UpdateItems ();
			}
		}

		private void UpdateItems(){
			// Example: curIndex 2 keeps only entries with section 3.
			List<PCustomDataType.PBraveDuelRank> list = Singleton<BraveDuelMode>.Instance.rankList.FindAll(e=>e.section == curIndex + 1);
			for (int i = 0; i < list.Count; i++) {
				GameObject go = null;
				if (items.Count > i) {
					go = items [i];
					go.SetActive (true);
				} else {
					// New rows are cloned under the template's parent and named by their index.
					go = template.transform.parent.gameObject.AddChild (template);
					go.name = i + "";
					items.Add (go);
				}
				var vo = list [i];
				UILabel rank = go.FindInChild<UILabel> ("rank");
				rank.text = vo.rank.ToString ();
				go.FindInChild<UILabel> ("name").text = vo.name;
				go.FindInChild<UILabel> ("sever").text = "S" + vo.servId;
				go.FindInChild<UILabel> ("win").text = vo.data.ToString ();
				List<SysBraveDuelRankVo> cfgList = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo> ();
				// The reward row is matched by both section and rank. If none matches, an empty
				// array is used, so every reward slot is hidden.
				var cfg = cfgList.Find(e=>e.section == curIndex + 1 && e.rank_id == vo.rank);
				uint[][] rewardArray = cfg != null ? cfg.reward : new uint[0][];
				// The loop runs over every reward slot in the row, so slots beyond the reward
				// count are hidden.
				int slotCount = go.FindChild ("items").transform.childCount;
				for (int j = 0; j < slotCount; j++) {
					var rewardGo = go.FindChild ("items/" + j);
					if (rewardArray.Length > j) {
						ItemContainer itemContainer = rewardGo.AddMissingComponent<ItemContainer> ();
						itemContainer.initContainer ();
						rewardGo.SetActive (true);
						// Each reward entry holds a goods id at [0] and a count at [1].
						itemContainer.setGoods (rewardArray [j] [0], 0, true);
						itemContainer.setItemCount (rewardArray [j] [1], true);
						itemContainer.updateGoodsSprite (true);
					} else {
						rewardGo.SetActive (false);
					}
				}
				UISprite sprite = go.FindInChild<UISprite> (null);
				// Background alternates by rank parity, giving striped rows.
				sprite.spriteName = vo.rank % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
			}
			// Hides rows left over from a longer list shown earlier.
			if (items.Count > list.Count) {
				for (int i = list.Count; i < items.Count; i++) {
					items [i].SetActive (false);
				}
			}
			// Also triggers onReposition, which resets the scroll view.
			grid.Reposition ();
		}

		private void OnCloseClick(GameObject obj)
		{
			CloseView();
		}
		
		protected override void HandleAfterOpenView()
		{
			updateMyAreaInfo();
		}

		public override void OpenView ()
		{
			// The rank reply arrives later through UPDATE_RANK and fills the rows.
			Singleton<BraveDuelControl>.Instance.GetRank ();
			base.OpenView ();
		}
	}
}
