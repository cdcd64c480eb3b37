using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Wing awaken: the status code, the wing, its blessing now and whether its awaken level rose.
	/// </summary>
	public class WingAwakeMsg_51_6 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint awakeBless;
		public bool isUp;

		public static int getCode()
		{
			return 13062;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			awakeBless = proto_util.readUInt(msdata);
			isUp = proto_util.readBool(msdata);
		}
	}
}
