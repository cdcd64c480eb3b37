/*
 * Decodes a guild-war ranking list with the same body as GuildWarRankMsg_55_14; only the getCode
 * value, 14098 rather than 14094, sets them apart.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarRankMsg_55_18 : BaseProto
    {
        public List<PCustomDataType.PGuildWarRank> info = new List<PCustomDataType.PGuildWarRank>();

		public GuildWarRankMsg_55_18()
		{
		}

		public static int getCode()
		{
			return 14098;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRank.readLoop(msdata, info);
		}
	}
}
