using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using Com.Game.Module.Exploration;
using Com.Game.Module.GuardShengZong;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
	/// <summary>
	/// The dungeon module's replies for the copies (module 8): the reached copies and their counts
	/// into CopyPointMode, the result into AwardMode, the sweeps to the mode that asked, leaving a
	/// copy (then the remembered panel opens again), the waves, the guard-the-sect times, friends and
	/// entry; and the copy screens' requests.
	/// </summary>
	public class CopyControl : BaseControl<CopyControl>
	{
		/// <summary>
		/// The guard the sect copy, swept from the challenge screen.
		/// </summary>
		private const uint GUARD_MAP_ID = 40002;

		protected override void NetListener()
		{
			AppNet.main.addCMD(2050u, new NetMsgCallback(Fun_8_2));
			AppNet.main.addCMD(2051u, new NetMsgCallback(Fun_8_3));
			AppNet.main.addCMD(2052u, new NetMsgCallback(Fun_8_4));
			AppNet.main.addCMD(2053u, new NetMsgCallback(Fun_8_5));
			AppNet.main.addCMD(2061u, new NetMsgCallback(Fun_8_13));
			AppNet.main.addCMD(2063u, new NetMsgCallback(Fun_8_15));
			AppNet.main.addCMD(2073u, new NetMsgCallback(Fun_8_25));
			AppNet.main.addCMD(2074u, new NetMsgCallback(Fun_8_26));
			AppNet.main.addCMD(2076u, new NetMsgCallback(Fun_8_28));
			AppNet.main.addCMD(2081u, new NetMsgCallback(Fun_8_33));
			AppNet.main.addCMD(2082u, new NetMsgCallback(Fun_8_34));
			AppNet.main.addCMD(2083u, new NetMsgCallback(Fun_8_35));
			AppNet.main.addCMD(2093u, new NetMsgCallback(Fun_8_45));
			AppNet.main.addCMD(2111u, new NetMsgCallback(Fun_8_63));
			AppNet.main.addCMD(2112u, new NetMsgCallback(Fun_8_64));
			AppNet.main.addCMD(2113u, new NetMsgCallback(Fun_8_65));
		}

		//一个副本的信息
		private void Fun_8_2(INetData data)
		{
			DungeonMapInfoMsg_8_2 msg = new DungeonMapInfoMsg_8_2();
			msg.read(data.GetMemoryStream());
			Singleton<CopyPointMode>.Instance.UpdatePointInfo(msg.info);
		}

		//已开启的副本
		private void Fun_8_3(INetData data)
		{
			DungeonGroupInfoMsg_8_3 msg = new DungeonGroupInfoMsg_8_3();
			msg.read(data.GetMemoryStream());
			Singleton<CopyPointMode>.Instance.UpdatePointInfos(msg.group);
		}

		//离开副本: the panel remembered on entering opens again
		private void Fun_8_4(INetData data)
		{
			CopyMode mode = Singleton<CopyMode>.Instance;
			if (mode.isOpenViewAfterCopy && mode.LastPanalID != 0)
			{
				UIGuideConst.openByUIGuideID(mode.LastPanalID, mode.LastPanalParam);
			}
		}

		//通关奖励: the hero plays its win action, whose end (WinCallBack) opens the award screen
		private void Fun_8_5(INetData data)
		{
			DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
			msg.read(data.GetMemoryStream());
			Singleton<AwardMode>.Instance.UpdateAwardData(msg);
			AppMap.Instance.me.Controller.ACTControler.SetImmediately(ActionState.NAME_Win);
		}

		//今日剩余次数
		private void Fun_8_13(INetData data)
		{
			DungeonDungeonCountMsg_8_13 msg = new DungeonDungeonCountMsg_8_13();
			msg.read(data.GetMemoryStream());
			Singleton<CopyPointMode>.Instance.UpdateRemainTimes(msg);
		}

		//扫荡: the exploration and guard copies have their own sweep views
		private void Fun_8_15(INetData data)
		{
			DungeonMopUpMsg_8_15 msg = new DungeonMopUpMsg_8_15();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			if (Singleton<ExplorationMode>.Instance.isExplorationCopy(msg.mapid))
			{
				Singleton<ExplorationMode>.Instance.updateSweep(msg);
			}
			else if (msg.mapid == GUARD_MAP_ID)
			{
				Singleton<GuardMode>.Instance.UpdateSweep(msg);
			}
			else
			{
				Singleton<CopyPointMode>.Instance.UpdateFastFight(msg);
			}
		}

		//重置副本次数
		private void Fun_8_25(INetData data)
		{
			DungeonResetDungeonCountMsg_8_25 msg = new DungeonResetDungeonCountMsg_8_25();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		//领取章节星级宝箱
		private void Fun_8_26(INetData data)
		{
			DungeonGetAllstarsRewardMsg_8_26 msg = new DungeonGetAllstarsRewardMsg_8_26();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<CopyPointMode>.Instance.SetAllstarsTaken(msg.groupid, msg.type);
		}

		//章节星级宝箱领取情况
		private void Fun_8_28(INetData data)
		{
			DungeonAllstarsInfoMsg_8_28 msg = new DungeonAllstarsInfoMsg_8_28();
			msg.read(data.GetMemoryStream());
			Singleton<CopyPointMode>.Instance.UpdateAllstars(msg.info);
		}

		//守卫圣宗: times used of how many
		private void Fun_8_33(INetData data)
		{
			DungeonDefendGuildInfoMsg_8_33 msg = new DungeonDefendGuildInfoMsg_8_33();
			msg.read(data.GetMemoryStream());
			Singleton<GuardMode>.Instance.UpdateGuardCopyInfo(msg.totalTimes, msg.useTimes);
		}

		//守卫圣宗: a page of the friends who may come along
		private void Fun_8_34(INetData data)
		{
			DungeonDefendGuildTeammateListMsg_8_34 msg = new DungeonDefendGuildTeammateListMsg_8_34();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardMode>.Instance.UpdateGuardTeammateInfo(msg.page, msg.pageSum, msg.list);
		}

		//守卫圣宗: entered with the chosen friends, their fighting data
		private void Fun_8_35(INetData data)
		{
			DungeonDefendGuildEnterMsg_8_35 msg = new DungeonDefendGuildEnterMsg_8_35();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuardMode>.Instance.UpdateTeammateAttr(msg.list);
		}

		//通过波数
		private void Fun_8_45(INetData data)
		{
			DungeonPassMonWaveMsg_8_45 msg = new DungeonPassMonWaveMsg_8_45();
			msg.read(data.GetMemoryStream());
			MeVo.instance.monWave = (byte)msg.wave;
		}

		//重置精英、秘境
		private void Fun_8_63(INetData data)
		{
			DungeonResetNormalDungeonMsg_8_63 msg = new DungeonResetNormalDungeonMsg_8_63();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		//今日可重置次数
		private void Fun_8_64(INetData data)
		{
			DungeonNormalDungeonResetTimesMsg_8_64 msg = new DungeonNormalDungeonResetTimesMsg_8_64();
			msg.read(data.GetMemoryStream());
			Singleton<CopyPointMode>.Instance.UpdateResetTimes(msg.resetTimes, msg.maxTimes);
		}

		//批量扫荡
		private void Fun_8_65(INetData data)
		{
			DungeonBatchMopUpMsg_8_65 msg = new DungeonBatchMopUpMsg_8_65();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<CopyPointMode>.Instance.UpdateFastFight(msg);
		}

		public void BatchClear(List<uint> mapIdList)
		{
			AppNet.gameNet.send(Module_8.write_8_65(mapIdList));
		}

		public void ResetAllDungeonCopy()
		{
			AppNet.gameNet.send(Module_8.write_8_63());
		}

		public bool IsCopyOpened(uint copyId)
		{
			return Singleton<CopyPointMode>.Instance.IsOpendCopy(copyId);
		}

		public void OpenCopyDetailsView(uint copyId)
		{
			Singleton<CopyPointView>.Instance.show(copyId);
		}

		/// <summary>
		/// Opens the main-line copy screen at a copy (a task's "fb" trace); isRun marks that the
		/// player was sent running there.
		/// </summary>
		public void RunAndOpenCopy(uint copyId, bool isRun, bool showArrow)
		{
			Singleton<CopyMode>.Instance.IsRunOpenCopy = isRun;
			Singleton<CopyPointView>.Instance.show(copyId, showArrow);
		}

		public void OpenCopyFailView(int state, int time)
		{
			Singleton<CopyFailView>.Instance.OpenView(state, time);
		}
	}
}
