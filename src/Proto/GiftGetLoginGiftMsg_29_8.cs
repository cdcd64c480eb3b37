using System.IO;

namespace Proto
{
    /// <summary>
    /// The answer to taking the login gift: 0, or an error code, then the next pending gift (its
    /// SysLoginGiftVo id, 0 for none) and the login day count.
    /// </summary>
    public class GiftGetLoginGiftMsg_29_8 : BaseProto
    {
        public ushort code;
        public uint id;
        public uint loginDay;

        public static int getCode()
        {
            return 7432;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            loginDay = proto_util.readUInt(msdata);
        }
    }
}
