/*
 * Decodes module 65, action 21: one PKwRankRole with no count, read into an instance created with
 * the message.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The tournament's winner.</summary>
    public class KingWarWinnerMsg_65_21 : BaseProto
    {
        public PKwRankRole role = new PKwRankRole();

        public static int getCode()
        {
            // 65 * 256 + 21 = 16661.
            return 16661;
        }

        public void read(MemoryStream msdata)
        {
            role.read(msdata);
        }
    }
}
