using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to advancing a contract line: 0 or an error code, and the line's kind, level and count.
	/// </summary>
	public class ContractDoMsg_86_2 : BaseProto
	{
		public ushort code;
		public byte type;
		public byte lvl;
		public ushort n;

		public static int getCode()
		{
			return 22018;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
			n = proto_util.readUShort(msdata);
		}
	}
}
