/*
 * Connects the guild slay feature to the network. NetListener binds twelve command ids to
 * handlers. Each handler reads its message from the data stream and passes the result to the
 * GuildSlayMode singleton, or shows the error code. The public methods build a request with
 * Module_98.write_98_N and send it on AppNet.gameNet. Some requests open the WaitingView, and the
 * matching response handler closes it.
 */
using System.Collections.Generic;
using Com.Game.Module;  
using Proto;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;

namespace com.game.module.GuildSlay
{
	class GuildSlayControl : BaseControl<GuildSlayControl>
	{
		/// <summary>
		/// Each id is 98 × 256 plus the handler's sub-number, so 25089 is 25088 + 1 for CMD_98_1
		/// and 25100 is 25088 + 12 for CMD_98_12.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD(25089u, new NetMsgCallback(this.CMD_98_1));
			AppNet.main.addCMD(25090u, new NetMsgCallback(this.CMD_98_2));
			AppNet.main.addCMD(25091u, new NetMsgCallback(this.CMD_98_3));
			AppNet.main.addCMD(25092u, new NetMsgCallback(this.CMD_98_4));
			AppNet.main.addCMD(25093u, new NetMsgCallback(this.CMD_98_5));
			AppNet.main.addCMD(25094u, new NetMsgCallback(this.CMD_98_6));
			AppNet.main.addCMD(25095u, new NetMsgCallback(this.CMD_98_7));
			AppNet.main.addCMD(25096u, new NetMsgCallback(this.CMD_98_8));
			AppNet.main.addCMD(25097u, new NetMsgCallback(this.CMD_98_9));
			AppNet.main.addCMD(25098u, new NetMsgCallback(this.CMD_98_10));
			AppNet.main.addCMD(25099u, new NetMsgCallback(this.CMD_98_11));
			AppNet.main.addCMD(25100u, new NetMsgCallback(this.CMD_98_12));
		}

		/// <summary>
		/// Answers GetPersonalRank: it closes the waiting view that method opened and hands the
		/// page to GuildSlayMode.OnPersonalRank.
		/// </summary>
		private void CMD_98_12(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayPersonalRankMsg_98_12 msg = new GuildSlayPersonalRankMsg_98_12();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnPersonalRank(msg);
		}

