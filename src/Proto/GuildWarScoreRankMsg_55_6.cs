/*
 * Decodes a page of guild-war score ranks: read takes the guild's position, score and kill count,
 * then page and sum as single bytes, then the rank entries. All five scalar reads must run before
 * readLoop fills info from what remains.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarScoreRankMsg_55_6 : BaseProto
    {
        public byte guildPos;
        public uint guildScore;
        public uint guildKill;
        public byte page;
        public byte sum;
        public List<PCustomDataType.PGuildWarScoreRank> info = new List<PCustomDataType.PGuildWarScoreRank>();

		public GuildWarScoreRankMsg_55_6()
		{
		}

		public static int getCode()
		{
			return 14086;
		}

		public void read(MemoryStream msdata)
		{
			guildPos = proto_util.readUByte(msdata);
			guildScore = proto_util.readUInt(msdata);
			guildKill = proto_util.readUInt(msdata);
			page = proto_util.readUByte(msdata);
			sum = proto_util.readUByte(msdata);
			PCustomDataType.PGuildWarScoreRank.readLoop(msdata, info);
		}
	}
}
