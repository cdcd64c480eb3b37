namespace com.game.Module.Raid
{
	/// <summary>
	/// The kinds of raid maps (SysMapVo.subtype of a raid map).
	/// </summary>
	public enum RaidType
	{
		Boss = 1
	}

	/// <summary>
	/// Panel ids of the raid screens: the group dungeon is the team copy's panel.
	/// </summary>
	public enum TipPanelDefine
	{
		GroupDungeon = 62
	}

	/// <summary>
	/// Places in a raid team (PTeamMember.pos): Ren the one who takes the team in.
	/// </summary>
	public enum TeamPos
	{
		Ren = 1
	}
}
