namespace com.game.consts
{
	/// <summary>
	/// Goods the copy screens show and count: the sweep ticket (its sprite is named by its id).
	/// </summary>
	public class AssetConst
	{
		public const uint GOODS_SANGDANG = 100238;
	}
}
