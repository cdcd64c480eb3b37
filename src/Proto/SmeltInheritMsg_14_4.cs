/*
 * Decodes a message that carries only a ushort code from a MemoryStream, and getCode returns 3588.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltInheritMsg_14_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 3588;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
    }
}
