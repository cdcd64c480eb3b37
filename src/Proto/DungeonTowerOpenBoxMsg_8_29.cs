using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to opening the tower box: 0 or an error code.
	/// </summary>
	public class DungeonTowerOpenBoxMsg_8_29 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 2077;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
