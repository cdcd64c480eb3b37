namespace com.game.module.main
{
	/// <summary>
	/// The monster table's ai column: how a monster moves and fights; elites show no name and level.
	/// </summary>
	public enum MovementType
	{
		MovementElite = 3,
	}
}
