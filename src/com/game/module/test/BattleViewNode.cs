using com.game.module.battle;

namespace com.game.module.test
{
	/// <summary>
	/// A panel the battle view offers itself to when it opens; the panel opens if it belongs to
	/// the current map and says so.
	/// </summary>
	public interface BattleViewNode
	{
		bool TryOpen(BattleView battle);
	}
}
