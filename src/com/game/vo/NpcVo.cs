namespace com.game.vo
{
	/// <summary>
	/// 服务器下发的 NPC
	/// </summary>
	public class NpcVo : BaseRoleVo
	{
		public uint NpcId;

		public uint currEnterNum;

		public uint enterNumMax;
	}
}
