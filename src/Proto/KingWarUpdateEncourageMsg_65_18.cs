/*
 * Decodes module 65, action 18: one ulong roleId for each message, so roles arrive one at a time.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>One more role whose charm is doubled.</summary>
    public class KingWarUpdateEncourageMsg_65_18 : BaseProto
    {
        public ulong roleId;

        public static int getCode()
        {
            // 65 * 256 + 18 = 16658.
            return 16658;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
        }
    }
}
