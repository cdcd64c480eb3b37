namespace Com.Game.Module.Copy
{
	/// <summary>
	/// A chapter star box: too few stars, enough stars to open it, or already taken.
	/// </summary>
	public enum CopyBoxAwardStatus
	{
		NotEnough = 0,
		Enough = 1,
		Get = 2
	}
}
