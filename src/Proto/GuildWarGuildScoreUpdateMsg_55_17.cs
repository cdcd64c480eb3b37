/*
 * Decodes an update of two guild scores: read takes two unsigned 32-bit values from the stream,
 * myGuildScore first and then youGuildScore, and getCode gives the message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarGuildScoreUpdateMsg_55_17 : BaseProto
    {
        public uint myGuildScore;
        public uint youGuildScore;

		public GuildWarGuildScoreUpdateMsg_55_17()
		{
		}

		public static int getCode()
		{
			return 14097;
		}

		public void read(MemoryStream msdata)
		{
			myGuildScore = proto_util.readUInt(msdata);
			youGuildScore = proto_util.readUInt(msdata);
		}
	}
}
