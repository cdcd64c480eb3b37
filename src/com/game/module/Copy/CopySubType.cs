namespace Com.Game.Module.Copy
{
	/// <summary>
	/// The kinds of copies of the daily activities (SysDailyActivityVo's subtype) that the other
	/// copies list is filtered by. No caller names one yet.
	/// </summary>
	public enum CopySubType
	{
	}
}
