using com.game.consts;

namespace Com.Game.Module.Manager
{
	/// <summary>
	/// Body positions of the wardrobe's looks, as GoodsConst numbers them (the word "Equip.Pos" + value names them).
	/// </summary>
	public enum EquipPositionEnum
	{
		Wardrobe_FASHION = GoodsConst.POS_FASHION,
		Wardrobe_WINGS = GoodsConst.POS_WING,
	}
}
