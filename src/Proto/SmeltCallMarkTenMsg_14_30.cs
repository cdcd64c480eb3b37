/*
 * Decodes the same five leading fields as SmeltCallMarkMsg_14_14 (code, id, markId, remainTime,
 * price) and then a byte time and a uint markSoul, and getCode returns 3614.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltCallMarkTenMsg_14_30 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort markId;
        public ushort remainTime;
        public ushort price;
        public byte time;
        public uint markSoul;

        public static int getCode()
        {
            return 3614;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.id = proto_util.readUInt( msdata );
            this.markId = proto_util.readUShort( msdata );
            this.remainTime = proto_util.readUShort( msdata );
            this.price = proto_util.readUShort( msdata );
            // These two trailing fields are read only after the five leading reads have consumed
            // their bytes.
            this.time = proto_util.readUByte( msdata );
            this.markSoul = proto_util.readUInt( msdata );
        }
    }
}
