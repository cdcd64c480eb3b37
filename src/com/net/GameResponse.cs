namespace com.net
{
	/// <summary>
	/// Named by a using alias in PVPDuelResultView; nothing reads a member of it.
	/// </summary>
	public class GameResponse
	{
	}
}
