/*
 * Decodes a notice carrying only a roleId, which is the single ulong read from the stream.
 */
using System.IO;

namespace Proto
{
    public class ZoneNotifyBeUnfollowedMsg_76_37 : BaseProto
    {
        public ulong roleId;

        public static int getCode()
        {
            return 19493;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
        }
    }
}
