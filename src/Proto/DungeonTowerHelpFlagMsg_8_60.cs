using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Whether the tower help (the mirror of a guild member) is there.
	/// </summary>
	public class DungeonTowerHelpFlagMsg_8_60 : BaseProto
	{
		public byte flag;

		public static int getCode()
		{
			return 2108;
		}

		public void read(MemoryStream msdata)
		{
			flag = proto_util.readUByte(msdata);
		}
	}
}
