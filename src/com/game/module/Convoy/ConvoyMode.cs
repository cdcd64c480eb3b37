/*
 * Holds the client's state for the convoy activity, filled in from server messages and read by
 * views. Each update method copies message values into the private-set properties and then calls
 * base.DataUpdate with one or more UPDATE_* codes, so listeners can tell which part changed.
 * UpdateInfo also shows or hides the battle view on some maps. While a convoy is running, it calls
 * TaskUtil.StopGuaJi and auto-walks to the target NPC from the SysConvoyLvl row for ConvoyMapID.
 * The double-reward state also drives the ExperienceMode activity button for activity 0xb5.
 */
namespace com.game.module.Convoy
{
	using com.game.autoroad;
	using com.game.data;
	using com.game.manager;
	using com.game.module.battle;
	using com.game.module.Experience;
	using com.game.module.map;
	using com.game.module.SystemData;
	using com.game.module.Task;
	using com.game.module.test;
	using com.game.utils;
	using com.game.vo;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 押镖模块
	/// </summary>
	internal class ConvoyMode : BaseMode<ConvoyMode>
	{
		/// <summary>
		/// Codes passed to base.DataUpdate; the methods below pass the same values as literals, so
		/// renumbering these changes what listeners receive.
		/// </summary>
		public const byte UPDATE_INFO = 0;
		public const byte UPDATE_DOUBLE_STATE = 1;
		public const byte UPDATE_FREE_TIMES = 2;
		public const byte UPDATE_ELF = 3;
		public const byte UPDATE_CONVOY_TIMES = 4;
		public const byte UPDATE_ROB_TIMES = 5;
		public const byte UPDATE_MY_ELF_HP = 6;
		public const byte UPDATE_CONVOY_START = 7;
		private bool isconvoying;
		private uint timeleft;
		/// <summary>
		/// Absolute server timestamp set by UpdateInfo: with a server timestamp of 1000 and
		/// restTime 300, TimeEnd is 1300.
		/// </summary>
		private uint timeEnd;
		private byte freeTimes;
		private byte convoyTimesLeft;
		private byte robTimesLeft;
		private byte elf;
		private bool isDouble;
		private uint convoyMapID;
		public bool isStop;
		public const byte ROB_TIME_MAX = 3;
		public ulong MyElfLastHp;
		public bool ToElfPoint;
		public Vector3 ElfPoint;
		/// <summary>
		/// Set once the hint view has been opened by UpdateDoubleState, so that view opens at most
		/// once per instance.
		/// </summary>
		private bool HasOpen = false;

		public ConvoyMode()
		{
		}

		public bool IsConvoying
		{
			get
			{
				return this.isconvoying;
			}
			private set
			{
				this.isconvoying = value;
			}
		}

		public uint TimeLeft
		{
			get
			{
				return this.timeleft;
			}
			private set
			{
				this.timeleft = value;
			}
		}

		public uint TimeEnd
		{
			get
			{
				return this.timeEnd;
			}
			private set
			{
				this.timeEnd = value;
			}
		}

		public byte FreeTimes
		{
			get
			{
				return this.freeTimes;
			}
			private set
			{
				this.freeTimes = value;
			}
		}

		public byte ConvoyTimesLeft
		{
			get
			{
				return this.convoyTimesLeft;
			}
			private set
			{
				this.convoyTimesLeft = value;
			}
		}

		public byte RobTimesLeft
		{
			get
			{
				return this.robTimesLeft;
			}
			private set
			{
				this.robTimesLeft = value;
			}
		}

		public byte Elf
		{
			get
			{
				return this.elf;
			}
			private set
			{
				this.elf = value;
			}
		}

		public bool IsDouble
		{
			get
			{
				return this.isDouble;
			}
			private set
			{
				this.isDouble = value;
			}
		}

		public uint ConvoyMapID
		{
			get
			{
				return this.convoyMapID;
			}
			private set
			{
				this.convoyMapID = value;
			}
		}

		public void SetElfStopAI()
		{
			if (this.IsConvoying)
			{
			}
		}

		/// <summary>
		/// True only while double state is on and the 0xb5 feature check passes.
		/// </summary>
		public bool IsShowIcon
		{
			get
			{
				return (this.IsDouble && global::OpenLevelLimitManager.CheckOpenState(0xb5, false));
			}
		}

		internal void UpdateInfo(Proto.ConvoyInfoMsg_85_1 msg)
		{
			// Only state 1 counts as convoying; any other value clears the flag.
			this.IsConvoying = msg.state == 1;
			this.TimeLeft = msg.restTime;
			this.TimeEnd = ((uint) ServerTime.Instance.Timestamp) + this.TimeLeft;
			this.FreeTimes = msg.freeTimes;
			this.ConvoyTimesLeft = msg.restConvoyTimes;
			this.RobTimesLeft = msg.restRobTimes;
			this.Elf = msg.fairy;
			this.ConvoyMapID = msg.desMapid;
            
			// On type-1 maps or wild-boss maps, the battle view is shown while convoying.
			// Otherwise it is hidden, except inside a wild-boss copy.
			if ((global::com.game.MapParser.Instance.MapVo.type == 1) || global::com.game.MapParser.Instance.IsWildBoss)
			{
				if (this.IsConvoying)
				{
					BattleView.Instance.Show();
				}
				else if (!global::com.game.MapParser.Instance.IsWildBossCopy)
				{
					BattleView.Instance.Hide();
				}
			}
			if (this.IsConvoying)
			{
				TaskUtil.StopGuaJi(0f);
				uint npcId = this.GetConvoyTargetNpc();
				// An id of 0 means no config row was found, so no movement is started.
				if (npcId != 0)
				{
					CoroutineManager.StartCoroutine(global::com.game.autoroad.AutoRoad.intance.WaitMove(delegate
					{
						global::com.game.autoroad.AutoRoad.intance.MoveToNpc(npcId, false);
					}), true);
				}
			}
			// Sent last, so listeners see every field already updated.
			base.DataUpdate(0);
		}

