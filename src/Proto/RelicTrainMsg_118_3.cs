/*
 * Decodes six fixed fields in order: ushort code, uint relicId, byte star, uints exp and addExp,
 * then byte multi.
 */
using System.IO;

namespace Proto
{
	public class RelicTrainMsg_118_3 : BaseProto
	{
		public ushort code;

		public uint relicId;

		public byte star;

		public uint exp;

		public uint addExp;

		public byte multi;

		public static int getCode()
		{
			// 30211 is 118 × 256 + 3.
			return 30211;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			relicId = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
			exp = proto_util.readUInt(msdata);
			addExp = proto_util.readUInt(msdata);
			multi = proto_util.readUByte(msdata);
		}
	}
}
