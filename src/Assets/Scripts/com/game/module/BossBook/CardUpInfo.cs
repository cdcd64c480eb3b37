namespace Assets.Scripts.com.game.module.BossBook
{
	/// <summary>
	/// One line of the card upgrade screen: the card (its map and boss), the levels it rose (0 only
	/// fragments came), the fragments now of how many, and the attribute it gives.
	/// </summary>
	public class CardUpInfo
	{
		public uint id;
		public uint lvl;
		public string MapName;
		public string MonsterName;
		public string NowNum;
		public string Attr;
	}
}
