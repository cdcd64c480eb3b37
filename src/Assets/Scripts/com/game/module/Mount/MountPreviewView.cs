using com.game.data;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Mount
{
	/// <summary>
	/// Preview of a mount's grades: its name and the grade shown, from the one reached up to the
	/// mount's current one; the arrows step through them.
	/// </summary>
	public class MountPreviewView : BaseView<MountPreviewView>
	{
		private SysMount mountData;
		private byte maxGrade;
		private byte grade;
		private UILabel lbl_name;
		private UILabel lbl_grade;

		public override string url
		{
			get { return "UI/Mount/MountPreviewView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.HighLayer; }
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (go) => CloseView();
			FindInChild<Button>("btn_left").onClick = (go) => ShowGrade(grade > 1 ? (byte)(grade - 1) : grade);
			FindInChild<Button>("btn_right").onClick = (go) => ShowGrade(grade < maxGrade ? (byte)(grade + 1) : grade);
			lbl_name = FindInChild<UILabel>("lbl_name");
			lbl_grade = FindInChild<UILabel>("lbl_grade");
		}

		/// <summary>
		/// maxGrade is the highest grade the mount's star allows (0 when it isn't owned); grade the one it rides at.
		/// </summary>
		public void OpenView(SysMount mountData, byte maxGrade, byte grade)
		{
			this.mountData = mountData;
			this.maxGrade = maxGrade;
			this.grade = grade;
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			lbl_name.text = mountData.name;
			ShowGrade(grade);
		}

		private void ShowGrade(byte g)
		{
			grade = g;
			lbl_grade.text = grade.ToString();
		}
	}
}
