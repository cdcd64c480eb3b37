/*
 * Command ids are built as module * 256 + sub, so module 93 sub 1 is 23809 and sub 9 is 23817.
 */
namespace com.game.module.CrossTeamDuel
{
	/// <summary>
	/// Cross-server team duel command numbers (module 93 * 256 + sub).
	/// </summary>
	public enum EnumNetCmd
	{
		CUSTOMDATA_MULTI_DUEL_INFO = 93 * 256 + 1,
		CUSTOMDATA_MULTI_DUEL_CROSS_COIN = 93 * 256 + 2,
		CUSTOMDATA_MULTI_DUEL_STATE = 93 * 256 + 3,
		CUSTOMDATA_MULTI_DUEL_MATCH_RESULT = 93 * 256 + 6,
		CUSTOMDATA_MULTI_DUEL_START_FIGHT = 93 * 256 + 7,
		CUSTOMDATA_MULTI_DUEL_BATTLE_RESULT = 93 * 256 + 8,
		CUSTOMDATA_MULTI_DUEL_STAT_RESULT = 93 * 256 + 9
	}
}
