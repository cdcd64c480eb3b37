namespace Assets.Scripts.com.game.module.copy
{
	/// <summary>
	/// The damage grade of a team copy member, shown by its name (3 and up are shown).
	/// </summary>
	public enum CopyDamageRateEnum
	{
		D = 0,
		C = 1,
		B = 2,
		A = 3,
		S = 4,
		SS = 5,
		SSS = 6
	}
}
