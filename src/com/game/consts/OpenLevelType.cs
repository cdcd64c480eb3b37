namespace com.game.consts
{
	/// <summary>
	/// Function ids of SysGuideLimitVo / OpenLevelLimitManager; IDENTIFY is the appraisal screen's
	/// panel id (IdentifyView.panelID for a first appraisal).
	/// </summary>
	public enum OpenLevelType
	{
		IDENTIFY = 127,
	}
}
