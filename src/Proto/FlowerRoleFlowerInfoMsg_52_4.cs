using System.IO;

namespace Proto
{
    /// <summary>
    /// The role flowers are about to be sent to: who it is and how many flowers it has got.
    /// </summary>
    public class FlowerRoleFlowerInfoMsg_52_4 : BaseProto
    {
        public ushort code;
        public ulong roleId;
        public string name = string.Empty;
        public byte job;
        public uint flower;

        public static int getCode()
        {
            return 13316;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            flower = proto_util.readUInt(msdata);
        }
    }
}
