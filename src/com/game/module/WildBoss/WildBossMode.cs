/*
 * Holds the wild boss state that WildBossControl writes, and informs listeners through the
 * BaseMode data-update codes declared here. The status reply fills bossStateDic and
 * m_remainKillTimes. The icon reply fills isShowIcon and the refresh times. The target reply
 * passes through updateBossTargetName. ShowTips is true only when the icon flag is set and open
 * check 117 passes.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.WildBoss
{
	public class WildBossMode : BaseMode<WildBossMode>
	{
		public const int UPDATE_INFO_LIST = 1000;

		public const int UPDATE_HURT_RATE = 1001;

		public const int UPDATE_ROLE_NUM = 1002;

		public const int UPDATE_BOSS_STATE = 1003;

		public const int UPDATE_TARGET_STATE = 1006;

		public const int UPDATE_BOSS_TIME = 1007;

		public Dictionary<uint, PCustomDataType.PFieldBossState> bossStateDic;

		public int m_remainKillTimes;

		public List<uint> bossStateLine;

		public string bossTargetName;

		public List<PCustomDataType.PFieldBoss> infoList;

		public int[] actTimes;

		public bool isShowIcon;

		public int BossRefreshTimedi;

		public int BossRefreshTimepan;

		public int BossRefreshTime;

		public int m_FlyID;

		/// <summary>
		/// Time of the last CheckRemainKill pass that got through the throttle. It starts at 0.
		/// </summary>
		private float m_LastTime;

		public override bool ShowTips
		{
			get
			{
				return this.isShowIcon && OpenLevelLimitManager.CheckOpenState(117, false);
			}
		}

		public WildBossMode()
		{
			this.bossStateDic = new Dictionary<uint, PCustomDataType.PFieldBossState>();
			this.bossStateLine = new List<uint>();
			this.bossTargetName = string.Empty;
		}

		public void UpdateRefreshTimeMainView()
		{
			base.DataUpdate(1007);
		}
		public string GetDownCountStr()
		{
			return string.Empty;
		}
		public void CheckRemainKill()
		{
			// Passes at most once per 10 seconds of game time. The timestamp is updated even if no
			// message is shown.
			if (Time.time > this.m_LastTime + 10f)
			{
				this.m_LastTime = Time.time;
				// The message appears only if no kills remain and the current map is a wild boss
				// copy.
				if (Singleton<WildBossMode>.Instance.m_remainKillTimes == 0 && MapParser.Instance.IsWildBossCopy)
				{
					MessageManager.Show(LanguageManager.GetWord("WildBossMode_600"), MessageManager.ShowType.NORMAL, 0, null, null);
				}
			}
		}
		public uint GetWildBossTime(uint id)
		{
			// Returns 0 when the dictionary is null or the id is missing.
			if (this.bossStateDic == null)
			{
				return 0u;
			}
			if (this.bossStateDic.ContainsKey(id))
			{
				return this.bossStateDic[id].refreshTime;
			}
			return 0u;
		}
		internal void updateBossTargetName(string name)
		{
			this.bossTargetName = name;
			base.DataUpdateWithParam(1006, this.bossTargetName);
		}
	}
}
