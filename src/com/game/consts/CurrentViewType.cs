namespace com.game.consts
{
	/// <summary>
	/// The mount screen's pages: train, preview, evolve.
	/// </summary>
	public enum CurrentViewType
	{
		train,
		preview,
		evolve,
	}
}
