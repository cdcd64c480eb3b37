/*
 * Decodes a totem ranking list through PGuildWarTotemRank.readLoop, the element reader
 * GuildWarResultMsg_55_19 also uses; getCode returns 14091, as GuildWarStartFightMsg_55_11 does.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarTotemRankMsg_55_11 : BaseProto
    {
        public List<PCustomDataType.PGuildWarTotemRank> list = new List<PCustomDataType.PGuildWarTotemRank>();

		public GuildWarTotemRankMsg_55_11()
		{
		}

		public static int getCode()
		{
			return 14091;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarTotemRank.readLoop(msdata, list);
		}
	}
}
