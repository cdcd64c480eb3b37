using com.game.module.test;

namespace com.game.module.PVPPK
{
	/// <summary>
	/// The PK room screen, opened from the main screen's PK room bubble.
	/// </summary>
	public class PVPPKRoom : BaseView<PVPPKRoom>
	{
	}
}
