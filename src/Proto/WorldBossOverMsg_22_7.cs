using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The world boss fight is over: how (1 the boss was killed).
	/// </summary>
	public class WorldBossOverMsg_22_7 : BaseProto
	{
		public byte type;

		public static int getCode()
		{
			return 5639;
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
		}
	}
}
