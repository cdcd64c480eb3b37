/*
 * Decodes guild-war team info: read takes a one-byte sum and then fills info through
 * PGuildWarTeamInfo.readLoop. sum is read apart from the list, and read never compares it with the
 * entry count.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarTeamInfoMsg_55_7 : BaseProto
    {
        public byte sum;
        public List<PCustomDataType.PGuildWarTeamInfo> info = new List<PCustomDataType.PGuildWarTeamInfo>();

		public GuildWarTeamInfoMsg_55_7()
		{
		}

		public static int getCode()
		{
			return 14087;
		}

		public void read(MemoryStream msdata)
		{
			sum = proto_util.readUByte(msdata);
			PCustomDataType.PGuildWarTeamInfo.readLoop(msdata, info);
		}
	}
}
