using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to infusing a look: 0 or an error code, the look and the amounts added per slot.
	/// </summary>
	public class WardrobePourMsg_72_7 : BaseProto
	{
		public ushort code;
		public uint id;
		public List<ushort> pourList = new List<ushort>();

		public static int getCode()
		{
			return 18439;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, pourList);
		}
	}
}
