namespace com.game.module.Alchemy.SimpleBag
{
	/// <summary>
	/// What SimpleBagView lists: the bag, the bag and the body, with gems, other jobs' equipment,
	/// the constellation body, or the equipment for a first or a repeated appraisal.
	/// </summary>
	public enum SimpleBagState
	{
		BAG,
		BAG_BODY,
		BAG_BODY_GEM,
		BAG_OTHER_JOB,
		BAG_STAR_BODY,
		Equip_Zhuangbei,
		Equip_ReIdentify,
	}
}
