/*
 * Decodes the request pushed to the receiving side: a type byte plus the sender's role id and
 * name. The constructor defaults name to empty, getCode gives the id, and read overwrites the
 * three fields in order. Each member defers to its static XLua bridge when one is set.
 */
using System.IO;

namespace Proto
{
    //表白接受者和青梅竹马接受者都会收到这条协议
    public class LovePushRequestMsg_77_4 : BaseProto
    {
        public byte type;//_1表白 2青梅竹马 推送类型 byte
        public ulong roleId;//_表白者roleid ulong
        public string name;//_表白者名字 string

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LovePushRequestMsg_77_4()
        {
            // This runs before the bridge check, which keeps name non-null on both constructor
            // paths.
            name = string.Empty;
#region Hotfix
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
                return;
            }
#endregion
        }

        public static int getCode()
        {
            #region Hotfix
            if (__Hotfix0_getCode != null)
            {
                return __Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
#endregion
            // 77 * 256 + 4 = 19716.
            return 77 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            // The stream must follow the order type, roleId, name.
            type = proto_util.readUByte(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
        }
    }
}
