using System.IO;

namespace Proto
{
    /// <summary>
    /// The month's sign-in: the sign table row reached (times), the days signed, today's state
    /// (1 signed, with a vip double still to take once paid; 2 the next day can be signed) and
    /// whether the player has paid.
    /// </summary>
    public class GiftSignInfoMsg_29_3 : BaseProto
    {
        public byte times;
        public byte signDay;
        public byte status;
        public byte isPay;

        public static int getCode()
        {
            return 7427;
        }

        public void read(MemoryStream msdata)
        {
            times = proto_util.readUByte(msdata);
            signDay = proto_util.readUByte(msdata);
            status = proto_util.readUByte(msdata);
            isPay = proto_util.readUByte(msdata);
        }
    }
}
