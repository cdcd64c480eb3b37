/*
 * Decodes the incoming statistics: read hands the stream and the list, created at construction, to
 * PMdResult.readLoop, which fills it. read itself does not clear the list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The fighters' running kills and deaths during the fight.</summary>
    public class MultiDuelStatResultMsg_93_9 : BaseProto
    {
        public List<PMdResult> list = new List<PMdResult>();

        public static int getCode()
        {
            // 93 * 256 + 9 = 23817.
            return 23817;
        }

        public void read(MemoryStream msdata)
        {
            PMdResult.readLoop(msdata, list);
        }
    }
}
