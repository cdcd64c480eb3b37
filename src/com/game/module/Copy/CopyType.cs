namespace Com.Game.Module.Copy
{
	/// <summary>
	/// The difficulty of a main-line copy chapter.
	/// </summary>
	public enum CopyType
	{
		Common = 0,
		Elite = 1,
		Hard = 2
	}
}
