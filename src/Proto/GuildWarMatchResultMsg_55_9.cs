/*
 * Decodes a list of guild-war match results: read passes the stream and the info list to
 * PGuildWarMatchResult.readLoop, which does the element decoding.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarMatchResultMsg_55_9 : BaseProto
    {
        public List<PCustomDataType.PGuildWarMatchResult> info = new List<PCustomDataType.PGuildWarMatchResult>();

		public GuildWarMatchResultMsg_55_9()
		{
		}

		public static int getCode()
		{
			// GuildWarRecordUpdateMsg_55_9 returns this same value but reads a different element
			// type.
			return 14089;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarMatchResult.readLoop(msdata, info);
		}
	}
}
