/*
 * Decodes a ushort code and a uint id, and getCode returns 3608, the number
 * SmeltOneKeyGemMsg_14_24 also returns, although that class reads one more byte after id.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltOneKeyInlayMsg_14_24 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 3608;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
        }
    }
}
