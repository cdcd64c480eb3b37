/*
 * Reads two counted lists, the log entries first and then the current weddings. The code 15627 is
 * 61*256+11.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The wedding log and the weddings held now.
    /// </summary>
    public class MarryShowLogAndCurrentWeddingsMsg_61_11 : BaseProto
    {
        public List<PCustomDataType.PMarryLog> logList = new List<PCustomDataType.PMarryLog>();
        public List<PCustomDataType.PCurrentWedding> currentList = new List<PCustomDataType.PCurrentWedding>();

        public static int getCode()
        {
            return 15627;
        }

        public void read(MemoryStream msdata)
        {
            // The log list must be consumed first because the second list's count starts right
            // after it.
            PCustomDataType.PMarryLog.readLoop(msdata, logList);
            PCustomDataType.PCurrentWedding.readLoop(msdata, currentList);
        }
    }
}
