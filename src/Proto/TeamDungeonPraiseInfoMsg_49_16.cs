using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// How many praises the player got.
	/// </summary>
	public class TeamDungeonPraiseInfoMsg_49_16 : BaseProto
	{
		public uint num;

		public static int getCode()
		{
			return 12560;
		}

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}
	}
}
