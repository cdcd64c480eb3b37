using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// How many players are in the red tower map.
	/// </summary>
	public class CastleRoleNumMsg_88_2 : BaseProto
	{
		public ushort num;

		public static int getCode()
		{
			return 22530;
		}

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUShort(msdata);
		}
	}
}
