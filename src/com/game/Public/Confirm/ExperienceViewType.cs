namespace com.game.Public.Confirm
{
	/// <summary>
	/// The tab ExperienceView opens on.
	/// </summary>
	public enum ExperienceViewType
	{
		/// <summary>
		/// 日常活动
		/// </summary>
		RCHD,
		/// <summary>
		/// 即将开启
		/// </summary>
		JJKQ,
		Week,
		RESOURCERECOVERY,
	}
}
