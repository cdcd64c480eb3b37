namespace Com.Game.Module.Copy
{
	/// <summary>
	/// How a copy ended, as the fail view is told.
	/// </summary>
	public enum CopyResultState
	{
		CopyResultState_Win = 1,
		CopyResultState_Fail = 2
	}
}
