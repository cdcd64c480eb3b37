using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The wedding ritual is ready to start.
    /// </summary>
    public class MarryPushRitualReadyMsg_61_30 : BaseProto
    {

        public static int getCode()
        {
            return 15646;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
