/*
 * Decodes a ushort code, a byte repos, a uint id and a uint goodsId from a MemoryStream in that
 * order, and getCode returns 3616.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltChangeGroupMsg_14_32 : BaseProto
    {
        public ushort code;
        public byte repos;
        public uint id;
        public uint goodsId;

        public static int getCode()
        {
            return 3616;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            // Here the byte sits between code and id, so id is not read straight after code as it
            // is in shorter replies.
            this.repos = proto_util.readUByte( msdata );
            this.id = proto_util.readUInt( msdata );
            this.goodsId = proto_util.readUInt( msdata );
        }
    }
}
