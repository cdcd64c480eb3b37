/*
 * Decodes a notice that names a role by roleId and then name, read in that order.
 */
using System.IO;

namespace Proto
{
    public class ZoneNotifyBeFollowedMsg_76_36 : BaseProto
    {
        public ulong roleId;
        public string name;

        /// <summary>
        /// name starts as an empty string, so it is never null before read runs.
        /// </summary>
        public ZoneNotifyBeFollowedMsg_76_36()
        {
            name = string.Empty;
        }

        public static int getCode()
        {
            return 19492;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
        }
    }
}
