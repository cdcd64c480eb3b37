/*
 * Decodes a ushort code and then a variable-length list of PGoodsSimple entries, which that type's
 * readLoop reads, from a MemoryStream, and getCode returns 3589.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltDestroyMsg_14_5 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PGoodsSimple> goods;

        public static int getCode()
        {
            return 3589;
        }

        public SmeltDestroyMsg_14_5()
        {
            // Built before read so the field is not null and readLoop receives an existing list.
            this.goods = new List<PCustomDataType.PGoodsSimple>();
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.code = proto_util.readUShort( msdata );
            PCustomDataType.PGoodsSimple.readLoop( msdata, this.goods );
        }
    }
}
