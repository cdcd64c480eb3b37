/*
 * Decodes a ushort code and then two bytes, pos and polishLvl, from a MemoryStream, and getCode
 * returns 3596, the number SmeltPolishSaveMsg_14_12 also returns.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltPolishUpgradeMsg_14_12 : BaseProto
    {
        public ushort code;
        public byte pos;
        public byte polishLvl;

        public static int getCode()
        {
            return 3596;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.pos = proto_util.readUByte( msdata );
            this.polishLvl = proto_util.readUByte( msdata );
        }
    }
}
