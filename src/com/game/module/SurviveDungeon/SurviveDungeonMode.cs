/*
 * Stores the survival dungeon's best time, entry count, free-entry limit and rank list, and fires
 * UPDATE_INFO or UPDATE_RANK through DataUpdate after each store so listeners can refresh.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.game.manager;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonMode : BaseMode<SurviveDungeonMode>
    {
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_RANK = 1;
				
		// 副本最高记录
		public ushort BestTime { get; private set; }

		// 副本总进入次数
		public uint EnterTimes { get; private set; }

		// 可免费进入次数
		public uint TimesFree { get; private set; }

		public List<PDungeonLiveRank> ListRank { get; private set; }

		internal void UpdateInfo(ushort bestTime, uint enterCount)
		{
			BestTime = bestTime;
			EnterTimes = enterCount;
			// The free-entry limit comes from the map config's enter_count, read again on every
			// info update.
			com.game.data.SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(97102u);
            TimesFree = (uint)mapVo.enter_count;
            DataUpdate(UPDATE_INFO);
        }

        internal void UpdateRank(List<PDungeonLiveRank> list)
		{
			ListRank = list;
			DataUpdate(UPDATE_RANK);
		}

		/** IsInDungeon */
		internal bool IsInDungeon() { return MapParser.Instance.MapId == 97102u ;}

		/// <summary>
		/// Example: 2 entries with 3 free gives true; 3 entries with 3 free gives false.
		/// </summary>
		internal bool HasFreeCount() { return EnterTimes < TimesFree ; }
	}
}
