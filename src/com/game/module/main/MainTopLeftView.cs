using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.main
{
	/// <summary>
	/// Top left of the main screen: the player's head (a click opens the role menu), the VIP
	/// corner tip, the money bar's place, the returned-materials button, and the head of the player
	/// or monster last clicked (mvo is that monster, else an empty one), with its health bar DEF_Slider.
	/// </summary>
	public class MainTopLeftView : BaseView<MainTopLeftView>
	{
		/// <summary>
		/// The role menu's buttons: object name → the panel id it opens.
		/// </summary>
		private static readonly int[] ROLE_MENU_PANELS = { 280, 66, 65, 125 };
		private static readonly string[] ROLE_MENU_BUTTONS = { "btn_fuben", "btn_title", "btn_wing", "btn_mount" };

		public MonsterVo mvo = new MonsterVo();
		public bool isShowNameLv;
		public GameObject DEF_Slider;
		public GameObject moneyObj;
		public GameObject VipTips;

		private UILabel labName;
		private UILabel labLevel;
		private UILabel labVip;
		private GameObject roleMenu;
		private GameObject otherHead;
		private UILabel labOtherName;
		private UILabel labOtherLevel;
		private UISlider otherHp;
		private UILabel labBackMaterials;
		private Transform clickTransform;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		protected override void Init()
		{
			labName = FindInChild<UILabel>("head/name");
			labLevel = FindInChild<UILabel>("head/level");
			labVip = FindInChild<UILabel>("head/vip");
			FindInChild<Button>("head").onClick = go => roleMenu.SetActive(!roleMenu.activeSelf);
			roleMenu = FindChild("juese");
			for (int i = 0; i < ROLE_MENU_BUTTONS.Length; i++)
			{
				Button btn = FindInChild<Button>("juese/" + ROLE_MENU_BUTTONS[i]);
				btn.parameter = ROLE_MENU_PANELS[i];
				btn.onClick = OnPanelClick;
			}
			roleMenu.SetActive(false);

			moneyObj = FindChild("money");
			VipTips = FindChild("vipTips");
			Button btnVip = VipTips.GetComponent<Button>();
			btnVip.parameter = 10;
			btnVip.onClick = OnPanelClick;

			Button btnBack = FindInChild<Button>("backMaterials");
			btnBack.parameter = 290;
			btnBack.onClick = OnPanelClick;
			labBackMaterials = FindInChild<UILabel>("backMaterials/label");

			otherHead = FindChild("otherHead");
			labOtherName = FindInChild<UILabel>("otherHead/name");
			labOtherLevel = FindInChild<UILabel>("otherHead/level");
			DEF_Slider = FindChild("otherHead/hp");
			otherHp = DEF_Slider.GetComponent<UISlider>();
			otherHead.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			SetName();
		}

		public override void RegisterUpdateHandler()
		{
			MeVo.instance.DataUpdated += MeDataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated += RoleDataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			MeVo.instance.DataUpdated -= MeDataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated -= RoleDataUpdated;
		}

		private void MeDataUpdated(object sender, int code)
		{
			SetName();
		}

		private void RoleDataUpdated(object sender, int code)
		{
			if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
			{
				SetName();
			}
		}

		private void OnPanelClick(GameObject go)
		{
			int panelId = (int)go.GetComponent<Button>().parameter;
			if (!OpenLevelLimitManager.CheckOpenState(panelId, true))
			{
				return;
			}
			CloseRoleMenu();
			UIGuideConst.openByUIGuideID(panelId);
		}

		/// <summary>
		/// The player's name, level and VIP level.
		/// </summary>
		public void SetName()
		{
			labName.text = MeVo.instance.Name;
			labLevel.text = MeVo.instance.Level.ToString();
			labVip.text = "VIP" + MeVo.instance.vip;
		}

		public void CloseRoleMenu()
		{
			if (roleMenu != null)
			{
				roleMenu.SetActive(false);
			}
		}

		/// <summary>
		/// isOpen: the returned-materials function is open; noNeed: nothing is waiting for
		/// materials. The button reads "materials needed" only when both allow it, else "notice".
		/// The list may come before the main screen is built; its label then waits for the next one.
		/// </summary>
		public void setBackMaterialsName(bool isOpen, bool noNeed)
		{
			if (labBackMaterials == null)
			{
				return;
			}
			labBackMaterials.text = LanguageManager.GetWord(isOpen && !noNeed ? "MainTopLeftView_200" : "MainTopLeftView_100");
		}

		public void GetPlayerInfo(PlayerVo vo)
		{
			mvo = new MonsterVo();
			SetOtherHead(vo);
		}

		public void GetMonsterInfo(MonsterVo vo)
		{
			mvo = vo;
			SetOtherHead(vo);
		}

		private void SetOtherHead(BaseRoleVo vo)
		{
			labOtherName.text = vo.Name;
			labOtherLevel.text = vo.Level.ToString();
			otherHp.value = vo.Hp == 0 ? 0f : (float)vo.CurHp / vo.Hp;
		}

		/// <summary>
		/// Where the clicked figure stands.
		/// </summary>
		public void SetClikcTransform(Transform tran)
		{
			clickTransform = tran;
		}

		public void ShowOtherHead()
		{
			otherHead.SetActive(true);
			DEF_Slider.SetActive(true);
		}

		public void HideOtherHead(float delay = 0f)
		{
			if (delay <= 0f)
			{
				otherHead.SetActive(false);
				return;
			}
			vp_Timer.In(delay, () => otherHead.SetActive(false));
		}
	}
}
