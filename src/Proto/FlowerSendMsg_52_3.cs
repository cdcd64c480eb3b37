using System.IO;

namespace Proto
{
    /// <summary>
    /// The answer to a flower sending (write_52_3): 0 when sent, else an error code.
    /// </summary>
    public class FlowerSendMsg_52_3 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 13315;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
