/*
 * Decodes a ushort code followed by a uint id from a MemoryStream, and getCode returns this
 * message's number 3607.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltGemUpgradeMsg_14_23 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 3607;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
        }
    }
}
