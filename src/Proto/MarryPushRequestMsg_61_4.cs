using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A request pushed to the player: its kind (propose or divorce), from whom.
    /// </summary>
    public class MarryPushRequestMsg_61_4 : BaseProto
    {
        public byte type;
        public string name = string.Empty;
        public ulong roleId;

        public static int getCode()
        {
            return 15620;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            roleId = proto_util.readULong(msdata);
        }
    }
}
