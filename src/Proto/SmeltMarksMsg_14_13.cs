/*
 * Decodes two ushorts, remainTime then price, followed by a list of PEquipMark entries read by
 * that type's readLoop, and getCode returns 3597.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltMarksMsg_14_13 : BaseProto
    {
        public ushort remainTime;
        public ushort price;
        public List<PCustomDataType.PEquipMark> marks;

        public static int getCode()
        {
            return 3597;
        }

        public SmeltMarksMsg_14_13()
        {
            // Allocated here so the field is not null and read can pass an existing list to
            // readLoop.
            this.marks = new List<PCustomDataType.PEquipMark>();
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.remainTime = proto_util.readUShort( msdata );
            this.price = proto_util.readUShort( msdata );
            // The list is read after the two fixed ushorts, so those reads must come first.
            PCustomDataType.PEquipMark.readLoop( msdata, this.marks );
        }
    }
}
