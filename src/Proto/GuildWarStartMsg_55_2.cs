/*
 * Decodes a guild-war start notice with the same layout as GuildWarPrepareMsg_55_1, a one-byte
 * type then a 16-bit time, but with a different getCode value.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarStartMsg_55_2 : BaseProto
    {
        public byte type;
        public ushort time;

        public GuildWarStartMsg_55_2()
        {
        }

        public static int getCode()
        {
            return 14082;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            time = proto_util.readUShort(msdata);
        }
    }
}
