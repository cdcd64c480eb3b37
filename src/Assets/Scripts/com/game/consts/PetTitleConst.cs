namespace Assets.Scripts.com.game.consts
{
	/// <summary>
	/// A companion's grade, as the title byte of its config row gives it (4 is legendary).
	/// </summary>
	public enum PetTitleConst : byte
	{
		PuTong = 1,
		GaoJi = 2,
		XiYou = 3,
		ChuanShuo = 4,
	}
}
