/*
 * Decodes a guild-war ranking list: read hands the stream and info to PGuildWarRank.readLoop, the
 * same body GuildWarRankMsg_55_18 reads, with only getCode differing.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarRankMsg_55_14 : BaseProto
    {
        public List<PCustomDataType.PGuildWarRank> info = new List<PCustomDataType.PGuildWarRank>();

		public GuildWarRankMsg_55_14()
		{
		}

		public static int getCode()
		{
			return 14094;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRank.readLoop(msdata, info);
		}
	}
}
