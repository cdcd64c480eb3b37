/*
 * Decodes a ushort code followed by a messageSetting byte, the same byte-sized setting that
 * ZoneInfoMsg_76_1 carries.
 */
using System.IO;

namespace Proto
{
    public class ZoneMessageSettingMsg_76_10 : BaseProto
    {
        public ushort code;
        public byte messageSetting;

        public static int getCode()
        {
            return 19466;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            messageSetting = proto_util.readUByte(msdata);
        }
    }
}
