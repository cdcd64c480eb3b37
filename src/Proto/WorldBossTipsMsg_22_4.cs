using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The world boss fight as it goes: the player's place (0 none), damage and experience won, and the
	/// first of the rank.
	/// </summary>
	public class WorldBossTipsMsg_22_4 : BaseProto
	{
		public int myRank;
		public ulong myTotalDamge;
		public uint exp;
		public List<PDamageRankRole> rankList = new List<PDamageRankRole>();

		public static int getCode()
		{
			return 5636;
		}

		public void read(MemoryStream msdata)
		{
			myRank = proto_util.readInt(msdata);
			myTotalDamge = proto_util.readULong(msdata);
			exp = proto_util.readUInt(msdata);
			PDamageRankRole.readLoop(msdata, rankList);
		}
	}
}
