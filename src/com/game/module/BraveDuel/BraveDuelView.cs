using com.game.module.test;

namespace com.game.module.BraveDuel
{
	/// <summary>
	/// The brave duel's panel: asks for the player's duel info on opening and shows wins and score;
	/// starts matching and opens the ranking.
	/// </summary>
	public class BraveDuelView : BaseView<BraveDuelView>
	{
		public override string url {
			get { return "UI/BraveDuel/BraveDuelView.assetbundle"; }
		}

		/// <summary>
		/// The activity id its opening hint (ActivityOpenHintView) opens it by.
		/// </summary>
		public override int panelID {
			get { return 276; }
		}

		protected override void Init() {
			FindInChild<Button>("btn_close").onClick = go => CloseView();
			FindInChild<Button>("btn_match").onClick = go => Singleton<BraveDuelControl>.Instance.ApplyMatch(true);
			FindInChild<Button>("btn_rank").onClick = go => Singleton<BraveDuelRankView>.Instance.OpenView();
		}

		public override void RegisterUpdateHandler() {
			Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler() {
			Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		private void DataUpdatedWithParam(object sender, int code, object param) {
			if (code == BraveDuelMode.UPDATE_INFO) {
				ShowInfo();
			}
		}

		protected override void HandleAfterOpenView() {
			Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo();
			ShowInfo();
		}

		private void ShowInfo() {
			Proto.BraveDuelInfoMsg_111_2 info = Singleton<BraveDuelMode>.Instance.braveDuelInfo;
			if (info == null) {
				return;
			}
			FindInChild<UILabel>("win").text = info.win + "/" + info.winMax;
			FindInChild<UILabel>("score").text = info.score.ToString();
		}
	}
}