		private void CMD_98_11(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayStartBattleMsg_98_11 msg = new GuildSlayStartBattleMsg_98_11();
			msg.read(data.GetMemoryStream());

			// A positive code shows the error and stops, so GuildSlayMode.OnStart runs only when
			// the code is zero or below.
			if (msg.code > 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuildSlayMode>.Instance.OnStart();
		}

		private void CMD_98_10(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayStrenMsg_98_10 msg = new GuildSlayStrenMsg_98_10();
			msg.read(data.GetMemoryStream());
			// On success this handler does nothing beyond closing the waiting view.
			if (msg.code > 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}

		private void CMD_98_9(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayRankMsg_98_9 msg = new GuildSlayRankMsg_98_9();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnRank(msg);
		}

		/// <summary>
		/// Does not touch the waiting view. An empty reward list is ignored. Otherwise the reward
		/// view opens and GetMyRankInfo asks for fresh rank data, which comes back through
		/// CMD_98_3.
		/// </summary>
		private void CMD_98_8(INetData data)
		{
            GuildSlayBattleResultMsg_98_8 msg = new GuildSlayBattleResultMsg_98_8();
			msg.read(data.GetMemoryStream());
			if (msg.reward.Count > 0)
			{
				Singleton<GuildSlayGetRewardView>.Instance.OpenView(msg);
				GetMyRankInfo();
			}
		}

		private void CMD_98_7(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayAttackMsg_98_7 msg = new GuildSlayAttackMsg_98_7();
			msg.read(data.GetMemoryStream());
			if (msg.code > 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuildSlayMode>.Instance.OnHurt(msg);
		}

		private void CMD_98_6(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayBattleInfoMsg_98_6 msg = new GuildSlayBattleInfoMsg_98_6();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnBattleInfo(msg);
		}

		private void CMD_98_5(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSlayBuyRoundTimesMsg_98_5 msg = new GuildSlayBuyRoundTimesMsg_98_5();
			msg.read(data.GetMemoryStream());
			if (msg.code > 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}


		/// <summary>
		/// Handlers 98_4 down to 98_1 only forward data. They leave the waiting view alone because
		/// their requests never open it.
		/// </summary>
		private void CMD_98_4(INetData data)
		{
			GuildSlayBossHpMsg_98_4 msg = new GuildSlayBossHpMsg_98_4();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnBossHp(msg);
		}

		private void CMD_98_3(INetData data)
		{
			GuildSlayMyRankInfoMsg_98_3 msg = new GuildSlayMyRankInfoMsg_98_3();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnMyRank(msg);
		}

		private void CMD_98_2(INetData data)
		{
			GuildSlayInfoMsg_98_2 msg = new GuildSlayInfoMsg_98_2();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnInfo(msg.availRoundTimes, msg.countdownTime, msg.buyRoundTimes);
		}

		private void CMD_98_1(INetData data)
		{
			GuildSlayStateMsg_98_1 msg = new GuildSlayStateMsg_98_1();
			msg.read(data.GetMemoryStream());
			Singleton<GuildSlayMode>.Instance.OnState(msg.state, msg.restTime);
		}

		public void GetMyRankInfo()
		{
			var m = Module_98.write_98_3();
			AppNet.gameNet.send(m);
		}

		public void Start()
		{
			var m = Module_98.write_98_11();
			AppNet.gameNet.send(m);
		}

		public void GetBattleInfo()
		{
			Singleton<WaitingView>.Instance.OpenView();
			var m = Module_98.write_98_6();
			AppNet.gameNet.send(m);
		}

		public void GetBossHp()
		{
			var m = Module_98.write_98_4();
			AppNet.gameNet.send(m);
		}

		public void GetInfo()
		{
			var m = Module_98.write_98_2();
			AppNet.gameNet.send(m);
		}

		/// <summary>
		/// Sends the key/value list as the attack request. The reply arrives in CMD_98_7, which
		/// passes it to OnHurt unless it carries an error code.
		/// </summary>
		public void Att(List<PKeyValue> list)
		{
			var m = Module_98.write_98_7(list);
			AppNet.gameNet.send(m);
		}

		/// <summary>
		/// Requests the page after the last one loaded. If PageSum is 0, no total is known yet and
		/// the request always goes out. With PageSum 3, Page 3 stops here, while Page 1 requests
		/// page 2.
		/// </summary>
		public void GetRankList()
		{
            if (Singleton<GuildSlayMode>.Instance.PageSum > 0 &&
                Singleton<GuildSlayMode>.Instance.Page >= Singleton<GuildSlayMode>.Instance.PageSum)
            {
                return;
            }

            // The page number is sent as a byte.
            var m = Module_98.write_98_9((byte)(Singleton<GuildSlayMode>.Instance.Page + 1));
            AppNet.gameNet.send(m);
            // CMD_98_9 closes this waiting view when the rank page arrives.
            Singleton<WaitingView>.Instance.OpenView();
        }

		public void BuyRoundTimes()
		{
			var m = Module_98.write_98_5();
			AppNet.gameNet.send(m);
		}

		public void SendStren()
		{
			var m = Module_98.write_98_10();
			AppNet.gameNet.send(m);
		}

		/// <summary>
		/// Pages through the personal ranking with the same rule as GetRankList, using the
		/// Personal_Page counters. The reply arrives in CMD_98_12.
		/// </summary>
		public void GetPersonalRank()
		{
            if (Singleton<GuildSlayMode>.Instance.Personal_PageSum > 0 &&
                Singleton<GuildSlayMode>.Instance.Personal_Page >= Singleton<GuildSlayMode>.Instance.Personal_PageSum)
            {
                return;
            }
			var m = Module_98.write_98_12((byte)(Singleton<GuildSlayMode>.Instance.Personal_Page + 1));
			AppNet.gameNet.send(m);
			Singleton<WaitingView>.Instance.OpenView();
		}

	}
}
