/*
 * Decodes an incoming message into a list of PImprintFind entries and reports that message's code
 * through getCode. The constructor, getCode and read each check their own static XLua
 * DelegateBridge first, and when one is set the call goes to it instead of the body below.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 彩蛋列表
    /// </summary>
    public class ImprintActivityMsg_119_8 : BaseProto
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so this list exists even when
        /// the constructor's hotfix bridge takes over, and read can pass it on without a null
        /// check.
        /// </summary>
        public List<PCustomDataType.PImprintFind> list = new List<PCustomDataType.PImprintFind>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintActivityMsg_119_8()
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
            // 0x7708 is 119 × 256 + 8, the same pair of numbers that ends the class name.
            return 0x7708;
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
                // The entries are decoded from the stream's current position, so the caller must
                // position msdata at the start of this message's body.
                PCustomDataType.PImprintFind.readLoop(msdata, this.list);
            }
        }
    }
}
