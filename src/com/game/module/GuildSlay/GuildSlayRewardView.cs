namespace com.game.module.GuildSlay
{
	using System.Collections.Generic;
	using com.game.data;
	using com.game.manager;
	using com.game.module.test;
	using Com.Game.Module.Manager;
	using UnityEngine;

	/// <summary>
	/// The reward tab of the guild slay window ("reward"): a row per rank reward of the config
	/// (its name and the icon of its first goods), cloned from "list/grid/item"; the row whose
	/// rank range holds the player's guild rank (98_3) shows its "mine" mark.
	/// </summary>
	internal class GuildSlayRewardView : BaseView<GuildSlayRewardView>
	{
		private UIGrid grid;
		private GameObject itemTemplate;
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
		}

		protected override void HandleAfterOpenView()
		{
			UpdateRewards();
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
			if (code == GuildSlayMode.UPDATE_MYRANK)
			{
				UpdateRewards();
			}
		}

		private void UpdateRewards()
		{
			List<SysGuildSlayRankRewardVo> rewards = BaseDataMgr.instance.GetDataListByType<SysGuildSlayRankRewardVo>();
			Proto.GuildSlayMyRankInfoMsg_98_3 myRank = Singleton<GuildSlayMode>.Instance.MyRank;
			for (int i = 0; i < rewards.Count; i++)
			{
				if (i >= rows.Count)
				{
					rows.Add(NGUITools.AddChild(grid.gameObject, itemTemplate));
				}
				SysGuildSlayRankRewardVo vo = rewards[i];
				GameObject row = rows[i];
				row.SetActive(true);
				row.name = i.ToString().PadLeft(4, '0');
				NGUITools.FindInChild<UILabel>(row, "name").text = vo.name;
				if (vo.goods.Length > 0)
				{
					UISprite icon = NGUITools.FindInChild<UISprite>(row, "icon");
					icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
					icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goods[0][0]).icon.ToString();
				}
				// rank holds the first and last place of the reward, e.g. [4, 10].
				bool mine = myRank != null && myRank.rank > 0 && vo.rank.Length > 1 && myRank.rank >= vo.rank[0] && myRank.rank <= vo.rank[1];
				NGUITools.SetActive(NGUITools.FindChild(row, "mine"), mine);
			}
			grid.Reposition();
		}
	}
}
