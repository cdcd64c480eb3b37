namespace com.game.consts
{
	/// <summary>
	/// Where an item sits on the body (PGoods.pos); the wing's place is GoodsConst.POS_WING.
	/// </summary>
	public enum GoodsPosition
	{
		GOODS_POS_WING = 12,
	}
}
