namespace com.game.Sound
{
	/// <summary>
	/// Kinds of units shown on the screen, as DisplayVo.Type holds them.
	/// </summary>
	public static class eUnitType
	{
		public const int Monster = 400;
	}
}
