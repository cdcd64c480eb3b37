using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.MPAutomaticKill
{
	/// <summary>
	/// The automatic-kill event: an invitation pushed by the server lights the main screen's
	/// bubble, and accepting it asks to enter the event.
	/// </summary>
	public class MPAutomaticKillControl : BaseControl<MPAutomaticKillControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(22786u, Fun_89_2);                                     // 邀请
		}

		public void SendEnter()
		{
			AppNet.gameNet.send(Module_89.write_89_1());
		}

		private void Fun_89_2(INetData receiveData)
		{
			MPAutomaticKillInviteMsg_89_2 msg = new MPAutomaticKillInviteMsg_89_2();
			msg.read(receiveData.GetMemoryStream());
			MPAutomaticKillMode mode = Singleton<MPAutomaticKillMode>.Instance;
			mode.inviteName = msg.name;
			mode.BeInvite = true;
		}
	}
}
