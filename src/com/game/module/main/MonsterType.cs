namespace com.game.module.main
{
	/// <summary>
	/// The monster table's type column: what a monster is on the map.
	/// </summary>
	public enum MonsterType
	{
		COLLECTION = 3,
		NPCTOOL = 4,
	}
}
