/*
 * Decodes a per-role guild-war ranking: read passes the stream and list to
 * PGuildWarRoleRank.readLoop, so the whole body is that one list.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarRoleRankMsg_55_12 : BaseProto
    {
        public List<PCustomDataType.PGuildWarRoleRank> list = new List<PCustomDataType.PGuildWarRoleRank>();

		public GuildWarRoleRankMsg_55_12()
		{
		}

		public static int getCode()
		{
			return 14092;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRoleRank.readLoop(msdata, list);
		}
	}
}
