namespace com.game.Public.Message
{
	/// <summary>
	/// The companions a formation panel lists: all of one's own, or the rented ones.
	/// </summary>
	public enum LingBaoViewType
	{
		ALL,
		RENT,
	}
}
