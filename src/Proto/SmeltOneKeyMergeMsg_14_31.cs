/*
 * Decodes a message that carries only a ushort code from a MemoryStream, and getCode returns 3615.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltOneKeyMergeMsg_14_31 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 3615;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
        }
    }
}
