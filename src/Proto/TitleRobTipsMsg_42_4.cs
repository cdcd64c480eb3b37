using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A ranking title changed hands: type 1 the player took it from name, 2 name took it from the player.
    /// </summary>
    public class TitleRobTipsMsg_42_4 : BaseProto
    {
        public byte type;
        public string name = string.Empty;
        public uint titleId;

        public static int getCode()
        {
            return 10756;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            titleId = proto_util.readUInt(msdata);
        }
    }
}
