namespace com.game.Public.Message
{
	/// <summary>
	/// The market of a goods before it is put on the auction house: how many are on sale, the
	/// lowest, highest and average price, and the price limits of a sale.
	/// </summary>
	public class SellVo
	{
		public uint num;
		public uint minPrice;
		public uint maxPrice;
		public uint avePrice;
		public uint minLimit;
		public uint maxLimit;
	}
}
