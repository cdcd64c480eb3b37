using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to a match request: 0 or an error code, the copy and the match type (2 hook).
	/// </summary>
	public class TeamDungeonMatchMsg_49_2 : BaseProto
	{
		public ushort code;
		public uint mapId;
		public byte type;

		public static int getCode()
		{
			return 12546;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			mapId = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
		}
	}
}
