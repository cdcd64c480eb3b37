using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Assets.Scripts.com.game.consts
{
	/// <summary>
	/// Opens a screen by its UI guide id, which is the panelID the view declares (7 the guild
	/// panel, 2 strengthen …). The callers check the level limit themselves first.
	/// </summary>
	public class UIGuideConst
	{
		/// <summary>
		/// panelID → the view's Instance, found once among the views of this assembly.
		/// </summary>
		private static Dictionary<int, global::com.game.module.test.IView> panelViews;

		public static void openByUIGuideID(int id, object param = null)
		{
			// The outlook screen's tabs (wing, spirit, relic, maid, charger, activity) open the screen on their tab.
			switch (id)
			{
				case 65:
				case 293:
				case 314:
					global::com.game.module.test.Singleton<OutLookView>.Instance.OpenTheView(id);
					return;
				case 325:
					global::com.game.module.test.Singleton<OutLookView>.Instance.OpenMaid();
					return;
				case 363:
					global::com.game.module.test.Singleton<OutLookView>.Instance.OpenHole();
					return;
				case 305:
					global::com.game.module.test.Singleton<OutLookView>.Instance.OpenActivity();
					return;
				// The fight awake screen shares its panel id with its first-time guide window.
				case 234:
					global::com.game.module.test.Singleton<global::com.game.module.FightAwake.FightAwakeView>.Instance.OpenView();
					return;
				// The daily copies' tabs open the daily copy screen on their tab, the bosses' the boss screen.
				case 53:
				case 320:
				case 326:
				case 322:
				case 318:
				case 319:
				case 324:
					global::com.game.module.test.Singleton<global::Com.Game.Module.Copy.OtherCopyView>.Instance.MaterialGuideByType(global::Com.Game.Module.Copy.OtherCopyView.OtherCopyType.materials, (MaterialCopyView.MaterialType)(Array.IndexOf(new int[] { 53, 320, 326, 322, 318, 319, 324 }, id) + 1));
					return;
				case 47:
					global::com.game.module.test.Singleton<global::Com.Game.Module.Copy.OtherCopyView>.Instance.ChallangeGuideByType(global::Com.Game.Module.Copy.OtherCopyView.OtherCopyType.challenge, ChallengeCopyView.ChallengeType.DaMing);
					return;
				case 62:
				case 137:
				case 321:
				case 323:
				case 206:
					global::com.game.module.test.Singleton<global::Com.Game.Module.Copy.OtherCopyView>.Instance.TeamGuideByType(global::Com.Game.Module.Copy.OtherCopyView.OtherCopyType.team, (SubTeamCopyView.SubTeamType)(Array.IndexOf(new int[] { 62, 332, 137, 321, 323, 206 }, id) + 1));
					return;
				case 45:
					global::com.game.module.test.Singleton<global::com.game.module.ContendBoss.AllBossView>.Instance.OpenView(global::com.game.module.ContendBoss.AllBossView.BossViewType.WORLD_BOSS);
					return;
				case 74:
					global::com.game.module.test.Singleton<global::com.game.module.ContendBoss.AllBossView>.Instance.OpenView(global::com.game.module.ContendBoss.AllBossView.BossViewType.RANDOM_BOSS);
					return;
				case 117:
					global::com.game.module.test.Singleton<global::com.game.module.ContendBoss.AllBossView>.Instance.OpenView(global::com.game.module.ContendBoss.AllBossView.BossViewType.WILD_BOSS);
					return;
				case 288:
					global::com.game.module.test.Singleton<global::com.game.module.ContendBoss.AllBossView>.Instance.OpenView(global::com.game.module.ContendBoss.AllBossView.BossViewType.CONTEND_BOSS);
					return;
				// The ring's strengthening is its own window, opened from the ring's tips and the rings list.
				case 227:
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingStrengthView>.Instance.OpenView();
					return;
				// The guild icon opens the guild's own screen for a member and the join list for a role without a guild.
				case 7:
					if (global::com.game.vo.MeVo.instance.guildId > 0u)
					{
						global::com.game.module.test.Singleton<global::Com.Game.Module.Guild.GuildView>.Instance.OpenView();
					}
					else
					{
						global::com.game.module.test.Singleton<global::Com.Game.Module.Guild.GuildJoinView>.Instance.OpenView();
					}
					return;
				// The lucky cat's gold and diamond pages are parts of its window, which opens on the page.
				case 327:
				case 299:
					global::com.game.module.test.Singleton<global::com.game.module.Fortunecat.Fortunecatview>.Instance.OpenView(id == 327 ? global::com.game.module.Fortunecat.Fortunecatview.SubType.Gold : global::com.game.module.Fortunecat.Fortunecatview.SubType.Diam);
					return;
				// The primordial spirit and the contract are tabs of the practice screen, which opens on the tab.
				case 6:
				case 186:
					global::com.game.module.test.Singleton<global::com.game.module.PrimordialSpirit.PracticeMainView>.Instance.OpenView(id == 6 ? global::com.game.module.PrimordialSpirit.PracticeViewType.PrimordialSpirit : global::com.game.module.PrimordialSpirit.PracticeViewType.Contract);
					return;
				// The mount is the pets screen's mount tab; the pets screen opens on its list, whichever tab it last showed.
				case 4:
				case 125:
					global::com.game.module.test.Singleton<global::Com.Game.Module.Trump.TrumpView>.Instance.OpenView(false, id == 125 ? 1 : 0);
					return;
				// The gem is the forge screen's gem tab, which it opens on.
				case 52:
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.currentClickNavID = global::Assets.Scripts.com.game.module.Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_Gem;
					global::com.game.module.test.Singleton<global::Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.OpenView();
					return;
			}
			global::com.game.module.test.IView view = GetViewByPanelId(id);
			if (view == null)
			{
				Debug.LogWarning("no view has panelID " + id);
				return;
			}
			view.OpenView();
		}

		public static void openByUIGuideID2(int id, object param = null)
		{
			openByUIGuideID(id, param);
		}

		/// <summary>
		/// The guide ids of the soul equip positions 1..8 are 207..214.
		/// </summary>
		public static int GetSoulFunIdByPos(byte pos)
		{
			return 206 + pos;
		}

		private static global::com.game.module.test.IView GetViewByPanelId(int id)
		{
			if (panelViews == null)
			{
				panelViews = new Dictionary<int, global::com.game.module.test.IView>();
				foreach (Type type in typeof(UIGuideConst).Assembly.GetTypes())
				{
					if (type.IsAbstract || type.ContainsGenericParameters || !typeof(global::com.game.module.test.IView).IsAssignableFrom(type)
						|| !IsViewSingleton(type))
					{
						continue;
					}
					PropertyInfo instance = typeof(global::com.game.module.test.Singleton<>).MakeGenericType(type).GetProperty("Instance");
					global::com.game.module.test.IView view = (global::com.game.module.test.IView)instance.GetValue(null, null);
					int panelID = (int)type.GetProperty("panelID").GetValue(view, null);
					// A panel shared by a screen and its bound parts opens the screen.
					if (panelID != 0 && (!panelViews.ContainsKey(panelID) || string.IsNullOrEmpty(panelViews[panelID].url)))
					{
						panelViews[panelID] = view;
					}
				}
			}
			global::com.game.module.test.IView result;
			panelViews.TryGetValue(id, out result);
			return result;
		}

		private static bool IsViewSingleton(Type type)
		{
			for (Type t = type.BaseType; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(global::com.game.module.test.BaseView<>))
				{
					return t.GetGenericArguments()[0] == type;
				}
			}
			return false;
		}
	}
}
