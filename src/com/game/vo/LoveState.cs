namespace com.game.vo
{
	/// <summary>
	/// 情缘状态, as the server's loveState byte
	/// </summary>
	public enum LoveState
	{
		None = 0,
		Single = 1,
		Love = 2,
		Married = 3,
		/// <summary>
		/// Single again after a breakup.
		/// </summary>
		SingleDog = 4,
		Lonely = 5
	}
}
