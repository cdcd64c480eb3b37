using com.game.module.test;

namespace Com.Game.Module.Waiting
{
	/// <summary>
	/// The equipment mark screen; MarkControl clears its pending callback when a summon fails.
	/// </summary>
	public class MarkView : BaseView<MarkView>
	{
	}
}
