/*
 * Decodes a list of guild-war record updates by passing the stream and info to
 * PGuildWarRecordUpdate.readLoop; getCode returns 14089, the value GuildWarMatchResultMsg_55_9
 * also returns.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarRecordUpdateMsg_55_9 : BaseProto
    {
        public List<PCustomDataType.PGuildWarRecordUpdate> info = new List<PCustomDataType.PGuildWarRecordUpdate>();

		public GuildWarRecordUpdateMsg_55_9()
		{
		}

		public static int getCode()
		{
			return 14089;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRecordUpdate.readLoop(msdata, info);
		}
	}
}
