/*
 * Decodes a live guild-war record: read takes eight fields back to back, each through the
 * proto_util reader that matches its type (byte, ushort or uint). Changing the order or a type
 * would shift every later field.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarRealRecordMsg_55_8 : BaseProto
    {
        public byte roleNum;
        public uint score;
        public ushort kill;
        public ushort assist;
        public ushort dead;
        public ushort hurtAdd;
        public byte guildRank;
        public uint guildScore;

		public GuildWarRealRecordMsg_55_8()
		{
		}

		public static int getCode()
		{
			// GuildWarSelfInfoMsg_55_8 returns this same value, though its read expects five
			// different fields.
			return 14088;
		}

		public void read(MemoryStream msdata)
		{
			roleNum = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUShort(msdata);
			assist = proto_util.readUShort(msdata);
			dead = proto_util.readUShort(msdata);
			hurtAdd = proto_util.readUShort(msdata);
			guildRank = proto_util.readUByte(msdata);
			guildScore = proto_util.readUInt(msdata);
		}
	}
}
