/*
 * Decodes a message whose body is only a ushort code, and reports the message code. When set,
 * static XLua hotfix bridges take over the constructor, getCode and read.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 购买探员
    /// </summary>
    public class MaidBuyMsg_120_5 : BaseProto
    {
        public ushort code;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MaidBuyMsg_120_5()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp22();
            }
            // 0x7805 = 120 × 256 + 5, the numbers that end the class name.
            return 0x7805;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, msdata);
            }
            else
            {
                // This is the only value read, so read consumes just this one field from the
                // stream.
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
}
