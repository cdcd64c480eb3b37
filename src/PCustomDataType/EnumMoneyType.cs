namespace PCustomDataType
{
	/// <summary>
	/// The money kinds of a shop offer (PLimitGoods.moneyType); 11 is bound gold.
	/// </summary>
	public class EnumMoneyType
	{
		public const byte BIND_GOLD = 11;
	}
}
