namespace Assets.Scripts.com.game.module.Boss.Fst
{
	/// <summary>
	/// Puts a screen's parts back in place (the bag view keeps one; nothing calls it yet).
	/// </summary>
	public delegate void ResetPositionDelegate();
}
