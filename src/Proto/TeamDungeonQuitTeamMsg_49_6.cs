using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The player left the team: why (1, 2, 3 each have their message).
	/// </summary>
	public class TeamDungeonQuitTeamMsg_49_6 : BaseProto
	{
		public byte reason;

		public static int getCode()
		{
			return 12550;
		}

		public void read(MemoryStream msdata)
		{
			reason = proto_util.readUByte(msdata);
		}
	}
}
