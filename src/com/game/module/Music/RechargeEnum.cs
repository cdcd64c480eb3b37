namespace Com.Game.Module.Music
{
	/// <summary>
	/// State of a recharge reward tier: not reached, can take, taken.
	/// </summary>
	public enum RechargeEnum
	{
		NotReach = 0,
		GetReward = 1,
		Got = 2
	}

	/// <summary>
	/// Panel ids whose opening level OpenLevelLimitManager checks.
	/// </summary>
	public enum OpenLevelLimitEnum
	{
		SIGNIN = 16
	}
}
