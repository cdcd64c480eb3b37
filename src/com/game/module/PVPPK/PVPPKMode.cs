using com.game.module.test;

namespace com.game.module.PVPPK
{
	/// <summary>
	/// The PK room's state; ShowTips tells the main screen to show the room's bubble.
	/// </summary>
	public class PVPPKMode : BaseMode<PVPPKMode>
	{
	}
}
