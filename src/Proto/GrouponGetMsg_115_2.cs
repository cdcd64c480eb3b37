/*
 * Decodes a ushort code followed by a uint id, in that order.
 */
using System.IO;

namespace Proto
{
	public class GrouponGetMsg_115_2 : BaseProto
	{
		public ushort code;

		public uint id;

		public static int getCode()
		{
			return 29442;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
}
