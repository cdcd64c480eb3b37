/*
 * Decodes a guild-war kill tip: read pulls a single 16-bit score from the stream, so the value
 * runs from 0 to 65535.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarKillTipsMsg_55_20 : BaseProto
    {
        public ushort score;

		public GuildWarKillTipsMsg_55_20()
		{
		}

		public static int getCode()
		{
			return 14100;
		}

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUShort(msdata);
		}
	}
}
