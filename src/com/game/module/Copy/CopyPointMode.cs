using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
	/// <summary>
	/// The main-line copies: the copy tree of the config (root 0 lists the chapters, a chapter lists
	/// its common, elite and hard groups, a group lists its copies), the copies the player has
	/// reached with their stars and entries (8_2, 8_3), the day's entries left (8_13), the resets
	/// (8_64), the chapters' star boxes taken (8_28), and the sweep requests.
	/// </summary>
	public class CopyPointMode : BaseMode<CopyPointMode>
	{
		public readonly int UPDATE_COPY_INFO = 1;
		public readonly int UPDATE_COPYS_INFO = 2;
		public readonly int UPDATE_SUPER_HARD_COUNT = 3;
		public readonly int UPDATE_RESET_COUNT = 4;
		public readonly int UPDATE_FAST_FIGHT_AWARDS = 5;

		/// <summary>
		/// A star box of a group: the stars it needs (key) and the goods it gives as (id, count) texts.
		/// </summary>
		public class StarRewardInfo
		{
			public int key;
			public List<KeyValuePair<string, string>> kvList = new List<KeyValuePair<string, string>>();
		}

		private Dictionary<uint, PDungeonMapInfo> pointInfos = new Dictionary<uint, PDungeonMapInfo>();
		private Dictionary<uint, List<byte>> allstarsTaken = new Dictionary<uint, List<byte>>();

		/// <summary>
		/// Set once the whole list of reached copies came (8_3).
		/// </summary>
		public bool bCopyInfoComplete;
		public ushort NormalRemainTimes;
		public ushort SuperRemainTimes;
		public ushort HardRemainTimes;
		public byte resetTimes;
		public byte maxResetTimes;
		public bool NeedScroll;
		public uint selectedCopyPoint;
		public int fightNum;

		public void UpdatePointInfo(PDungeonMapInfo info)
		{
			pointInfos[info.mapid] = info;
			DataUpdate(UPDATE_COPY_INFO);
		}

		public void UpdatePointInfos(List<PDungeonMapInfo> list)
		{
			foreach (PDungeonMapInfo info in list)
			{
				pointInfos[info.mapid] = info;
			}
			bCopyInfoComplete = true;
			DataUpdate(UPDATE_COPYS_INFO);
		}

		public void UpdateRemainTimes(DungeonDungeonCountMsg_8_13 msg)
		{
			NormalRemainTimes = msg.normalRemain;
			SuperRemainTimes = msg.superRemain;
			HardRemainTimes = msg.hardRemain;
			DataUpdate(UPDATE_SUPER_HARD_COUNT);
		}

		public void UpdateResetTimes(byte resetTimes, byte maxTimes)
		{
			this.resetTimes = resetTimes;
			maxResetTimes = maxTimes;
			DataUpdate(UPDATE_RESET_COUNT);
		}

		public void UpdateAllstars(List<PAllstarInfo> list)
		{
			foreach (PAllstarInfo info in list)
			{
				allstarsTaken[info.groupid] = info.list;
			}
			UpdateShowTips();
		}

		/// <summary>
		/// A star box was taken (8_26): it is marked taken and CopyMode tells the chapter view.
		/// </summary>
		public void SetAllstarsTaken(uint groupId, byte phase)
		{
			if (!allstarsTaken.ContainsKey(groupId))
			{
				allstarsTaken[groupId] = new List<byte>();
			}
			allstarsTaken[groupId].Add(phase);
			UpdateShowTips();
			Singleton<CopyMode>.Instance.UpdateAllstarsReward(groupId);
		}

		/// <summary>
		/// The sweep's rewards came (8_15, 8_65).
		/// </summary>
		public void UpdateFastFight(object msg)
		{
			DataUpdateWithParam(UPDATE_FAST_FIGHT_AWARDS, msg);
		}

		public void ApplyFastFight(uint mapId, int count, bool auto = false)
		{
			AppNet.gameNet.send(Module_8.write_8_15(mapId, (byte)count, auto));
		}

		public void ResetCopyCount(uint mapId)
		{
			AppNet.gameNet.send(Module_8.write_8_25(mapId));
		}

		/// <summary>
		/// Whether the red dot of the copy screen shows: a star box can be opened.
		/// </summary>
		private void UpdateShowTips()
		{
			bool tips = false;
			foreach (uint section in GetSections())
			{
				uint groupId = GetGroupId(section, CopyType.Common);
				if (groupId != 0 && getStarAwardStatusList(groupId).Contains(CopyBoxAwardStatus.Enough))
				{
					tips = true;
					break;
				}
			}
			ShowTips = tips;
		}

		public PDungeonMapInfo GetPointInfo(uint mapId)
		{
			PDungeonMapInfo info;
			pointInfos.TryGetValue(mapId, out info);
			return info;
		}

		public bool IsOpendCopy(uint mapId)
		{
			return pointInfos.ContainsKey(mapId);
		}

		public int GetStarNum(uint mapId)
		{
			PDungeonMapInfo info = GetPointInfo(mapId);
			return info == null ? 0 : info.grade;
		}

		/// <summary>
		/// 0 open; 1 the player's level is too low; 2 a task must be done first; 3 a copy before it
		/// must be passed first.
		/// </summary>
		public int GetOpenState(uint mapId)
		{
			if (IsOpendCopy(mapId))
			{
				return 0;
			}
			SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
			if (vo == null)
			{
				return 0;
			}
			if (MeVo.instance.Level < vo.lvl)
			{
				return 1;
			}
			if (vo.pre_mapid != null)
			{
				foreach (uint preMapId in vo.pre_mapid)
				{
					if (GetStarNum(preMapId) <= 0)
					{
						return 3;
					}
				}
			}
			return vo.pre_taskid > 0 ? 2 : 0;
		}

		private static uint[] GetTreeList(uint id)
		{
			SysDungeonTreeVo vo = BaseDataMgr.instance.GetSysDungeonTree(id);
			if (vo == null || string.IsNullOrEmpty(vo.list))
			{
				return new uint[0];
			}
			string[] items = StringUtils.GetValueListFromString(vo.list, ',');
			uint[] ids = new uint[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				ids[i] = uint.Parse(items[i]);
			}
			return ids;
		}

		private static uint[] GetSections()
		{
			return GetTreeList(0);
		}

		private static uint GetGroupId(uint section, CopyType copyType)
		{
			uint[] groups = GetTreeList(section);
			return (int)copyType < groups.Length ? groups[(int)copyType] : 0;
		}

		/// <summary>
		/// The last chapter whose copies of this kind the player has reached; the first chapter when
		/// none, uint.MaxValue when there is no chapter.
		/// </summary>
		public uint getSectionIdByProgress(CopyType copyType)
		{
			uint[] sections = GetSections();
			uint result = sections.Length > 0 ? sections[0] : uint.MaxValue;
			foreach (uint section in sections)
			{
				uint[] maps = GetTreeList(GetGroupId(section, copyType));
				if (maps.Length > 0 && IsOpendCopy(maps[0]))
				{
					result = section;
				}
			}
			return result;
		}

		public int getSectionTotalStars(uint groupId)
		{
			int stars = 0;
			foreach (uint mapId in GetTreeList(groupId))
			{
				stars += GetStarNum(mapId);
			}
			return stars;
		}

		/// <summary>
		/// The star boxes of a group from its allstars row: [[stars needed, id, count, id, count…], …].
		/// </summary>
		private static List<StarRewardInfo> GetStarRewards(uint groupId)
		{
			List<StarRewardInfo> list = new List<StarRewardInfo>();
			SysDungeonTreeVo vo = BaseDataMgr.instance.GetSysDungeonTree(groupId);
			if (vo == null || string.IsNullOrEmpty(vo.allstars))
			{
				return list;
			}
			foreach (int[] row in StringUtils.GetArrayStringToInt2(vo.allstars))
			{
				StarRewardInfo info = new StarRewardInfo();
				info.key = row[0];
				for (int i = 1; i + 1 < row.Length; i += 2)
				{
					info.kvList.Add(new KeyValuePair<string, string>(row[i].ToString(), row[i + 1].ToString()));
				}
				list.Add(info);
			}
			return list;
		}

		public StarRewardInfo getStarRewradInfo(uint groupId, int index)
		{
			List<StarRewardInfo> list = GetStarRewards(groupId);
			return index < list.Count ? list[index] : new StarRewardInfo();
		}

		public List<CopyBoxAwardStatus> getStarAwardStatusList(uint groupId)
		{
			List<CopyBoxAwardStatus> result = new List<CopyBoxAwardStatus>();
			int stars = getSectionTotalStars(groupId);
			List<byte> taken;
			allstarsTaken.TryGetValue(groupId, out taken);
			List<StarRewardInfo> rewards = GetStarRewards(groupId);
			for (int i = 0; i < rewards.Count; i++)
			{
				if (taken != null && taken.Contains((byte)(i + 1)))
				{
					result.Add(CopyBoxAwardStatus.Get);
				}
				else
				{
					result.Add(stars >= rewards[i].key ? CopyBoxAwardStatus.Enough : CopyBoxAwardStatus.NotEnough);
				}
			}
			return result;
		}

		/// <summary>
		/// Every common copy of the main line, chapter by chapter.
		/// </summary>
		public List<uint> GetAllPoints()
		{
			List<uint> list = new List<uint>();
			foreach (uint section in GetSections())
			{
				list.AddRange(GetTreeList(GetGroupId(section, CopyType.Common)));
			}
			return list;
		}

		public int GetPassNum()
		{
			int passCount = 0;
			foreach (uint mapId in GetAllPoints())
			{
				if (GetStarNum(mapId) > 0)
				{
					passCount++;
				}
			}
			return passCount;
		}

		/// <summary>
		/// The copy to go on with: the first common copy not passed yet (the last when all are).
		/// </summary>
		public uint GetCurMapId()
		{
			List<uint> all = GetAllPoints();
			foreach (uint mapId in all)
			{
				if (GetStarNum(mapId) <= 0)
				{
					return mapId;
				}
			}
			return all.Count > 0 ? all[all.Count - 1] : 0;
		}

		/// <summary>
		/// The common copies shown: those up to the one to go on with.
		/// </summary>
		public List<uint> GetShowList()
		{
			List<uint> all = GetAllPoints();
			int index = all.IndexOf(GetCurMapId());
			return index < 0 ? all : all.GetRange(0, index + 1);
		}

		/// <summary>
		/// The copies a batch sweep takes: passed with three stars and with entries left today.
		/// </summary>
		public List<uint> GetMapList()
		{
			List<uint> list = new List<uint>();
			foreach (uint mapId in GetAllPoints())
			{
				PDungeonMapInfo info = GetPointInfo(mapId);
				SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
				if (info != null && info.grade >= 3 && vo != null && info.enterCount < vo.enter_count)
				{
					list.Add(mapId);
				}
			}
			return list;
		}

		public bool CanClear
		{
			get { return GetMapList().Count > 0; }
		}

		public bool CanReset
		{
			get { return resetTimes < maxResetTimes; }
		}
	}
}
