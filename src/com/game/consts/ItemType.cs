namespace com.game.consts
{
	/// <summary>
	/// These ints match item data. Equip = 1 counts against bag space, while BaseGoods = 0 does
	/// not.
	/// </summary>
	public enum ItemType
	{ 
		/// <summary>
		/// 不需占用空格
		/// </summary>
		BaseGoods = 0,
		/// <summary>
		/// 占用空格
		/// </summary>
		Equip = 1,
		/// <summary>
		/// 器官技能书
		/// </summary>
		Trump = 2,
		/// <summary>
		/// Gap-filling value 3. Its meaning is not stated here, so keep the number unchanged.
		/// </summary>
		PowerGoods = 3,
		/// <summary>
		/// 时装
		/// </summary>
		Wardrobe = 4,
		/// <summary>
		/// 勋章
		/// </summary>
		Medal =5,
		/// <summary>
		/// Names the item views use for ordinary goods (not equipment): the same value as BaseGoods.
		/// </summary>
		Item = BaseGoods,
		Prop = BaseGoods,
	}

}
