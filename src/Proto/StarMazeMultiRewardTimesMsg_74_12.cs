using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The times the player dealt the last hit and joined.
	/// </summary>
	public class StarMazeMultiRewardTimesMsg_74_12 : BaseProto
	{
		public uint lastHitTimes;
		public uint joinTimes;

		public static int getCode()
		{
			return 18956;
		}

		public void read(MemoryStream msdata)
		{
			lastHitTimes = proto_util.readUInt(msdata);
			joinTimes = proto_util.readUInt(msdata);
		}
	}
}
