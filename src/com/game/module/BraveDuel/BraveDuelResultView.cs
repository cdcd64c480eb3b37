/*
 * Shows the outcome of one duel: a title chosen by the result code, the score lines and the reward
 * items. The message must come in through OpenView(msg), because HandleAfterOpenView reads the
 * stored data. A BattleResultAutoGoCity component on the view calls the control's FightEnd when it
 * fires.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;

namespace com.game.module.BraveDuel{
	class BraveDuelResultView : BaseView<BraveDuelResultView> {
		private UILabel labJifen;
		private UILabel labPhase;
		private UILabel labTitle;
		private UIGrid grid;
		private GameObject rewardTemp;
		private BattleResultAutoGoCity autoGoCity;
		
		public override string url {
			get {
				return "UI/BraveDuel/BraveDuelResultView.assetbundle";
			}
		}
		
		public override ViewType viewType {
			get {
				return ViewType.BattleView;
			}
		}
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}
		
		public override bool IsFullUI {
			get {
				return false;
			}
		}
		
		public override bool isDestroy {
			get {
				return true;
			}
		}
		
		protected override void Init () {
			// The auto go-city callback ends the fight through the control.
			autoGoCity = FindChild ("AutoGoCity").AddMissingComponent<BattleResultAutoGoCity> ();
			autoGoCity.callBack = () => {
				Singleton<BraveDuelControl>.Instance.FightEnd();
			};
			labJifen = this.FindInChild<UILabel> ("jifen");
			labPhase = this.FindInChild<UILabel> ("phase");
			labTitle = this.FindInChild<UILabel> ("title");
			grid = this.FindInChild<UIGrid> ("grid");
			rewardTemp = this.FindChild("grid/item");
			// The template stays hidden; only its clones are shown.
			rewardTemp.SetActive (false);

		}
		
		Proto.BraveDuelBattleResultMsg_111_8 data;
		/// <summary>
		/// The message is stored before the base OpenView, so HandleAfterOpenView can read it.
		/// </summary>
		public void OpenView(Proto.BraveDuelBattleResultMsg_111_8 _data) {
			this.data = _data;
			OpenView ();
		}
		
		protected override void HandleAfterOpenView()
		{
			// Only result codes 1, 2 and 3 set the title; any other value leaves the label as it
			// was.
			switch (data.result) {
				case 1:
					labTitle.text = LanguageManager.GetWord ("PvPDuelResultView_100");
					labTitle.color = Color.yellow;
					break;
				case 2:
					labTitle.text = LanguageManager.GetWord ("PvPDuelResultView_200");
					labTitle.color = Color.white;
					break;
				case 3:
					labTitle.text = LanguageManager.GetWord ("PvPDuelResultView_300");
					labTitle.color = new Color (243 / 255f, 152 / 255f, 0);
					break;
			}
			labJifen.text = data.win.ToString();
			// Fills the format word with the win score first and the kill score second.
			labPhase.text = string.Format (LanguageManager.GetWord ("BraveDuelResultView_100"), data.winScore, data.killScore);
			// One cloned row per goods entry, where key is the goods id and val is the count.
			foreach (PCustomDataType.PKeyValue kv in data.goodsList) {
				GameObject go = grid.gameObject.AddChild (rewardTemp);
				go.SetActive (true);
				ItemContainer container = go.AddMissingComponent<ItemContainer> ().initContainer ();
				container.setGoods (kv.key, 0, true);
				container.setItemCount (kv.val, true);
				container.updateGoodsSprite (true);
			}
			grid.Reposition ();
		}
	}
}
