using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The end of the player's world boss fight: the experience won and the damage done.
	/// </summary>
	public class WorldBossRewardMsg_22_5 : BaseProto
	{
		public uint expReward;
		public ulong myTotalDamge;

		public static int getCode()
		{
			return 5637;
		}

		public void read(MemoryStream msdata)
		{
			expReward = proto_util.readUInt(msdata);
			myTotalDamge = proto_util.readULong(msdata);
		}
	}
}
