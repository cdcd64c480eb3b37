using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The world boss damage rank: the player's place (0 none) and damage, and the rank.
	/// </summary>
	public class WorldBossTopRankMsg_22_3 : BaseProto
	{
		public int myRank;
		public ulong myTotalDamge;
		public List<PDamageRankRole> rankList = new List<PDamageRankRole>();

		public static int getCode()
		{
			return 5635;
		}

		public void read(MemoryStream msdata)
		{
			myRank = proto_util.readInt(msdata);
			myTotalDamge = proto_util.readULong(msdata);
			PDamageRankRole.readLoop(msdata, rankList);
		}
	}
}
