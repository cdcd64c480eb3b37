/*
 * Decodes a byte type and then a string name from a MemoryStream, with no leading code field, and
 * getCode returns 3610.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Proto
{
    public class SmeltLuckDecTipMsg_14_26 : BaseProto
    {
        public byte type;
        public string name;

        public static int getCode()
        {
            return 3610;
        }

        public SmeltLuckDecTipMsg_14_26()
        {
            // Starts as an empty string so name is not null before read runs.
            this.name = string.Empty;
        }

        public void read( System.IO.MemoryStream msdata )
        {
            this.type = proto_util.readUByte( msdata );
            this.name = proto_util.readString( msdata );
        }
    }
}
