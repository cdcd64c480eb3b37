using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to feeding a mount: 0 or an error code, the mount, its level and experience.
	/// </summary>
	public class MountFeedMsg_66_4 : BaseProto
	{
		public ushort code;
		public uint id;
		public ushort lvl;
		public uint exp;

		public static int getCode()
		{
			return 16900;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
		}
	}
}
