namespace com.game.Public.Message
{
	/// <summary>
	/// Named by a using alias in InvestPlanMode; nothing calls a member of it.
	/// </summary>
	public class PBufferWriter : IBufferWriter
	{
	}
}
