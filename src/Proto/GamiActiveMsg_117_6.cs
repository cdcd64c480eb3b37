/*
 * Decodes a ushort code followed by a uint display value.
 */
using System.IO;

namespace Proto
{
	public class GamiActiveMsg_117_6 : BaseProto
	{
		public ushort code;

		public uint display;

		public static int getCode()
		{
			return 29958;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			display = proto_util.readUInt(msdata);
		}
	}
}
