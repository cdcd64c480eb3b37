/*
 * Decodes a guild-war prepare notice: read takes a one-byte type and then a 16-bit time, and that
 * order must match the incoming layout.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarPrepareMsg_55_1 : BaseProto
    {
        public byte type;
        public ushort time;

        public GuildWarPrepareMsg_55_1()
        {
        }

        public static int getCode()
        {
            // GuildWarStateMsg_55_1 returns this same value but reads four fields.
            return 14081;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            time = proto_util.readUShort(msdata);
        }
    }
}
