/*
 * Decodes a server message holding a baby level and an experience value. getCode supplies the
 * message id, and read fills the two fields from the stream. The constructor, getCode and read
 * each hand over to their static XLua bridge when one is set, and then skip the built-in body.
 */
using System;
using System.IO;

namespace Proto
{
    //baby属性信息
    public class LoveBabyInfoMsg_77_6 : BaseProto
    {
        public byte level;//_level_ Byte
        public UInt32 exp;//_exp_ UInt32

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBabyInfoMsg_77_6()
        {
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
            // The id packs group 77 into the high byte and sub-id 6 into the low byte: 77 * 256 +
            // 6 = 19718.
            return 77 * 256 + 6;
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
            // Reads are sequential, so level must come before exp to match the sender's layout.
            level = proto_util.readUByte(msdata);
            exp = proto_util.readUInt(msdata);
        }
    }
}
