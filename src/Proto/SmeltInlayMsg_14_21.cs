/*
 * Decodes a ushort code followed by a uint id from a MemoryStream, and getCode returns this
 * message's number 3605.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltInlayMsg_14_21 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 3605;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
        }
    }
}
