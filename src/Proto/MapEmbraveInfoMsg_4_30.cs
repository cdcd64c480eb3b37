using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The encouragements in a daily dungeon: bought with gold and with diamonds, and the most of each.
	/// </summary>
	public class MapEmbraveInfoMsg_4_30 : BaseProto
	{
		public byte goldCount;
		public byte diamCount;
		public byte maxGoldCount;
		public byte maxDiamCount;

		public static int getCode()
		{
			return 1054;
		}

		public void read(MemoryStream msdata)
		{
			goldCount = proto_util.readUByte(msdata);
			diamCount = proto_util.readUByte(msdata);
			maxGoldCount = proto_util.readUByte(msdata);
			maxDiamCount = proto_util.readUByte(msdata);
		}
	}
}
