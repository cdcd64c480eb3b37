/*
 * A monster tip placed by the press position. Its layer is the one given by the caller.
 * openViewByMonsterVo stores the id, layer, popup rule and click point, then opens. On open, the
 * name, level and description are read from SysMonsterVo. The background sprite's size is reported
 * as the panel size.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Tips;

namespace Assets.Scripts.com.game.module.Tips
{
	/// <summary>
	/// The tip of a monster: its name, level and description, shown by the pressed icon in the
	/// layer the caller asks for.
	/// </summary>
	public class MonsterTipsView : BaseView<MonsterTipsView>
	{
		private UILabel lblName;
		private UILabel lblLevel;
		private UILabel lblDesc;
		private UISprite tipsbg;
		private uint monsterId;
		/// <summary>
		/// The layer the view reports. openViewByMonsterVo overwrites it before opening.
		/// </summary>
		private ViewLayer layer = ViewLayer.TopUILabyer;

		public override string url
		{
			get { return "UI/Tips/MonsterTips/MonsterTipsView.assetbundle"; }
		}

		public override bool IsAdaptive
		{
			get { return true; }
		}

		public override ViewLayer layerType
		{
			get { return layer; }
		}

		protected override void Init()
		{
			tipsbg = FindInChild<UISprite>("background");
			lblName = FindInChild<UILabel>("background/name");
			lblLevel = FindInChild<UILabel>("background/level");
			lblDesc = FindInChild<UILabel>("background/desc");
		}

		public void openViewByMonsterVo(uint monsterId, PopupRule rule, float clickX, float clickY, ViewLayer layerType)
		{
			this.monsterId = monsterId;
			layer = layerType;
			popupRule = rule;
			// The rule and click point are set before OpenView so the opening reads them.
			SetClickWorldPos(clickX, clickY);
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
			// An unknown monster id leaves the labels with their previous text.
			if (vo == null)
			{
				return;
			}
			lblName.text = vo.name;
			lblLevel.text = vo.lvl.ToString();
			lblDesc.text = vo.desc;
		}

		public override float GetPanelWidth()
		{
			// The tip's size is taken from its background sprite, not from the labels.
			return tipsbg.width;
		}

		public override float GetPanelHeight()
		{
			return tipsbg.height;
		}
	}
}
