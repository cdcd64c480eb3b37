using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to entering the world boss scene: 0 or an error code.
	/// </summary>
	public class WorldBossEnterMsg_22_2 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 5634;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
