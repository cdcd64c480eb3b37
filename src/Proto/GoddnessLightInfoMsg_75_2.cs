using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The goddess light: state, seconds left, exp got, whether the player is being blessed, and the couple bonus.
    /// </summary>
    public class GoddnessLightInfoMsg_75_2 : BaseProto
    {
        public byte type;
        public uint restTime;
        public uint awardExp;
        public byte blessState;
        public byte coupleAddition;

        public static int getCode()
        {
            return 19202;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            restTime = proto_util.readUInt(msdata);
            awardExp = proto_util.readUInt(msdata);
            blessState = proto_util.readUByte(msdata);
            coupleAddition = proto_util.readUByte(msdata);
        }
    }
}
