/*
 * Decodes a message whose only content is a ushort code read from a MemoryStream, and getCode
 * returns 3631.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltCombineMsg_14_47 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 3631;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
    }
}
