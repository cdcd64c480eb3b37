using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to praising a member: 0 or an error code, and the member.
	/// </summary>
	public class TeamDungeonPraiseMemberMsg_49_15 : BaseProto
	{
		public ushort code;
		public ulong roleId;

		public static int getCode()
		{
			return 12559;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}
}
