/*
 * Decodes a batch of changed running-record values. The message has no fixed fields, so the whole
 * body goes to PPvpLdUpdate.readLoop, which fills info.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>Values of the running record that changed.</summary>
    public class PvpLdRecordUpdateMsg_59_6 : BaseProto
    {
        public List<PPvpLdUpdate> info = new List<PPvpLdUpdate>();

        public static int getCode()
        {
            // 59 * 256 + 6 = 15110.
            return 15110;
        }

        public void read(MemoryStream msdata)
        {
            PPvpLdUpdate.readLoop(msdata, info);
        }
    }
}
