/*
 * Decodes a message whose body is only a list of PZoneShake entries, which are read into info.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneShakeMsg_76_8 : BaseProto
    {
        public List<PCustomDataType.PZoneShake> info;

        /// <summary>
        /// info exists from construction, so read can pass it straight to readLoop.
        /// </summary>
        public ZoneShakeMsg_76_8()
        {
            info = new List<PCustomDataType.PZoneShake>();
        }

        public static int getCode()
        {
            return 19464;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PZoneShake.readLoop(msdata, info);
        }
    }
}
