/*
 * Decodes a ushort code, a byte sort and a list of uint idlist values, in that order, and reports
 * the message code. Each method is replaced by its static XLua DelegateBridge when that bridge is
 * present.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 领取全部附件通知
    /// </summary>
    public class MailGetAllAttachMsg_12_8 : BaseProto
    {
        public ushort code;
        public byte sort;
        /// <summary>
        /// Created by the initializer so readLoopUInt receives a live list.
        /// </summary>
        public List<uint> idlist = new List<uint>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailGetAllAttachMsg_12_8()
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
            // 0xc08 = 12 × 256 + 8.
            return 0xc08;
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
                // The two scalars come before the list. The list is decoded from the position just
                // after the sort byte.
                this.code = proto_util.readUShort(msdata);
                this.sort = proto_util.readUByte(msdata);
                proto_util.readLoopUInt(msdata, this.idlist);
            }
        }
    }
}
