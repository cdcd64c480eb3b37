/*
 * Holds one group slot's state: the lingbao ID, the list of trump IDs, and its config looked up by
 * 1-based group and set indices.
 */
namespace Com.Game.Module.Trump
{
	using UnityEngine;
	using System.Collections.Generic;
	using com.game.module.test;
	using com.game.vo;

	public class LingBaoGroupItemVO
	{
		public uint group;
		public uint set;

		public uint lingbaoID;

		public List<uint> trumpIDList;

		public LingBaoGroupConfigVO config;

		public TRUMP_GROUP_TYPE groupType;
		
		
		public LingBaoGroupItemVO(TRUMP_GROUP_TYPE groupType , int group = 0,int set = 0)
		{
			this.groupType = groupType;

			trumpIDList = new List<uint>();

			// With the default zeros, config stays null; group 2, set 3 reads groupConfig[1][2].
			if (group > 0 && set > 0)
			{
				config = Singleton<LingBaoGroupMode> .Instance.groupConfig [group - 1] [set - 1];
			}
		}

		public ulong getFight()
		{
			ulong fight = 0;

			TrumpVo lvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(lingbaoID, groupType);
			// With no lingbao the fight is zero, even if trumps are listed.
			if(lvo == null) return 0;
			fight += lvo.fight;
			foreach(uint tid in trumpIDList)
			{
				TrumpVo fvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(tid, groupType);
				fight += fvo.fight;
			}

			return fight;
		}

		public LingBaoGroupItemVO clone()
		{
			// Copies the ID list so edits to the clone leave this instance untouched; config is
			// shared.
			return new LingBaoGroupItemVO(this.groupType,0,0)
			{
				group = this.group,
				set = this.set,
				config = this.config,

				groupType = this.groupType,

				lingbaoID = this.lingbaoID,
				trumpIDList = new List<uint>(this.trumpIDList.ToArray()),
			};
		}

		
	}
}
