/*
 * Decodes a message with no code field, only a list of PEquipPos entries that is passed to
 * PEquipPos.readLoop, and getCode returns 3586.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltGetEquipInfoMsg_14_2 : BaseProto
    {
        public List<PCustomDataType.PEquipPos> info;

        public static int getCode()
        {
            return 3586;
        }

        public SmeltGetEquipInfoMsg_14_2()
        {
            // Created up front so the field is not null before read runs.
            this.info = new List<PCustomDataType.PEquipPos>();
        }

        public void read( System.IO.MemoryStream msdata )
        {
            PCustomDataType.PEquipPos.readLoop( msdata, this.info );
        }
    }
}
