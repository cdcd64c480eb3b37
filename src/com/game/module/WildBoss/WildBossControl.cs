/*
 * Links the wild boss feature to the network. NetListener registers handlers for seven incoming
 * commands. The Request methods build outgoing messages with Module_58 and send them on the game
 * connection. Each handler reads its message, stores the result in the WildBossMode singleton, and
 * then raises a DataUpdate code there so that listening views refresh. The box-opening reply is
 * the exception: it goes to the common new-items alert. The icon reply also updates the summer
 * boss flag in BossMode and an action button in ExperienceMode. Each handler overwrites only its
 * own part of the mode's state, so replies can arrive in any order.
 */
using Com.Game.Module.Boss;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.net.interfaces;
using com.elrinia.bases.display.effect;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.game.module.WildBoss
{
	public class WildBossControl : BaseControl<WildBossControl>
	{
		/// <summary>
		/// Written once for each boss in the info reply, so after the loop it holds the instance of
		/// the last boss in the sorted list.
		/// </summary>
		private uint InstanceNum;

		protected override void NetListener()
		{
			AppNet.main.addCMD(14849u, new NetMsgCallback(this.Func_58_1));
			AppNet.main.addCMD(14850u, new NetMsgCallback(this.Func_58_2));
			AppNet.main.addCMD(14851u, new NetMsgCallback(this.Func_58_3));
			AppNet.main.addCMD(14852u, new NetMsgCallback(this.Func_58_4));
			AppNet.main.addCMD(14853u, new NetMsgCallback(this.Func_58_5));
			AppNet.main.addCMD(14854u, new NetMsgCallback(this.Func_58_6));
			AppNet.main.addCMD(14856u, new NetMsgCallback(this.Func_58_8));
		}
		public void RequestOpenBox(uint boxId)
		{
			// The server's answer arrives in Func_58_8.
			MemoryStream memoryStream = Module_58.write_58_8(boxId);
			AppNet.gameNet.send(memoryStream);
		}
		private void Func_58_8(INetData data)
		{
			FieldBossOpenBoxMsg_58_8 msg = new FieldBossOpenBoxMsg_58_8();
			msg.read(data.GetMemoryStream());
			// Code 0 means success. The rewards are queued into the alert, and addComplete then
			// shows them. Any other code goes to ErrorCodeManager, which shows the matching
			// message.
			if (msg.code == 0)
			{
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.reward, 1u);
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}
		private void Func_58_1(INetData data)
		{
			FieldBossInfoMsg_58_1 msg = new FieldBossInfoMsg_58_1();
			msg.read(data.GetMemoryStream());
			// Sorts by the hard value from SysWildBossVo in ascending order before storing. For
			// example, bosses with hard 3 and 1 end up with the hard-1 boss first. Each boss id
			// needs a config row, because the comparison reads both rows directly.
			msg.info.Sort(new Comparison<PCustomDataType.PFieldBoss>(this.InfoListSort));
			// Replaces the mode's list reference, then raises UPDATE_INFO_LIST.
			Singleton<WildBossMode>.Instance.infoList = msg.info;
			Singleton<WildBossMode>.Instance.DataUpdate(1000);
			using (List<PCustomDataType.PFieldBoss>.Enumerator enumerator = msg.info.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					PCustomDataType.PFieldBoss boss = enumerator.Current;
					// Looks up the map transfer point for the map of each boss.
					Assets.Scripts.com.game.utils.Tile.MapTransferVo mapPointByMapid = AppMap.Instance.GetMapPointByMapid(boss.mapId);
					this.InstanceNum = boss.instance;
					if (mapPointByMapid != null)
					{
						MapPointDisplay mapPoint = AppMap.Instance.GetMapPoint(mapPointByMapid.id.ToString());
					}
				}
			}
		}
		private int InfoListSort(PCustomDataType.PFieldBoss p1, PCustomDataType.PFieldBoss p2)
		{
			SysWildBossVo dataById = BaseDataMgr.instance.GetDataById<SysWildBossVo>(p1.id);
			SysWildBossVo dataById2 = BaseDataMgr.instance.GetDataById<SysWildBossVo>(p2.id);
			return dataById.hard - dataById2.hard;
		}
		public void RequestBossList(uint mapid)
		{
			// The reply is handled by Func_58_1.
			MemoryStream memoryStream = Module_58.write_58_1(mapid);
			AppNet.gameNet.send(memoryStream);
		}
		private void Func_58_2(INetData data)
		{
			FieldBossEnemyNumMsg_58_2 msg = new FieldBossEnemyNumMsg_58_2();
			msg.read(data.GetMemoryStream());
			// Passes the count, cast to int, under UPDATE_ROLE_NUM.
			Singleton<WildBossMode>.Instance.DataUpdateWithParam(1002, (int)msg.num);
		}
		private void Func_58_3(INetData data)
		{
			FieldBossHurtRatioMsg_58_3 msg = new FieldBossHurtRatioMsg_58_3();
			msg.read(data.GetMemoryStream());
			// Passes the whole message as the parameter of UPDATE_HURT_RATE.
			Singleton<WildBossMode>.Instance.DataUpdateWithParam(1001, msg);
		}
		public void RequestBossStates()
		{
			MemoryStream memoryStream = Module_58.write_58_4();
			AppNet.gameNet.send(memoryStream);
		}
		private void Func_58_4(INetData data)
		{
			FieldBossStatusMsg_58_4 msg = new FieldBossStatusMsg_58_4();
			msg.read(data.GetMemoryStream());
			// Clears the dictionary before refilling it, so bosses missing from this reply
			// disappear. If one message repeats an id, Add throws.
			Singleton<WildBossMode>.Instance.bossStateDic.Clear();
			using (List<PCustomDataType.PFieldBossState>.Enumerator enumerator = msg.list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					PCustomDataType.PFieldBossState bossState = enumerator.Current;
					Singleton<WildBossMode>.Instance.bossStateDic.Add(bossState.id, bossState);
				}
			}
			// CheckRemainKill runs only when the count goes from nonzero to zero, so the warning
			// comes on that change and not on every status reply.
			if (msg.remainKillTimes == 0 && Singleton<WildBossMode>.Instance.m_remainKillTimes != 0)
			{
				Singleton<WildBossMode>.Instance.m_remainKillTimes = msg.remainKillTimes;
				Singleton<WildBossMode>.Instance.CheckRemainKill();
			}
			else
			{
				Singleton<WildBossMode>.Instance.m_remainKillTimes = msg.remainKillTimes;
			}
			// Raised only after both the dictionary and the count are updated. WildBossView
			// redraws on this code.
			Singleton<WildBossMode>.Instance.DataUpdate(1003);
		}
		public void RequestBossShowIcon()
		{
			MemoryStream memoryStream = Module_58.write_58_5();
			AppNet.gameNet.send(memoryStream);
		}
		private void Func_58_5(INetData data)
		{
			FieldBossShowIconMsg_58_5 msg = new FieldBossShowIconMsg_58_5();
			msg.read(data.GetMemoryStream());
			using (List<PCustomDataType.PKeyValue>.Enumerator enumerator = msg.time.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					PCustomDataType.PKeyValue timeEntry = enumerator.Current;
					// The entry with key 3 sets the summer boss icon flag, but only when open
					// check 74 passes. Both branches then raise CHECK_OPEN_SUMMER_BOSS.
					if (timeEntry.key == 3u && OpenLevelLimitManager.CheckOpenState(74, false))
					{
						if (timeEntry.val > 0u)
						{
							Singleton<BossMode>.Instance.isShowSummerBossIcon = true;
							Singleton<BossMode>.Instance.DataUpdate(Singleton<BossMode>.Instance.CHECK_OPEN_SUMMER_BOSS);
						}
						else
						{
							Singleton<BossMode>.Instance.isShowSummerBossIcon = false;
							Singleton<BossMode>.Instance.DataUpdate(Singleton<BossMode>.Instance.CHECK_OPEN_SUMMER_BOSS);
						}
					}
				}
			}
			// Key 1 carries BossRefreshTimedi and key 2 carries BossRefreshTimepan. A nonzero key
			// 1 value turns on the icon and the action button.
			Singleton<WildBossMode>.Instance.isShowIcon = (msg.time.Find((PCustomDataType.PKeyValue o) => o.key == 1u).val != 0u);
			Singleton<com.game.module.Experience.ExperienceMode>.Instance.UpdateActBtn(117, msg.time.Find((PCustomDataType.PKeyValue o) => o.key == 1u).val != 0u);
			Singleton<WildBossMode>.Instance.BossRefreshTimedi = (int)msg.time.Find((PCustomDataType.PKeyValue o) => o.key == 1u).val;
			Singleton<WildBossMode>.Instance.BossRefreshTimepan = (int)msg.time.Find((PCustomDataType.PKeyValue o) => o.key == 2u).val;
			// Chooses the smaller positive time. For example, di=300 and pan=120 gives 120; di=0
			// and pan=50 gives 50; di=80 and pan=80 gives 80. When both are zero, no branch
			// matches and BossRefreshTime keeps its old value.
			if (Singleton<WildBossMode>.Instance.BossRefreshTimedi == 0 && Singleton<WildBossMode>.Instance.BossRefreshTimepan != 0)
			{
				Singleton<WildBossMode>.Instance.BossRefreshTime = Singleton<WildBossMode>.Instance.BossRefreshTimepan;
			}
			else if (Singleton<WildBossMode>.Instance.BossRefreshTimepan == 0 && Singleton<WildBossMode>.Instance.BossRefreshTimedi != 0)
			{
				Singleton<WildBossMode>.Instance.BossRefreshTime = Singleton<WildBossMode>.Instance.BossRefreshTimedi;
			}
			else if (Singleton<WildBossMode>.Instance.BossRefreshTimedi > Singleton<WildBossMode>.Instance.BossRefreshTimepan && Singleton<WildBossMode>.Instance.BossRefreshTimepan > 0)
			{
				Singleton<WildBossMode>.Instance.BossRefreshTime = Singleton<WildBossMode>.Instance.BossRefreshTimepan;
			}
			else if (Singleton<WildBossMode>.Instance.BossRefreshTimedi <= Singleton<WildBossMode>.Instance.BossRefreshTimepan && Singleton<WildBossMode>.Instance.BossRefreshTimedi > 0)
			{
				Singleton<WildBossMode>.Instance.BossRefreshTime = Singleton<WildBossMode>.Instance.BossRefreshTimedi;
			}
			// Raises UPDATE_BOSS_TIME.
			Singleton<WildBossMode>.Instance.UpdateRefreshTimeMainView();
		}
		private void Func_58_6(INetData data)
		{
			FieldBossTargetMsg_58_6 msg = new FieldBossTargetMsg_58_6();
			msg.read(data.GetMemoryStream());
			// The mode stores the name and raises UPDATE_TARGET_STATE.
			Singleton<WildBossMode>.Instance.updateBossTargetName(msg.name);
		}
	}
}
