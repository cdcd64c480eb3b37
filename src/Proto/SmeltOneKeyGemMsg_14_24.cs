/*
 * Decodes a ushort code, a uint id and a byte opt from a MemoryStream in that order, and getCode
 * returns 3608.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltOneKeyGemMsg_14_24 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte opt;

        public static int getCode()
        {
            return 3608;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
            // The opt byte is the last field and is read only after id.
            this.opt = proto_util.readUByte( msdata );
        }
    }
}
