using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to an encouragement: 0 or an error code, and the encouragements bought with gold and
	/// with diamonds.
	/// </summary>
	public class WorldBossGuwuMsg_22_6 : BaseProto
	{
		public ushort code;
		public byte goldCount;
		public byte diamCount;

		public static int getCode()
		{
			return 5638;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			goldCount = proto_util.readUByte(msdata);
			diamCount = proto_util.readUByte(msdata);
		}
	}
}
