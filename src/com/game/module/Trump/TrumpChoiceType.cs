namespace Com.Game.Module.Trump
{
	/// <summary>
	/// What a lineup is chosen for. The value is the byte the lineup is saved under and the
	/// DataUpdate code TrumpChoiceMode raises when it changes (4: the arena defence was saved).
	/// </summary>
	public enum TrumpChoiceType : byte
	{
		OnTeamCopy = 1,
		OnPvpDuel = 3,
		OnArenaDef = 4,
		OnGuildBoss1 = 11,
		OnGuildBoss2 = 12,
		OnGuildBoss3 = 13,
		OnGuildBoss4 = 14,
		OnGuildBoss5 = 15,
	}
}
