using System.IO;

namespace Proto
{
    /// <summary>
    /// The answer to taking today's sign-in reward: 0, or an error code. The server sends the new
    /// sign-in info (29_3) after it.
    /// </summary>
    public class GiftGetSignAwardMsg_29_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 7428;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
