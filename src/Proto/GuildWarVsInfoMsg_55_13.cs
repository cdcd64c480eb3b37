/*
 * Decodes guild-war versus info for a round: read takes round as one byte first, then
 * PGuildWarVsInfo.readLoop fills info from the rest of the stream.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarVsInfoMsg_55_13 : BaseProto
    {
        public byte round;
        public List<PCustomDataType.PGuildWarVsInfo> info = new List<PCustomDataType.PGuildWarVsInfo>();

		public GuildWarVsInfoMsg_55_13()
		{
		}

		public static int getCode()
		{
			return 14093;
		}

		public void read(MemoryStream msdata)
		{
			round = proto_util.readUByte(msdata);
			PCustomDataType.PGuildWarVsInfo.readLoop(msdata, info);
		}
	}
}
