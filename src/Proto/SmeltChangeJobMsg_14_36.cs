/*
 * Decodes the same layout as SmeltChangeGroupMsg_14_32 (ushort code, byte repos, uint id, uint
 * goodsId) under its own message number 3620.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltChangeJobMsg_14_36 : BaseProto
    {
        public ushort code;
        public byte repos;
        public uint id;
        public uint goodsId;

        public static int getCode()
        {
            return 3620;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.repos = proto_util.readUByte( msdata );
            this.id = proto_util.readUInt( msdata );
            this.goodsId = proto_util.readUInt( msdata );
        }
    }
}
