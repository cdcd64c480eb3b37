using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to renewing a look: 0 or an error code, the look and its new expiry.
	/// </summary>
	public class WardrobeRenewMsg_72_4 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint expire;

		public static int getCode()
		{
			return 18436;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			expire = proto_util.readUInt(msdata);
		}
	}
}
