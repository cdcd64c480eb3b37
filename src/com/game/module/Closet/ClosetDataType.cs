namespace Com.Game.Module.Closet
{
	/// <summary>
	/// The wardrobe's kinds of looks; the value is the type byte of PWardrobe and of request 72_1.
	/// </summary>
	public enum ClosetDataType
	{
		god = 1,
		fashion = 2,
		wing = 3,
	}
}
