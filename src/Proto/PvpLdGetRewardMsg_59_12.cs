/*
 * Decodes the reply to taking goal rewards: a result code, then a run of ushort reward ids that
 * readLoopUShort adds into the list created with the object.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The goal rewards taken.</summary>
    public class PvpLdGetRewardMsg_59_12 : BaseProto
    {
        public ushort code;
        public List<ushort> id = new List<ushort>();

        public static int getCode()
        {
            // 59 * 256 + 12 = 15116.
            return 15116;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            proto_util.readLoopUShort(msdata, id);
        }
    }
}
