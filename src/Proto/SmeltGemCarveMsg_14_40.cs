/*
 * Decodes a ushort code followed by a uint newid from a MemoryStream, and getCode returns this
 * message's number 3624.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltGemCarveMsg_14_40 : BaseProto
    {
        public ushort code;
        public uint newid;

        public static int getCode()
        {
            return 3624;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.newid = proto_util.readUInt( msdata );
        }
    }
}
