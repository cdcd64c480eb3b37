using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to entering a zone: 0, or an error code.
    /// </summary>
    public class ZoneEnterMsg_76_3 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 19459;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
