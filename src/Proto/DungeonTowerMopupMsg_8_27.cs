using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to sweeping the tower: 0 or an error code.
	/// </summary>
	public class DungeonTowerMopupMsg_8_27 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 2075;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
