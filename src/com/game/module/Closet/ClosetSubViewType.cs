namespace Com.Game.Module.Closet
{
	/// <summary>
	/// The wardrobe screen's tabs: change look, strengthen, enchant.
	/// </summary>
	public enum ClosetSubViewType
	{
		huanhua,
		qianghua,
		fumo,
	}
}
