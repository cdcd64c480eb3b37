/*
 * Decodes a reply from a MemoryStream into public fields, fixed-width scalars first and then a
 * variable-length list handed to PEquipAppraiseArray.readLoop, and getCode returns its message
 * number 3604.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltAppraiseMsg_14_20 : BaseProto
    {
        public ushort code;
        public uint equipId;
        public byte repos;
        public List<PCustomDataType.PEquipAppraiseArray> appraiseAttr;

        public static int getCode()
        {
            return 3604;
        }

        public SmeltAppraiseMsg_14_20()
        {
            // Created here so the field is not null before read runs, and so read has a list to
            // pass to readLoop.
            this.appraiseAttr = new List<PCustomDataType.PEquipAppraiseArray>();
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            this.equipId = proto_util.readUInt( msdata );
            this.repos = proto_util.readUByte( msdata );
            // The list comes last, so it is reached only after the three scalar reads have moved
            // past their bytes.
            PCustomDataType.PEquipAppraiseArray.readLoop( msdata, this.appraiseAttr );
        }
    }
}
