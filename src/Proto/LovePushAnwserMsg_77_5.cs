/*
 * Decodes the answer pushed to both sides of a request: the request type, two bools and a nested
 * PMapRole. The constructor creates role so that read can fill it in place, and getCode returns
 * the id. read takes the three scalars and then passes the rest to role.read. Each member defers
 * to its static XLua bridge when one is set.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
    //这条协议是要求方或被求方都会收到的
    public class LovePushAnwserMsg_77_5 : BaseProto
    {
        public byte type;//_1表白 2 结婚 3恋爱和结婚离婚 100示爱 byte
        public bool isAgree;//_是否同意 类型bool 默认false
        public bool isActor;//_是否求婚者 bool
        public PCustomDataType.PMapRole role;//_求婚者详细信息 （必选） 类型PMapRole

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LovePushAnwserMsg_77_5()
        {
            // Must exist before read, which calls role.read on this instance instead of creating a
            // new one.
            role = new PCustomDataType.PMapRole();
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
            // 77 * 256 + 5 = 19717.
            return 77 * 256 + 5;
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
            type = proto_util.readUByte(msdata);
            isAgree = proto_util.readBool(msdata);
            isActor = proto_util.readBool(msdata);
            // This comes last, so the nested role data starts right after the two bools in the
            // stream.
            role.read(msdata);
        }
    }
}
