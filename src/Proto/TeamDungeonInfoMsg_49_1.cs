using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The team copies: each copy's state, and today's entries (the most and those used).
	/// </summary>
	public class TeamDungeonInfoMsg_49_1 : BaseProto
	{
		public List<PTeamDungeon> dungeonList = new List<PTeamDungeon>();
		public byte maxTimes;
		public byte sumUseTimes;

		public static int getCode()
		{
			return 12545;
		}

		public void read(MemoryStream msdata)
		{
			PTeamDungeon.readLoop(msdata, dungeonList);
			maxTimes = proto_util.readUByte(msdata);
			sumUseTimes = proto_util.readUByte(msdata);
		}
	}
}
