/*
 * Decodes a two-field message, a ushort code followed by a uint goodsId, and reports its code
 * through getCode. Each method is routed to its static XLua DelegateBridge when that bridge is
 * installed.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 铭刻兑换
    /// </summary>
    public class ImprintExchangeMsg_119_5 : BaseProto
    {
        public ushort code;
        public uint goodsId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintExchangeMsg_119_5()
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
            // 0x7705 = 119 × 256 + 5.
            return 0x7705;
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
                // The ushort must be read before goodsId, since the reads consume the stream in
                // order; swapping them would misread both values.
                this.code = proto_util.readUShort(msdata);
                this.goodsId = proto_util.readUInt(msdata);
            }
        }
    }
}
