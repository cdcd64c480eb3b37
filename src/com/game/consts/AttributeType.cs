namespace com.game.consts
{
	/// <summary>
	/// Attribute ids, the same numbers as PropertyConst (MeVo.GetAttrValueById, VoUtils.GetRoleAttr).
	/// </summary>
	public enum AttributeType
	{
		LUCK = 44,
		defMin = 45,
		defMax = 46,
		attack = 78,
	}
}
