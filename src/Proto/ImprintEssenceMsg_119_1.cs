/*
 * Decodes a single uint val from an incoming message and reports the message code. Each method
 * runs its static XLua hotfix delegate instead of its own body whenever that delegate is non-null.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 铭刻精华
    /// </summary>
    public class ImprintEssenceMsg_119_1 : BaseProto
    {
        /// <summary>
        /// Remains 0 until read decodes it.
        /// </summary>
        public uint val;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintEssenceMsg_119_1()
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
            // Unlike its siblings this is written in decimal: 30465 is 0x7701, which is 119 × 256
            // + 1.
            return 30465;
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
                this.val = proto_util.readUInt(msdata);
            }
        }
    }
}
