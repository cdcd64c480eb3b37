/*
 * Decodes the guild-war state: read takes state and round as single bytes, then a 16-bit time,
 * then the canJoin flag through proto_util.readBool, in that order.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarStateMsg_55_1 : BaseProto
    {
        public byte state;
        public byte round;
        public ushort time;
        public bool canJoin;

        public GuildWarStateMsg_55_1()
        {
        }

        public static int getCode()
        {
            // GuildWarPrepareMsg_55_1 returns this same value but reads only a type and a time.
            return 14081;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            round = proto_util.readUByte(msdata);
            time = proto_util.readUShort(msdata);
            canJoin = proto_util.readBool(msdata);
        }
    }
}
