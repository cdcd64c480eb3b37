using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to posting: the new post, or an error code.
    /// </summary>
    public class ZoneAddMomentsMsg_76_22 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PZoneMoment> moment = new List<PCustomDataType.PZoneMoment>();

        public static int getCode()
        {
            return 19478;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMoment.readLoop(msdata, moment);
        }
    }
}
