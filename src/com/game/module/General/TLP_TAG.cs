namespace com.game.module.General
{
	/// <summary>
	/// Kinds of group-buy rewards: reached by the sum paid, or by the count of buyers. The
	/// group-buy tabs are named after them ("0", "1").
	/// </summary>
	public class TLP_TAG
	{
		public const byte TLP_PAYSUM = 0;
		public const byte TLP_CNT = 1;
	}
}
