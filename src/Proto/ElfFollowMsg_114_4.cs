/*
 * Decodes a fixed reply: a ushort code followed by a uint id, read from the stream in that order.
 */
using System.IO;

namespace Proto
{
	public class ElfFollowMsg_114_4 : BaseProto
	{
		public ushort code;

		public uint id;

		public static int getCode()
		{
			return 29188;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
}
