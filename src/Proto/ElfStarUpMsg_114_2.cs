/*
 * Decodes six fields in declaration order: ushort code, two bytes for grade and star, uint
 * starExp, byte multi and uint addExp. Reordering any line shifts every later field.
 */
using System.IO;

namespace Proto
{
	public class ElfStarUpMsg_114_2 : BaseProto
	{
		public ushort code;

		public byte grade;

		public byte star;

		public uint starExp;

		public byte multi;

		public uint addExp;

		public static int getCode()
		{
			// 29186 is 114 × 256 + 2.
			return 29186;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			grade = proto_util.readUByte(msdata);
			star = proto_util.readUByte(msdata);
			starExp = proto_util.readUInt(msdata);
			multi = proto_util.readUByte(msdata);
			addExp = proto_util.readUInt(msdata);
		}
	}
}
