/*
 * Routes guild boss network traffic between the server and the client-side state and views. Each
 * incoming handler reads its message from the packet's memory stream and passes it on, mostly to
 * the GuildBossMode singleton and in two cases straight to a view. The public request methods
 * build a packet through Module_31 and send it with gameNet. Replies reach these handlers only
 * after NetListener has registered them.
 */
using UnityEngine;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;
using static com.game.AppNet;
using com.game;
using com.game.Public.Message;

namespace Com.Game.Module.Guild.GuildBoss
{
	public class GuildBossControl : BaseControl<GuildBossControl>
	{
		float rankCdTime;

		/// <summary>
		/// Binds each guild boss command id to its handler on main, so a packet with that id is
		/// read by the matching method.
		/// </summary>
		protected override void NetListener()
		{
			main.addCMD((uint)CEnumCmd.GuildBossInfo_27, new NetMsgCallback(Fun_31_27));
            main.addCMD((uint)CEnumCmd.GuildBossRankInfo_28, new NetMsgCallback(Fun_31_28));
            main.addCMD((uint)CEnumCmd.GuildBossOpen_29, new NetMsgCallback(Fun_31_29));
            main.addCMD((uint)CEnumCmd.GuildBossReward_31, new NetMsgCallback(Fun_31_31));
            main.addCMD((uint)CEnumCmd.GuildBossEndType_32, new NetMsgCallback(Fun_31_32));
            main.addCMD((uint)CEnumCmd.GuildBossRestTime_33, new NetMsgCallback(Fun_31_33));
            main.addCMD((uint)CEnumCmd.GuildLastBossRankReward_73, new NetMsgCallback(Fun_31_73));
            main.addCMD((uint)CEnumCmd.GuildGetBossRankReward_74, new NetMsgCallback(Fun_31_74));
            main.addCMD((uint)CEnumCmd.GuildBossDungeonCount_75, new NetMsgCallback(Fun_31_75));
			
		}
        

        void Fun_31_73(INetData data)
        {
            var info = new GuildLastBossRankRewardMsg_31_73();
            info.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateRewardState(info);
        }

        void Fun_31_74(INetData data)
        {
            var info = new GuildGetBossRankRewardMsg_31_74();
            info.read(data.GetMemoryStream());
            // A nonzero code shows the error and returns early, so the reward state in
            // GuildBossMode changes only on a successful claim.
            if(info.code != 0)
            {
                ErrorCodeManager.ShowError(info.code);
                return;
            }
            Singleton<GuildBossMode>.Instance.UpdateRewardStsteAfterClick(info);
        }

        void Fun_31_75(INetData data)
        {
            var info = new GuildBossDungeonCountMsg_31_75();
            info.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateTimes(info);
        }

        /// <summary>
        /// Sends the rank reward claim with no arguments; the server's answer arrives through
        /// Fun_31_74.
        /// </summary>
        public void GetRankReward()
        {
            var d = Module_31.write_31_74();
			gameNet.send(d);
        }


		void Fun_31_27(INetData data)
		{
            var info = new GuildBossInfoMsg_31_27();
			info.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateBossInfo(info);
        }

		void Fun_31_28(INetData data)
		{
            var info = new GuildBossRankInfoMsg_31_28();
			info.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateBossRank(info);
        }

		void Fun_31_29(INetData data)
		{
            var info = new GuildBossOpenMsg_31_29();
            info.read(data.GetMemoryStream());
            // Only failures are acted on here; a zero code leaves everything as it is.
            if (info.code != 0)
            {
                ErrorCodeManager.ShowError(info.code);
            }
        }



		void Fun_31_31(INetData data)
		{
            var info = new GuildBossRewardMsg_31_31();
            info.read(data.GetMemoryStream());
            // The reward message goes directly to the reward view without passing through
            // GuildBossMode.
            Singleton<GuildBossRewardView>.Instance.OpenView(info);
        }

        void Fun_31_33(INetData data)
        {
            var info = new GuildBossLoopAndTimeMsg_31_33();
            info.read(data.GetMemoryStream());
            // Rest time and loop are taken out of the message and passed as separate values.
            Singleton<GuildBossMode>.Instance.UpdateRestTime(info.restTime, info.loop);
        }


		void Fun_31_32(INetData data)
		{
            var info = new GuildBossEndTypeMsg_31_32();
            info.read(data.GetMemoryStream());
            // The end type is forwarded to the tips view, which handles the end of the fight.
            Singleton<GuildBossTipsView>.Instance.Over(info.type);
        }

 
		public void RequestGuildBossInfo()
		{
			var d = Module_31.write_31_27();
			gameNet.send(d);
		}


        public void RequestGuildBossRank(byte seqId)
        {
            // The byte seqId is written into the request unchanged, so the reply in Fun_31_28
            // relates to the same entry.
            var d = Module_31.write_31_28(seqId);
			gameNet.send(d);
        }

        public void GuildBossOpen(byte seqId)
        {
            var d = Module_31.write_31_29(seqId);
			gameNet.send(d);
        }

    }
}
