/*
 * Each value is module 31 times 256 plus the sub-command, so GuildBossInfo_27 is 31 * 256 + 27 =
 * 7963.
 */
namespace com.game.Public.Message
{
	/// <summary>
	/// Guild boss command numbers (module 31 * 256 + sub).
	/// </summary>
	public enum CEnumCmd
	{
		GuildBossInfo_27 = 31 * 256 + 27,
		GuildBossRankInfo_28 = 31 * 256 + 28,
		GuildBossOpen_29 = 31 * 256 + 29,
		GuildBossReward_31 = 31 * 256 + 31,
		GuildBossEndType_32 = 31 * 256 + 32,
		GuildBossRestTime_33 = 31 * 256 + 33,
		GuildLastBossRankReward_73 = 31 * 256 + 73,
		GuildGetBossRankReward_74 = 31 * 256 + 74,
		GuildBossDungeonCount_75 = 31 * 256 + 75
	}
}
