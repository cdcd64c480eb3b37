namespace com.game.module.DungeonEnter
{
	/// <summary>
	/// Whether a dungeon's traps still come out: the copy's result stops them. Nothing in the code
	/// starts them again, so this only keeps the state.
	/// </summary>
	public class TrapSpawnMgr
	{
		public static readonly TrapSpawnMgr instance = new TrapSpawnMgr();

		public bool isStopped;

		public void stop()
		{
			isStopped = true;
		}
	}
}
