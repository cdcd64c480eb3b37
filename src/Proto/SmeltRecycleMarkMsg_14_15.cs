/*
 * Decodes a ushort code followed by a uint id from a MemoryStream, and getCode returns this
 * message's number 3599.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltRecycleMarkMsg_14_15 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 3599;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
        }
    }
}
