namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
	/// <summary>
	/// The tab WingView opens on: growing, awakening or changing the wing.
	/// </summary>
	public enum WingViewType
	{
		Advanced,
		Awaken,
		Change,
	}
}
