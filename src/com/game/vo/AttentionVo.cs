namespace com.game.vo
{
	/// <summary>
	/// A watch on an auction house goods changed: the sale id and the kind (1 watched, else no
	/// longer watched).
	/// </summary>
	public class AttentionVo
	{
		public uint itemId;
		public byte type;
	}
}
