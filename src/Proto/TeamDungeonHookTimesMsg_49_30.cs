using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The team hook copy's times used today (times) of how many (sum).
	/// </summary>
	public class TeamDungeonHookTimesMsg_49_30 : BaseProto
	{
		public byte times;
		public byte sum;

		public static int getCode()
		{
			return 12574;
		}

		public void read(MemoryStream msdata)
		{
			times = proto_util.readUByte(msdata);
			sum = proto_util.readUByte(msdata);
		}
	}
}
