/*
 * Decodes the two rename replies, the rename result and the new-name check. Each starts with a
 * result code, and getCode packs 3 and the sub-number as 3*256+n.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 3_7 角色改名
    /// </summary>
    public class RoleChangeNameMsg_3_7 : BaseProto
    {
        public ushort code;
        public ulong id;
        public string newName;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readULong(msdata);
            // newName is the only string field and is read last, after the fixed-width code and
            // id.
            newName = proto_util.readString(msdata);
        }

        public static int getCode()
        {
            // 775 is 3*256+7, and 776 below is 3*256+8.
            return 775;
        }
    }

    /// <summary>
    /// 3_8 检查新名字
    /// </summary>
    public class RoleCheckChnameMsg_3_8 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 776;
        }
    }

}
