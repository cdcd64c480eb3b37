using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
	/// <summary>
	/// The player's team for a team copy: its members (three places) and the button to leave the
	/// team. It follows TeamCopyMode's team and closes when the player leaves. Other screens hide
	/// its role models while they are on top (ShowModel).
	/// </summary>
	public class TeamCopyMatchView : BaseView<TeamCopyMatchView>
	{
		private const int MEMBER_NUM = 3;

		private GameObject[] members = new GameObject[MEMBER_NUM];
		private GameObject models;
		private Button btn_quit;

		public override string url { get { return "UI/TeamCopy/TeamCopyMatchView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		public override bool isDestroy { get { return true; } }

		protected override void Init()
		{
			for (int i = 0; i < MEMBER_NUM; i++)
			{
				members[i] = FindChild("members/" + i);
			}
			models = FindChild("models");
			btn_quit = FindInChild<Button>("btn_quit");
			btn_quit.onClick = delegate(GameObject go) { Singleton<TeamCopyMode>.Instance.QuitTeam(); };
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamHandler;
		}

		protected override void HandleAfterOpenView()
		{
			UpdateMembers();
		}

		private void UpdateTeamHandler(object sender, int code)
		{
			if (code == TeamCopyMode.UPDATE_TEAM_INFO)
			{
				UpdateMembers();
			}
			else if (code == TeamCopyMode.UPDATE_QUIT_TEAM)
			{
				CloseView();
			}
		}

		private void UpdateMembers()
		{
			for (int i = 0; i < MEMBER_NUM; i++)
			{
				bool has = i < Singleton<TeamCopyMode>.Instance.TeamInfo.list.Count;
				members[i].SetActive(has);
				if (has)
				{
					PTeamMember member = Singleton<TeamCopyMode>.Instance.TeamInfo.list[i];
					NGUITools.FindInChild<UILabel>(members[i], "name").text = member.name;
					NGUITools.FindInChild<UILabel>(members[i], "level").text = member.lvl.ToString();
				}
			}
		}

		/// <summary>
		/// Shows or hides the members' role models; from names the screen on top (0 the team copy
		/// screen, 2 a role's info, 3 the flowers).
		/// </summary>
		public void ShowModel(bool show, int from)
		{
			if (models != null)
			{
				models.SetActive(show);
			}
		}
	}
}
