/*
 * Shows a medal's tip. openViewByID stores the medal id and popup rule, then opens the view. Once
 * the view is open, HandleAfterOpenView looks the medal up in the SysMedal data and fills the
 * name, level, star and attribute labels. The background sprite's size is reported as the panel's
 * width and height.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Tips;

namespace com.game.module.Tips
{
	/// <summary>
	/// The tip of a medal: its name in its colour, level, stars and attributes, shown by the
	/// clicked item.
	/// </summary>
	public class MedalTips : BaseView<MedalTips>
	{
		private UILabel lblName;
		private UILabel lblLevel;
		private UILabel lblStar;
		private UILabel lblAttr;
		private UISprite tipsbg;
		private uint medalId;

		public override string url
		{
			get { return "UI/Tips/MedalTips/MedalTips.assetbundle"; }
		}

		public override bool IsAdaptive
		{
			get { return true; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopUILabyer; }
		}

		protected override void Init()
		{
			tipsbg = FindInChild<UISprite>("background");
			lblName = FindInChild<UILabel>("background/name");
			lblLevel = FindInChild<UILabel>("background/level");
			lblStar = FindInChild<UILabel>("background/star");
			lblAttr = FindInChild<UILabel>("background/attr");
			FindInChild<Button>("background/btn_close").onClick = go => CloseView();
		}

		/// <summary>
		/// isOther and style change nothing in this tip: it has no buttons to leave out.
		/// </summary>
		public void openViewByID(uint goodsId, PopupRule rule, float clickX = 0, float clickY = 0, bool isOther = false, int style = 0)
		{
			// Both values are stored before OpenView because HandleAfterOpenView reads medalId and
			// popupRule.
			medalId = goodsId;
			popupRule = rule;
			SetClickWorldPos(clickX, clickY);
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			// The close button shows only under B_ManualRule and is hidden under any other rule.
			FindChild("background/btn_close").SetActive(popupRule == PopupRule.B_ManualRule);
			SysMedal vo = BaseDataMgr.instance.GetDataById<SysMedal>(medalId);
			// An unknown id returns here, and the labels keep whatever the previous medal put in
			// them.
			if (vo == null)
			{
				return;
			}
			// The medal's colour gives a format string, and the name is written into it.
			lblName.text = string.Format(GoodsConst.ConvertColorFormat(vo.color), vo.name);
			lblLevel.text = vo.level.ToString();
			lblStar.text = vo.star.ToString();
			string attrs = string.Empty;
			// Each attr entry is a pair: attribute id, then value. An entry [1, 50] becomes that
			// attribute's name from VoUtils, then " +50", then a newline.
			foreach (uint[] attr in vo.attr)
			{
				attrs += VoUtils.GetRoleAttr((int)attr[0]) + " +" + attr[1] + "\n";
			}
			// This drops the last newline so the list doesn't end on an empty line. A medal with
			// no attributes leaves the label empty.
			lblAttr.text = attrs.TrimEnd('\n');
		}

		public override float GetPanelWidth()
		{
			return tipsbg.width;
		}

		public override float GetPanelHeight()
		{
			return tipsbg.height;
		}
	}
}
