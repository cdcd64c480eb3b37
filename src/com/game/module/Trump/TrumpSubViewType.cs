namespace Com.Game.Module.Trump
{
	/// <summary>
	/// The companion list's right-hand pages: overview and attributes.
	/// </summary>
	public enum TrumpSubViewType
	{
		Yulan,
		Shuxing,
	}
}
