/*
 * Decodes a message made up only of a list of PEquipAttrs entries, which PEquipAttrs.readLoop
 * reads from a MemoryStream, and getCode returns 3594.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltPolishAttrsMsg_14_10 : BaseProto
    {
        public List<PCustomDataType.PEquipAttrs> attrs;

        public static int getCode()
        {
            return 3594;
        }

        public SmeltPolishAttrsMsg_14_10()
        {
            // Created here so the field is not null before read runs, and so readLoop gets an
            // existing list.
            this.attrs = new List<PCustomDataType.PEquipAttrs>();
        }

        public void read( System.IO.MemoryStream msdata )
        {
            PCustomDataType.PEquipAttrs.readLoop( msdata, this.attrs );
        }
    }
}
