using System.IO;

namespace Proto
{
    /// <summary>
    /// Flowers the player got: who sent them, which kind (FlowerType), how many times, and when.
    /// The server pushes it on a gift, and sends it again when the player asks to read it.
    /// </summary>
    public class FlowerReadMsg_52_6 : BaseProto
    {
        public PCustomDataType.PFlowerRole sender = new PCustomDataType.PFlowerRole();
        public byte type;
        public uint times;
        public uint presentTime;

        public static int getCode()
        {
            return 13318;
        }

        public void read(MemoryStream msdata)
        {
            sender.read(msdata);
            type = proto_util.readUByte(msdata);
            times = proto_util.readUInt(msdata);
            presentTime = proto_util.readUInt(msdata);
        }
    }
}
