/*
 * Decodes a message of a ushort code followed by a uint id from a MemoryStream, and getCode
 * returns its message number 3618.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltAppraiseSaveMsg_14_34 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 3618;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
        }
    }
}
