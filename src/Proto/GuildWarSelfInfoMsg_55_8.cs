/*
 * Decodes guild-war counts and guild standing: read takes three single bytes, joinCount, count and
 * winCount, and then two 16-bit values, guildPos and guildScore.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarSelfInfoMsg_55_8 : BaseProto
    {
        public byte joinCount;
        public byte count;
        public byte winCount;
        public ushort guildPos;
        public ushort guildScore;

		public GuildWarSelfInfoMsg_55_8()
		{
		}

		public static int getCode()
		{
			// GuildWarRealRecordMsg_55_8 returns this same value, though its read expects a
			// different layout.
			return 14088;
		}

		public void read(MemoryStream msdata)
		{
			joinCount = proto_util.readUByte(msdata);
			count = proto_util.readUByte(msdata);
			winCount = proto_util.readUByte(msdata);
			guildPos = proto_util.readUShort(msdata);
			guildScore = proto_util.readUShort(msdata);
		}
	}
}
