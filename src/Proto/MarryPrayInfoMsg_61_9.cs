using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Whether the player has prayed at the wedding, and the prayers so far.
    /// </summary>
    public class MarryPrayInfoMsg_61_9 : BaseProto
    {
        public bool isPray;
        public List<PCustomDataType.PMarryPray> list = new List<PCustomDataType.PMarryPray>();

        public static int getCode()
        {
            return 15625;
        }

        public void read(MemoryStream msdata)
        {
            isPray = proto_util.readBool(msdata);
            PCustomDataType.PMarryPray.readLoop(msdata, list);
        }
    }
}
