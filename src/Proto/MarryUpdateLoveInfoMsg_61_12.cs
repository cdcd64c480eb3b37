/*
 * Reads ulong roleId, byte state, ulong partner id and the partner's name string, in that order.
 * The code 15628 is 61*256+12.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A role's love state, partner id and partner name changed.
    /// </summary>
    public class MarryUpdateLoveInfoMsg_61_12 : BaseProto
    {
        public ulong roleId;
        public byte loveState;
        public ulong loveId;
        public string loveName = string.Empty;

        public static int getCode()
        {
            return 15628;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            loveState = proto_util.readUByte(msdata);
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
        }
    }
}
