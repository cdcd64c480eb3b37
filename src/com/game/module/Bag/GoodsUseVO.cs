namespace com.game.module.Bag
{
	/// <summary>
	/// Stack state after an item is used: restCount 0 means the stack with this id is removed,
	/// above 0 means its count is updated.
	/// </summary>
	public class GoodsUseVO
	{
		/// <summary>
		/// _storageId 使用后_restCount为0需要删除 _restCount>0 更新物品数
		/// </summary>
		public uint id;

		/// <summary>
		/// 物品 ID
		/// </summary>
		public uint goodsId;

		/// <summary>
		/// 剩余仓库物品数量
		/// </summary>
		public ushort restCount;

		/// <summary>
		/// goodsId is not set here and stays 0 unless assigned afterwards.
		/// </summary>
		public GoodsUseVO(uint id, ushort restCount)
		{
			this.id = id;
			this.restCount = restCount;
		}
	}
}
