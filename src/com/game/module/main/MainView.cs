using System.Collections;
using Assets.Scripts.com.game.module.main;
using com.game.data;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.Ping;
using com.game.module.test;
using com.game.Public.LocalVar;
using Com.Game.Module.Buff;
using UnityEngine;

namespace com.game.module.main
{
	/// <summary>
	/// The main screen. Its layout holds every part of it; Init binds the parts (the head and role
	/// menu top left, the bag, map and exit top right, the function icons bottom right, chat and tips at
	/// the bottom, the joystick, the task and team panel, the skill panel, the PK mode and the smaller views),
	/// and opening it opens them all. ShowViewByMap keeps the city-only parts to the city.
	/// </summary>
	public class MainView : BaseView<MainView>
	{
		public BattleSkillsView skillView;

		private GameObject beAttack;
		private GameObject funFly;
		private UISprite funFlyIcon;
		private UILabel funFlyName;

		public override string url
		{
			get { return "UI/Main/MainView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.LowLayer; }
		}

		public override ViewType viewType
		{
			get { return ViewType.CityView; }
		}

		protected override void Init()
		{
			Singleton<MainTopLeftView>.Instance.gameObject = FindChild("topleft");
			Singleton<MainTopRightView>.Instance.gameObject = FindChild("topright");
			Singleton<MainBottomRightView>.Instance.gameObject = FindChild("bottomright");
			Singleton<MainBottomView>.Instance.gameObject = FindChild("bottom");
			Singleton<MainBottomLeftView>.Instance.gameObject = FindChild("bottomleft");
			Singleton<MainFunctionView>.Instance.gameObject = FindChild("topright/gongneng");
			Singleton<MainActivityListView>.Instance.gameObject = FindChild("activity");
			Singleton<MainExp>.Instance.gameObject = FindChild("exp");
			Singleton<MainTrailer>.Instance.gameObject = FindChild("trailer");
			Singleton<SeqKillView>.Instance.gameObject = FindChild("seqkill");
			Singleton<AngerPoints>.Instance.gameObject = FindChild("anger");
			Singleton<GlobalBuffView>.Instance.gameObject = FindChild("globalbuff");
			Singleton<EatView>.Instance.gameObject = FindChild("eat");
			Singleton<MainSkillName>.Instance.gameObject = FindChild("skillname");
			Singleton<PKModeView>.Instance.gameObject = FindChild("pkmode");
			MainLeftView.Instance.buildView(FindChild("left"));
			skillView = new BattleSkillsView();
			skillView.buildView(FindChild("skill"));
			PingView.Instance.OpenViewByGameObject(FindChild("ping"));

			beAttack = FindChild("beAttack");
			beAttack.SetActive(false);
			funFly = FindChild("funFly");
			funFlyIcon = FindInChild<UISprite>("funFly/icon");
			funFlyName = FindInChild<UILabel>("funFly/name");
			funFly.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<MainTopLeftView>.Instance.OpenView();
			Singleton<MainTopRightView>.Instance.OpenView();
			Singleton<MainBottomRightView>.Instance.OpenView();
			Singleton<MainBottomView>.Instance.OpenView();
			Singleton<MainBottomLeftView>.Instance.OpenView();
			Singleton<MainFunctionView>.Instance.OpenView();
			Singleton<MainExp>.Instance.OpenView();
			Singleton<MainTrailer>.Instance.OpenView();
			Singleton<GlobalBuffView>.Instance.OpenView();
			Singleton<SeqKillView>.Instance.OpenView();
			Singleton<AngerPoints>.Instance.OpenView();
			Singleton<MainSkillName>.Instance.OpenView();
			Singleton<PKModeView>.Instance.OpenView();
			MainLeftView.Instance.Show();
			ShowViewByMap();
			// The welcome shows once, on the first entry into the city.
			if (!LocalVarManager.GetBool("WelcomeView"))
			{
				Singleton<WelcomeView>.Instance.OpenView(null);
			}
		}

		protected override void HandleBeforeCloseView()
		{
			Singleton<MainTopLeftView>.Instance.CloseView();
			Singleton<MainTopRightView>.Instance.CloseView();
			Singleton<MainBottomRightView>.Instance.CloseView();
			Singleton<MainBottomView>.Instance.CloseView();
			Singleton<MainBottomLeftView>.Instance.CloseView();
			Singleton<MainFunctionView>.Instance.CloseView();
			Singleton<MainExp>.Instance.CloseView();
			Singleton<MainTrailer>.Instance.CloseView();
			Singleton<GlobalBuffView>.Instance.CloseView();
			Singleton<SeqKillView>.Instance.CloseView();
			Singleton<AngerPoints>.Instance.CloseView();
			Singleton<MainSkillName>.Instance.CloseView();
			Singleton<PKModeView>.Instance.CloseView();
			Singleton<MainActivityListView>.Instance.CloseView();
		}

		public override void Update()
		{
			PingView.Instance.Update();
			Singleton<BuffMode>.Instance.Update();
			CommonEffectControler.IntervalUpdate();
			MainLeftView.Instance.Update();
			skillView.Update();
		}

		/// <summary>
		/// The city shows the function icons and the task panel; any other map shows the skills and the
		/// battle screen.
		/// </summary>
		public void ShowViewByMap()
		{
			bool inCity = MapParser.Instance.MapVo == null || MapControl.isCityMap;
			Singleton<MainBottomRightView>.Instance.gameObject.SetActive(inCity);
			skillView.SetActive(!inCity);
			if (inCity)
			{
				BattleView.Instance.Hide();
			}
			else
			{
				BattleView.Instance.Show();
				skillView.HandleAfterOpenView();
			}
			Singleton<MainTopRightView>.Instance.ShowViewByMap();
			PingView.Instance.ResetEnterScene();
		}

		/// <summary>
		/// On the way into a battle map the city's menus close.
		/// </summary>
		public void OnEnterBattle()
		{
			CloseRoleMenu();
			Singleton<MainBottomRightView>.Instance.Hide();
			MainTopRightView.Instance.HidePopMenu();
		}

		public void SetQuitBtnVisible(bool visible)
		{
			MainTopRightView.Instance.btnExit.SetActive(visible);
		}

		public void CloseRoleMenu()
		{
			Singleton<MainTopLeftView>.Instance.CloseRoleMenu();
		}

		/// <summary>
		/// The screen's edge flashes red for a moment when the player is hit.
		/// </summary>
		public void ShowBeAttackEffect()
		{
			if (beAttack == null || beAttack.activeSelf)
			{
				return;
			}
			beAttack.SetActive(true);
			vp_Timer.In(0.5f, () => beAttack.SetActive(false));
		}

		/// <summary>
		/// Shows a function button's background (normal and pressed) and name sprites.
		/// </summary>
		public void SetFuncIcon(Button btn, string normalSprite, string pressedSprite, string nameSprite)
		{
			if (btn.background != null)
			{
				btn.background.spriteName = normalSprite;
			}
			if (btn.highLight != null)
			{
				btn.highLight.spriteName = pressedSprite;
			}
			UISprite name = NGUITools.FindInChild<UISprite>(btn.gameObject, "name");
			if (name != null)
			{
				name.spriteName = nameSprite;
			}
		}

		/// <summary>
		/// A newly opened function's icon shows in the middle of the screen, flies to its button
		/// and the button appears; then the function-open manager goes on.
		/// </summary>
		public IEnumerator ShowFunFlyIcon(SysFunctionTrailerVo funVo, FunOpenVo openVo)
		{
			funFlyIcon.spriteName = funVo.icon;
			funFlyName.text = funVo.title;
			funFly.transform.localPosition = Vector3.zero;
			funFly.SetActive(true);
			yield return new WaitForSeconds(FunOpenMgr.AfterT);
			TweenPosition.Begin(funFly, FunOpenMgr.t4, funFly.transform.parent.InverseTransformPoint(openVo.Target.transform.position));
			yield return new WaitForSeconds(FunOpenMgr.t4);
			funFly.SetActive(false);
			openVo.IsNewOpend = false;
			openVo.Target.SetActive(true);
			FunOpenMgr.Instance.OnRunEndHandler();
		}
	}
}
