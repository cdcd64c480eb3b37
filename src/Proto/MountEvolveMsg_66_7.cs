using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to evolving a mount: 0 or an error code, the mount, its star and its added success rate.
	/// </summary>
	public class MountEvolveMsg_66_7 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte star;
		public uint addRate;

		public static int getCode()
		{
			return 16903;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
			addRate = proto_util.readUInt(msdata);
		}
	}
}
