using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The latest flower sendings on the server, the answer to write_52_8.
    /// </summary>
    public class FlowerGlobalHistoryMsg_52_8 : BaseProto
    {
        public List<PCustomDataType.PFlowerGlobal> list = new List<PCustomDataType.PFlowerGlobal>();

        public static int getCode()
        {
            return 13320;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PFlowerGlobal.readLoop(msdata, list);
        }
    }
}
