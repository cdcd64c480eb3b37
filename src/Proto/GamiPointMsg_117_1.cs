/*
 * Decodes a message that carries a single uint point value.
 */
using System.IO;

namespace Proto
{
	public class GamiPointMsg_117_1 : BaseProto
	{
		public uint point;

		public static int getCode()
		{
			return 29953;
		}

		public void read(MemoryStream msdata)
		{
			point = proto_util.readUInt(msdata);
		}
	}
}
