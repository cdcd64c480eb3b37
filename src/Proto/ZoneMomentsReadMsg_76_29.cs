/*
 * Has no fields, so read leaves the stream untouched and only the code matters.
 */
using System.IO;

namespace Proto
{
    public class ZoneMomentsReadMsg_76_29 : BaseProto
    {
        public static int getCode()
        {
            return 19485;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
