/*
 * Decodes a message that carries only a ushort code from a MemoryStream, and getCode returns 3595.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltPolishMsg_14_11 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 3595;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
    }
}
