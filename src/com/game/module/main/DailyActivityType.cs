namespace com.game.module.main
{
	/// <summary>
	/// The map table's subtype of a daily activity map.
	/// </summary>
	public enum DailyActivityType
	{
		TEAMCOPY = 1,
		TDCOPY = 2,
	}
}
