/*
 * Carries no fields, so read consumes nothing and only the message code matters.
 */
using System.IO;

namespace Proto
{
    public class ZoneMessageTipsMsg_76_15 : BaseProto
    {
        public static int getCode()
        {
            return 19471;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
