/*
 * Opened with a mount id, it shows that mount's transLvl from MountMode.MountList. The rebirth
 * button sends the id through MountControl, and the label is redrawn on open and on each
 * UPDATE_REBORN.
 */
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Mount
{
	/// <summary>
	/// A mount's rebirth: shows its rebirth level and asks the server for the next one (66_10);
	/// the answer lands in MountMode.UpdateReborn, which raises UPDATE_REBORN.
	/// </summary>
	public class MountRebornView : BaseView<MountRebornView>
	{
		/// <summary>
		/// Set by OpenView(id) before opening; both the button and the label read it.
		/// </summary>
		private uint mountId;
		private UILabel lbl_level;

		public override string url
		{
			get { return "UI/Mount/MountRebornView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.HighLayer; }
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (go) => CloseView();
			// The label is not touched here; it waits for UPDATE_REBORN.
			FindInChild<Button>("btn_reborn").onClick = (go) => Singleton<MountControl>.Instance.Reborn(mountId);
			lbl_level = FindInChild<UILabel>("lbl_level");
		}

		public void OpenView(uint id)
		{
			mountId = id;
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			ShowLevel();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<MountMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MountMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			if (code == MountMode.UPDATE_REBORN)
			{
				ShowLevel();
			}
		}

		private void ShowLevel()
		{
			// An id not found in MountList shows "0".
			var mount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == mountId);
			lbl_level.text = mount == null ? "0" : mount.transLvl.ToString();
		}
	}
}
