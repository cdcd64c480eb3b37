/*
 * Decodes a feed result made of a ushort code, a bool flag, a level byte and a uint exp, read in
 * that order.
 */
using System.IO;

namespace Proto
{
    public class LoveBabyFeedMsg_77_7 : BaseProto
    {
        public ushort code;
        public bool isDouble;
        public byte level;
        public uint exp;

        public static int getCode()
        {
            // 19719 equals 77 * 256 + 7, matching the 77_7 suffix of the class name.
            return 19719;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            isDouble = proto_util.readBool(msdata);
            level = proto_util.readUByte(msdata);
            exp = proto_util.readUInt(msdata);
        }
    }
}
