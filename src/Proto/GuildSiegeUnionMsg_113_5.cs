/*
 * Decodes a ushort code followed by a uint union value.
 */
using System.IO;

namespace Proto
{
	public class GuildSiegeUnionMsg_113_5 : BaseProto
	{
		public ushort code;

		public uint union;

		public static int getCode()
		{
			return 28933;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			union = proto_util.readUInt(msdata);
		}
	}
}
