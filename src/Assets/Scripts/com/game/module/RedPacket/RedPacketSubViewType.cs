namespace Assets.Scripts.com.game.module.RedPacket
{
	/// <summary>
	/// The red envelope screen's pages: the world's envelopes and the guild's.
	/// </summary>
	public enum RedPacketSubViewType
	{
		world,
		guild
	}

	/// <summary>
	/// A received envelope's state: can be taken, taken, none left, out of date.
	/// </summary>
	public enum RedPacketStatus
	{
		CanGet = 1,
		HadGet = 2,
		NoLeft = 3,
		DateOut = 4
	}
}
