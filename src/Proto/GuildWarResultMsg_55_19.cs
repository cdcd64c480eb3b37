/*
 * Decodes a guild-war result: read takes two one-byte positions and a 32-bit score, then two
 * lists, totem ranks into list and goods into reward. The scalar reads must run first so that each
 * readLoop starts where its list begins.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarResultMsg_55_19 : BaseProto
    {
        public byte guildPos;
        public byte pos;
        public uint score;
        public List<PCustomDataType.PGuildWarTotemRank> list = new List<PCustomDataType.PGuildWarTotemRank>();
        public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();

		public GuildWarResultMsg_55_19()
		{
		}

		public static int getCode()
		{
			return 14099;
		}

		public void read(MemoryStream msdata)
		{
			guildPos = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			PCustomDataType.PGuildWarTotemRank.readLoop(msdata, list);
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
