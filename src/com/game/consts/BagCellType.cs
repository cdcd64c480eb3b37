namespace com.game.consts
{
	/// <summary>
	/// Kinds of equipment (SysEquipVo.type) that the tips treat apart: wings (4, as MarryRingView
	/// tests), the magic piece and its coin, and the god-train equipment whose expiry counts down (7).
	/// </summary>
	public enum BagCellType
	{
		MAGIC = 2,
		MAGICCOIN = 3,
		WING = 4,
		GODTRAINEQUIP = 7,
	}
}
