/*
 * Decodes five fields read in declaration order: ushort code, byte grade, uint gradeExp, byte
 * multi, uint addBless. Each read advances the same stream, so the order of lines in read is the
 * wire layout.
 */
using System.IO;

namespace Proto
{
	public class ElfGradeUpMsg_114_3 : BaseProto
	{
		public ushort code;

		public byte grade;

		public uint gradeExp;

		public byte multi;

		public uint addBless;

		public static int getCode()
		{
			// 29187 is 114 × 256 + 3, matching the class suffix.
			return 29187;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			grade = proto_util.readUByte(msdata);
			gradeExp = proto_util.readUInt(msdata);
			multi = proto_util.readUByte(msdata);
			addBless = proto_util.readUInt(msdata);
		}
	}
}
