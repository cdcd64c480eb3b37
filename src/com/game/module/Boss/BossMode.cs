/*
 * Holds the world boss state that BossControl's handlers push in. Each Update method overwrites
 * fields from one server message and then raises DataUpdate with one of the UPDATE_ codes, so
 * listeners know which part changed. GetInfo, GetTopRank and GuWu only send requests; state
 * changes when the replies arrive.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Boss
{
	/// <summary>
	/// The world boss (module 22): today's challenges and the boss's state, the encouragements
	/// bought (each adds 10% attack), the damage rank and the fight's own tips, and its reward.
	/// </summary>
	public class BossMode : BaseMode<BossMode>
	{
		/// <summary>
		/// Upper bounds for each kind of encouragement; this class never checks counts against
		/// them.
		/// </summary>
		public const int MaxgoldCount = 5;
		public const int MaxdiamCount = 5;

		public readonly int UPDATE_START = 1;
		public readonly int UPDATE_BOSS_GUWU = 2;
		public readonly int UPDATE_HURT_RANK = 3;
		public readonly int UPDATE_TIPS = 4;
		public readonly int CHECK_OPEN_SUMMER_BOSS = 5;

		public int RestTimes;
		public uint RestTimeLeft;
		public bool isDie;
		public uint countdownTime;
		public string ActivityTime = "00:00-00:00";
		public int goldCount;
		public int diamCount;
		public bool isGuwu;
		public bool IsOver;
		public bool isShowSummerBossIcon;
		public WorldBossTopRankMsg_22_3 hurtRank;
		public WorldBossRewardMsg_22_5 rewardMsg;
		public int MyRank;
		public ulong MyTotalDamge;
		public uint exp;
		public List<PDamageRankRole> RankList = new List<PDamageRankRole>();

		public int AllAddTimes
		{
			// Total bought of both kinds: 3 with gold plus 2 with diamonds gives 5.
			get { return goldCount + diamCount; }
		}

		public void UpdateInfo(WorldBossInfoMsg_22_1 msg)
		{
			RestTimes = msg.restTimes;
			RestTimeLeft = msg.restTimeLeft;
			// Any value other than 1 counts as alive.
			isDie = msg.isDie == 1;
			countdownTime = msg.countdownTime;
			ActivityTime = msg.activityTime;
			goldCount = msg.goldCount;
			diamCount = msg.diamCount;
			// Tips show only when challenges remain and the boss is alive: RestTimes 2 with isDie
			// false shows them, RestTimes 0 hides them.
			ShowTips = RestTimes > 0 && !isDie;
			DataUpdate(UPDATE_START);
		}

		public void UpdateGuwu(byte goldCount, byte diamCount)
		{
			this.goldCount = goldCount;
			this.diamCount = diamCount;
			// Set true here and never reset anywhere in this class.
			isGuwu = true;
			DataUpdate(UPDATE_BOSS_GUWU);
		}

		public void UpdateHurtRank(WorldBossTopRankMsg_22_3 msg)
		{
			hurtRank = msg;
			DataUpdate(UPDATE_HURT_RANK);
		}

		public void UpdateTips(WorldBossTipsMsg_22_4 msg)
		{
			MyRank = msg.myRank;
			MyTotalDamge = msg.myTotalDamge;
			exp = msg.exp;
			// Takes the message's own list by reference rather than copying it.
			RankList = msg.rankList;
			DataUpdate(UPDATE_TIPS);
		}

		public void GetInfo()
		{
			AppNet.gameNet.send(Module_22.write_22_1());
		}

		public void GetTopRank()
		{
			AppNet.gameNet.send(Module_22.write_22_3());
		}

		/// <summary>
		/// Buys an encouragement: type 1 with diamonds, 2 with gold.
		/// </summary>
		public void GuWu(byte type)
		{
			AppNet.gameNet.send(Module_22.write_22_6(type));
		}
	}
}
