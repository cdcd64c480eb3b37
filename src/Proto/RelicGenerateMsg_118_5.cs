/*
 * Decodes a ushort code and a relicId. Unlike the other relic messages, relicId here is read as a
 * ushort.
 */
using System.IO;

namespace Proto
{
	public class RelicGenerateMsg_118_5 : BaseProto
	{
		public ushort code;

		public ushort relicId;

		public static int getCode()
		{
			return 30213;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			relicId = proto_util.readUShort(msdata);
		}
	}
}
