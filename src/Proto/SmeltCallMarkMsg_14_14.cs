/*
 * Decodes a ushort code, a uint id and then three ushorts (markId, remainTime, price) from a
 * MemoryStream in that order, and getCode returns 3598.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltCallMarkMsg_14_14 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort markId;
        public ushort remainTime;
        public ushort price;

        public static int getCode()
        {
            return 3598;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            // The reads are sequential, so swapping any two lines would put the bytes into the
            // wrong fields.
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
            this.markId = proto_util.readUShort( msdata );
            this.remainTime = proto_util.readUShort( msdata );
            this.price = proto_util.readUShort( msdata );
        }
    }
}