		public uint GetConvoyTargetNpc()
		{
			// Takes the first entry of the row's id array as the NPC and returns 0 when
			// ConvoyMapID has no row.
			SysConvoyLvl dataById = BaseDataMgr.instance.GetDataById<SysConvoyLvl>(this.ConvoyMapID);
			if (dataById != null)
			{
				return dataById.id[0];
			}
			return 0;
		}

		public void SetIsConvoy(bool isit)
		{
			this.IsConvoying = isit;
		}

		internal void UpdateDoubleState(byte state)
		{
			this.IsDouble = state == 1;
			base.DataUpdate(1);
			bool isOpen = OpenLevelLimitManager.CheckOpenState(0xb5, false);
			// Both the event and the direct UpdateActBtn call carry the same flag, so the button
			// only shows when double state is on and 0xb5 is open.
			global::com.game.module.test.Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(0xb5, this.IsDouble && isOpen));
			global::com.game.module.test.Singleton<ExperienceMode>.Instance.UpdateActBtn(0xb5, this.IsDouble && isOpen);
			if (this.IsDouble && isOpen && OpenLevelLimitManager.CheckOpenState(0xb5, false))
			{
				SysDailyActivityVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(0xb5);
				// Before the first sign-in display has run, the activity goes to ExperienceMode.
				// Afterwards, the hint view opens only if it is not already open and has not been
				// opened before.
				if (!global::com.game.module.test.Singleton<ExperienceMode>.Instance.isFirstSignInShow)
				{
					global::com.game.module.test.Singleton<ExperienceMode>.Instance.SetActivityShow(data);
				}
				else if (!global::com.game.module.test.Singleton<ActivityOpenHintView>.Instance.IsOpened && !this.HasOpen)
				{
					global::com.game.module.test.Singleton<ActivityOpenHintView>.Instance.OpenTheView(data);
					this.HasOpen = true;
				}
			}
		}

		public static string DOUBLE_TIME = LanguageManager.GetWord("ConvoyMode_100");

		internal void UpdateRefreshElf(Proto.ConvoyRefreshFairyMsg_85_3 msg)
		{
			this.FreeTimes = msg.freeTimes;
			this.Elf = msg.fairy;
			// A refresh changes both the free count and the elf, so both codes are sent.
			base.DataUpdate(2);
			base.DataUpdate(3);
		}

		public uint[] GetRefreshCost()
		{
			// Cost for the current Elf id; when no ConvoyVo row exists, a fixed two-value array is
			// returned instead.
			ConvoyVo dataById = BaseDataMgr.instance.GetDataById<ConvoyVo>((uint) this.Elf);
			if (dataById == null)
			{
				return new uint[] { 0x186ef, 1 };
			}
			return dataById.cost;
		}

		public uint GetConvoyMap(int level)
		{
			List<SysConvoyLvl> dataListByType = BaseDataMgr.instance.GetDataListByType<SysConvoyLvl>();
			for (int i = 0; i < dataListByType.Count; i++)
			{
				// The level range is inclusive and the first matching row in list order wins: lvl
				// [30,39] matches level 35. Returns 0 when no range matches.
				if ((level >= dataListByType[i].lvl[0]) && (level <= dataListByType[i].lvl[1]))
				{
					return dataListByType[i].map;
				}
			}
			return 0;
		}

		internal void UpdateConvoyStart(byte times)
		{
			this.ConvoyTimesLeft = times;
			base.DataUpdate(4);
			// Code 4 is sent before code 7, so listeners for the start event already see the new
			// count.
			base.DataUpdate(7);
		}

		internal void UpdateElf(byte elf)
		{
			this.Elf = elf;
			base.DataUpdate(3);
		}

		public void UpdateRobData(ulong Id, List<ulong> robRoles, byte times)
		{
			// Rob data is stored for any elf, but code 5 is sent only for the player's own Id. The
			// display with that Id and type 0x2be, if one exists, refreshes its goods count.
			global::com.game.module.test.Singleton<ElfMgr>.Instance.SetData(Id, robRoles, times);
			if (Id == MeVo.instance.Id)
			{
				base.DataUpdate(5);
			}
			global::com.elrinia.bases.display.character.ElfDisplay display = global::com.game.AppMap.Instance.GetDisplay(Id.ToString(), 0x2be) as global::com.elrinia.bases.display.character.ElfDisplay;
			if (display != null)
			{
				display.UpdateGoodsNum();
			}
		}
	}
}
