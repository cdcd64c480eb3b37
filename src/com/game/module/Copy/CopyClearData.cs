namespace com.game.module.copy
{
	/// <summary>
	/// One target of a map's clear condition, as MapParser reads it from the map: the monster id
	/// (none for a combo target), how many are needed (num), and how many are done so far.
	/// </summary>
	public class CopyClearData
	{
		public int id;
		public int num;
		public int currentValue;
	}
}
