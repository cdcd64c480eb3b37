using com.game.module.test;

namespace Com.Game.Module.MPAutomaticKill
{
	/// <summary>
	/// The invitation to the automatic-kill event: whether one is waiting and who sent it.
	/// </summary>
	public class MPAutomaticKillMode : BaseMode<MPAutomaticKillMode>
	{
		public bool BeInvite;
		public string inviteName = string.Empty;
	}
}
