using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to resetting the tower: 0 or an error code, the copy to fight, the resets left and
	/// the next price.
	/// </summary>
	public class DungeonTowerResetMsg_8_22 : BaseProto
	{
		public ushort code;
		public uint mapid;
		public byte resetTime;
		public ushort price;

		public static int getCode()
		{
			return 2070;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			resetTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
		}
	}
}
