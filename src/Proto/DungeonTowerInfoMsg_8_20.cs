using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The climbing tower: the floor copy to fight, the highest reached, the boss HP left, the reset
	/// price, the floor, whether its box was opened and the resets left.
	/// </summary>
	public class DungeonTowerInfoMsg_8_20 : BaseProto
	{
		public uint mapid;
		public uint maxid;
		public ulong hp;
		public ushort price;
		public ushort floor;
		public byte isBoxOpen;
		public byte resetTime;

		public static int getCode()
		{
			return 2068;
		}

		public void read(MemoryStream msdata)
		{
			mapid = proto_util.readUInt(msdata);
			maxid = proto_util.readUInt(msdata);
			hp = proto_util.readULong(msdata);
			price = proto_util.readUShort(msdata);
			floor = proto_util.readUShort(msdata);
			isBoxOpen = proto_util.readUByte(msdata);
			resetTime = proto_util.readUByte(msdata);
		}
	}
}
