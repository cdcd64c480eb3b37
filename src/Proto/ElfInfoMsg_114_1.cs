/*
 * Decodes a message that starts with a variable-length list of uint ids and then has five fixed
 * fields.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class ElfInfoMsg_114_1 : BaseProto
	{
		public List<uint> ids;

		public uint id;

		public uint gradeExp;

		public byte grade;

		public uint starExp;

		public byte star;

		/// <summary>
		/// The list is created here so read can fill it without a null check.
		/// </summary>
		public ElfInfoMsg_114_1()
		{
			ids = new List<uint>();
		}

		public static int getCode()
		{
			return 29185;
		}

		public void read(MemoryStream msdata)
		{
			// The ids come first, so where the scalar fields start depends on how much of the
			// stream readLoopUInt consumes.
			proto_util.readLoopUInt(msdata, ids);
			id = proto_util.readUInt(msdata);
			gradeExp = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
			starExp = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
		}
	}
}
