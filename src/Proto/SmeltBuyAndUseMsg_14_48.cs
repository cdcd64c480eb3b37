/*
 * Decodes a ushort code and then two uint values, goodsId before num, from a MemoryStream, and
 * getCode returns 3632.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltBuyAndUseMsg_14_48 : BaseProto
    {
        public ushort code;
        public uint goodsId;
        public uint num;

        public static int getCode()
        {
            return 3632;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            // Each read continues from the stream's current position, so this order must match the
            // incoming layout.
            this.code = proto_util.readUShort( msdata );
            this.goodsId = proto_util.readUInt( msdata );
            this.num = proto_util.readUInt( msdata );
        }
    }
}
