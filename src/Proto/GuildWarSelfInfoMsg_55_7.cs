/*
 * Decodes guild-war self info: read takes a 32-bit score, then proto_util.readLoopUShort fills
 * rewardState with 16-bit values; getCode returns 14087, the same value GuildWarTeamInfoMsg_55_7
 * returns.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarSelfInfoMsg_55_7 : BaseProto
    {
        public uint score;
        public List<ushort> rewardState = new List<ushort>();

		public GuildWarSelfInfoMsg_55_7()
		{
		}

		public static int getCode()
		{
			return 14087;
		}

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, rewardState);
		}
	}
}
