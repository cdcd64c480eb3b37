/*
 * Decodes a byte luck followed by a uint luckExp from a MemoryStream, with no leading code field,
 * and getCode returns 3609.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltLuckExpChangeMsg_14_25 : BaseProto
    {
        public byte luck;
        public uint luckExp;

        public static int getCode()
        {
            return 3609;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.luck = proto_util.readUByte( msdata );
            this.luckExp = proto_util.readUInt( msdata );
        }
    }
}
