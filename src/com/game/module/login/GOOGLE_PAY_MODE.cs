namespace com.game.module.login
{
	/// <summary>
	/// How payment goes on Google builds, as the server config (key 101) sets it; nothing reads
	/// a named value, so it is kept as the number the server sends.
	/// </summary>
	public enum GOOGLE_PAY_MODE
	{
	}
}
