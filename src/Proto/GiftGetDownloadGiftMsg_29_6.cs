using System.IO;

namespace Proto
{
    /// <summary>
    /// The answer to taking the download gift: 0, or an error code, and the gift's id.
    /// </summary>
    public class GiftGetDownloadGiftMsg_29_6 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 7430;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
