/*
 * Decodes a ushort code, a uint relicId and a byte lvl, read in that order.
 */
using System.IO;

namespace Proto
{
	public class RelicChooseMsg_118_2 : BaseProto
	{
		public ushort code;

		public uint relicId;

		public byte lvl;

		public static int getCode()
		{
			return 30210;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			relicId = proto_util.readUInt(msdata);
			lvl = proto_util.readUByte(msdata);
		}
	}
}
