/*
 * Decodes a guild-war message holding a code and a score: read fills both from the stream, code
 * first, and getCode returns the message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarGiveCollectMsg_55_16 : BaseProto
    {
        public ushort code;
        public ushort score;

		public GuildWarGiveCollectMsg_55_16()
		{
		}

		public static int getCode()
		{
			// Equals 55 * 256 + 16, matching the two numbers in the class name.
			return 14096;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			score = proto_util.readUShort(msdata);
		}
	}
}
