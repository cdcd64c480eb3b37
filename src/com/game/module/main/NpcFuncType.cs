namespace com.game.module.main
{
	/// <summary>
	/// What an NPC does for the player, sent with a walk to that NPC.
	/// </summary>
	public enum NpcFuncType
	{
		JIU_GUAN_CHA_ZHAO = 1,
	}
}
