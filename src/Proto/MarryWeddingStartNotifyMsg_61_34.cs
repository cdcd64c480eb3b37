using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The player's wedding has started.
    /// </summary>
    public class MarryWeddingStartNotifyMsg_61_34 : BaseProto
    {

        public static int getCode()
        {
            return 15650;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
