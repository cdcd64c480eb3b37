namespace Com.Game.Module.Trump
{
	/// <summary>
	/// What the companion list shows: one companion, all of them, or a formation.
	/// </summary>
	public enum TrumpListViewNav
	{
		pet,
		allpet,
		group,
	}
}
