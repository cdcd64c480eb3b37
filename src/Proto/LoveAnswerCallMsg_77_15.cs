/*
 * Decodes one reply into a uint code and a single answer byte, read in that fixed order from the
 * stream.
 */
using System.IO;

namespace Proto
{
    public class LoveAnswerCallMsg_77_15 : BaseProto
    {
        public uint code;
        public byte answer;

        public static int getCode()
        {
            return 19727;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUInt(msdata);
            answer = proto_util.readUByte(msdata);
        }
    }
}
