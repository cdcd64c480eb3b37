/*
 * Decodes module 65, action 15: exactly one PKwFinalRank with no count, read into a record created
 * with the object.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>One row of the finals fight's live ranking changed.</summary>
    public class KingWarRecordUpdateMsg_65_15 : BaseProto
    {
        public PKwFinalRank record = new PKwFinalRank();

        public static int getCode()
        {
            // 65 * 256 + 15 = 16655.
            return 16655;
        }

        public void read(MemoryStream msdata)
        {
            record.read(msdata);
        }
    }
}
