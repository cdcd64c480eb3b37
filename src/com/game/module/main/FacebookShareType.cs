namespace com.game.module.main
{
	/// <summary>
	/// What a Facebook share shows.
	/// </summary>
	public enum FacebookShareType
	{
		TRUMP = 1,
	}
}
