/*
 * Decodes a message whose whole body is a sequence of zone log entries, read into log by
 * PZoneLog.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneLogMsg_76_12 : BaseProto
    {
        public List<PCustomDataType.PZoneLog> log;

        /// <summary>
        /// log exists from construction, so read only has to fill it.
        /// </summary>
        public ZoneLogMsg_76_12()
        {
            log = new List<PCustomDataType.PZoneLog>();
        }

        public static int getCode()
        {
            return 19468;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PZoneLog.readLoop(msdata, log);
        }
    }
}
