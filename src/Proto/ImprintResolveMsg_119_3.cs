namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 铭刻分解
    /// </summary>
    public class ImprintResolveMsg_119_3 : BaseProto
    {
        public ushort code;
        public uint rewardEssence;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintResolveMsg_119_3()
        {
            // The bridge is static, so one bound patch runs for every instance this constructor
            // creates.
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
            // 0x7703 is 119 * 256 + 3 (30467).
            return 0x7703;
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
                // rewardEssence follows code directly. Both are read unconditionally, whatever
                // value code holds.
                this.code = proto_util.readUShort(msdata);
                this.rewardEssence = proto_util.readUInt(msdata);
            }
        }
    }
}
