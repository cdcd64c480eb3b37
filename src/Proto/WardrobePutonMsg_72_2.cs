using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to wearing a look: 0 or an error code, and the look.
	/// </summary>
	public class WardrobePutonMsg_72_2 : BaseProto
	{
		public ushort code;
		public uint id;

		public static int getCode()
		{
			return 18434;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
}
