namespace Com.Game.Module.Loading
{
	/// <summary>
	/// Module ids as the function-open checks take them: each is the panel id of its screen.
	/// </summary>
	public enum eModuleId
	{
		LOGIN_AWARD = 16,
	}
}
