using System.IO;

namespace Proto
{
    /// <summary>
    /// A lucky roulette draw: the activity, the goods won and how many, and the goods shown for it
    /// (a trump's piece shows as the trump).
    /// </summary>
    public class GiftLuckyRouletteOpenMsg_29_36 : BaseProto
    {
        public uint id;
        public uint goodsid;
        public uint num;
        public uint showid;
        public uint shownum;

        public static int getCode()
        {
            return 7460;
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            goodsid = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
            showid = proto_util.readUInt(msdata);
            shownum = proto_util.readUInt(msdata);
        }
    }
}
