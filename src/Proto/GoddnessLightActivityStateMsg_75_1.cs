using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The goddess light activity's state (type) and the seconds left in it.
    /// </summary>
    public class GoddnessLightActivityStateMsg_75_1 : BaseProto
    {
        public byte type;
        public uint restTime;

        public static int getCode()
        {
            return 19201;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            restTime = proto_util.readUInt(msdata);
        }
    }
}
