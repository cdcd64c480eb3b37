/*
 * Registers one handler per world boss reply command with AppNet.main and forwards each decoded
 * message to the BossMode singleton, or to BossTipsView for the end of the fight. Every handler
 * first reads its message from the packet's memory stream. EnterBossScene only sends the request;
 * its reply handler shows the error for a non-zero code and does nothing else on success.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Boss
{
	/// <summary>
	/// The world boss replies (module 22) into BossMode and the fight's tips view, and entering the
	/// boss scene.
	/// </summary>
	public class BossControl : BaseControl<BossControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(5633u, new NetMsgCallback(Fun_22_1));
			AppNet.main.addCMD(5634u, new NetMsgCallback(Fun_22_2));
			AppNet.main.addCMD(5635u, new NetMsgCallback(Fun_22_3));
			AppNet.main.addCMD(5636u, new NetMsgCallback(Fun_22_4));
			AppNet.main.addCMD(5637u, new NetMsgCallback(Fun_22_5));
			AppNet.main.addCMD(5638u, new NetMsgCallback(Fun_22_6));
			AppNet.main.addCMD(5639u, new NetMsgCallback(Fun_22_7));
		}

		public void EnterBossScene()
		{
			AppNet.gameNet.send(Module_22.write_22_2());
		}

		//今日世界boss信息
		private void Fun_22_1(INetData data)
		{
			WorldBossInfoMsg_22_1 msg = new WorldBossInfoMsg_22_1();
			msg.read(data.GetMemoryStream());
			Singleton<BossMode>.Instance.UpdateInfo(msg);
		}

		//进入场景
		private void Fun_22_2(INetData data)
		{
			WorldBossEnterMsg_22_2 msg = new WorldBossEnterMsg_22_2();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		//伤害排行
		private void Fun_22_3(INetData data)
		{
			WorldBossTopRankMsg_22_3 msg = new WorldBossTopRankMsg_22_3();
			msg.read(data.GetMemoryStream());
			Singleton<BossMode>.Instance.UpdateHurtRank(msg);
		}

		//战斗中的排行与经验
		private void Fun_22_4(INetData data)
		{
			WorldBossTipsMsg_22_4 msg = new WorldBossTipsMsg_22_4();
			msg.read(data.GetMemoryStream());
			Singleton<BossMode>.Instance.UpdateTips(msg);
		}

		//奖励: shown once the fight is over
		private void Fun_22_5(INetData data)
		{
			WorldBossRewardMsg_22_5 msg = new WorldBossRewardMsg_22_5();
			msg.read(data.GetMemoryStream());
			// Stored without any DataUpdate event, so views must read rewardMsg themselves when
			// they need it.
			Singleton<BossMode>.Instance.rewardMsg = msg;
		}

		//鼓舞
		private void Fun_22_6(INetData data)
		{
			WorldBossGuwuMsg_22_6 msg = new WorldBossGuwuMsg_22_6();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				// On failure the encouragement counts and isGuwu are left untouched.
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<BossMode>.Instance.UpdateGuwu(msg.goldCount, msg.diamCount);
		}

		//战斗结束
		private void Fun_22_7(INetData data)
		{
			WorldBossOverMsg_22_7 msg = new WorldBossOverMsg_22_7();
			msg.read(data.GetMemoryStream());
			// The message's type goes to the tips view unchanged.
			Singleton<BossTipsView>.Instance.Over(msg.type);
		}
	}
}
