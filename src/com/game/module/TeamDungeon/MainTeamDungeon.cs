/*
 * Keeps a compact team panel in step with TeamMode: it lists each member's name, level and
 * location state plus the team experience bonus, or shows the "none" object when there is no team.
 * Init pools the table's existing child rows, HandleAfterOpenView draws the current team and
 * bonus, and DataUpdatedWithParam redraws them on later TeamMode events. Clicking the background
 * opens TeamView.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using com.game.module.Team;
using PCustomDataType;
using com.game;

namespace com.game.module.TeamDungeon
{
	class MainTeamDungeon : BaseView<MainTeamDungeon>
	{
		public MainTeamDungeon()
		{
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Row pool taken from the table's children in Init; row 0 also serves as the template when
		/// more rows are needed, so the table needs at least one child.
		/// </summary>
		List<GameObject> teamListObj = new List<GameObject>();
		UITable table;
		GameObject none;
		UILabel labExp;

		protected override void Init()
		{
			table = FindInChild<UITable>("members");
			none = FindChild("none");
			labExp = FindInChild<UILabel>("expAdd");
			FindInChild<UIWidgetContainer>("bg").onClick = o =>
			{
				Singleton<TeamView>.Instance.OpenView();
			};
			foreach (Transform item in table.transform)
			{
				teamListObj.Add(item.gameObject);
			}
		}

		protected override void HandleAfterOpenView ()
		{
			UpdateMyTeam(Singleton<TeamMode> .Instance.MyTeamInfo);
			UpdateExp(Singleton<TeamMode> .Instance.ExpAddRate);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Code 4 carries the team as a PTeam, where null means no team; code 6 carries the
			// bonus as a uint, shown as text such as "20%".
			if (code == 4)
			{
				PTeam info = (PTeam)param;
				UpdateMyTeam(info);
			}
			else if (code == 6)
			{
				UpdateExp((uint) param);
			}

		}

		bool meIsLeader;

		void UpdateExp(uint exp)
		{
			labExp.text = exp + "%";
		}

		void UpdateMyTeam(PTeam info)
		{
			none.SetActive(info == null);
			table.SetActive(info != null);
			NGUITools.SetActive(labExp, info != null);
			if (info == null)
			{
				return;
			}

			// True when the member in the director position is the local player.
			meIsLeader = info.list.Find(m => m.pos == (int) PCustomDataType.TeamEnum.EPosDirector && m.id == MeVo.instance.Id) != null;
			UpdateTeamList(info.list, meIsLeader);
		}

		void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
		{
			bool isMirror = Singleton<TeamMode>.Instance.IsMirrorTeam();
			// Runs to the larger of the two counts: members fill rows and the pool grows as
			// needed, while leftover rows are hidden. For example, 2 members and 4 rows hide rows
			// 2 and 3.
			for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
			{
				if (i < list.Count)
				{
					PTeamMember member = list[i];
					GameObject go = null;
					if (i < teamListObj.Count)
					{
						go = teamListObj[i];
					}
					else
					{
						go = NGUITools.AddChild(table.gameObject, teamListObj[0]);
						teamListObj.Add(go);
					}
					go.SetActive(true);

					NGUITools.FindInChild<UILabel>(go, "name").text = member.name;
					NGUITools.FindInChild<UILabel>(go, "lvl").text = "Lv." + member.lvl;
					if (isMirror)
					{
						NGUITools.FindInChild<UILabel>(go, "state").text = string.Empty;
					}
					else
					{
						// The player's own row shows no state; other members get a coloured label
						// when on the player's current map and a different label otherwise; mirror
						// teams show no state at all.
						NGUITools.FindInChild<UILabel>(go, "state").text = member.id == MeVo.instance.Id ? null : member.mapId == MapParser.Instance.MapId ? "[1aba00]" + LanguageManager.GetWord("MainTeamDungeon_300") : LanguageManager.GetWord("MainTeamDungeon_400");
					}
				}
				else
				{
					teamListObj[i].SetActive(false);
				}
			}
			// Relays out the table after rows are shown or hidden.
			table.Reposition();

		}
	}
}
