using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Team tasks done today (n) of how many (sum).
	/// </summary>
	public class TeamDungeonTaskCountMsg_49_27 : BaseProto
	{
		public uint n;
		public uint sum;

		public static int getCode()
		{
			return 12571;
		}

		public void read(MemoryStream msdata)
		{
			n = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
		}
	}
}
