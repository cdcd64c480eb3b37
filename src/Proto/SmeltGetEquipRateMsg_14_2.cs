/*
 * Decodes a ushort code, a uint id and a byte rate from a MemoryStream, and getCode returns 3586,
 * the same number that SmeltGetEquipInfoMsg_14_2 returns.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltGetEquipRateMsg_14_2 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte rate;

        public static int getCode()
        {
            return 3586;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
            this.rate = proto_util.readUByte( msdata );
        }
    }
}
