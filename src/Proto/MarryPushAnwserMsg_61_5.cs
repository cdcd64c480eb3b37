using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to a request of the player: its kind, the other role's look, whether they agreed, and whether the player made the request.
    /// </summary>
    public class MarryPushAnwserMsg_61_5 : BaseProto
    {
        public byte type;
        public PCustomDataType.PMapRole role = new PCustomDataType.PMapRole();
        public bool isAgree;
        public bool isActor;

        public static int getCode()
        {
            return 15621;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            role.read(msdata);
            isAgree = proto_util.readBool(msdata);
            isActor = proto_util.readBool(msdata);
        }
    }
}
