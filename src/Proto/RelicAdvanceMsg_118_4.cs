/*
 * Decodes seven fixed fields read strictly in declaration order. The last one is the single-byte
 * multi.
 */
using System.IO;

namespace Proto
{
	public class RelicAdvanceMsg_118_4 : BaseProto
	{
		public ushort code;

		public uint relicId;

		public byte lvl;

		public uint modelId;

		public uint bless;

		public uint addBless;

		public byte multi;

		public static int getCode()
		{
			// 30212 is 118 × 256 + 4, matching the _118_4 suffix.
			return 30212;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			relicId = proto_util.readUInt(msdata);
			lvl = proto_util.readUByte(msdata);
			modelId = proto_util.readUInt(msdata);
			bless = proto_util.readUInt(msdata);
			addBless = proto_util.readUInt(msdata);
			// multi is the last field read, so after read the stream position sits just past it.
			multi = proto_util.readUByte(msdata);
		}
	}
}
