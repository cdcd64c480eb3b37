/*
 * Shows the guild slay ranking from GuildSlayMode's rankList and the player's own guild rank from
 * its MyRank. On open it resets the page, asks GuildSlayControl for the list and draws the own
 * rank already held. The more button asks for further pages with the same call. GuildSlayMode's
 * dataUpdatedWithParam event then redraws the list on UPDATE_RANK and the own rank on
 * UPDATE_MYRANK.
 */
namespace com.game.module.GuildSlay
{
	using System.Collections.Generic;
	using com.game.module.test;
	using UnityEngine;

	/// <summary>
	/// The guild ranking tab of the guild slay window ("rank"): a row per guild (rank, name,
	/// damage) cloned from the template row "list/grid/item", more rows page by page (98_9), and
	/// the player's guild rank and damage (98_3).
	/// </summary>
	internal class GuildSlayRankView : BaseView<GuildSlayRankView>
	{
		private UIGrid grid;
		private GameObject itemTemplate;
		private GameObject none;
		private UILabel labMyRank;
		private UILabel labMyDamage;
		/// <summary>
		/// Cloned rows in list order, reused across redraws; rows past the list are hidden, not
		/// destroyed.
		/// </summary>
		private List<GameObject> rows = new List<GameObject>();

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			grid = FindInChild<UIGrid>("list/grid");
			itemTemplate = FindChild("list/grid/item");
			itemTemplate.SetActive(false);
			none = FindChild("none");
			labMyRank = FindInChild<UILabel>("my/rank");
			labMyDamage = FindInChild<UILabel>("my/damage");
			FindInChild<UIWidgetContainer>("btn_more").onClick = delegate(GameObject o)
			{
				Singleton<GuildSlayControl>.Instance.GetRankList();
			};
		}

		protected override void HandleAfterOpenView()
		{
			// Page 0 makes the next reply a first page, so the list is replaced.
			Singleton<GuildSlayMode>.Instance.Page = 0;
			Singleton<GuildSlayControl>.Instance.GetRankList();
			UpdateMyRank();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == GuildSlayMode.UPDATE_RANK)
			{
				UpdateRank();
			}
			else if (code == GuildSlayMode.UPDATE_MYRANK)
			{
				UpdateMyRank();
			}
		}

		private void UpdateRank()
		{
			List<PCustomDataType.PGuildSlayRank> rankList = Singleton<GuildSlayMode>.Instance.rankList;
			// The empty notice shows only while the ranking has no entries.
			none.SetActive(rankList.Count == 0);
			// Starts at the mode's flashIndex, so rows before it keep what was drawn earlier; with
			// flashIndex 20 and 30 entries, only rows 20 to 29 are set.
			for (int i = Singleton<GuildSlayMode>.Instance.flashIndex; i < rankList.Count || i < rows.Count; i++)
			{
				if (i >= rows.Count)
				{
					rows.Add(NGUITools.AddChild(grid.gameObject, itemTemplate));
				}
				GameObject row = rows[i];
				if (i < rankList.Count)
				{
					row.SetActive(true);
					row.name = i.ToString().PadLeft(4, '0');
					NGUITools.FindInChild<UILabel>(row, "rank").text = rankList[i].rank.ToString();
					NGUITools.FindInChild<UILabel>(row, "name").text = rankList[i].guildName;
					NGUITools.FindInChild<UILabel>(row, "damage").text = rankList[i].damage.ToString();
				}
				else
				{
					row.SetActive(false);
				}
			}
			grid.Reposition();
		}

		private void UpdateMyRank()
		{
			Proto.GuildSlayMyRankInfoMsg_98_3 myRank = Singleton<GuildSlayMode>.Instance.MyRank;
			// A rank of 0, or no rank info yet, shows as a dash; with no info the damage shows 0.
			labMyRank.text = myRank == null || myRank.rank == 0 ? "-" : myRank.rank.ToString();
			labMyDamage.text = myRank == null ? "0" : myRank.damage.ToString();
		}
	}
}
